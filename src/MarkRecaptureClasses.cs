using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace PopRecon
{
    /// <summary>
    /// Simple Plain Old C# Object (POCO) that describes the
    /// data needed for each record (row) in the artificial reporting data.
    /// Microsoft states that you need a default constructor for WPF.  http://msdn.microsoft.com/en-us/library/ms771604.aspx
    /// </summary>
    public class AgingDataRecordEntry
    {
        private int _total;

        public string Year { get; set; }
        /// <summary>
        /// Total and NumAged are compared per row by MarkRecaptureValidationRule.
        /// </summary>
        public int Total { get { return _total; } set { _total = value; } }
        public int NumAged { get; set; }
    };

    // Validation rule for entering total counts per year
    public class TotalCountsValidator : ValidationRule
    {
        public override ValidationResult Validate(object value,
            CultureInfo cultureInfo)
        {
            int intVal;
            
            // Total must parse as integer and be > 0.
            if (false == int.TryParse(value as string, out intVal) || intVal <= 0)
            {
                return new ValidationResult(false,
                    "Counts must be an integer greater than zero");
            }

            return ValidationResult.ValidResult;
        }
    }

    // Validatation rule for number aged per year.
    public class NumAgedValidator : ValidationRule
    {
        public override ValidationResult Validate(object value,
            CultureInfo cultureInfo)
        {
            int intVal;
            // Num Aged must parse as integer and be > 0
            if (false == int.TryParse(value as string, out intVal) || intVal <= 0)
            {
                return new ValidationResult(false,
                    "Counts must be an integer greater than zero");
            }

            return ValidationResult.ValidResult;
        }
    }

    public class MarkRecaptureValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value,
            CultureInfo cultureInfo)
        {
            // This function gets the BindingGroup (and not a row in the BindingGroup),
            // so as a result we need to extract the AgingDataRecordEntry row from the 
            // binding group to get to our data.
            var records = (value as BindingGroup).Items[0] as AgingDataRecordEntry;

            // Equal counts pass, so NumAged may range from 1 up to Total.
            if (records.NumAged > records.Total)
            {
                return new ValidationResult(false,
                    "\"Total\" must be greater than or equal to \"# Aged/Reported\"");
            }

            return ValidationResult.ValidResult;
        }
    }

}
