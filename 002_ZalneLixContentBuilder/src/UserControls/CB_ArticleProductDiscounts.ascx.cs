/*
 * Shows the discounts of one product in a paged GridView and sends the user on to edit or create
 * discounts. Setting ItemId stores the product id and loads the grid straight away, so the grid
 * fills only after the host assigns it. Paging and deleting reload the grid the same way. The edit
 * and create actions redirect to the CB_ArticleProductDiscountEdit control with the product id in
 * the URL, and editing also passes the discount id. Deleting removes the row inside a transaction.
 */
using System.Transactions;

namespace ZalneLix.ContentBuilder.UserControls
{
    using System;
    using System.Data;
    using System.Linq;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using LINQ;
    using DotNetNuke.Entities.Modules;
    using DotNetNuke.Entities.Modules.Actions;
    using DotNetNuke.Services.Exceptions;
    using DotNetNuke.Services.Localization;

    /// <summary>
    ///		Lists the discounts of a product.
    /// </summary>
    public partial class CB_ArticleProductDiscounts : PortalModuleBase
    {
       #region Private Members

        /// <summary>
        /// Product id; it is set only through ItemId and is never read from the request.
        /// </summary>
        private int _mItemId;

        /// <summary>
        /// article id
        /// </summary>
        public int ItemId
        {
            get
            {
                return _mItemId;
            }

            set 
            {
                _mItemId = value;
                // Assigning ItemId rebinds the grid at once, so each assignment runs a database
                // query.
                bindData();
            }
        }

        private void page_Load(object sender, EventArgs e)
        {
            try
            {
                // Localized text is set only on the first load; later requests keep the button
                // text from view state.
                if (!Page.IsPostBack)
                {
                    loadFromResources();
                }

            }
            catch (Exception exc)
            {
                // Module failed to load
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        protected void GrdListRowDataBound(object sender, GridViewRowEventArgs e)
        { }


        protected void GrdListPageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // After the page index changes, the grid needs its data source again to show the new
            // page.
            _grdList.PageIndex = e.NewPageIndex;
            bindData();
        }

        protected void GrdListRowCommand(object sender, GridViewCommandEventArgs e)
        {
            // For both commands CommandArgument carries a discount id; int.Parse throws if the
            // argument is not an integer.
            int number = int.Parse(e.CommandArgument.ToString());
            switch (e.CommandName)
            {
                case "EditDiscount":
                    // Opens CB_ArticleProductDiscountEdit with the discount id and with this
                    // product's id passed as the post id.
                    string editUrl = EditUrl(Consts._c_DiscountId, number.ToString(), "CB_ArticleProductDiscountEdit",
                                                Consts._c_PostId, ItemId.ToString());
                    Response.Redirect(editUrl, true);
                    break;
                case "DeleteDiscount":
                    using (var dc = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
                    {
                        using (var scope = new TransactionScope())
                        {
                            // Single throws if no discount has this id, for example when the row
                            // was already removed in another session.
                            ZalneLix_CB_ProductDiscount itemToDelete =
                                (from c in dc.ZalneLix_CB_ProductDiscounts where c.DiscountId == number select c).Single(
                                    );
                            dc.ZalneLix_CB_ProductDiscounts.DeleteOnSubmit(itemToDelete);
                            dc.SubmitChanges();
                            // Commits the deletion when the scope is disposed; without this call
                            // it is rolled back.
                            scope.Complete();
                        }
                    }
                    // Rebinds so the deleted discount disappears from the grid.
                    bindData();
                    break;
            }
        }

        #endregion

        #region Web Form Designer generated code
        public ModuleActionCollection ModuleActions
        {
            get
            {
                // Adds one menu action, labelled by the CreateList.Action resource, that opens the
                // CreateEditList control for users with Edit access.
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
            _grdList.RowDataBound += new GridViewRowEventHandler(GrdListRowDataBound);
            _grdList.RowCommand +=new GridViewCommandEventHandler(GrdListRowCommand);
            _btnCreateOption.Click += new EventHandler(btnCreateOption_Click);
            _grdList.PageIndexChanging += new GridViewPageEventHandler(GrdListPageIndexChanging);
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// add new option
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCreateOption_Click(object sender, EventArgs e)
        {
            // Without a discount id in the URL, the edit control starts a new discount for this
            // product.
            var editUrl = EditUrl(Consts._c_PostId, ItemId.ToString(), "CB_ArticleProductDiscountEdit");
            Response.Redirect(editUrl, true);
        }

        #endregion

        #region Base Method Implementations
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Handlers are attached after base.OnInit but still before the Load event, so
            // page_Load runs on every request.
            initializeComponent();
        }
        #endregion

        #region Methods
        /// <summary>
        /// localize all the controls
        /// </summary>
        private void loadFromResources()
        {
            _btnCreateOption.Text = Localization.GetString("_btnCreateOption.Text", LocalResourceFile);
        }

        /// <summary>
        /// bind data
        /// </summary>
        private void bindData()
        {

            // Reads all discounts of the product; the DataTable copy gives the GridView a data
            // source it can page through.
            IDataReader dr = DataProvider.Instance().ZalneLix_CB_ProductsDiscounts_GetByProductId(ItemId);
            var data = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(dr);

            _grdList.DataSource = data;
            _grdList.DataBind();

        }
        #endregion


    }
}
