namespace ZalneLix.CB.Store.UI.StoreSettingsControls
{

    public partial class CurrencySettings
    {

        protected global::System.Web.UI.WebControls.TextBox _txtCurrency;

        protected global::System.Web.UI.WebControls.TextBox _txtDefineTax;

        protected global::System.Web.UI.WebControls.LinkButton _lnkUpdate;

        protected global::System.Web.UI.WebControls.LinkButton _lnkCancel;

        protected global::System.Web.UI.WebControls.CheckBox _chkAddTax;
    }
}
