namespace ZalneLix.CB.Store.UI.StoreSettingsControls
{

    public partial class DefaultRole
    {

        protected global::System.Web.UI.WebControls.DropDownList _ddlPortals;

        protected global::System.Web.UI.WebControls.DropDownList _ddlRoles;

        protected global::System.Web.UI.WebControls.LinkButton _lnkUpdate;

        protected global::System.Web.UI.WebControls.LinkButton _lnkCancel;
    }
}
