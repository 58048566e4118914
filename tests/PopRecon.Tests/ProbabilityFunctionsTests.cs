/*
 * Checks that each inverse in ProbabilityFunctions round-trips by putting its coefficient back
 * into the forward formula, written out here, to 12 decimal places.
 */
using System;
using PopRecon;
using Xunit;

namespace PopRecon.Tests
{
    public class ProbabilityFunctionsTests
    {
        [Fact]
        public void InverseHarvestInvertsTheHarvestProbabilityOfEffort()
        {
            double coefficient = ProbabilityFunctions.InverseHarvest(0.3, 50);

            // The harvest probability is 1 - exp(-effort * e^coefficient).
            Assert.Equal(0.3, 1 - Math.Exp(-50 * Math.Exp(coefficient)), 12);
        }

        [Fact]
        public void InverseSurvivalInvertsTheLogistic()
        {
            double coefficient = ProbabilityFunctions.InverseSurvival(0.8);

            Assert.Equal(0.8, 1 / (1 + Math.Exp(-coefficient)), 12);
        }
    }
}
