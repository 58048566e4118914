/*
 * Holds one year-and-age row of auxiliary probability data and two WPF validation rules whose
 * checks switch on a static DataType. Release-recapture data expects positive integer counts; any
 * other type expects doubles, with Value1 limited to 0 through 1 and Value2 limited only to
 * non-negative values.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace PopRecon {
    public class AuxProbDataRecord {
        public int Year { get; set; }
        public int Age { get; set; }
        public double Value1 { get; set; } // p or M
        public double Value2 { get; set; } // Variance or R
    }

    public class Value1Validator : ValidationRule {
        /// <summary>
        /// This is static, so one setting applies to every instance of the rule and must be set
        /// before grid cells are validated.
        /// </summary>
        public static AuxiliaryDataType DataType { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo) {
            if (DataType == AuxiliaryDataType.ReleaseRecapture) {
                int v;
                if (!Int32.TryParse(value as string, out v) || v <= 0) {
                    return new ValidationResult(false,
                         $"Counts must be an integer greater than zero");
                }
            }
            else {
                double v;
                // Both ends are inclusive, so "0" and "1" pass while "1.5" fails.
                if (!Double.TryParse(value as string, out v) || v < 0 || v > 1) {
                    return new ValidationResult(false,
                         $"Probability must be a number between 0 and 1");
                }
            }           
            return ValidationResult.ValidResult;
        }
    }

    public class Value2Validator : ValidationRule {
        public static AuxiliaryDataType DataType { get; set; }
        /// <summary>
        /// Upper bound for release-recapture Value2, shared by all instances of the rule; a value
        /// equal to it is rejected.
        /// </summary>
        public static int Maximum { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo) {
            if (DataType == AuxiliaryDataType.ReleaseRecapture) {
                int v;
                if (!Int32.TryParse(value as string, out v) || v <= 0) {
                    return new ValidationResult(false,
                         $"A must be an integer greater than zero");
                }
                // The value must be strictly below Maximum: with Maximum at 50, 49 passes and 50
                // fails.
                if (v >= Maximum) {
                    return new ValidationResult(false,
                         $"Counts must be less than the total");
                }
            }
            else {
                double v;
                if (!Double.TryParse(value as string, out v) || v < 0) {
                    return new ValidationResult(false,
                         $"Probability must be a number greater than or equal to zero");
                }
            }
            return ValidationResult.ValidResult;
        }
    }
}
