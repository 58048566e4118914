/*
 * Tests ReleaseRecaptureDataLoader, which reads lines of year, age, total and recovered into four
 * parallel arrays with one entry per line, checking years and ages against the year and age counts
 * given to its constructor. The load helper writes lines to the per-test temp file and either
 * builds a loader for 3 years and 4 ages or reloads one passed in, so a second load of a rewritten
 * file can be checked. Cases cover parsing, out-of-range values reported with a 1-based column,
 * and a failing load keeping the earlier arrays.
 */
using System;
using System.IO;
using PopRecon;
using Xunit;

namespace PopRecon.Tests
{
    public class ReleaseRecaptureDataLoaderTests : IDisposable
    {
        private readonly string _fileName = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(_fileName);
        }

        /// <summary>
        /// Three years and four ages, so years 1..3 and ages 0..3 are accepted.
        /// </summary>
        private ReleaseRecaptureDataLoader load(ReleaseRecaptureDataLoader loader, params string[] lines)
        {
            File.WriteAllLines(_fileName, lines);
            // A loader passed in rereads the same file name, which now holds the new lines.
            loader = loader ?? new ReleaseRecaptureDataLoader(_fileName, 3, 4);
            loader.load();
            return loader;
        }

        [Fact]
        public void GivesOneRecordPerLineInFourParallelArrays()
        {
            ReleaseRecaptureDataLoader loader = load(null, "1,0,50,10", "3,3,40,8");

            Assert.Equal(new[] { 1, 3 }, loader.Years);
            Assert.Equal(new[] { 0, 3 }, loader.Ages);
            Assert.Equal(new[] { 50, 40 }, loader.Total);
            Assert.Equal(new[] { 10, 8 }, loader.Recovered);
        }

        [Theory]
        [InlineData("0,1,50,10", 0)]
        [InlineData("1,4,50,10", 1)]
        public void YearOutsideTheYearsAndAgeOutsideTheAgesAreRejected(string line, int column)
        {
            InvalidTableValueException e = Assert.Throws<InvalidTableValueException>(() => load(null, line));

            Assert.Contains("column " + (column + 1), e.Message);
        }

        [Fact]
        public void FailingLineLeavesTheEarlierArrays()
        {
            ReleaseRecaptureDataLoader loader = load(null, "2,1,50,10");

            // The first line is valid; the second fails on "x" in the total field.
            Assert.Throws<InvalidTableValueException>(() => load(loader, "1,0,50,10", "1,0,x,10"));

            // The arrays still hold the first load's single record, not the valid "1,0,50,10" line
            // read before the failure.
            Assert.Equal(new[] { 2 }, loader.Years);
            Assert.Equal(new[] { 10 }, loader.Recovered);
        }
    }
}
