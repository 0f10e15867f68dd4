/*
 * Shows the product options of one post (ItemId) in a grid ordered by ViewOrder, deletes an option
 * straight from the grid, and redirects to separate edit and role pages for editing. Assigning
 * ItemId rebinds the grid at once, and the first non-postback load binds it too. Saving checks the
 * view order and price, checks that the name is unique without regard to case, and then inserts or
 * updates one row. Whether it inserts or updates depends on the option id kept in Session under
 * Consts._c_OptionId. Cancel and a successful save both clear that session value.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Transactions;
using DotNetNuke.Entities.Users;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Security;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Security.Roles;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using System.Linq;
using ZalneLix.ContentBuilder.LINQ;



namespace ZalneLix.ContentBuilder.UserControls
{

    public class CB_ArticleProductOptions : PortalModuleBase
    {
        protected GridView _grdList;
        protected LinkButton _btnCreateOption;
        protected Panel _pnlCreateEditOption;
        protected LinkButton _btnCancel;
        protected LinkButton _btnSave;
        protected TextBox _txtOptionName;
        protected Label _lblInvalidOption;
        protected CheckBox _chkIsDefault;
        protected CheckBox _chkAddTextBox;
        protected CheckBox _chkActive;
        protected TextBox _txbPrice;
        protected TextBox _txtViewOrder;
        protected TextBox _txtDisplay;
        protected TextBox _txtTextBoxMessage;

        /// <summary>
        /// Backing field for ItemId. The setter calls bindData on every assignment, so _grdList
        /// must already exist when the host sets ItemId.
        /// </summary>
        private int _mItemId;
        public int ItemId
        {
            get { return _mItemId; }
            set
            {
                _mItemId = value; 
                bindData();
            }
        }

        private void page_Load(object sender, EventArgs e)
        {
            try
            {
                // Binds only on the first request. On postbacks the grid comes back from view
                // state, and the handlers below rebind it after paging or deleting.
                if (!Page.IsPostBack)
                {
                    this.loadFromResources();
                    this.bindData();
                }
            }
            catch (Exception exc)
            {
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        protected void GrdListRowDataBound(object sender, GridViewRowEventArgs e)
        {

        }

        protected void GrdListPageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The grid keeps no data source between requests, so after setting the new page index
            // the query is run again.
            _grdList.PageIndex = e.NewPageIndex;
            bindData();
        }

        protected void GrdListRowCommand(object sender, GridViewCommandEventArgs e)
        {
            // CommandArgument is parsed before the switch, so every command, "Downloads" included,
            // must carry an integer OptionId or int.Parse throws.
            int number = int.Parse(e.CommandArgument.ToString());
            switch (e.CommandName)
            {
                case ("Downloads"):
                    break;
                case ("RolesOption"):
                    // Passes both the option id and the post id to the roles page. Redirect with
                    // endResponse true stops the request, so the break after it is not reached.
                    string editUrl1 = EditUrl(Consts._c_OptionId, number.ToString(), "CB_ArticleOptionRolesEdit", Consts._c_PostId, ItemId.ToString());
                    Response.Redirect(editUrl1, true);
                    break;
                case ("EditOption"):
                    string editUrl = EditUrl(Consts._c_OptionId, number.ToString(), "CB_ArticleProductOptionEdit", Consts._c_PostId, ItemId.ToString());
                    Response.Redirect(editUrl, true);
                    break;
                case ("DeleteOption"):
                    // Single throws when no option has this id, for example one already deleted in
                    // another request. The scope is then not completed and the delete rolls back.
                    using (CBClassesDataContext db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
                    using (TransactionScope scope = new TransactionScope())
                    {
                        ZalneLix_CB_ProductOption choiceOption = db.ZalneLix_CB_ProductOptions.Single(c => c.OptionId == number);
                        db.ZalneLix_CB_ProductOptions.DeleteOnSubmit(choiceOption);
                        db.SubmitChanges();
                        scope.Complete();
                    }
                    // Rebinds after the context is disposed so the grid no longer shows the
                    // deleted row.
                    this.bindData();
                    break;
                default:
                    break;
            }
        }

        public ModuleActionCollection ModuleActions
        {
            get
            {
                ModuleActionCollection actions = new ModuleActionCollection();

              
                    // Adds one Add Content menu action, shown only to users with Edit access, that
                    // links to the control key "CreateEditList".
                    actions.Add(GetNextActionID(), Localization.GetString("CreateList.Action", LocalResourceFile),
                            ModuleActionType.AddContent, string.Empty, string.Empty, EditUrl("CreateEditList"),
                            false, SecurityAccessLevel.Edit,
                            true, false);
                
                return actions;
            }
        }
        
        #region - Web Form Designer generated code -

        private void initializeComponent()
        {
            // page_Load is private and has no automatic wiring, so it and the grid and button
            // handlers are attached here.
            Load += new EventHandler(this.page_Load);
            _grdList.RowDataBound += new GridViewRowEventHandler(GrdListRowDataBound);
            _grdList.RowCommand += new GridViewCommandEventHandler(GrdListRowCommand);
            _btnCreateOption.Click += new EventHandler(btnCreateOption_Click);
            _btnSave.Click += new EventHandler(btnSave_Click);
            _btnCancel.Click += new EventHandler(btnCancel_Click);
           
            this._grdList.PageIndexChanging += new GridViewPageEventHandler(this.GrdListPageIndexChanging);
         
        }

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: this call is required by the ASP.NET Web Form Designer
            //
            base.OnInit(e);
            // Attaches the handlers after base.OnInit, before Load fires, so page_Load runs on
            // every request.
            initializeComponent();
        }
        #endregion

        #region ButtonClicks
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this._pnlCreateEditOption.Visible = false;
            // Clearing the stored option id means the next save inserts a new option instead of
            // updating the old one.
            Session[Consts._c_OptionId] = null;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Resets _lblInvalidOption to its resource text and hides it, so a message from an
            // earlier attempt does not linger when this save succeeds.
            this.loadFromResources();
            int res;
            // ViewOrder and the price are checked up front, before any conversion.
            if (!int.TryParse(_txtViewOrder.Text, out res))
            {
                this._lblInvalidOption.Text = "View Order has invalid value";
                this._lblInvalidOption.Visible = true;
                return;
            }
            // The price is parsed with the current culture. For example, "2.50" passes, and "abc"
            // shows "Price has invalid value" and stops the save.
            decimal price;
            if (!decimal.TryParse(_txbPrice.Text, out price))
            {
                this._lblInvalidOption.Text = "Price has invalid value";
                this._lblInvalidOption.Visible = true;
                return;
            }
            // A name that is blank after trimming skips the database and shows _lblInvalidOption
            // with the text loadFromResources just set.
            if (this._txtOptionName.Text.Trim() != Null.NullString)
            {


                using (CBClassesDataContext db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
                {


                    // -1 means no option is being edited. A value in Session is taken as the
                    // OptionId of the option being edited.
                    int tempId = -1;
                    if (Session[Consts._c_OptionId] != null)
                        tempId = Convert.ToInt32(Session[Consts._c_OptionId]);

                    // On a clash isUnique has already set and shown the error label, so the save
                    // simply stops.
                    if (!isUnique(tempId, this._txtOptionName.Text.Trim()))
                        return;




                    var q = from cc in db.ZalneLix_CB_ProductOptions where cc.OptionId == tempId select cc;
                    // When no row has tempId, as with -1 when no row uses that id, a new option is
                    // inserted for ItemId. Otherwise the single match is overwritten in place.
                    if (q.Count() < 1)
                    {

                        ZalneLix_CB_ProductOption newEntity = new ZalneLix_CB_ProductOption
                            {
                                OptionName = _txtOptionName.Text.Trim(),
                                Active = this._chkActive.Checked,
                                AdditionalPrice = Convert.ToDecimal(_txbPrice.Text),
                                AddTextBox = this._chkAddTextBox.Checked,
                                TextBoxMessage = this._txtTextBoxMessage.Text.Trim(),
                                IsDefault = this._chkIsDefault.Checked,
                                Display = this._txtDisplay.Text.Trim(),
                                PostId = ItemId,
                                ViewOrder = Convert.ToInt32(this._txtViewOrder.Text.Trim()),

                            };

                        db.ZalneLix_CB_ProductOptions.InsertOnSubmit(newEntity);

                    }
                    else
                    {
                        ZalneLix_CB_ProductOption db_c_option = q.Single();
                        db_c_option.OptionName = _txtOptionName.Text.Trim();
                        db_c_option.Active = this._chkActive.Checked;
                        db_c_option.AdditionalPrice = Convert.ToDecimal(_txbPrice.Text);
                        db_c_option.AddTextBox = this._chkAddTextBox.Checked;
                        db_c_option.TextBoxMessage = this._txtTextBoxMessage.Text.Trim();
                        db_c_option.IsDefault = this._chkIsDefault.Checked;
                        db_c_option.Display = this._txtDisplay.Text.Trim();
                        db_c_option.PostId = ItemId;
                        db_c_option.ViewOrder = Convert.ToInt32(this._txtViewOrder.Text.Trim());

                    }
                    // One SubmitChanges commits either the insert or the update.
                    db.SubmitChanges();
                }
                // Rebinds after the context is disposed, then hides the form panel and clears the
                // session id so the form starts fresh.
                bindData();
                this._pnlCreateEditOption.Visible = false;
                Session[Consts._c_OptionId] = null;
            }
            else
            {
                this._lblInvalidOption.Visible = true;
            }
        }

        private void btnCreateOption_Click(object sender, EventArgs e)
        {
            // Only the post id is passed, so the edit page opens with no option id, for a new
            // option.
            var editUrl = EditUrl(Consts._c_PostId, ItemId.ToString(), "CB_ArticleProductOptionEdit");
            Response.Redirect(editUrl, true);
        }

        #endregion

        #region Load
        private void loadFromResources()
        {
            // Text comes from this fixed resource path. isUnique reads its "nonUnique" message
            // from LocalResourceFile instead.
            var resourceFile = "~/DesktopModules/ZalneLix.CB.ArticleBrowser/UserControls/App_LocalResources/_ctlCB_ArticleProductOptions";

            this._btnCreateOption.Text = Localization.GetString("_btnCreateOption.Text", resourceFile);
            this._btnCancel.Text = Localization.GetString("_btnCancel.Text", resourceFile);
            this._btnSave.Text = Localization.GetString("_btnSave.Text", resourceFile);
            this._lblInvalidOption.Text = Localization.GetString("_lblInvalidOption.Text", resourceFile);
            _lblInvalidOption.Visible = false;
        }
        #endregion
        #region bindData
         private void bindData()
        {
         
            using (CBClassesDataContext db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {
                // The query is deferred, so DataBind must enumerate it inside the using block,
                // while the context is still open.
                var q = from s in db.ZalneLix_CB_ProductOptions where s.PostId == ItemId orderby s.ViewOrder select s;
                _grdList.DataSource = q;
                _grdList.DataBind();
            }
        }
        #endregion
        #region isUnique
        /// <summary>
        /// Returns false and shows the error label when another option already has the same name,
        /// compared in lower case. The check runs across all options, not just those of ItemId.
        /// </summary>
        private bool isUnique(int pId, string pValueToCheck)
         {
             bool res = true;
             using (CBClassesDataContext db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
             {
                 
                 //Check if OptionName isn't already in the database
                  if (pId == -1)
                 {
                     var q = from cc in db.ZalneLix_CB_ProductOptions where cc.OptionName.ToLower() == pValueToCheck.ToLower() select cc;
                     if (q.Count() > 0)
                     {
                         this._lblInvalidOption.Text = DotNetNuke.Services.Localization.Localization.GetString("nonUnique", this.LocalResourceFile);
                         this._lblInvalidOption.Visible = true;
                         res = false;
                     }
                 }
                 else
                 {
                     // Excludes the option being edited. For example, renaming option 7 from "Red"
                     // to "red" passes, but it fails if another row is named "RED".
                     var q = from cc in db.ZalneLix_CB_ProductOptions where cc.OptionName.ToLower() == pValueToCheck.ToLower() && cc.OptionId != pId select cc;
                     if (q.Count() > 0)
                     {
                         this._lblInvalidOption.Text = DotNetNuke.Services.Localization.Localization.GetString("nonUnique", this.LocalResourceFile);
                         this._lblInvalidOption.Visible = true;
                         res = false;
                     }
                 }
             }
             return res;
        }
        #endregion
    }
}
