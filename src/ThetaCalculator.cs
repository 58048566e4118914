/*
 * Combines each age's harvest probability p for the current year with an optional survival
 * estimate S for the given year into theta = p·S. It also gives each theta's variance and the full
 * covariance matrix by first-order propagation. Everything is computed in the constructor and read
 * back through the three properties.
 */
using System;

namespace PopRecon
{
    public class ThetaCalculator : IThetaCalculator
    {
        public double[] Thetas { get; private set; }
        public double[] Variances { get; private set; }
        public double[,] Covariances { get; private set; }

        public ThetaCalculator(int year, double[] agingEstimates, double[] agingVariances, ICurrentYearHarvestProbabilities harvestProbs)
        {
            int numAges = harvestProbs.NumAges;

            Thetas = new double[numAges];
            Variances = new double[numAges];
            Covariances = new double[numAges, numAges];

            // Without aging data, S is 1 with no variance, so each theta equals its probability.
            double survivalEst = (agingEstimates == null) ? 1 : agingEstimates[year];
            double survivalVar = (agingVariances == null) ? 0 : agingVariances[year];

            for (int age1 = 0; age1 < numAges; age1++)
            {
                double cov1 = (harvestProbs.AgingCovariances == null) ? 0 : harvestProbs.AgingCovariances[age1];
                
                Thetas[age1] = harvestProbs.Probabilities[age1] * survivalEst;
                // For example, p 0.2, S 0.5, Var(S) 0.01, Var(p) 0.004 and zero covariance give
                // theta 0.1 and variance 0.04·0.01 + 0.25·0.004 = 0.0014.
                Variances[age1] = Math.Pow(harvestProbs.Probabilities[age1],2) * survivalVar + Math.Pow(survivalEst,2) * harvestProbs.Variances[age1]
                    + 2 * survivalEst * harvestProbs.Probabilities[age1] * cov1;

                for (int age2 = 0; age2 < numAges; age2++)
                {
                    double cov2 = (harvestProbs.AgingCovariances == null) ? 0 : harvestProbs.AgingCovariances[age2];
                    // Covariance of two products with a shared S: S²·Cov(p1,p2) + p1·p2·Var(S) +
                    // S·p2·Cov(p1,S) + S·p1·Cov(p2,S); on the diagonal it equals the variance above.
                    Covariances[age1, age2] = survivalEst * survivalEst * harvestProbs.Covariances[age1, age2] +
                        harvestProbs.Probabilities[age1] * harvestProbs.Probabilities[age2] * survivalVar +
                        survivalEst * harvestProbs.Probabilities[age2] * cov1 + survivalEst * harvestProbs.Probabilities[age1] * cov2;
                }
            }   
        }
    }
}
