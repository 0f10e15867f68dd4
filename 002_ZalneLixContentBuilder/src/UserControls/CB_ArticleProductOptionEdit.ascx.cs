/*
 * Creates or updates one option of a product post. The option id and post id come from the
 * request; an option id of -1 means a new option, and only an existing option is loaded into the
 * form on the first load. Saving checks that view order and price parse, that the name is not
 * blank, and that no other option of the same post has the same name ignoring case. It then
 * inserts or updates the row and returns to the recorded referrer. Each failed check shows its
 * message in _lblInvalidOption and keeps the user on the page.
 */
using System;
using System.Linq;
using ZalneLix.ContentBuilder.LINQ;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Services.Localization;
using DotNetNuke.Entities.Modules.Actions;
using System.Data.Linq;


namespace ZalneLix.ContentBuilder.UserControls
{
    /// <summary>
    ///		Edits a single option of a product.
    /// </summary>
    public partial class CB_ArticleProductOptionEdit : PortalModuleBase
    {
        #region Private Members
        /// <summary>
        /// Option being edited; -1 when the request has no option id, which makes bindData skip
        /// loading and save insert a new row.
        /// </summary>
        private int _mItemId = -1;
        /// <summary>
        /// Post the option belongs to; it limits the name uniqueness check and is written to the
        /// row on save.
        /// </summary>
        private int _mPostId = -1;

        private void page_Load(object sender, EventArgs e)
        {
            try
            {
                if (Request[Consts._c_OptionId] != null)
                    _mItemId = Convert.ToInt32(Request[Consts._c_OptionId]);

                if (Request[Consts._c_PostId] != null)
                    _mPostId = Convert.ToInt32(Request[Consts._c_PostId]);

                if (!Page.IsPostBack)
                {
                    // Recorded once, so Cancel and Save return to the page that opened the editor
                    // even after postbacks.
                    ViewState["UrlRefferer3"] = Request.UrlReferrer;
                    loadFromResources();
                    // Runs after loadFromResources; for a new option it returns at once and leaves
                    // the form at its control defaults.
                    bindData();
                }
            }
            catch (Exception exc)
            {
                // Module failed to load
                DotNetNuke.Services.Exceptions.Exceptions.ProcessModuleLoadException(this, exc);
            }
        }
        #endregion

        #region Web Form Designer generated code
        public ModuleActionCollection ModuleActions
        {
            get
            {
                var actions = new ModuleActionCollection {{ GetNextActionID(), Localization.GetString( "CreateList.Action", LocalResourceFile ), ModuleActionType.AddContent, "", "", EditUrl( "CreateEditList" ), false, DotNetNuke.Security.SecurityAccessLevel.Edit, true, false }};
                return actions;
            }
        }


        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void initializeComponent()
        {
            Load += new EventHandler(page_Load);
            _btnSave.Click += new EventHandler(btnSave_Click);
            _btnCancel.Click += new EventHandler(btnCancel_Click);
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// cancel and return to reffer page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Leaves the editor without saving, going back to the stored referrer or to the
            // portal's default page.
            if (ViewState["UrlRefferer3"] != null)
            {
                Response.Redirect(ViewState["UrlRefferer3"].ToString(), true);
            }
            else
            {
                Response.Redirect(DotNetNuke.Common.Globals.NavigateURL(), true);
            }

        }

        /// <summary>
        /// save changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Resets the button and error texts and hides the label, so a message from an earlier
            // failed save is cleared before validation.
            loadFromResources();
            int result;
            // View order must parse as an integer: "3" passes, while "3.5" or an empty box shows
            // the error and stops.
            var isValid = int.TryParse(_txtViewOrder.Text, out result);
            if (!isValid)
            {
                _lblInvalidOption.Text = "View Order has invalid value";
                _lblInvalidOption.Visible = true;
                return;
            }
            decimal price;
            // Price is parsed as a decimal using the current culture; the value is parsed again
            // later when the row is filled.
            if (!decimal.TryParse(_txbPrice.Text, out price))
            {
                _lblInvalidOption.Text = "Price has invalid value";
                _lblInvalidOption.Visible = true;
                return;
            }
            // A blank or whitespace-only name skips all database work.
            if(_txtOptionName.Text.Trim() != "")
            {
                using (var occd = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
                {
                    int tempId = _mItemId;
                    // On failure isUnique has already put its localized message on the label, so
                    // this only stops.
                    var unique = isUnique(tempId, _txtOptionName.Text.Trim());
                    if(!unique) {
                        return;
                    }
                    var queryItem =
                        (from cc in occd.ZalneLix_CB_ProductOptions where cc.OptionId == tempId select cc);



                    // When no option has this id, a new row is built from the form; otherwise the
                    // single matching row is updated in place.
                    if (queryItem.Count() < 1)
                    {
                        var tempItem = new ZalneLix_CB_ProductOption
                                           {
                                               OptionName = _txtOptionName.Text.Trim(),
                                               Active = _chkActive.Checked,
                                               AdditionalPrice = Convert.ToDecimal(_txbPrice.Text),
                                               AddTextBox = _chkAddTextBox.Checked,
                                               TextBoxMessage = _txtTextBoxMessage.Text.Trim(),
                                               IsDefault = _chkIsDefault.Checked,
                                               Display = _txtDisplay.Text.Trim(),
                                               PostId = _mPostId,
                                               ViewOrder = Convert.ToInt32(_txtViewOrder.Text.Trim()),
                                           };
                        // DomainsNo is set only when text is given; a blank box leaves the new
                        // row's default, or keeps the stored value when updating.
                        if (!string.IsNullOrEmpty(_txtDomainsNo.Text))
                            tempItem.DomainsNo = Convert.ToInt32(_txtDomainsNo.Text);
                        occd.ZalneLix_CB_ProductOptions.InsertOnSubmit(tempItem);
                    }
                    else
                    {
                        ///get first because it is only one
                        var tempItem = queryItem.Single();
                        tempItem.OptionName = _txtOptionName.Text.Trim();
                        tempItem.Active = _chkActive.Checked;
                        tempItem.AdditionalPrice = Convert.ToDecimal(_txbPrice.Text);
                        tempItem.AddTextBox = _chkAddTextBox.Checked;
                        tempItem.TextBoxMessage = _txtTextBoxMessage.Text.Trim();
                        tempItem.IsDefault = _chkIsDefault.Checked;
                        tempItem.Display = _txtDisplay.Text.Trim();
                        tempItem.PostId = _mPostId;
                        tempItem.ViewOrder = Convert.ToInt32(_txtViewOrder.Text.Trim());
                        if (!string.IsNullOrEmpty(_txtDomainsNo.Text))
                            tempItem.DomainsNo = Convert.ToInt32(_txtDomainsNo.Text);
                    }

                    // One SubmitChanges writes either the queued insert or the changes the context
                    // tracked on the row loaded by Single.
                    occd.SubmitChanges();
                }

                // Returns to the referrer after a successful save; Redirect with true ends the
                // request here.
                if (ViewState["UrlRefferer3"] != null)
                {
                    Response.Redirect(ViewState["UrlRefferer3"].ToString(), true);
                }
                else
                {
                    Response.Redirect(DotNetNuke.Common.Globals.NavigateURL(), true);
                }
                return;
            }
            // Reached only for a blank name; the label then shows the localized text that
            // loadFromResources set at the start of the save.
            this._lblInvalidOption.Visible = true;
        }

        #endregion

        #region Base Method Implementations
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            initializeComponent();
        }
        #endregion

        #region Methods
        /// <summary>
        /// load localized texts
        /// </summary>
        private void loadFromResources()
        {
            _btnCancel.Text = Localization.GetString("_btnCancel.Text", LocalResourceFile);
            _btnSave.Text = Localization.GetString("_btnSave.Text", LocalResourceFile);
            _lblInvalidOption.Text = Localization.GetString("_lblInvalidOption.Text", LocalResourceFile);
            this._lblInvalidOption.Visible = false;
        }

        /// <summary>
        /// bind data for option
        /// </summary>
        private void bindData()
        {
            // A new option has nothing to load.
            if (_mItemId == -1)
                return;

            using (var occd = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {
                // An id with no matching row gives null, and the property reads below then throw,
                // which page_Load's catch reports as a module load failure.
                var query =
                    (from cc in occd.ZalneLix_CB_ProductOptions where cc.OptionId == _mItemId select cc).
                        SingleOrDefault();

                _txtOptionName.Text = query.OptionName;
                _chkActive.Checked = query.Active;
                // The price is shown with two decimals, so 5 appears as "5.00".
                _txbPrice.Text = query.AdditionalPrice.ToString("0.00");
                _chkAddTextBox.Checked = query.AddTextBox;
                _txtTextBoxMessage.Text = query.TextBoxMessage;
                _chkIsDefault.Checked = query.IsDefault;
                _txtDisplay.Text = query.Display;
                _txtViewOrder.Text = query.ViewOrder.ToString();
                _txtDomainsNo.Text = query.DomainsNo.ToString();

            }
        }

        /// <summary>
        /// checks for uniqueness
        /// </summary>
        /// <param name="pId"></param>
        /// <param name="pValueToCheck"></param>
        /// <returns></returns>
        private bool isUnique(int pId, string pValueToCheck)
        {
            bool _isUnique = true;

            using (var dc = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {
                // For a new option, any option of the post with the same name fails the check.
                // When editing, the option's own row is left out, so keeping its name passes.
                // Example: saving option 7 "Gold" as "gold" passes, but fails if option 9 of the
                // same post is named "GOLD".
                if (pId == -1)
                {
                    var _theOptions = (from u in dc.ZalneLix_CB_ProductOptions
                                       where u.OptionName.ToLower() == pValueToCheck.ToLower() && u.PostId == _mPostId
                                       select u) as IQueryable<ZalneLix_CB_ProductOption>;

                    if (_theOptions.Count() > 0)
                    {
                        // Puts the localized nonUnique message on the label; btnSave_Click relies
                        // on this, as it shows no text of its own for this case.
                        _lblInvalidOption.Text = Localization.GetString("nonUnique", LocalResourceFile);
                        _lblInvalidOption.Visible = true;
                        _isUnique = false;
                    }
                }
                else //This is for editing an existing item
                {
                    var _theOptions = (from u in dc.ZalneLix_CB_ProductOptions
                                       where
                                           u.OptionName.ToLower() == pValueToCheck.ToLower() && u.OptionId != pId &&
                                           u.PostId == _mPostId
                                       select u) as IQueryable<ZalneLix_CB_ProductOption>;

                    if (_theOptions.Count() > 0)
                    {
                        _lblInvalidOption.Text = Localization.GetString("nonUnique", LocalResourceFile);
                        _lblInvalidOption.Visible = true;
                        _isUnique = false;
                    }
                }

            }
            // True unless a same-named option was found in this post.
            return _isUnique;
        }


        #endregion
    }
}
