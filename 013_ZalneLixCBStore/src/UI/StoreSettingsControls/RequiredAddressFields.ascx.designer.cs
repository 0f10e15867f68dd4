namespace ZalneLix.CB.Store.UI.StoreSettingsControls
{

    public partial class RequiredAddressFields
    {

        protected global::System.Web.UI.WebControls.TextBox _txtCurrency;

        protected global::System.Web.UI.WebControls.LinkButton _lnkUpdate;

        protected global::System.Web.UI.WebControls.LinkButton _lnkCancel;

        protected global::System.Web.UI.WebControls.CheckBoxList _cbxlstFields;
    }
}
