using System;

namespace PopRecon
{
    /// <summary>
    /// A class for a general mechanism to format estimates
    /// and standard error values.
    /// </summary>
    
    public static class DataFormatting
    {
        /// <summary>
        /// Treats a number as an estimate and a variance.
        /// Prints out a string of the estimate and the standard error in parentheses.
        /// </summary>
        /// <param name="estimate"></param>
        /// <param name="variance"></param>
        /// <returns></returns>
        public static string EstimateAndSEString( double estimate, double variance, int estimatePrecision, int sePrecision )
        {
            // The grouping separator is added only from 1000 up, so 1234.5 with precision 1 gives
            // "1,234.5" and 999.5 gives "999.5".
            string estimateFormat = (estimate >= 1000.0) ? "0,0." : "0.";
            for( int i = 0; i < estimatePrecision; i++ )
                estimateFormat += "0";
            
            // With sePrecision 0 the format is "0.", which prints no decimals.
            String sFormatString = "0.";
            for( int i = 0; i < sePrecision; i++ )
                sFormatString += "0";

            string stringWithFormatApplied = estimate.ToString(estimateFormat);
            // A variance of exactly -1.0 marks a missing value and prints "NA"; the standard error
            // is the square root, so variance 4 with precision 2 shows "2.00".
            string sString = ((variance == -1.0) ? "NA" : Math.Sqrt(variance).ToString(sFormatString));
            return String.Format("{0} ({1})", stringWithFormatApplied, sString);
        }

        /// <summary>
        /// Treats a number as an estimate and applies a formatting to it
        /// </summary>
        /// <param name="estimate">The value to format</param>
        /// <param name="estimatePrecision">The number of digits after the decimal point to include</param>
        /// <returns>A string that represents the estimate</returns>
        public static string EstimateString(double estimate, int estimatePrecision)
        {
            string estimateFormat = (estimate >= 1000.0) ? "0,0." : "0.";
            for (int i = 0; i < estimatePrecision; i++)
                estimateFormat += "0";           
            string stringWithFormatApplied = estimate.ToString(estimateFormat);
           
            return String.Format("{0}", stringWithFormatApplied);
        }
    }
}
