/*
 * Gives per-age harvest probabilities with their variances, covariances and aging covariances,
 * plus the age count.
 */
namespace PopRecon
{
    public interface ICurrentYearHarvestProbabilities
    {
        int NumAges { get; }

        double[] Probabilities { get; }

        double[] Variances { get; }

        double[,] Covariances { get; }

        double[] AgingCovariances { get; }
    }
}
