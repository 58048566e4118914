/*
 * Exposes estimates read in by an implementing class as read-only properties: the parameter count
 * and log likelihood, harvest and survival coefficients, aging values, random effects and their
 * log sigmas, per-cell harvest, survival and abundance arrays, and annual abundance. Most values
 * have a matching variance member, so a consumer reads each value and its uncertainty in pairs.
 */
namespace PopRecon
{
    public interface IEstimatesLoader
    {
        int NumParameters { get; }

        double LogLikelihood { get; }

        double[] HarvestCoefficients { get; }

        double[] HarvestCoefficientVariances { get; }

        double[] SurvivalCoefficients { get; }

        double[] SurvivalCoefficientVariances { get; }

        double[] Aging { get; }

        double[] AgingVariances { get; }

        double[] HarvestRandomEffects { get; }

        double[] HarvestRandomEffectVariances { get; }

        double[] SurvivalRandomEffects { get; }

        double[] SurvivalRandomEffectVariances { get; }

        double HarvestLogRESigma { get; }

        double HarvestLogRESigmaVariance { get; }

        double HarvestRESigma { get; }

        double HarvestRE { get; }

        double SurvivalLogRESigma { get; }

        double SurvivalLogRESigmaVariance { get; }

        double SurvivalRESigma { get; }

        double[,] Harvest { get; }

        double[,] HarvestVariances { get; }

        double[,] Survival { get; }

        double[,] SurvivalVariances { get; }

        double[] AnnualAbundance { get; }

        double[] AnnualAbundanceVariances { get; }

        double[,] Abundance { get; }

        double[,] AbundanceVariances { get; }

        /// <summary>
        /// This is the only four-dimensional member, and its index order is set by the implementing
        /// class.
        /// </summary>
        double[,,,] HarvestCovariances { get; }
    }
}
