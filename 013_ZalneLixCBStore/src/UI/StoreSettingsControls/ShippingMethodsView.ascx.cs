/*
 * Lists shipping methods in a paged grid sorted by name, and lets editors create, edit and delete
 * them through a panel on the same control. The id of the method being edited is kept in Session
 * under Consts._c_ShippingMethodId between postbacks. The grid's Edit command sets that id, Create
 * and Cancel clear it, and Save reads it to choose between insert and update. Each database
 * operation opens and disposes its own CBClassesDataContext. All event handlers are attached in
 * OnInit through initializeComponent.
 */
namespace ZalneLix.CB.Store.UI.StoreSettingsControls
{
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using ZalneLix.ContentBuilder;
    using ZalneLix.ContentBuilder.LINQ;
    using DotNetNuke.Entities.Modules.Actions;
    using DotNetNuke.Services.Exceptions;
    using DotNetNuke.Services.Localization;

    /// <summary>
    /// The protected control fields must be populated from the markup before OnInit runs, because
    /// initializeComponent dereferences them there.
    /// </summary>
    public class ShippingMethodsView : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        #region Controls

        protected GridView _grdList;
        protected LinkButton _btnCreateShippingMethod;
        protected LinkButton _btnCancel;
        protected LinkButton _btnSave;
        protected Panel _pnlCreateEditShippingMethod;
        protected TextBox _txtShippingMethodName;
        protected TextBox _txtShippingMethodDescription;
        protected TextBox _txtShippingMethodPrice;
        /// <summary>
        /// One label carries every validation message: the default text, an invalid price, a
        /// non-unique name and a refused delete.
        /// </summary>
        protected Label _lblInvalidShippingMethod;

        #endregion

        #region Events

        /// <summary>
        /// Page Load Event
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void page_Load(object sender, EventArgs e)
        {
            try
            {
                // Resource texts and the grid are loaded only on the first request; handlers that
                // change data call bindData themselves.
                if (!this.Page.IsPostBack)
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
            // The grid has no kept data source, so it has to be rebound after the index changes;
            // clicking the second page gives NewPageIndex 1.
            this._grdList.PageIndex = e.NewPageIndex;
            this.bindData();
        }

        protected void GrdListRowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Every command reaching this handler is parsed as an integer id before its name is
            // checked.
            int id = int.Parse(e.CommandArgument.ToString());
            switch (e.CommandName)
            {
                case "EditShippingMethod":
                    // Also hides the validation label, clearing any earlier message.
                    this.loadFromResources();
                    // With this id in Session, the next Save updates this row instead of inserting
                    // a new one.
                    this.Session[Consts._c_ShippingMethodId] = id;
                    using (CBClassesDataContext db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
                    {
                        // Single throws if no row or more than one row has this id.
                        ZalneLix_CB_ShippingMethod sm = db.ZalneLix_CB_ShippingMethods.Single(c => c.ShippingMethodId == id);
                        this._txtShippingMethodName.Text = sm.ShippingMethodName;
                        this._txtShippingMethodDescription.Text = sm.ShippingMethodDescription;
                        // Shows two decimals, so a price of 5.5 appears as "5.50".
                        this._txtShippingMethodPrice.Text = string.Format("{0:0.00}", sm.Price);
                    }

                    this._pnlCreateEditShippingMethod.Visible = true;
                    break;
                case "DeleteShippingMethod":
                    using (CBClassesDataContext db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
                    {
                        var o = from or in db.ZalneLix_CB_Orders where or.ShippingMethodId == id select or;
                        // A method referenced by any order is not deleted; the message is shown
                        // and the grid is refreshed unchanged.
                        if (o.Count() > 0)
                        {
                            this._lblInvalidShippingMethod.Text = Localization.GetString("cantDelete.Text", this.LocalResourceFile);
                            this._lblInvalidShippingMethod.Visible = true;
                            this.bindData();
                            return;
                        }

                        ZalneLix_CB_ShippingMethod sm = db.ZalneLix_CB_ShippingMethods.Single(c => c.ShippingMethodId == id);
                        db.ZalneLix_CB_ShippingMethods.DeleteOnSubmit(sm);
                        db.SubmitChanges();
                    }

                    // Rebinding removes the deleted row from the grid.
                    this.bindData();
                    break;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Module Actions
        /// </summary>
        public ModuleActionCollection ModuleActions
        {
            get
            {
                var actions = new ModuleActionCollection();
                // Adds a single edit-level action pointing at the "CreateEditList" control key.
                actions.Add(this.GetNextActionID(), Localization.GetString("CreateList.Action", this.LocalResourceFile), ModuleActionType.AddContent, string.Empty, string.Empty, this.EditUrl("CreateEditList"), false, DotNetNuke.Security.SecurityAccessLevel.Edit, true, false);
                return actions;
            }
        }

        #endregion

        #region Private Methods

        private void initializeComponent()
        {
            this.Load += this.page_Load;
            this._grdList.RowDataBound += this.GrdListRowDataBound;
            this._grdList.RowCommand += this.GrdListRowCommand;
            this._btnCreateShippingMethod.Click += this.btnCreateShippingMethod_Click;
            this._btnSave.Click += this.btnSave_Click;
            this._btnCancel.Click += this.btnCancel_Click;
            this._grdList.PageIndexChanging += this.GrdListPageIndexChanging;
        }

        /// <summary>
        /// Closes the panel and forgets the edited id, so a later Save on a new form inserts.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this._pnlCreateEditShippingMethod.Visible = false;
            this.Session[Consts._c_ShippingMethodId] = null;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Hides any previous message first; each failing path below makes the label visible
            // again with its own text.
            this.loadFromResources();
            decimal d = new decimal();
            // The price must parse as a decimal under the current culture; text such as "abc"
            // stops the save before any database work.
            if (!decimal.TryParse(this._txtShippingMethodPrice.Text.Trim(), out d))
            {
                this._lblInvalidShippingMethod.Text = Localization.GetString("invalidPrice.Text", this.LocalResourceFile);
                this._lblInvalidShippingMethod.Visible = true;
                return;
            }

            if (this._txtShippingMethodName.Text.Trim() != string.Empty)
            {
                using (CBClassesDataContext db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
                {
                    // Get ID
                    int tempId = -1;
                    // -1 means no method is being edited, which isUnique and the lookup below
                    // treat as a new record.
                    if (this.Session[Consts._c_ShippingMethodId] != null)
                    {
                        tempId = Convert.ToInt32(this.Session[Consts._c_ShippingMethodId]);
                    }

                    // Check IsUnique
                    if (!this.isUnique(tempId, this._txtShippingMethodName.Text.Trim()))
                    {
                        return;
                    }

                    var sm = from cc in db.ZalneLix_CB_ShippingMethods
                             where cc.ShippingMethodId == tempId
                             select cc;
                    // No row with tempId, including the -1 case or a row deleted meanwhile, leads
                    // to an insert; otherwise the found row is updated.
                    if (sm.Count() < 1)
                    {
                        ZalneLix_CB_ShippingMethod o = new ZalneLix_CB_ShippingMethod
                        {
                            ShippingMethodName = this._txtShippingMethodName.Text.Trim(), 
                            ShippingMethodDescription = this._txtShippingMethodDescription.Text.Trim(), 
                            Price = Convert.ToDecimal(this._txtShippingMethodPrice.Text.Trim())
                        };
                        db.ZalneLix_CB_ShippingMethods.InsertOnSubmit(o);
                    }
                    else
                    {
                        ZalneLix_CB_ShippingMethod o = sm.Single();
                        o.ShippingMethodName = this._txtShippingMethodName.Text.Trim();
                        o.ShippingMethodDescription = this._txtShippingMethodDescription.Text.Trim();
                        o.Price = Convert.ToDecimal(this._txtShippingMethodPrice.Text.Trim());
                    }

                    // Inserts and updates are written in this one call.
                    db.SubmitChanges();
                }

                // The grid is refreshed and the panel closed only after a successful save, and the
                // edited id is cleared.
                this.bindData();
                this._pnlCreateEditShippingMethod.Visible = false;
                this.Session[Consts._c_ShippingMethodId] = null;
            }
            else
            {
                // A blank name shows the label with the default text set by loadFromResources.
                this._lblInvalidShippingMethod.Visible = true;
            }
        }

        private void btnCreateShippingMethod_Click(object sender, EventArgs e)
        {
            this._pnlCreateEditShippingMethod.Visible = true;
            this._txtShippingMethodName.Text = string.Empty;
            this._txtShippingMethodDescription.Text = string.Empty;
            // A new method starts with a price of "0.00", which passes the TryParse check if left
            // unchanged.
            this._txtShippingMethodPrice.Text = "0.00";
            this.loadFromResources();
            this.Session[Consts._c_ShippingMethodId] = null;
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// OnInit override
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // The base initialisation runs before the handlers are wired.
            base.OnInit(e);
            this.initializeComponent();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sets button and label texts from the local resource file and hides the validation label.
        /// </summary>
        private void loadFromResources()
        {
            this._btnCreateShippingMethod.Text = Localization.GetString("_btnCreateShippingMethod.Text", this.LocalResourceFile);
            this._btnCancel.Text = Localization.GetString("_btnCancel.Text", this.LocalResourceFile);
            this._btnSave.Text = Localization.GetString("_btnSave.Text", this.LocalResourceFile);
            this._lblInvalidShippingMethod.Text = Localization.GetString("_lblInvalidShippingMethod.Text", this.LocalResourceFile);
            this._lblInvalidShippingMethod.Visible = false;
        }

        private void bindData()
        {
            using (CBClassesDataContext db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {
                // The query is ordered by name and enumerated by DataBind inside the using block,
                // before the context is disposed.
                var o = from s in db.ZalneLix_CB_ShippingMethods orderby s.ShippingMethodName select s;
                this._grdList.DataSource = o;
                this._grdList.DataBind();
            }
        }

        /// <summary>
        /// Returns false and shows the "nonUnique" message when another method already has the
        /// name. Both sides are lower-cased, so "Express" and "express" conflict.
        /// </summary>
        private bool isUnique(int pId, string pValueToCheck)
        {
            bool ok = true;
            using (CBClassesDataContext db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {
                // Check DB 
                if (pId == -1)
                {
                    var o = from cc in db.ZalneLix_CB_ShippingMethods where cc.ShippingMethodName.ToLower() == pValueToCheck.ToLower() select cc;
                    if (o.Count() > 0)
                    {
                        this._lblInvalidShippingMethod.Text = Localization.GetString("nonUnique", this.LocalResourceFile);
                        this._lblInvalidShippingMethod.Visible = true;
                        ok = false; 
                    }
                }
                else
                {
                    // When editing, the method's own row is excluded, so saving it with an
                    // unchanged name passes.
                    var o = from cc in db.ZalneLix_CB_ShippingMethods where cc.ShippingMethodName.ToLower() == pValueToCheck.ToLower() && cc.ShippingMethodId != pId select cc;
                    if (o.Count() > 0)
                    {
                        this._lblInvalidShippingMethod.Text = Localization.GetString("nonUnique", this.LocalResourceFile);
                        this._lblInvalidShippingMethod.Visible = true;
                        ok = false;
                    }
                }
            }

            return ok; 
        }

        #endregion
    }
}
