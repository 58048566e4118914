namespace PopRecon
{
    /// <summary>
    /// Calculates variance of an annual (i.e., across all age classes) abundance.
    /// </summary>
    public class AnnualAbundanceVarianceCalculator
    {
        public double Variance { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="numAgeClasses">The number of age classes.</param>
        /// <param name="varCalculator">Calculator for abundance variance matrix from model based on age/length data and fixed theta.</param>
        /// <param name="covarCalculator">Calculator for covariance matrix from model that involves searching for optimal N's.</param>
        public AnnualAbundanceVarianceCalculator(int numAgeClasses, IAbundanceVarianceCalculator varCalculator, IAnnualAbundanceCovarComponentCalculator covarCalculator)
        {
            Variance = 0;
            // The variance of a sum is the sum of the variances plus twice every pairwise
            // covariance. The inner loop starts at thisAge + 1, so each pair is counted once, and
            // the factor 2 stands in for the mirrored [thatAge, thisAge] term.
            for (int thisAge = 0; thisAge < numAgeClasses; thisAge++)
            {
                Variance += varCalculator.Variance[thisAge];
                for (int thatAge = thisAge + 1; thatAge < numAgeClasses; thatAge++)
                {
                    Variance += 2 * covarCalculator.CovarianceComponent[thisAge, thatAge];
                }
            }
        }
    }
}
