/*
 * Exposes theta values with their variances and a covariance matrix.
 */
namespace PopRecon
{
    public interface IThetaCalculator
    {
        double[] Thetas { get; }

        double[] Variances { get; }

        double[,] Covariances {get; }
    }
}
