using System;

namespace PopRecon
{
    /// <summary>
    /// Calculates variance of normal random variable that is given to the abundance estimates.
    /// </summary>
    public class AbundanceVarianceCalculator : IAbundanceVarianceCalculator
    {
        public double[] Variance { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="year">The year.</param>
        /// <param name="abundanceEstimates">The abundance estimates from earlier model.</param>
        /// <param name="thetaCalculator">Calculator for thetas and their variances.</param>
        public AbundanceVarianceCalculator(int year, double[,] abundanceEstimates, IThetaCalculator thetaCalculator)
        {
            Variance = new double[abundanceEstimates.GetLength(1)];

            for (int a = 0; a < abundanceEstimates.GetLength(1); a++)
            {
                double theta = thetaCalculator.Thetas[a];
                // When the variance of theta is 0, only the first term remains. For example, N =
                // 100 with theta = 0.5 gives 100 * 0.5 / 0.5 = 100.
                Variance[a] = abundanceEstimates[year, a] * (1 - theta) / theta +
                              thetaCalculator.Variances[a] / Math.Pow(theta, 3) * (abundanceEstimates[year, a] * (1 - theta) + Math.Pow(abundanceEstimates[year, a], 2) * theta);
            }
        }
    }
}
