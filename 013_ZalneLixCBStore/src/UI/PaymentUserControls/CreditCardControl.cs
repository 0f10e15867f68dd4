/*
 * Card entry form for the payment step. On first load it fills the expiry year list with the
 * current year and the nine after it, the month list with 01 to 12, and the card type list with
 * five CreditCardTypes names. ValidateForm parses the chosen type, checks the card number against
 * it and shows a warning on failure, combining that result with three required-field validators.
 * GetPaymentInfo copies the field values into a new PaymentMethodInfo marked as a card payment.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using DotNetNuke;
using DotNetNuke.Entities.Modules;
using ZalneLix.ContentBuilder.Utilities;
using DotNetNuke.Services.Localization;
using ZalneLix.CB.Store.Utilities;

namespace ZalneLix.CB.Store.UI.PaymentUserControls
{
    public class CreditCardControl : PortalModuleBase , IPaymentMethodModule
    {
        protected TextBox creditCardName;
        protected RequiredFieldValidator CCNameValidator;
        protected TextBox creditCardNumber;
        protected RequiredFieldValidator CCRequiredValidator;
        protected DropDownList creditCardExpireMonth;
        protected DropDownList creditCardExpireYear;
        protected TextBox creditCardCVV2;
        protected RequiredFieldValidator rfvCVV2;
        protected DropDownList _ddlCreditCards;
        protected Label _lblWarning;

        #region Control handlers

        protected void page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Lists are filled only once; on postback their items and selections come back
                // from view state, so refilling would duplicate them.
                bindData();
                bindCardTypes();
            }
            // Hidden on every request; ValidateForm, called later in the same postback by the
            // hosting page, shows it again when the number fails.
            _lblWarning.Visible = false;
            
        }

        #endregion

        private void bindData()
        {
            for (int i = 0; i < 10; i++)
            {
                // If the current year is Y, the items run from Y to Y+9, with the same text and
                // value.
                string year = Convert.ToString(DateTime.Now.Year + i);
                creditCardExpireYear.Items.Add(new ListItem(year, year));
            }
            for (int i = 1; i <= 12; i++)
            {
                // The text is zero-padded but the value is not, so March shows as 03 with value 3.
                string month = i < 10 ? "0" + i : i.ToString();
                creditCardExpireMonth.Items.Add(new ListItem(month, i.ToString()));
            }
        }

        /// <summary>
        /// Validate payment method form
        /// </summary>
        public bool ValidateForm()
        {
            string errorMessage = "";
            // This parse works because bindCardTypes gives each item the enum name as its value; a
            // value that is not one of those names makes Enum.Parse throw.
            StoreConsts.CreditCardTypes cardType = (StoreConsts.CreditCardTypes)Enum.Parse(typeof(StoreConsts.CreditCardTypes), _ddlCreditCards.SelectedValue);
            // The validator returns its message through the out parameter, which is shown only
            // when the number fails.
            bool validcard = CreditCardValidator.ValidateCreditCardNumber(creditCardNumber.Text, cardType, out errorMessage);
            if (!validcard)
            {
                _lblWarning.Text = errorMessage;
                _lblWarning.Visible = true;
            }
         
            return CCNameValidator.IsValid && validcard != false && CCRequiredValidator.IsValid && rfvCVV2.IsValid;
        }

        /// <summary>
        /// Get payment methof information from form control
        /// </summary>
        public PaymentMethodInfo GetPaymentInfo()
        {
            PaymentMethodInfo infoPayment = new PaymentMethodInfo();

            infoPayment.IsCreditCardPayment = true;
            infoPayment.CreditCardName = creditCardName.Text;
            infoPayment.CreditCardNumber = creditCardNumber.Text;

            // Falls back to 0 only when SelectedValue is null.
            infoPayment.CreditCardExpireYear = creditCardExpireYear.SelectedValue ?? "0";
            infoPayment.CreditCardExpireMonth = creditCardExpireMonth.SelectedValue ?? "0";
            infoPayment.CreditCardCVV2 = creditCardCVV2.Text;

            return infoPayment;
        }


        private void bindCardTypes()
        {
            // A ListItem built from text alone uses that text as its value, which ValidateForm
            // parses back into the enum.
            ListItem VisaCard = new ListItem(StoreConsts.CreditCardTypes.Visa.ToString());
            _ddlCreditCards.Items.Add(VisaCard);

            ListItem MasterCard = new ListItem(StoreConsts.CreditCardTypes.MasterCard.ToString());
            _ddlCreditCards.Items.Add(MasterCard);

            ListItem DinersClubCard = new ListItem(StoreConsts.CreditCardTypes.Diners.ToString());
            _ddlCreditCards.Items.Add(DinersClubCard);

            ListItem AmEx = new ListItem(StoreConsts.CreditCardTypes.Amex.ToString());
            _ddlCreditCards.Items.Add(AmEx);

            ListItem Discover = new ListItem(StoreConsts.CreditCardTypes.Discover.ToString());
            _ddlCreditCards.Items.Add(Discover);
        }
        #region Web Form Designer generated code

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new EventHandler(this.page_Load);
        }

        #endregion

    }
}
