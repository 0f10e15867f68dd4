/*
 * Checks a card number in two stages. LuhnAlgorithm verifies that the string is all digits and
 * that its check digit is right, then ValidateCreditCardNumber picks a prefix-and-length pattern
 * by card type. Only the Luhn stage writes an error message. A number that passes Luhn but fails
 * the type pattern returns false with the default text set at the start of LuhnAlgorithm. All
 * methods are static and hold no state.
 */
using System;
using System.Text.RegularExpressions;

namespace ZalneLix.CB.Store.Utilities
{

    public class CreditCardValidator
    {
        public static bool LuhnAlgorithm(string creditCardNumber, out string errormessage )
        {
            // Default message, kept when the checksum fails and when the type check in
            // ValidateCreditCardNumber fails later.
            errormessage = "Invalid Credit Card Number";
            bool isDouble = false;
            int sum = 0;

            if (string.IsNullOrEmpty(creditCardNumber))
            {
                errormessage = "credit card number can't be null!";
                return false;
            }

            // Ensure the string is a number
            if (!Regex.IsMatch(creditCardNumber, @"^\d*$"))
            {
                errormessage = "Invalid Credit Card Number";
                return false;
            }
            

            // Walk the array in reverse
            string rev = Reverse(creditCardNumber); 
            // Worked example for "59": reversed it is "95", 9 is added as is, 5 is doubled to 10
            // and reduced by 9 to 1, the sum is 10, so the number passes.
            for (int i = 0; i < rev.Length; i++)
            {
                char digit = rev[i];
                int value = int.Parse(digit.ToString());
                if (isDouble)
                {
                    value = value * 2;
                    // Subtracting 9 equals adding the two digits of the doubled value, e.g. 7
                    // doubled is 14, and 1 + 4 = 5 = 14 - 9.
                    if (value > 9)
                    {
                        value = value - 9;
                    }
                }
                sum += value;
                isDouble = !isDouble; //A trick - every second digit gets doubled
            }

            // A remainder of zero, meaning the sum is a multiple of ten, marks the number valid.
            int message = sum % 10;
            
            return message == 0;
        }

        public static string Reverse(string s)
        {
            char[] charArray = s.ToCharArray();
            Array.Reverse(charArray);
            return new string(charArray);
        }

        public static bool ValidateCreditCardNumber(string creditCardNumber, Utilities.StoreConsts.CreditCardTypes creditCardType, out string errormessage)
        {
            //first , use Luhn algorithm to validate
            if (!LuhnAlgorithm(creditCardNumber, out errormessage))
            {
                return false;
            }

            // Any type outside the five listed falls through to false.
            switch (creditCardType)
            {
                case Utilities.StoreConsts.CreditCardTypes.Visa:
                    return ValidateVisa(creditCardNumber);
                      
                case Utilities.StoreConsts.CreditCardTypes.MasterCard:
                    return ValidateMasterCard(creditCardNumber);

                case Utilities.StoreConsts.CreditCardTypes.Diners:
                    return ValidateDinersClub(creditCardNumber);

                case Utilities.StoreConsts.CreditCardTypes.Amex:
                    return ValidateAmex(creditCardNumber);

                case Utilities.StoreConsts.CreditCardTypes.Discover:
                    return ValidateDiscover(creditCardNumber);
                    
            }

            return false;
        }


        public static bool ValidateDiscover(string creditCardNumber) {
            // Discover: 6011 followed by 12 digits, 16 in total.
            return Regex.IsMatch(creditCardNumber, @"^6011[\d]{12}$");
        }
        public static bool ValidateAmex(string creditCardNumber) {
            // 15 characters in total, starting with 3.
            return Regex.IsMatch(creditCardNumber, @"^3[4, 7][\d]{13}$");
        }
        public static bool ValidateMasterCard(string creditCardNumber) {
            // 5, then 1 to 5, then 14 digits: 16 in total.
            return Regex.IsMatch(creditCardNumber, @"^5[1-5][\d]{14}$");
        }
        public static bool ValidateVisa(string creditCardNumber) {
            // Only 13 or 16 digits can pass. Strings of 16 or more characters are checked against
            // the 16-digit pattern and shorter ones against the 13-digit one, so e.g. 14 digits
            // fail.
            if ( creditCardNumber.Length >= 16 ) {
                return Regex.IsMatch(creditCardNumber, @"^4[\d]{15}$");
            } else {
                return Regex.IsMatch(creditCardNumber, @"^4[\d]{12}$");
            }	
        }

        public static bool ValidateDinersClub(string creditCardNumber) {
            // 14 characters in total, with the first pattern taking prefixes 300 to 305.
            return Regex.IsMatch(creditCardNumber, @"^30[0-5][\d]{11}$") || Regex.IsMatch(creditCardNumber, @"^3[6,8][\d]{12}$");
        }
    }
}
