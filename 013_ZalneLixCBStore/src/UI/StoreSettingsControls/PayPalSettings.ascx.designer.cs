namespace ZalneLix.CB.Store.UI.StoreSettingsControls
{

    public partial class PayPalSettings
    {

        protected global::System.Web.UI.WebControls.CheckBox _chkUseSandbox;

        protected global::System.Web.UI.WebControls.TextBox _txbPayPalID;

        protected global::System.Web.UI.WebControls.TextBox _txbPayPalVerificationURL;

        protected global::System.Web.UI.WebControls.TextBox _txbPayPalPaymentURL;

        protected global::System.Web.UI.WebControls.TextBox _txbPayPalCurrency;

        protected global::System.Web.UI.WebControls.TextBox txtPayPalLanguage;

        protected global::System.Web.UI.WebControls.LinkButton _lnkSave;
    }
}
