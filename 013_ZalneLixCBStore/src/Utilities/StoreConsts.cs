/*
 * Gathers the store's shared names: session keys, module and store setting names, control keys
 * used in navigation URLs, and paths relative to the application root. It also holds the card-type
 * enum used by the validator. The class is abstract with a protected constructor, so it is only
 * read through its static members. The fields are public static and not readonly, so any code can
 * reassign them for the whole application.
 */
namespace ZalneLix.CB.Store.Utilities
{
	public abstract class StoreConsts
	{
		protected StoreConsts()
		{
		}

        #region Module Constants

        public static string _c_Store_DefaultCategory = "Store_DefaultCategory";
        public static string _c_Store_DefaultCategoryOnly = "Store_DefaultCategoryOnly";

        public static string _c_Store_PageSize = "Store_PageSize";
        public static string _c_Store_NumberOfColumns = "Store_NumberOfColumns";

        public static string _c_Store_SessionCategoryID = "Store_SessionCategoryID";

        public static string _c_Store_CategoryId = "ClassificationID";

        #region status list => static | non-static
        /// <summary>
        /// The switch in ValidateCreditCardNumber maps each value to a pattern; any other value
        /// fails validation.
        /// </summary>
        public enum CreditCardTypes
        {
            Visa = 0,
            MasterCard = 1,
            Diners = 2,
            Amex = 3,
            Discover = 4
        }
        #endregion


        public static string _c_StoreProductEdit = "StoreProductEdit";
        public static string _c_StoreProductView = "StoreProductView";

        public static string _c_Settings_StoreImagesPhotosDirectory = "StoreImagesDirectory";

        /// <summary>
        /// Session key whose presence makes the cart summary show the cart panel instead of the
        /// empty one.
        /// </summary>
        public static string _c_StoreCustomerId = "StoreCustomerId";
        
        // order -------------------
        public static string _c_StoreShoppingCart = "ShoppingCart";
        /// <summary>
        /// Session key read by the cart summary as the order whose total and product count it
        /// shows; a missing value becomes order 0 there.
        /// </summary>
        public static string _c_StoreOrderId = "StoreOrderId";
        /// <summary>
        /// Session key for the id of the order just checked out, which the order complete step shows.
        /// </summary>
        public static string _c_StoreCompletedOrderId = "StoreCompletedOrderId";
        public static string _c_StoreOrderAddress = "OrderAddress";

        public static string _c_StoreUserId = "_c_StoreUserId";

        // checkout  ----------------
        public static string _c_StoreBillingAddress = "BillingAddress";
        public static string _c_StoreShippingMethods = "ShippingMethods";
        public static string _c_StorePaymentMethods = "PaymentMethods";
        public static string _c_StorePaymentOrder = "PaymentOrder";
        public static string _c_OrderPaymentInfo = "OrderPaymentInfo";

        public static string _c_StoreOrderConfirm = "OrderConfirm";

        public static string _c_StoreOrderComplete = "OrderComplete";

        // settings  -----------------
        public static string _c_StoreSettings = "StoreSettings";

        /// <summary>
        /// Read from session by the cart summary and put in front of the formatted total.
        /// </summary>
        public static string _c_StoreSettCurrency = "StoreCurrency";
        public static string _c_StoreSettTax = "StoreTax";
        public static string _c_StoreSettTaxEnabled = "StoreTaxEnabled";

        // Edit Order  ----------------
        public static string _c_StoreOrderEdit = "OrderEdit";
        
        public static string _c_OrderId = "OrderId";


        // PayPal Settings
        public static string _sett_PayPalUseSandbox = "PayPalUseSandbox";

        public static string _sett_PayPalID = "PayPalID";
        public static string _sett_PayPalVerificationURL = "PayPalVerificationURL";
        public static string _sett_PayPalPaymentURL = "PayPalPaymentURL";

        public static string _sett_PayPalCurrency = "PayPalCurrency";
        public static string _sett_PayPalLanguage = "PayPalLanguage";

        public static string _const_PayPal_SandboxVerURL = "https://www.sandbox.paypal.com/cgi-bin/webscr/";
        public static string _const_PayPal_SandboxPaymentURL = "https://www.sandbox.paypal.com/";
        

        public static string _sett_DefaultStoreRole = "DefaultStoreRole";

        /// <summary>
        /// These paths start with a backslash and are appended to the application root path; the
        /// notifications code, for instance, adds this one to the app path and then the file name
        /// EmailNotifications.xml.
        /// </summary>
        public static string _c_StoreConfigDirectory = "\\DesktopModules\\ZalneLix.CB.Store\\Config\\";
        public static string _c_StoreOrdersLogDirectory = "\\DesktopModules\\ZalneLix.CB.Store\\OrdersLog\\";

        public static string _c_StoreOrdersLogXslFile = "\\DesktopModules\\ZalneLix.CB.Store\\UI\\XmlXsl\\OrderItemView.xsl";


        /// <summary>
        /// Field names are pipe-separated with a trailing pipe, so splitting on '|' yields an empty
        /// last entry.
        /// </summary>
        public static string _c_StoreRequiredFieldsList = "FirstName|LastName|PhoneNumber|FaxNumber|Company|Address1|Address2|City|StateRegion|ZipCode|Country|";
        
        public static string _c_StoreFieldsRequired = "StoreFieldsRequired";

        public static string _c_SalesAgreementUrl = "SalesAgreementUrl";

        public static string _c_LicenseConditionsUrl = "LicenseConditionsUrl";

        public static string _sett_MAX_PHOTO_WIDTH = "MAX_PHOTO_WIDTH";
        public static string _sett_MAX_PHOTO_HEIGHT = "MAX_PHOTO_HEIGHT";


        /// <summary>
        /// Setting names read by the licence adaptor: the first turns its order processing on or
        /// off, and the second holds the value GetSerialNumber returns.
        /// </summary>
        public static string _c_EnableLicenseFusionAdaptor = "EnableLicenseFusionAdaptor";

        public static string _c_CBLicenseFusionLicenseKey = "CBLicenseFusionLicenseKey";        

        #endregion

        

    }
}
