/*
 * Shows one product chosen by the post id in the request. It reads the article row (title,
 * description, body) and the product row (SKU, prices, image), which share that id, sets the page
 * title and a meta tag, and increments a visit counter. The add-to-cart button keeps a customer id
 * and an order id in session, tied to the current user id, creating each on first use through
 * StoreUtils. It then adds one unit at the sale price read from the database and reloads the
 * embedded cart control. Paths are turned into absolute http URLs on the portal alias.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Linq;
using System.IO;

using DotNetNuke;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Security;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Entities.Users;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Framework;

using ZalneLix.ContentBuilder;
using ZalneLix.ContentBuilder.LINQ;

using ZalneLix.CB.Store.Utilities;


namespace ZalneLix.CB.Store.UI
{
	public class StoreProductView : PortalModuleBase
	{
		protected HyperLink _hlProductList;
		protected HyperLink _hlEditProduct;
		protected Literal _litTitle;
		protected Label _lblSKU;
		protected Label _lblPrice;
		protected Label _lblSalePrice;
		protected Literal _litDescription;
		protected Literal _litFullInfo;
		protected System.Web.UI.WebControls.Image _imgPhoto;
		protected ImageButton _imgAddToCart;
		protected ZalneLix.CB.Store.UI.UserControls.ShoppingCartSimple _ctlShoppingCartSimple;

		#region Web Form Designer
			override protected void OnInit(EventArgs e)
			{
				//
				// CODEGEN: This call is required by the ASP.NET Web Form Designer.
				//
				InitializeComponent();
				base.OnInit(e);
			}
			private void InitializeComponent()
			{    
				this.Load += new System.EventHandler(this.page_Load);
				_imgAddToCart.Click += new System.Web.UI.ImageClickEventHandler(this._imgAddToCart_Click);
			}
		#endregion

		#region Variables

            /// <summary>
            /// Stays -1 when the request carries no post id; bindData then finds no rows, and the
            /// resulting null-reference exception is routed to ProcessModuleLoadException.
            /// </summary>
            int _itemId = -1;

		#endregion Variables

        #region Properties

            /// <summary>
            /// The cast throws InvalidCastException if the module is hosted on a page that is not a
            /// CDefault.
            /// </summary>
            public DotNetNuke.Framework.CDefault BasePage
            {
                get { return (DotNetNuke.Framework.CDefault)this.Page; }
            }

        #endregion


		#region Event Handlers
			private void page_Load(object sender, System.EventArgs e)
			{

				try 
				{

                    // Gives the embedded cart the same module configuration, so both read the same
                    // module settings.
                    _ctlShoppingCartSimple.ModuleConfiguration = this.ModuleConfiguration;


				    if (Request[Consts._c_PostId] != null) 
				    {
					    // Non-numeric ids throw here and are handled by the catch below. The edit
					    // link is shown only to users with edit rights on the module.
					    _itemId = Convert.ToInt32(Request[Consts._c_PostId]);
					    _hlEditProduct.NavigateUrl = base.EditUrl(Consts._c_PostId,  _itemId.ToString(), StoreConsts._c_StoreProductEdit);
					    _hlEditProduct.Visible = base.IsEditable;
				    }

					if (!Page.IsPostBack)
					{
						loadFromResources();
						bindData();

                        // The referrer is used only for http or https; otherwise the product-list
                        // link keeps the URL set in markup.
                        if (Page.Request.UrlReferrer != null
                            && (Page.Request.UrlReferrer.Scheme == Uri.UriSchemeHttp || Page.Request.UrlReferrer.Scheme == Uri.UriSchemeHttps))
                        {
                            try
                            {
                                ViewState["UrlRefferer"] = Page.Request.UrlReferrer;
                                _hlProductList.NavigateUrl = ViewState["UrlRefferer"].ToString();
                            }
                            catch
                            {
                                ViewState["UrlRefferer"] = "";
                            }
                        }

                        _imgAddToCart.ImageUrl = getVirtualPath("/DesktopModules/ZalneLix.CB.Store/UI/images/ecost-add.gif");


					}

				} 
				catch (Exception exc) //Module failed to load
				{
					Exceptions.ProcessModuleLoadException(this, exc);
				}
			}


            private void _imgAddToCart_Click(object sender, System.Web.UI.ImageClickEventArgs e)
            {

                int _p_customerId = -1;
                int _p_orderId = -1;
                decimal _p_salePrice = 0M;


                // Convert.ToInt32(null) is 0, so the first click for any user id other than 0
                // takes this branch. A user change drops the stored customer and order, so the new
                // user starts a fresh cart.
                if (UserController.GetCurrentUserInfo().UserID != Convert.ToInt32(Session[StoreConsts._c_StoreUserId]))
                {
                    if (Session[StoreConsts._c_StoreCustomerId] != null)
                    {
                        Session.Remove(StoreConsts._c_StoreCustomerId);
                    }
                    if (Session[StoreConsts._c_StoreOrderId] != null)
                    {
                        Session.Remove(StoreConsts._c_StoreOrderId);
                    }
                    Session[StoreConsts._c_StoreUserId] = UserController.GetCurrentUserInfo().UserID;
                }

                if (Session[StoreConsts._c_StoreCustomerId] == null)
                {
                    // A customer id is allocated only once per session and user, then reused on
                    // later clicks.
                    _p_customerId = StoreUtils.ReturnNextCustomerId();
                    Session[StoreConsts._c_StoreCustomerId] = _p_customerId;
                }
                else
                {
                    _p_customerId = Convert.ToInt32(Session[StoreConsts._c_StoreCustomerId]);
                }

                using (CBClassesDataContext ctx = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
                {
                    var query = from c in ctx.ZalneLix_CB_Products
                                where c.PostId == _itemId
                                select c;

                    ZalneLix_CB_Product rec = query.SingleOrDefault();
                    // The price comes from the database at click time, not from the label shown on
                    // the page.
                    _p_salePrice = rec.SalePrice;
                        
                }


                if (Session[StoreConsts._c_StoreOrderId] == null)
                {
                    // An order is created only when the session has none; later clicks add lines
                    // to the same order.
                    _p_orderId = StoreUtils.AddNewOrder(_p_customerId, Request.UserHostAddress, base.UserInfo.Username, false);
                    Session[StoreConsts._c_StoreOrderId] = _p_orderId;
                }
                else
                {
                    _p_orderId = Convert.ToInt32(Session[StoreConsts._c_StoreOrderId]);
                }

                // Adds a quantity of 1 at the sale price read above.
                StoreUtils.AddProductToCart(_itemId, 1, _p_salePrice, _p_customerId, _p_orderId, Null.NullInteger, Null.NullInteger);

                // Refreshes the cart control on this same postback so the new line shows at once.
                _ctlShoppingCartSimple.ReLoad();

          
            }
		#endregion

		#region Private Methods

			private void loadFromResources() 
			{
			}

			private void bindData()
			{

                using (CBClassesDataContext ctx = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
                {


                    var query = from c in ctx.ZalneLix_CB_Articles
                                where c.ArticleID == _itemId
                                select c;

                    ZalneLix_CB_Article rec = query.SingleOrDefault();


                    // The product row is looked up by PostId, using the same id as ArticleID
                    // above.
                    var p_query = from p in ctx.ZalneLix_CB_Products
                                  where p.PostId == _itemId
                                  select p;

                    ZalneLix_CB_Product p_rec = p_query.SingleOrDefault();


                    _litTitle.Text = "<h1><u>" + rec.Title + "</u></h1>";

                    BasePage.Title = rec.Title;

                    // The meta title is added only when the title is non-empty.
                    if (rec.Title != string.Empty)
					{
						HtmlMeta metaTitle = new HtmlMeta();
						metaTitle.Name = "title";
                        metaTitle.Content = rec.Title;
						Page.Header.Controls.Add(metaTitle);
					}



                    _lblSKU.Text = p_rec.ProductSKU;
                    // Prefixes the currency held in session, with two decimals; for example, 12.5
                    // gives "12.50" after the currency. A missing session value adds nothing.
                    _lblPrice.Text = Session[StoreConsts._c_StoreSettCurrency] + string.Format("{0:0.00}", p_rec.Price);
                    _lblSalePrice.Text = Session[StoreConsts._c_StoreSettCurrency] + string.Format("{0:0.00}", p_rec.SalePrice);


                    PortalSecurity objSecurity = new PortalSecurity();
                    // Description and body are stored encoded; they are decoded, then passed
                    // through the NoScripting filter before going into the literals.
                    _litDescription.Text = objSecurity.InputFilter(Server.HtmlDecode(rec.Description), PortalSecurity.FilterFlag.NoScripting);
                    _litFullInfo.Text = objSecurity.InputFilter(Server.HtmlDecode(rec.Body), PortalSecurity.FilterFlag.NoScripting);



                    _imgPhoto.ImageUrl = returnValidImagePath(p_rec.ImageUrl);


                    // Runs on every non-postback view, so each page load counts as one visit.
                    ZalneLix.ContentBuilder.DataProvider.Instance().ZalneLix_CB_Posts_Visited_Up(_itemId);


				}
			}


            /// <summary>
            /// Falls back to the no-image picture when the path is null or File.Exists fails;
            /// File.Exists treats the value as a file-system path.
            /// </summary>
            private string returnValidImagePath(object imagePath)
            {
                if (imagePath == null)
                    return getVirtualPath("/DesktopModules/ZalneLix.CB.Store/UI/images/noimage.jpg");

                if (!File.Exists(imagePath.ToString()))
                    return getVirtualPath("/DesktopModules/ZalneLix.CB.Store/UI/images/noimage.jpg");

                return getVirtualPath(imagePath.ToString());
            }


            private string getVirtualPath(string physicalPath)
            {
                if (string.IsNullOrEmpty(physicalPath))
                {
                    return "";
                }
                else
                {
                    string s_MapPath = Server.MapPath("~/");
                    physicalPath = physicalPath.Replace(s_MapPath, "");
                    physicalPath = physicalPath.Replace(@"\", @"/");
                    return "http://" + base.PortalSettings.PortalAlias.HTTPAlias + "/" + physicalPath;
                }
            }


		#endregion





    }
}
