namespace ZalneLix.ContentBuilder.UserControls
{
    public partial class CB_ArticleProductOptionEdit
    {
        protected global::System.Web.UI.WebControls.LinkButton _btnCancel;
        protected global::System.Web.UI.WebControls.LinkButton _btnSave;
        protected global::System.Web.UI.WebControls.TextBox _txtOptionName;
        protected global::System.Web.UI.WebControls.Label _lblInvalidOption;
        protected global::System.Web.UI.WebControls.CheckBox _chkIsDefault;
        protected global::System.Web.UI.WebControls.CheckBox _chkAddTextBox;
        protected global::System.Web.UI.WebControls.CheckBox _chkActive;
        protected global::System.Web.UI.WebControls.TextBox _txbPrice;
        protected global::System.Web.UI.WebControls.TextBox _txtViewOrder;
        protected global::System.Web.UI.WebControls.TextBox _txtDisplay;
        protected global::System.Web.UI.WebControls.TextBox _txtTextBoxMessage;
        protected global::System.Web.UI.WebControls.TextBox _txtDomainsNo;
    }
}
