/*
 * Edits one tab of the article template kept in session under C_SESSION_TEMPLATE_OBJECT, or adds a
 * new tab. A Guid query value, read on every request, picks the tab; with none, Update creates a
 * tab instead. The available list starts from SESSION_COLUMNS_ALL minus every column already used
 * by any tab, and the selected list holds the edited tab's columns. Arrow buttons move entries
 * between the lists and reorder the selected one. Update writes the name and selected columns into
 * the session template and returns to the referrer recorded on first load.
 */
using System;
using System.Collections;
using System.Web.UI.WebControls;

using DotNetNuke.UI.Skins;
using DotNetNuke.Services.Localization;

namespace ZalneLix.ContentBuilder
{
    public class CB_TemplatesAddContentTabEdit : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        protected System.Web.UI.WebControls.TextBox txtTemplateName;
        protected System.Web.UI.WebControls.LinkButton lnkUpdate;
        protected System.Web.UI.WebControls.LinkButton lnkCancel;
        protected System.Web.UI.WebControls.ListBox lbxAvailableColumns;
        protected System.Web.UI.WebControls.ListBox lbxSelectedColumns;
        protected System.Web.UI.WebControls.ImageButton btnLeft;
        protected System.Web.UI.WebControls.ImageButton btnRight;
        protected System.Web.UI.WebControls.ImageButton _btnUp;
        protected System.Web.UI.WebControls.ImageButton _btnDown;

        #region Private Declaration
        /// <summary>
        /// Empty means a new tab is being created. It is set from the query string on every
        /// request, postbacks included, so the click handlers see it.
        /// </summary>
        private string mGuid = string.Empty;
        #endregion

        #region Event Issues
        private void Page_Load(System.Object sender, System.EventArgs e)
        {
            if (Request["Guid"] != null)
            {
                this.mGuid = Request["Guid"].ToString();
            }

            if (!(IsPostBack))
            {
                #region UrlReferrer
                try
                {
                    // Request.UrlReferrer is null when no referrer is sent, and the resulting
                    // exception stores an empty string instead. The value is kept in ViewState so
                    // Update and Cancel can return there on later postbacks.
                    ViewState["UrlReferrer"] = Request.UrlReferrer.ToString();
                }
                catch
                {
                    ViewState["UrlReferrer"] = "";
                }
                #endregion
                if (this.mGuid != string.Empty && Session["C_SESSION_TEMPLATE_OBJECT"] != null)
                {
                    ArticleTemplateXML myTemplate = (ArticleTemplateXML)Session["C_SESSION_TEMPLATE_OBJECT"];

                    // Every tab is checked, so if more than one carried this Guid, the last one's
                    // name is shown.
                    foreach (ArticleTemplateXMLTab xTab in myTemplate.Tabs)
                    {
                        if (string.Equals(xTab.Guid, this.mGuid))
                        {
                            txtTemplateName.Text = xTab.Name;
                        }
                    }
                }
                BindAllColumns();
                BindSelectColumns();
                
            }
        }

        #region " Web Form Designer Generated Code "

        protected override void OnInit(EventArgs e)
        {
            //
            //CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
        #endregion
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.lnkUpdate.Click += new EventHandler(lnkUpdate_Click);
            this.lnkCancel.Click += new EventHandler(lnkCancel_Click);
            this.btnLeft.Click += new System.Web.UI.ImageClickEventHandler(btnLeft_Click);
            this.btnRight.Click += new System.Web.UI.ImageClickEventHandler(btnRight_Click);
            this._btnUp.Click += new System.Web.UI.ImageClickEventHandler(_btnUp_Click);
            this._btnDown.Click += new System.Web.UI.ImageClickEventHandler(_btnDown_Click);
            
        }
        private void lnkUpdate_Click(object sender, System.EventArgs e)
        {
            if (Session["C_SESSION_TEMPLATE_OBJECT"] != null)
            {
                ArticleTemplateXML myTemplate = (ArticleTemplateXML)Session["C_SESSION_TEMPLATE_OBJECT"];

                if (this.mGuid != string.Empty)
                {
                    foreach (ArticleTemplateXMLTab xTab in myTemplate.Tabs)
                    {
                        // The tab whose Guid equals C_APPROVE_TAB_CONTENT_GUID is never modified
                        // here, even when it is the one being edited.
                        if (string.Equals(xTab.Guid, this.mGuid)
                            && !string.Equals(Consts.C_APPROVE_TAB_CONTENT_GUID, this.mGuid))
                        {
                            xTab.Name = txtTemplateName.Text.Trim();

                            // Columns are rebuilt from scratch in list order with IDs 1, 2, 3 and
                            // so on. Each type is looked up by column name through the controller.
                            xTab.Columns.Clear();
                            BAL.ZalneLix_CB_TemplateColumnsController myController = new BAL.ZalneLix_CB_TemplateColumnsController();
                            Int32 i = 1;
                            foreach (ListItem lbxItem in lbxSelectedColumns.Items)
                            {
                                ArticleTemplateXMLColumn myTemplateXMLColumn = new ArticleTemplateXMLColumn();
                                myTemplateXMLColumn.Name = lbxItem.Text;
                                myTemplateXMLColumn.Type = myController.GetItem(lbxItem.Text).ColumnType;
                                myTemplateXMLColumn.ID = i;
                                i++;

                                xTab.Columns.Add(myTemplateXMLColumn);

                            }
                        }
                    }
                }
                else
                {
                    #region Insert a new tab

                    // A new tab gets a fresh Guid, an ID of Count - 1, and is inserted at index
                    // Count - 1, before the last tab. With three tabs, the new one gets ID 2 and
                    // lands at index 2, pushing the former last tab to index 3.
                    mGuid = Guid.NewGuid().ToString();

                    ArticleTemplateXMLTab newTab = new ArticleTemplateXMLTab();

                    newTab.ID = myTemplate.Tabs.Count - 1;
                    newTab.Name = txtTemplateName.Text.Trim();

                    newTab.Guid = mGuid;
                    BAL.ZalneLix_CB_TemplateColumnsController myController = new BAL.ZalneLix_CB_TemplateColumnsController();
                    Int32 i = 1;
                    foreach (ListItem lbxItem in lbxSelectedColumns.Items)
                    {
                        ArticleTemplateXMLColumn myTemplateXMLColumn = new ArticleTemplateXMLColumn();
                        myTemplateXMLColumn.Name = lbxItem.Text;
                        myTemplateXMLColumn.Type = myController.GetItem(lbxItem.Text).ColumnType;
                        myTemplateXMLColumn.ID = i;
                        i++;

                        newTab.Columns.Add(myTemplateXMLColumn);
                    }

                    myTemplate.Tabs.Insert(myTemplate.Tabs.Count - 1, newTab);

                    #endregion Insert a new tab
                }
                // Stores the template back under the same key. With no template in session nothing
                // changes and the click only redirects.
                Session["C_SESSION_TEMPLATE_OBJECT"] = myTemplate;
            }

            // Returns to the referrer saved on first load and ends the response.
            Response.Redirect(ViewState["UrlReferrer"].ToString(), true);
        }
        private void lnkCancel_Click(object sender, System.EventArgs e)
        {
            Response.Redirect(ViewState["UrlReferrer"].ToString(), true);
        }
        #endregion

        private void BindAllColumns()
        {
            // SESSION_COLUMNS_ALL must hold objects with a ColumnName property, which is used as
            // both value and text.
            ArrayList myAllColumns = (ArrayList)Session["SESSION_COLUMNS_ALL"];
            ArticleTemplateXML myTemplate = (ArticleTemplateXML)Session["C_SESSION_TEMPLATE_OBJECT"];

            lbxAvailableColumns.DataValueField = "ColumnName";
            lbxAvailableColumns.DataTextField = "ColumnName";
            lbxAvailableColumns.DataSource = myAllColumns;
            lbxAvailableColumns.DataBind();

            // Without a session template, every column stays available.
            if (myTemplate == null)
                return;

            // Columns used by any tab, including the one being edited, are removed. The edited
            // tab's own columns appear in the selected list instead.
            foreach (ArticleTemplateXMLTab xTab in myTemplate.Tabs)
            {
                foreach (ArticleTemplateXMLColumn myColumn in xTab.Columns)
                {
                    ListItem li = lbxAvailableColumns.Items.FindByValue(myColumn.Name);

                    if (li != null)
                    {
                        lbxAvailableColumns.Items.Remove(li);
                    }
                }
            }
        }
        private void BindSelectColumns()
        {
            BAL.ZalneLix_CB_TemplateColumnsController myController = new BAL.ZalneLix_CB_TemplateColumnsController();
            ArticleTemplateXML myTemplate = (ArticleTemplateXML)Session["C_SESSION_TEMPLATE_OBJECT"];
            // The result follows the edited tab's column order, each name matched against the
            // controller's full list. A tab column whose name is not in that list is left out.
            ArrayList myAllColumns = myController.GetAll();
            ArrayList mySelectColumns = new ArrayList();

            if (this.mGuid != string.Empty && myTemplate != null)
            {
                foreach (ArticleTemplateXMLTab xTab in myTemplate.Tabs)
                {
                    foreach (ArticleTemplateXMLColumn myColumn in xTab.Columns)
                    {
                        // Only the tab whose Guid matches contributes. With an empty mGuid or no
                        // template, the list is bound empty.
                        if (string.Equals(xTab.Guid, this.mGuid))
                        {
                            foreach (BAL.ZalneLix_CB_TemplateColumnsInfo cbColumn in myAllColumns)
                            {
                                if (string.Equals(cbColumn.ColumnName, myColumn.Name))
                                {
                                    mySelectColumns.Add(cbColumn);
                                }
                            }
                        }

                    }
                }
            }

            lbxSelectedColumns.DataValueField = "ColumnName";
            lbxSelectedColumns.DataTextField = "ColumnName";
            lbxSelectedColumns.DataSource = mySelectColumns;
            lbxSelectedColumns.DataBind();
        }

        protected void btnLeft_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // SelectedValue is empty when nothing is selected, so the click does nothing.
            if (lbxSelectedColumns.SelectedValue != String.Empty)
            {
                ListItem li = lbxSelectedColumns.SelectedItem;
                if (li != null)
                {
                    lbxSelectedColumns.Items.Remove(li);
                    // Deselected before adding so the target list does not receive a second
                    // selected item, and the same is done in btnRight_Click.
                    li.Selected = false;
                    lbxAvailableColumns.Items.Add(li);
                }
            }
        }

        protected void btnRight_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (lbxAvailableColumns.SelectedValue != String.Empty)
            {
                ListItem li = lbxAvailableColumns.SelectedItem;
                if (li != null)
                {
                    lbxAvailableColumns.Items.Remove(li);
                    li.Selected = false;
                    lbxSelectedColumns.Items.Add(li);
                }
            }
        }
        /// <summary>
        /// Moves the selected entry one step by swapping its Value and Text with its neighbour
        /// rather than moving ListItem objects, then moves the selection along. Any direction other
        /// than up counts as down.
        /// </summary>
        void listbox_move(string direction)
        {
            // Checking selected item
            if (lbxSelectedColumns.SelectedIndex == - 1)
                return; // No selected item - nothing to do
            // Calculate index offset using move direction
            int newIndex = lbxSelectedColumns.SelectedIndex;
            // newIndex is reused as an offset of -1 or +1, not as a target index.
            if (direction == "up")
                newIndex = -1;
            else
                newIndex = 1;

            // Checking bounds of the range
            if (lbxSelectedColumns.SelectedIndex + newIndex < 0 ||
                lbxSelectedColumns.SelectedIndex + newIndex > lbxSelectedColumns.Items.Count - 1)
                return;

            // Example: items A, B, C with B selected at index 1, moving up. The bounds check
            // passes since 0 is in range, the swap gives B, A, C, and the selection moves to index
            // 0, still on B. Moving A up from index 0 returns at the bounds check.
            string columnName = lbxSelectedColumns.Items[lbxSelectedColumns.SelectedIndex].Value;
            string text = lbxSelectedColumns.Items[lbxSelectedColumns.SelectedIndex].Text;

            lbxSelectedColumns.Items[lbxSelectedColumns.SelectedIndex].Value = lbxSelectedColumns.Items[lbxSelectedColumns.SelectedIndex + newIndex].Value;
            lbxSelectedColumns.Items[lbxSelectedColumns.SelectedIndex].Text = lbxSelectedColumns.Items[lbxSelectedColumns.SelectedIndex + newIndex].Text;

            lbxSelectedColumns.Items[lbxSelectedColumns.SelectedIndex + newIndex].Value = columnName;
            lbxSelectedColumns.Items[lbxSelectedColumns.SelectedIndex + newIndex].Text = text;
            // Restore selection
            lbxSelectedColumns.SelectedIndex = lbxSelectedColumns.SelectedIndex + newIndex;
        }

        private void _btnDown_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            listbox_move("down");
        }

        private void _btnUp_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            listbox_move("up");
        }
    }
}
