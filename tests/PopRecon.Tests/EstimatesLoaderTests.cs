/*
 * xUnit tests that write a small .par and .cor pair to temporary files and check what
 * EstimatesLoader reads from them. They check the values, the variances from the std.dev column
 * and the harvest covariance from the correlations. They also check the aging and random-effect
 * rows and the abundance variances derived from all of these. Each test builds its own rows
 * through load.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using PopRecon;
using Xunit;

namespace PopRecon.Tests
{
    /// <summary>
    /// The reading step of Compute Estimates: EstimatesLoader on a .par and a .cor as the engine
    /// writes them, for two years and two ages with one distinct harvest and survival age.
    /// </summary>
    public class EstimatesLoaderTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates both files empty and load fills them. xUnit makes a fresh
        /// instance for each test and calls Dispose after it, so no test sees another test's files.
        /// </summary>
        private readonly string _parFile = Path.GetTempFileName();
        private readonly string _corFile = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(_parFile);
            File.Delete(_corFile);
        }

        /// <summary>
        /// Writes the files with the given rows between the coefficients and the harvest
        /// probabilities; the first two harvest probabilities (year 1, ages 0 and 1) are correlated.
        /// </summary>
        private EstimatesLoader load(int agingType, double correlation, params (string Name, double Value, double Sd)[] middleRows)
        {
            List<(string Name, double Value, double Sd)> rows = new List<(string Name, double Value, double Sd)> { ("harvestCoeff", -5, 0.5), ("survivalCoeff", 1.4, 0.14) };
            rows.AddRange(middleRows);
            // This is the one-based .cor index of the first harvest probability, which shifts with
            // the number of middle rows: 3 with none, 4 with one.
            int firstHarvestProb = rows.Count + 1;
            rows.AddRange(new (string, double, double)[] {
                ("harvestProbs", 0.2, 0.02), ("harvestProbs", 0.3, 0.03), ("harvestProbs", 0.25, 0.025), ("harvestProbs", 0.35, 0.035),
                ("survivalProbs", 0.8, 0.08), ("survivalProbs", 0.7, 0.07), ("survivalProbs", 0.75, 0.075), ("survivalProbs", 0.65, 0.065),
                ("abundanceEstYear", 150, 0), ("abundanceEstYear", 200, 0),
                ("abundanceEst", 100, 0), ("abundanceEst", 50, 0), ("abundanceEst", 120, 0), ("abundanceEst", 80, 0) });

            File.WriteAllText(_parFile, FormattableString.Invariant($"# Number of parameters = {rows.Count}  Objective function value = {123.5}  Maximum gradient component = 0.001\n"));
            StringBuilder cor = new StringBuilder(" The logarithm of the determinant of the hessian = 10\n index   name   value      std.dev       1       2\n");
            for (int i = 1; i <= rows.Count; i++)
            {
                cor.Append(FormattableString.Invariant($" {i} {rows[i - 1].Name} {rows[i - 1].Value} {rows[i - 1].Sd}"));
                for (int j = 1; j <= i; j++)
                {
                    // The matrix is lower-triangular: row i holds i entries with 1 on the
                    // diagonal. Only the entry linking the second harvest probability to the first
                    // holds the given correlation.
                    cor.Append(j == i ? " 1" : (i == firstHarvestProb + 1 && j == firstHarvestProb) ? FormattableString.Invariant($" {correlation}") : " 0");
                }
                cor.AppendLine();
            }
            File.WriteAllText(_corFile, cor.ToString());
            return new EstimatesLoader(_parFile, _corFile, 2, 2, agingType, 0, 0);
        }

        /// <summary>
        /// Var(N) = N(1-θ)/θ + Var(θ)/θ³ · (N(1-θ) + N²θ).
        /// </summary>
        private static double abundanceVariance(double n, double theta, double thetaVariance)
        {
            // Worked: N = 100, θ = 0.2 and Var(θ) = 0.0004 give 400 + 0.05 · (80 + 2000) = 504.
            return n * (1 - theta) / theta + thetaVariance / Math.Pow(theta, 3) * (n * (1 - theta) + n * n * theta);
        }

        [Fact]
        public void ReadsEstimatesAndDerivesAbundanceVariancesWithTheHarvestCovariance()
        {
            EstimatesLoader estimates = load(1, 0.5, ("agingProb", 0.8, 0.08));

            Assert.Equal(17, estimates.NumParameters);
            Assert.Equal(-123.5, estimates.LogLikelihood);
            // Estimates are indexed [year, age] from zero, in the row order year 1 age 0, year 1
            // age 1, year 2 age 0, year 2 age 1, so [1, 1] is the fourth row.
            Assert.Equal(0.35, estimates.Harvest[1, 1]);
            Assert.Equal(0.035 * 0.035, estimates.HarvestVariances[1, 1], 12);
            Assert.Equal(0.7, estimates.Survival[0, 1]);
            Assert.Equal(0.07 * 0.07, estimates.SurvivalVariances[0, 1], 12);
            Assert.Equal(120, estimates.Abundance[1, 0]);
            Assert.Equal(200, estimates.AnnualAbundance[1]);
            // With agingType 1, the single agingProb row is used for both years.
            Assert.Equal(new[] { 0.8, 0.8 }, estimates.Aging);

            // θ = p·S with Var(θ) = p²·Var(S) + S²·Var(p), and Cov(θ0, θ1) = S²·ρ·sd0·sd1 + p0·p1·Var(S).
            double theta0 = 0.2 * 0.8, theta1 = 0.3 * 0.8;
            double variance0 = abundanceVariance(100, theta0, 0.04 * 0.0064 + 0.64 * 0.0004);
            double variance1 = abundanceVariance(50, theta1, 0.09 * 0.0064 + 0.64 * 0.0009);
            Assert.Equal(variance0, estimates.AbundanceVariances[0, 0], 9);
            Assert.Equal(variance1, estimates.AbundanceVariances[0, 1], 9);
            // Only year 0 carries a nonzero covariance, between its two ages. Its annual variance
            // adds twice N0·N1/(θ0·θ1)·Cov(θ0, θ1) to the two variances.
            double covariance = 100 * 50 / (theta0 * theta1) * (0.64 * 0.5 * 0.02 * 0.03 + 0.2 * 0.3 * 0.0064);
            Assert.Equal(variance0 + variance1 + 2 * covariance, estimates.AnnualAbundanceVariances[0], 9);
        }

        [Fact]
        public void ReadsTheEngineFilesWithADecimalPointUnderACommaCulture()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // The files hold decimal points, which a parse following de-DE would misread, so these
            // asserts show that the loader parses independently of culture; finally restores the
            // culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                EstimatesLoader estimates = load(0, 0.5);

                Assert.Equal(-123.5, estimates.LogLikelihood);
                Assert.Equal(0.35, estimates.Harvest[1, 1]);
                // The covariance is ρ·sd0·sd1 = 0.5 · 0.02 · 0.03, indexed [year, age, year, age].
                Assert.Equal(0.5 * 0.02 * 0.03, estimates.HarvestCovariances[0, 0, 0, 1], 12);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void WithoutAgingProbabilitiesThetaIsTheHarvestProbability()
        {
            EstimatesLoader estimates = load(0, 0);

            // With agingType 0 there is no aging row, so θ is the harvest probability alone and
            // Var(θ) is its variance, 0.02².
            Assert.Null(estimates.Aging);
            Assert.Equal(abundanceVariance(100, 0.2, 0.0004), estimates.AbundanceVariances[0, 0], 9);
        }

        [Fact]
        public void YearSpecificAgingHasOneRowPerYear()
        {
            EstimatesLoader estimates = load(2, 0, ("agingProb", 0.8, 0.08), ("agingProb", 0.6, 0.06));

            Assert.Equal(new[] { 0.8, 0.6 }, estimates.Aging);
            Assert.Equal(0.0036, estimates.AgingVariances[1], 12);
            // For year 2, age 0, θ = 0.25 · 0.6 = 0.15, and Var(θ) uses year 2's own aging
            // variance 0.06² with the harvest variance 0.025².
            Assert.Equal(abundanceVariance(120, 0.25 * 0.6, 0.0625 * 0.0036 + 0.36 * 0.025 * 0.025), estimates.AbundanceVariances[1, 0], 9);
        }

        [Fact]
        public void HarvestRandomEffectsAndTheirSigmaAreRead()
        {
            EstimatesLoader estimates = load(0, 0, ("harvestREUse", 0.1, 0.01), ("harvestREUse", -0.1, 0.01), ("harvestLogRESigma", -1.2, 0.1));

            Assert.Equal(new[] { 0.1, -0.1 }, estimates.HarvestRandomEffects);
            Assert.Equal(-1.2, estimates.HarvestLogRESigma);
            // The sigma is the exponential of the log sigma, e^-1.2 ≈ 0.301; with no survivalREUse
            // rows, the survival random effects stay null.
            Assert.Equal(Math.Exp(-1.2), estimates.HarvestRESigma, 12);
            Assert.Null(estimates.SurvivalRandomEffects);
        }
    }
}
