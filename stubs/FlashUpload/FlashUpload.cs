// Stand-in for FlashUpload.FlashUpload, the Flash applet control that sends the chosen files to
// an upload handler with the given query parameters: Flash is not rebuilt, so the control keeps
// its settings and renders them as a plain note of what it would accept.
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FlashUpload
{
    public class FlashUpload : WebControl
    {
        public string FileTypes { get; set; }
        public string FileTypeDescription { get; set; }
        public string QueryParameters { get; set; }
        public decimal UploadFileSizeLimit { get; set; }
        public decimal TotalUploadSizeLimit { get; set; }

        protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Span; } }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write(HttpUtility.HtmlEncode(FileTypeDescription + " (" + FileTypes + ")"));
        }
    }
}
