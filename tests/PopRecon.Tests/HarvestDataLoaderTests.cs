/*
 * Tests HarvestDataLoader on comma-separated tables where each line is a year, the leading fields
 * are counts by age and the last field is that year's effort. Each test writes its lines to the
 * temp file owned by the test instance, builds a loader over it and calls load, and Dispose
 * deletes the file. The cases cover the parsed shape, messages naming a bad cell or a wrong field
 * count, negative counts and culture-independent decimals.
 */
using System;
using System.Globalization;
using System.IO;
using PopRecon;
using Xunit;

namespace PopRecon.Tests
{
    public class HarvestDataLoaderTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates an empty file, and xUnit builds a new instance for each test, so
        /// no two tests share a file.
        /// </summary>
        private readonly string _fileName = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(_fileName);
        }

        private HarvestDataLoader load(params string[] lines)
        {
            // WriteAllLines overwrites, so any earlier content of the file is replaced.
            File.WriteAllLines(_fileName, lines);
            HarvestDataLoader loader = new HarvestDataLoader(_fileName);
            loader.load();
            return loader;
        }

        [Fact]
        public void LoadsCountsByYearAndAgeWithTheEffortOfEachYear()
        {
            HarvestDataLoader loader = load("10,20,30,40,100", "11,21,31,41,110", "12,22,32,42,120");

            // Three lines of five fields give a 3x4 matrix indexed [year, age], and the fifth
            // field of each line goes to HarvestEffort instead.
            Assert.Equal(new int[,] { { 10, 20, 30, 40 }, { 11, 21, 31, 41 }, { 12, 22, 32, 42 } }, loader.HarvestCounts);
            Assert.Equal(new double[] { 100, 110, 120 }, loader.HarvestEffort);
        }

        [Fact]
        public void NonNumericCountNamesItsCell()
        {
            InvalidTableValueException e = Assert.Throws<InvalidTableValueException>(() => load("10,20,30,40,100", "11,abc,31,41,110"));

            Assert.Contains("\"abc\"", e.Message);
            // Row and column are 1-based: "abc" is the second field of the second line.
            Assert.Contains("row 2", e.Message);
            Assert.Contains("column 2", e.Message);
        }

        [Fact]
        public void RowWithAnotherFieldCountThanTheFirstRowIsRejectedWithTheCounts()
        {
            InvalidTableFormatException e = Assert.Throws<InvalidTableFormatException>(() => load("10,20,30,40,100", "11,21,31,110"));

            // The first row sets the expected count of 5 fields.
            Assert.Contains("Row 2 has 4 fields, but 5 were expected", e.Message);
        }

        [Fact]
        public void NegativeCountIsRejected()
        {
            Assert.Throws<InvalidTableValueException>(() => load("10,-20,30,40,100"));
        }

        [Fact]
        public void EffortIsReadWithDecimals()
        {
            Assert.Equal(new[] { 12.75 }, load("10,20,30,40,12.75").HarvestEffort);

            // The fields are split on commas, so a comma-decimal culture still reads the point.
            CultureInfo culture = CultureInfo.CurrentCulture;
            // de-DE uses a comma as its decimal separator.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(new[] { 12.75 }, load("10,20,30,40,12.75").HarvestEffort);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
