namespace ZalneLix.ContentBuilder.UserControls
{
    public partial class CBLicense
    {
        protected System.Web.UI.WebControls.Literal _litEvaldDaysInUse;
        protected System.Web.UI.WebControls.TextBox _txtLicenseKey;
        protected System.Web.UI.WebControls.Button _btnCheck;
        protected System.Web.UI.WebControls.Label _lblRegisterInfo;
        protected System.Web.UI.WebControls.Label _lblProperLicense;
        protected System.Web.UI.HtmlControls.HtmlTableRow _trRegisterLinkPanel;
        protected System.Web.UI.HtmlControls.HtmlTableRow _trProperLicense;
        protected System.Web.UI.WebControls.HyperLink _hlRegisterLink;
        protected System.Web.UI.WebControls.HyperLink _hlProperLicense;
        protected System.Web.UI.WebControls.HyperLink _hlBuyLicense;
        protected System.Web.UI.WebControls.Panel _pnlBuyLicense;
    }
}
