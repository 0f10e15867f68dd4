/*
 * Lists the external sources in a listbox and, through a client callback, returns a definition for
 * the chosen source. BindData fills the listbox from the controller on the first load. When the
 * callback receives a source ID, it rebinds the list, selects that source, puts a short XML
 * reference to it in the text box and renders the placeholder as the callback response. Two
 * write-only properties set the caption and help text of the label.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZalneLix.ContentBuilder.BAL;
using System.Text;

namespace ZalneLix.ContentBuilder
{
    public class CB_ExtSourcesList : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        protected TextBox txtSourceDefinition;
        protected ListBox lbxSources;
        protected PlaceHolder PlaceHolder1;
        protected ZalneLix.CB.ComponentArt.Web.UI.CallBack sourceCallback;
        protected DotNetNuke.UI.UserControls.LabelControl pl_Ext;

        private void Page_Load(object sender, EventArgs e)
        {
 
            if (!Page.IsPostBack)
            {
                BindData();
            }

        }


        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);

            
            // The callback component is given the application key constant after base
            // initialization.
            sourceCallback.AppKey = Consts.C_APP_KEY;
            
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.sourceCallback.Callback += new ZalneLix.CB.ComponentArt.Web.UI.CallBack.CallbackEventHandler(this.sourceCallback_Callback);
        }



        /// <summary>
        /// Bind the listbox to the controller list
        /// </summary>
        private void BindData()
        {

            ZalneLix_CB_ExternalSourcesController ctrl = new ZalneLix_CB_ExternalSourcesController();
            System.Collections.ArrayList _result = ctrl.GetAll();
            if (_result != null)
            {
                // Items show SourceName and carry ExternalSourceID as their value, which is the ID
                // the callback later looks up.
                lbxSources.DataValueField = "ExternalSourceID";
                lbxSources.DataTextField = "SourceName";
                lbxSources.DataSource = _result;
                lbxSources.DataBind();
            }
        }


        /// <summary>
        /// Call back event getting the value to the listbox and returning the XML
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sourceCallback_Callback(object sender, ZalneLix.CB.ComponentArt.Web.UI.CallBackEventArgs e)
        {
            // An empty parameter produces no output.
            if (e.Parameter != string.Empty)
            {
                // Rebinding gives the list its items again before the lookup.
                BindData();
                // An ID that is not in the list selects nothing, but the definition is still
                // built.
                ListItem _temp = lbxSources.Items.FindByValue(e.Parameter);
                if (_temp != null)
                {
                    _temp.Selected = true;

                }


                // Convert.ToInt32 throws on a non-numeric parameter. The rendered markup of the
                // placeholder is what the callback sends back.
                txtSourceDefinition.Text = ReturnSourceXML(Convert.ToInt32(e.Parameter));
                PlaceHolder1.RenderControl(e.Output);

            }

        }

        /// <summary>
        /// Create an XML string of an external source
        /// </summary>
        /// <param name="externalSourceID"></param>
        /// <returns></returns>
        private string ReturnSourceXML(int externalSourceID)
        {
            // Stays empty when the controller finds no source for the ID.
            string _result = "";



            StringBuilder _sb = new StringBuilder();

            ZalneLix_CB_ExternalSourcesController ctrl = new ZalneLix_CB_ExternalSourcesController();
            ZalneLix_CB_ExternalSourcesInfo externalSource = ctrl.GetItem(externalSourceID);
            if (externalSource != null)
            {

                // Builds a self-closing ESDEFINITION element whose ID attribute is the source ID,
                // e.g. ID 7 gives ID="7". No other field of the source is included.
                _sb.Append("<");
                _sb.Append("ESDEFINITION");
                _sb.Append(" ID=\"");
                _sb.Append(externalSourceID.ToString());
                _sb.Append("\" />");

                _result = _sb.ToString();


            }

            return _result;

        }

        /// <summary>
        /// For resource value
        /// </summary>
        public string ResourceText
        {
            set
            {
                try
                {
                    pl_Ext.Text = value;
                    // Appends a colon when none is present, so Source becomes Source:, while text
                    // that already contains a colon anywhere is left as it is.
                    if (pl_Ext.Text.IndexOf(":") == -1)
                    {
                        pl_Ext.Text += ":";
                    }
                }
                catch
                {
                    // Any exception while setting or checking the text leaves the caption empty.
                    pl_Ext.Text = string.Empty;
                }
            }
        }
        /// <summary>
        /// For help text
        /// </summary>
        public string ResourceHelp
        {
            set
            {
                try
                {
                    pl_Ext.HelpText = value;
                }
                catch
                {
                    // A failure to set the help text leaves it empty.
                    pl_Ext.HelpText = string.Empty;
                }
            }
        }
    }
}
