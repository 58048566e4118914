/*
 * WPF validation rule that accepts text parsing as an integer from 0 through a shared static
 * bound. The probability configuration window keeps that bound in step with its last-distinct-age
 * control.
 */
using System.Globalization;
using System.Windows.Controls;

namespace PopRecon
{
    public class AgeValidator : ValidationRule
    {
        public static int LastDistinctAge { get; set; }
        
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            int age;
            string errMsg = (LastDistinctAge == 0) ? "Age must be \"0\"" : string.Format("Age must be an integer between 0 and {0}", LastDistinctAge);
            
            if (!int.TryParse(value as string, out age) || age < 0 || age > LastDistinctAge)
            {
                return new ValidationResult(false, errMsg);
            }
            return ValidationResult.ValidResult;
        }
    }
}
