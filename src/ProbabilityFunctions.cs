using System;
using System.Linq;

namespace PopRecon
{
    class ProbabilityFunctions
    {
        /// <summary>
        /// Converts from harvest probability back to efficiency
        /// </summary>
        /// <param name="prob">Harvest probability</param>
        /// <param name="effort">Searching effort</param>
        /// <returns>Hunting efficiency</returns>
        public static double InverseHarvest(double prob, double effort)
        {
            // Solves p = 1 - exp(-effort * e^x) for x; p must be below 1 and effort positive to
            // give a finite result.
            return (Math.Log(-Math.Log(1 - prob) / effort));
        }

        /// <summary>
        /// Converts from survival probability back to model scale
        /// </summary>
        /// <param name="prob">Survival probability</param>
        /// <returns>log[pSurvival/(1-pSurvival)]</returns>
        public static double InverseSurvival(double prob)
        {
            // Logit of prob; 0 and 1 give infinities.
            return (Math.Log(prob / (1 - prob)));
        }
    }

}
