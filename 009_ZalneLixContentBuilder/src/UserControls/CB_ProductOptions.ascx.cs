/*
 * Shows a product's SKU, price and sale price, and lists its active options as radio buttons. Each
 * option is labelled with its price and any discounts the current user qualifies for. Clicking the
 * cart image adds the chosen option to an order kept in session. Setting PostId builds the list on
 * the first request. Each radio value packs the option id and the matching discount ids joined by
 * underscores, and the click handler splits that value and checks the discount again against the
 * database before pricing.
 */
#region Basic Using Statement
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
#endregion
#region Component Using Statement
using ZalneLix.ContentBuilder.LINQ;
using ZalneLix.CB.Store.Utilities;
using System.Linq;
using DotNetNuke.Entities.Users;
using DotNetNuke.Common.Utilities;
#endregion


using DotNetNuke.Security.Roles;
namespace ZalneLix.ContentBuilder.UserControls
{
    public class CB_ProductOptions : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        protected ImageButton _imgAddToCart;
        protected RadioButtonList _rblProductOptions;
        protected Label _lblProductSKU;
        protected Label _lblPrice;
        protected Label _lblSalePrice;

        /// <summary>
        /// Product post id, 0 until the host assigns PostId; it is the key for every product,
        /// option and discount lookup here.
        /// </summary>
        private int _mPostId = 0;
        /// <summary>
        /// Assigning the id rebinds at once, so the host must set it after the child controls
        /// exist.
        /// </summary>
        public int PostId { get { return _mPostId; } set 
        { _mPostId = value; bindProductOptions(); } }

        private void bindProductOptions()
        {
            // The list is built only on the first request; on postbacks it keeps its items and the
            // posted selection through view state.
            if (!IsPostBack)
            {
                _rblProductOptions.Items.Clear();
                using (CBClassesDataContext _db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString())) 
                {
                    var _product = _db.ZalneLix_CB_Products.Where(cc => cc.PostId == _mPostId).SingleOrDefault();
                    // With no product row for the post, the labels and the list are left as they
                    // are.
                    if (_product == null)
                        return;
                    _lblProductSKU.Text = _product.ProductSKU;
                    _lblPrice.Text = "$" + _product.Price.ToString("0.00");
                    _lblSalePrice.Text = "$" + _product.SalePrice.ToString("0.00");
                    var _options = _db.ZalneLix_CB_ProductOptions.Where(cc => cc.PostId == _mPostId && cc.Active).OrderBy(cc => cc.ViewOrder);

                    // This query is deferred, so the inner loop below runs it again for each
                    // option.
                    var _prodDiscounts = _db.ZalneLix_CB_ProductDiscounts.Where(cc => cc.ProductId == _mPostId).OrderBy(cc=>cc.DiscountId);

                    if (_options.Count() > 0)
                    {
                        foreach (var _opt in _options)
                        {
                            string _mItem = "${0} {1} {2}";
                            // For example, a sale price of 20 and an additional price of 5 gives
                            // "$25.00 " followed by Display and OptionName.
                            _mItem = String.Format(_mItem, (_opt.AdditionalPrice + _product.SalePrice).ToString("0.00"), _opt.Display, _opt.OptionName);
                            
                            // The radio value starts as the option id and gains "_DiscountId" for
                            // each discount that matches, such as "12_3".
                            string _tmpValue = _opt.OptionId.ToString();
                            foreach (var _prodDiscount in _prodDiscounts)
                            {
                                // A discount with no stop date skips the date check; otherwise it
                                // counts only when its start date has passed and its stop date has
                                // not.
                                if (_prodDiscount.DateStop != null)
                                {
                                    if (_prodDiscount.DateStart >= DateTime.Now)
                                        continue;

                                    if (_prodDiscount.DateStop < DateTime.Now)
                                        continue;
                                }

                                // This adds discounts assigned to this user, when they cover every
                                // option or exactly this one.
                                if (_prodDiscount.AppliedUserId != null && _prodDiscount.AppliedUserId == UserId)
                                {
                                    if (_prodDiscount.IsGlobal || _prodDiscount.OptionId == _opt.OptionId)
                                    {
                                        _mItem += " + discount ";
                                        // Percent amounts show two decimals, as "-10.00%"; fixed
                                        // amounts use the default decimal format, as "-5$".
                                        _mItem += _prodDiscount.DiscountType == '%'
                                                      ? string.Format("-{0}%", _prodDiscount.Amount.ToString("0.00"))
                                                      : string.Format("-{0}$", _prodDiscount.Amount);
                                        _tmpValue += "_" + _prodDiscount.DiscountId;
                                    }
                                }

                                // The role block is separate from the user block, so a discount
                                // matching both the user and a role is added once by each.
                                if (_prodDiscount.AppliedRoleId != null)
                                {
                                    RoleController _role = new RoleController();
                                    var _mUserIsInRole = _role.GetUserRole(PortalId, UserId, Convert.ToInt32(_prodDiscount.AppliedRoleId));
                                    // A null role result is treated as the user not being in the
                                    // role.
                                    if (_mUserIsInRole == null)
                                        continue;

                                    if (!_prodDiscount.IsGlobal && _prodDiscount.OptionId != _opt.OptionId)
                                        continue;

                                    _mItem += " + discount ";
                                    _mItem += _prodDiscount.DiscountType == '%'
                                                  ? string.Format("-{0}%", _prodDiscount.Amount.ToString("0.00"))
                                                  : string.Format("-{0}$", _prodDiscount.Amount);
                                    _tmpValue += "_" + _prodDiscount.DiscountId;
                                }
                            }

                            var _item = new ListItem
                                            {
                                                Text = _mItem,
                                                Value = _tmpValue
                                            };
                            _item.Attributes.Add("class","itemMargin");
                            _rblProductOptions.Items.Add(_item);
                            // This sets the item just added, so options flagged IsDefault start
                            // checked.
                            _rblProductOptions.Items[_rblProductOptions.Items.Count-1].Selected = _opt.IsDefault;
                        }
                    }
                }

              

            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {

            //STORE - VIRTUALPATH
            _imgAddToCart.ImageUrl = getVirtualPath("/DesktopModules/ZalneLix.CB.Store/UI/images/ecost-add.gif");
            if (!IsPostBack)
            {
           // Request.UrlReferrer is null when no referrer was sent, so ToString throws and an
           // empty string is stored instead.
           try{this.ViewState["UrlReferrer"] = Request.UrlReferrer.ToString();}catch{this.ViewState["UrlReferrer"] = "";}               
             } 
        }
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.Load += new EventHandler(this.Page_Load);


            _imgAddToCart.Click += imgAddToCart_Click;
        }


        //STORE - ADD TO CART
        private void imgAddToCart_Click(object sender, ImageClickEventArgs e)
        {
            int _mCustomerId = -1;
            int _mOrderId = -1;
            decimal _productPrice = 0;
            // Session values of a different signed-in user must not carry over. Convert.ToInt32 of
            // a missing entry gives 0, so an anonymous user (UserID -1) also clears the customer
            // and order on the first click.
            if (DotNetNuke.Entities.Users.UserController.GetCurrentUserInfo().UserID != Convert.ToInt32(Session[StoreConsts._c_StoreUserId]))
            {
                if (Session[StoreConsts._c_StoreCustomerId] != null) Session.Remove(StoreConsts._c_StoreCustomerId);
                if (Session[StoreConsts._c_StoreOrderId] != null) Session.Remove(StoreConsts._c_StoreOrderId);
                Session[StoreConsts._c_StoreUserId] = DotNetNuke.Entities.Users.UserController.GetCurrentUserInfo().UserID;
            }
            if (Session[StoreConsts._c_StoreCustomerId] == null)
            {
                _mCustomerId = StoreUtils.ReturnNextCustomerId();
                Session[StoreConsts._c_StoreCustomerId] = _mCustomerId;
            }
            else
                _mCustomerId = Convert.ToInt32(Session[StoreConsts._c_StoreCustomerId]);


            // The product is read before any order is created, so a missing product returns
            // without adding an order.
            using (CBClassesDataContext _db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
            {

                var _product = _db.ZalneLix_CB_Products.Where(s => s.PostId == PostId).SingleOrDefault();
                if (_product == null)
                    return;
                _productPrice = _product.SalePrice;
            }

            if (Session[StoreConsts._c_StoreOrderId] == null)
            {
                // A new order is opened once per session customer and then reused for later
                // clicks.
                _mOrderId = StoreUtils.AddNewOrder(_mCustomerId, Request.UserHostAddress, UserInfo.Username, false);
                Session[StoreConsts._c_StoreOrderId] = _mOrderId;
            }
            else
                _mOrderId = Convert.ToInt32(Session[StoreConsts._c_StoreOrderId]);
            int optId = Null.NullInteger;
          int discId = Null.NullInteger;
            // With nothing selected, optId stays Null.NullInteger and the price is the plain sale
            // price.
            if (!String.IsNullOrEmpty(_rblProductOptions.SelectedValue))
            {


                // For "12_3_5", optId is 12 and discId is 3; only the first discount in the value
                // is priced.
                string[] vals =_rblProductOptions.SelectedValue.Split('_');
                optId = Convert.ToInt32( vals[0]);
                if(vals.Count()>1)
                    discId = Convert.ToInt32(vals[1]);
                using (CBClassesDataContext _db = new CBClassesDataContext(CBLINQUtils.ReturnCurrentConnectionString()))
                {

                    var _option = _db.ZalneLix_CB_ProductOptions.Where(s => s.OptionId == optId).SingleOrDefault();
                    _productPrice += _option.AdditionalPrice;

                    if (discId != Null.NullInteger)
                    {
                        var _disc = _db.ZalneLix_CB_ProductDiscounts.Where(s=>s.DiscountId == discId).SingleOrDefault();
                        // The posted discount is checked again in full: same product, global or
                        // for this option, inside its date window, and for this user or one of
                        // their roles.
                        bool _applies = _disc != null && _disc.ProductId == PostId
                                        && (_disc.IsGlobal || _disc.OptionId == optId);
                        if (_applies && _disc.DateStop != null
                            && (_disc.DateStart >= DateTime.Now || _disc.DateStop < DateTime.Now))
                            _applies = false;
                        if (_applies)
                        {
                            // The role lookup is made only when the discount is not assigned to
                            // this user.
                            bool _forUser = _disc.AppliedUserId != null && _disc.AppliedUserId == UserId;
                            bool _forRole = false;
                            if (!_forUser && _disc.AppliedRoleId != null)
                            {
                                RoleController _role = new RoleController();
                                _forRole = _role.GetUserRole(PortalId, UserId, Convert.ToInt32(_disc.AppliedRoleId)) != null;
                            }
                            _applies = _forUser || _forRole;
                        }
                        // A rejected discount is cleared, so the cart row records the option
                        // without it.
                        if (!_applies)
                            discId = Null.NullInteger;
                        if(_applies)
                        {
                            if (_disc.DiscountType == '%')
                            {
                                // For example, 25.00 with a 10 percent discount gives 25 - 2.50 =
                                // 22.50, rounded to two places.
                                _productPrice = _productPrice - (_productPrice * (_disc.Amount * Convert.ToDecimal(0.01)));
                                _productPrice = Math.Round(_productPrice, 2);
                            }
                            else
                            {
                                // Fixed discounts are subtracted as they are, with no rounding.
                                _productPrice = _productPrice - _disc.Amount;
                            }
                        }
                   
                    } 
                }
            }

            

             
            // Each click adds a quantity of 1 at the price worked out above.
            StoreUtils.AddProductToCart(PostId, 1, _productPrice, _mCustomerId, _mOrderId, optId,discId);



        }

        //STORE - GET PATH
        private string getVirtualPath(string physicalPath)
        {
            // An empty input gives an empty string, not a URL.
            if (string.IsNullOrEmpty(physicalPath)) return "";
            string _tmpPath = Server.MapPath("~/");
            // The application root's physical path is stripped and backslashes become slashes;
            // input without that root prefix, like the image path above, is kept as it is.
            physicalPath = physicalPath.Replace(_tmpPath, "");
            physicalPath = physicalPath.Replace(@"\", "/");
            return "http://" + PortalSettings.PortalAlias.HTTPAlias + "/" + physicalPath;
        }
    }
}
