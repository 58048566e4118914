/*
 * Holds one year's abundance estimate with its standard error, plus two WPF validation rules for
 * grid input. Each rule parses the cell text as a double using the current culture and accepts
 * only values strictly above zero.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace PopRecon {
    public class AuxAbundDataRecord {
        public int Year { get; set; }
        public double Abundance { get; set; }
        public double StandardError { get; set; }
    }

    public class AbundanceValidator : ValidationRule {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo) {
            double v;
            // A non-string value becomes null and fails to parse, so it is rejected just like zero
            // or a negative number; for example, "0" fails and "0.01" passes.
            if (!Double.TryParse(value as string, out v) || v <= 0) {
                return new ValidationResult(false,
                     $"Abundance must be a number greater than zero");
            }
            return ValidationResult.ValidResult;
        }
    }

    public class StandardErrorValidator : ValidationRule {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo) {
            double v;
            if (!Double.TryParse(value as string, out v) || v <= 0) {
                return new ValidationResult(false,
                     $"Standard error must be a number greater than zero");
            }
            return ValidationResult.ValidResult;
        }
    }
}
