// Stand-in for DotNetNuke.UI.UserControls.TextEditor (the DNN host): the host's rich text
// editor (~/controls/TextEditor.ascx), here a plain multi-line text box holding the HTML.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DotNetNuke.UI.UserControls
{
    public class TextEditor : UserControl
    {
        protected TextBox txtDesktopHTML;

        public string Text
        {
            get { return txtDesktopHTML.Text; }
            set { txtDesktopHTML.Text = value; }
        }

        /// <summary>Set by callers before reading Text; Text is always the HTML as typed.</summary>
        public bool HtmlEncode { get; set; }

        public Unit Width
        {
            get { return txtDesktopHTML.Width; }
            set { txtDesktopHTML.Width = value; }
        }

        public Unit Height
        {
            get { return txtDesktopHTML.Height; }
            set { txtDesktopHTML.Height = value; }
        }
    }
}
