/*
 * Reads a release-recapture CSV file where each line holds a year, an age, a total and a recovered
 * count. Each field is validated, and the four columns are stored as parallel arrays indexed by
 * line.
 */
using System.Collections.Generic;
using System.IO;

namespace PopRecon
{
    internal class ReleaseRecaptureDataLoader : DataLoader
    {
        private string fileName_;

        private int numYears_;
        private int numAges_;

        private int[] years_;
        private int[] ages_;
        private int[] total_;
        private int[] recovered_;

        public ReleaseRecaptureDataLoader(string fileName, int numYears, int numAges)
        {
            fileName_ = fileName;
            numYears_ = numYears;
            numAges_ = numAges;
        }

        public int[] Years
        {
            get { return years_; }
        }

        public int[] Ages
        {
            get { return ages_; }
        }

        public int[] Total
        {
            get { return total_; }
        }

        public int[] Recovered
        {
            get { return recovered_; }
        }

        public override void load()
        {
            var years = new List<int>();
            var ages = new List<int>();
            var total = new List<int>();
            var recovered = new List<int>();

            using (var reader = new StreamReader(fileName_))
            {
                int row = 0;
                // Rows are counted from 0 for error reports, and a blank line splits into one
                // empty field that fails integer parsing.
                while (!reader.EndOfStream)
                {
                    // Fields past the fourth are ignored, because this split does not go through
                    // getFields.
                    var fields = reader.ReadLine().Split(',');

                    int column = 0;
                    // Years run from 1 to numYears and ages from 0 to numAges - 1, while total and
                    // recovered only need to be non-negative.
                    years.Add(getIntValue(row, column, 1, numYears_, fields[column++]));
                    ages.Add(getIntValue(row, column, 0, numAges_ - 1, fields[column++]));
                    total.Add(getIntValue(row, column, fields[column++]));
                    recovered.Add(getIntValue(row, column, fields[column++]));
                    row++;
                }

                // The arrays are replaced only after the whole file parses, so a load that fails
                // leaves the earlier arrays in place.
                years_ = years.ToArray();
                ages_ = ages.ToArray();
                total_ = total.ToArray();
                recovered_ = recovered.ToArray();
            }
        }
    }
}
