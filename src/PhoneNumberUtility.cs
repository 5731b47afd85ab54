/*
 * Finds runs of text that look like phone numbers with one regular expression and compares two
 * numbers by their digits. Extract returns one match by position, and ExtractAll returns all
 * matches in order. IsEquel strips each number to its digits with TrimNonnumberic, then compares
 * the two from their last digit backwards.
 */
namespace Microsoft.Crm.Sms {
    public static class PhoneNumberUtility {
        /// <summary>
        /// An optional prefix of 1 to 3 digits with an optional plus, then an optional bracketed
        /// part, then three digit groups of up to 15 each, joined by optional spaces, dashes or
        /// dots. Any run of three or more digits matches.
        /// </summary>
        private static string _MobilePhoneNumberRegularExpression = @"(\+?\s*[0-9]{1,3}\s*[-\.]?\s*)?(\(\s*[0-9]{1,3}\s*[-\.]?\s*[0-9]{1,14}\s*\)\s*[-\.]?\s*)?([0-9]{1,15}\s*[-\.]?\s*[0-9]{1,15}\s*[-\.]?\s*[0-9]{1,15})";
        public static string Extract(string value) {
            return Extract(value, 0);
        }
        /// <summary>
        /// Returns the match at the zero-based index, the last match when there are fewer, or an
        /// empty string when there are none. With matches A and B, index 0 gives A, while index 1
        /// and index 5 both give B; a negative index gives A.
        /// </summary>
        public static string Extract(string value, int index) {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(PhoneNumberUtility._MobilePhoneNumberRegularExpression);
            System.Text.RegularExpressions.Match match = regex.Match(value);
            string phoneNumber = match.Value;
            int i = 0;
            while (match.Success) {
                if ((i > index)) {
                    break;
                }
                phoneNumber = match.Value;
                match = match.NextMatch();
                i = (i + 1);
            }
            return phoneNumber;
        }
        public static System.Collections.ObjectModel.Collection<string> ExtractAll(string value) {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(PhoneNumberUtility._MobilePhoneNumberRegularExpression);
            System.Text.RegularExpressions.MatchCollection matchs = regex.Matches(value);
            System.Collections.ObjectModel.Collection<string> phoneNumbers = new System.Collections.ObjectModel.Collection<string>();
            foreach (System.Text.RegularExpressions.Match match in matchs) {
                phoneNumbers.Add(match.Value);
            }
            return phoneNumbers;
        }
        /// <summary>
        /// The shorter digit string must equal the end of the longer one, so "+86 138 0000 1234"
        /// equals "13800001234" and "1234" equals "001234". Input with no digits gives false.
        /// </summary>
        public static bool IsEquel(string number1, string number2) {
            if (string.IsNullOrEmpty(number1)) throw new System.ArgumentNullException("number1");
            if (string.IsNullOrEmpty(number2)) throw new System.ArgumentNullException("number2");
            string n1 = PhoneNumberUtility.TrimNonnumberic(number1);
            string n2 = PhoneNumberUtility.TrimNonnumberic(number2);
            if (string.IsNullOrEmpty(n1) 
                        || string.IsNullOrEmpty(n2)) return false;
            bool Equeled = true;
            if ((n1.Length < n2.Length)) {
                string tempstring = n2;
                n2 = n1;
                n1 = tempstring;
            }
            int len = n2.Length;
            int gap = (n1.Length - n2.Length);
            for (int i = (len - 1); (i >= 0); i = (i - 1)) {
                char ch1 = n1[(i + gap)];
                char ch2 = n2[i];
                if ((ch1 != ch2)) {
                    Equeled = false;
                    break;
                }
            }
            return Equeled;
        }
        /// <summary>
        /// Walks from the end so that a removal never shifts a character not yet checked. A
        /// character is dropped when parsing it fails, which leaves 0, and it is not '0'.
        /// </summary>
        private static string TrimNonnumberic(string value) {
            if (string.IsNullOrEmpty(value)) throw new System.ArgumentNullException("value");
            int len = value.Length;
            for (int i = (len - 1); (i >= 0); i = (i - 1)) {
                bool valid = true;
                int temp;
                int.TryParse(value[i].ToString(System.Globalization.CultureInfo.CurrentCulture), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.CurrentCulture, out temp);
                if (((temp == 0) 
                            && (value[i] != '0'))) {
                    valid = false;
                }
                if ((valid == false)) {
                    value = value.Remove(i, 1);
                }
            }
            return value;
        }
    }
}
