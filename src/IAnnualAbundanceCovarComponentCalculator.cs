/*
 * Exposes one two-dimensional covariance component array as a read-only property.
 */
namespace PopRecon
{
    public interface IAnnualAbundanceCovarComponentCalculator
    {
        double[,] CovarianceComponent { get; }
    }
}
