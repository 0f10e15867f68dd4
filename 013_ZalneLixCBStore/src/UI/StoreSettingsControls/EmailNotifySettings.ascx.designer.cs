namespace ZalneLix.CB.Store.UI.StoreSettingsControls
{

    public partial class EmailNotifySettings
    {

        protected global::System.Web.UI.WebControls.TextBox _txbEmail;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator _valEmail;

        protected global::System.Web.UI.WebControls.RegularExpressionValidator _valEmail2;

        protected global::System.Web.UI.WebControls.LinkButton _lnkUpdateEmail;

        protected global::System.Web.UI.WebControls.ListBox _lbcSubscriptions;

        protected global::System.Web.UI.WebControls.ImageButton _imgDeleteSubscription;

        protected global::System.Web.UI.WebControls.CheckBox _cbNotifEnabled;

        protected global::System.Web.UI.WebControls.LinkButton _lnkUpdate;

        protected global::System.Web.UI.WebControls.LinkButton _lnkCancel;
    }
}
