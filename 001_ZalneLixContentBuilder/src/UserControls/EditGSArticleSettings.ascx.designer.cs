namespace ZalneLix.ContentBuilder.UserControls
{
    public partial class GSArticleSettings
    {
        protected System.Web.UI.UserControl _dshImageSettins;
        protected System.Web.UI.HtmlControls.HtmlTable tblImageSettins;
        protected System.Web.UI.UserControl lblImageMaxWidth;
        protected System.Web.UI.WebControls.TextBox txtImageMaxWidth;
        protected System.Web.UI.WebControls.RequiredFieldValidator req1;
        protected System.Web.UI.WebControls.CompareValidator cmpval1;
        protected System.Web.UI.UserControl lblImageMaxHeight;
        protected System.Web.UI.WebControls.TextBox txtImageMaxHeight;
        protected System.Web.UI.WebControls.RequiredFieldValidator req2;
        protected System.Web.UI.WebControls.CompareValidator cmpval2;
        protected System.Web.UI.UserControl _dshVersionsSettins;
        protected System.Web.UI.HtmlControls.HtmlTable tblVersionsSettins;
        protected System.Web.UI.WebControls.Label lblVersioningInfo;
        protected System.Web.UI.UserControl lblVersionsEnabled;
        protected System.Web.UI.WebControls.CheckBox _chkVersionsEnabled;
        protected System.Web.UI.UserControl _dshMutlilanguageSettins;
        protected System.Web.UI.HtmlControls.HtmlTable tblMutlilanguageSettins;
        protected System.Web.UI.WebControls.Label _lblMutlilanguageInfo;
        protected System.Web.UI.UserControl lblMutlilanguageEnabled;
        protected System.Web.UI.WebControls.CheckBox _chkMutlilanguageEnabled;
        protected System.Web.UI.UserControl dshVideoOptions;
        protected System.Web.UI.HtmlControls.HtmlTable _tblVideoOptions;
        protected System.Web.UI.UserControl lblDisableEnableFileUploadHandler;
        protected System.Web.UI.WebControls.Button _btnDisableEnable;
        protected System.Web.UI.UserControl lblVideoQuality;
        protected System.Web.UI.WebControls.DropDownList _ddlVideoQuality;
        protected System.Web.UI.UserControl lblVideoWidth;
        protected System.Web.UI.WebControls.TextBox _txtVideoWidth;
        protected System.Web.UI.WebControls.RequiredFieldValidator reqVideoWidth;
        protected System.Web.UI.WebControls.CompareValidator cmpVideoWidth;
        protected System.Web.UI.UserControl lblVideoHeight;
        protected System.Web.UI.WebControls.TextBox _txtVideoHeight;
        protected System.Web.UI.WebControls.RequiredFieldValidator reqVideoHeight;
        protected System.Web.UI.WebControls.CompareValidator cmpVideoHeight;
        protected System.Web.UI.UserControl dshImageGalleryOptions;
        protected System.Web.UI.HtmlControls.HtmlTable _tblImageGalleryOptions;
        protected System.Web.UI.UserControl lblDisableEnableImageGalleryFileUploadHandler;
        protected System.Web.UI.WebControls.Button _btnImageGalleryFileUploadDisableEnable;
        protected System.Web.UI.UserControl lblThumbImageGalleryMaxWidth;
        protected System.Web.UI.WebControls.TextBox _txtThumbImageGalleryMaxWidth;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator3;
        protected System.Web.UI.UserControl lblThumbImageGalleryMaxHeight;
        protected System.Web.UI.WebControls.TextBox _txtThumbImageGalleryMaxHeight;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator4;
        protected System.Web.UI.UserControl lblImageGalleryMaxWidth;
        protected System.Web.UI.WebControls.TextBox _txtImageGalleryMaxWidth;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected System.Web.UI.UserControl lblImageGalleryMaxHeight;
        protected System.Web.UI.WebControls.TextBox _txtImageGalleryMaxHeight;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator2;
        protected System.Web.UI.UserControl lblEnableAddingGalleryToarticles;
        protected System.Web.UI.WebControls.CheckBox _chkEnableAddingGalleryToArticles;
        protected System.Web.UI.WebControls.LinkButton cmdUpdate;
    }
}
