/*
 * xUnit tests pinning the output of DataFormatting. They cover thousands grouping from 1000 up, an
 * estimate followed by the square root of its variance in brackets, each part at its own
 * precision, and NA when the variance is -1.
 */
using System.Globalization;
using PopRecon;
using Xunit;

namespace PopRecon.Tests
{
    public class DataFormattingTests
    {
        public DataFormattingTests()
        {
            // xUnit builds a new instance for each test, so every test starts under the invariant
            // culture, with its comma separator and decimal point.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void GroupsThousandsFromOneThousandUp()
        {
            Assert.Equal("1,000.0", DataFormatting.EstimateString(1000, 1));
            Assert.Equal("999.5", DataFormatting.EstimateString(999.5, 1));
        }

        [Fact]
        public void ShowsTheStandardErrorOfTheVarianceInEachPrecision()
        {
            Assert.Equal("1,500.250 (2.0)", DataFormatting.EstimateAndSEString(1500.25, 4, 3, 1));
            Assert.Equal("12 (3)", DataFormatting.EstimateAndSEString(12.4, 9, 0, 0));
        }

        [Fact]
        public void VarianceOfMinusOneIsShownAsNotAvailable()
        {
            Assert.Equal("0.50 (NA)", DataFormatting.EstimateAndSEString(0.5, -1, 2, 2));
        }
    }
}
