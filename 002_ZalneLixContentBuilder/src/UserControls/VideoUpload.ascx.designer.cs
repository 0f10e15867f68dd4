namespace ZalneLix.ContentBuilder.UserControls
{

    public partial class VideoUpload
    {
        protected global::System.Web.UI.UpdatePanel _upStatus;

        protected global::System.Web.UI.Timer _tmrStatus;

        protected global::System.Web.UI.UserControl lblSelectVideoSource;

        protected global::System.Web.UI.WebControls.RadioButtonList _rblVideoType;

        protected global::System.Web.UI.WebControls.Panel _pnlUrlControls;

        protected global::System.Web.UI.UserControl lblVideoUrl;

        protected global::System.Web.UI.WebControls.TextBox _txtVideoUrl;

        protected global::System.Web.UI.WebControls.RegularExpressionValidator regVideoUrl;

        protected global::System.Web.UI.WebControls.Panel _pnlUploadControls;

        protected global::System.Web.UI.WebControls.Panel _pnlUploadFile;

        protected global::System.Web.UI.WebControls.Literal _litUploadInfo;

        protected global::FlashUpload.FlashUpload flashUpload;

        protected global::System.Web.UI.WebControls.LinkButton LinkButton1;

        protected global::System.Web.UI.WebControls.Panel _pnlUploadFileStandard;

        protected global::System.Web.UI.WebControls.FileUpload Upload;

        protected global::System.Web.UI.WebControls.Button btnUpload;

        protected global::System.Web.UI.WebControls.Label lblError;

        protected global::System.Web.UI.WebControls.Panel _pnlUploadedFileInfo;

        protected global::System.Web.UI.WebControls.Literal _litStatus;
    }
}
