namespace ZalneLix.ContentBuilder.UserControls
{
    public partial class CB_Photos
    {
        protected global::System.Web.UI.WebControls.LinkButton _btnCreatePhoto;
        protected global::System.Web.UI.WebControls.Panel _pnlCreateEditPhoto;
        protected global::System.Web.UI.UserControl lblCreateEditPhoto;
        protected global::System.Web.UI.UserControl lblPhotoTitle;
        protected global::System.Web.UI.WebControls.TextBox _txtPhotoTitle;
        protected global::System.Web.UI.UserControl lblPhotoDescription;
        protected global::System.Web.UI.WebControls.TextBox _txtPhotoDescription;
        protected global::System.Web.UI.UserControl lblPhotoApproved;
        protected global::System.Web.UI.WebControls.CheckBox _chkPhotoApproved;
        protected global::System.Web.UI.WebControls.FileUpload filePhoto1;
        protected global::System.Web.UI.WebControls.LinkButton _btnCancel;
        protected global::System.Web.UI.WebControls.LinkButton _btnSave;
        protected global::System.Web.UI.WebControls.GridView _gdvCB_Photos;
        protected global::System.Web.UI.WebControls.LinkButton _lnkReturn;
    }
}
