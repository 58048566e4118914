/*
 * WPF validation rule that accepts text parsing as an integer from 1 through the shared static
 * NumYears. With NumYears 5, "0" and "6" fail, and with NumYears 0 every value fails.
 */
using System.Globalization;
using System.Windows.Controls;

namespace PopRecon
{
    public class YearValidator : ValidationRule
    {
        
        public static int NumYears { get; set; }
        
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            int year;
            string errMsg = (NumYears == 1) ? "Years must be \"1\"" : string.Format("Year must be an integer between 1 and {0}", NumYears);
            
            if (!int.TryParse(value as string, out year) || year <= 0 || year > NumYears)
            {
                return new ValidationResult(false, errMsg);
            }
            return ValidationResult.ValidResult;
        }
    }
}
