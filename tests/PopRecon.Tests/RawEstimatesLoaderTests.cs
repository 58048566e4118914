/*
 * Tests RawEstimatesLoader on a small estimates report: two header lines, then one row per
 * parameter with index, name, value, std.dev and a lower triangle of numbers. Names, estimates and
 * sigmas come from the second to fourth whitespace-separated fields and stay strings, so
 * "-5.0e+00" is kept as written.
 */
using System.IO;
using PopRecon;
using Xunit;

namespace PopRecon.Tests
{
    public class RawEstimatesLoaderTests
    {
        [Fact]
        public void ReadsNamesEstimatesAndSigmasAfterTheTwoHeaderLines()
        {
            string fileName = Path.GetTempFileName();
            File.WriteAllLines(fileName, new[] {
                " The logarithm of the determinant of the hessian = 10",
                " index   name   value      std.dev       1       2",
                "     1   harvestCoeff -5.0e+00 5.0e-01  1.0000",
                "     2   survivalCoeff 1.4e+00 1.4e-01  0.2500  1.0000" });

            RawEstimatesLoader loader = new RawEstimatesLoader(fileName);
            loader.load();
            // The file is deleted before the properties are read, so the loader must already hold
            // its results in memory.
            File.Delete(fileName);

            Assert.Equal(new[] { "harvestCoeff", "survivalCoeff" }, loader.Names);
            Assert.Equal(new[] { "-5.0e+00", "1.4e+00" }, loader.Estimates);
            Assert.Equal(new[] { "5.0e-01", "1.4e-01" }, loader.Sigmas);
        }
    }
}
