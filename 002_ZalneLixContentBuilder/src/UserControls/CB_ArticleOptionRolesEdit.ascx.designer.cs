namespace ZalneLix.ContentBuilder.UserControls
{
    public partial class CB_ArticleOptionRolesEdit
    {
        protected global::DotNetNuke.UI.UserControls.LabelControl pl_Chbx;
        protected global::System.Web.UI.WebControls.DropDownList _ddlPortals;
        protected global::System.Web.UI.WebControls.DropDownList _ddlRoles;
        protected global::System.Web.UI.WebControls.RadioButtonList _rlbExpiryMonthYear;
        protected global::System.Web.UI.WebControls.LinkButton _lnkUpdate;
        protected global::System.Web.UI.WebControls.TextBox _txtSubscriptionTime;
        protected global::System.Web.UI.WebControls.ListBox _lbcArtRoles;
        protected global::System.Web.UI.WebControls.RadioButtonList _rblRoleOption;
        protected global::System.Web.UI.WebControls.LinkButton _lnkDelete;
        protected global::System.Web.UI.WebControls.LinkButton _lnkBack;
    }
}
