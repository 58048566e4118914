namespace PopRecon
{
    /// <summary>
    /// Calculates covariance components between all pairs of abundances (used to compute variance of an annual abundance).
    /// </summary>
    public class AnnualAbundanceCovarComponentCalculator : IAnnualAbundanceCovarComponentCalculator
    {
        public double[,] CovarianceComponent { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="year">The year.</param>
        /// <param name="abundanceEstimates">Abundance estimates from earlier model.</param>
        /// <param name="thetaCalculator">Theta calculator.</param>
        public AnnualAbundanceCovarComponentCalculator(int year, double[,] abundanceEstimates, IThetaCalculator thetaCalculator)
        {
            int numAges = abundanceEstimates.GetLength(1);
            CovarianceComponent = new double[numAges, numAges];

            for (int thisAge = 0; thisAge < numAges; thisAge++)
            {
                for (int thatAge = 0; thatAge < numAges; thatAge++)
                {
                    // Each entry is N_i * N_j / (theta_i * theta_j) * Cov(theta_i, theta_j) for
                    // the given year. For example, N = 100 and 50 with thetas 0.5 and 0.25 and a
                    // covariance of 0.01 gives 5000 / 0.125 * 0.01 = 400.
                    CovarianceComponent[thisAge, thatAge] = (abundanceEstimates[year, thisAge] * abundanceEstimates[year, thatAge]) /
                                                            (thetaCalculator.Thetas[thisAge] * thetaCalculator.Thetas[thatAge]) *
                                                            thetaCalculator.Covariances[thisAge, thatAge];
                }
            }
        }
    }
}
