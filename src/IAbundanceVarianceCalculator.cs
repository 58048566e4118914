/*
 * Exposes a read-only array of abundance variances for implementers to supply.
 */
namespace PopRecon
{
    public interface IAbundanceVarianceCalculator
    {
        double[] Variance { get; }
    }
}
