/*
 * Names auxiliary data kinds and the two probability types, harvest and survival.
 */
namespace PopRecon
{
    public enum AuxiliaryDataType
    {
        Abundance = 0,
        Probabilities,
        ReleaseRecapture
    };

    public enum ProbabilityType
    {
        Harvest = 0,
        Survival
    };
}
