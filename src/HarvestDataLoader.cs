/*
 * Reads a comma-separated file where each row holds integer counts followed by a final double
 * effort value. load passes every row to processLine, which appends to two flat lists, then copies
 * them into the count matrix and effort array that the properties expose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PopRecon
{
    class HarvestDataLoader : DataLoader
    {
        private string fileName_;
        private int[,] harvestCounts_;
        private double[] harvestEffort_;

        /// <summary>
        /// Both properties stay null until load has run.
        /// </summary>
        public int[,] HarvestCounts { get { return harvestCounts_; } }
        public double[] HarvestEffort { get { return harvestEffort_; } }

        public HarvestDataLoader(string fileName)
        {
            fileName_ = fileName;
        }

        public override void load()
        {
            using (StreamReader sr = new StreamReader(fileName_))
            {
                List<int> harvestCounts = new List<int>();
                List<double> harvestEffort = new List<double>();

                string line = sr.ReadLine();
                // The first line's field count is passed to getFields for every row; an empty file
                // makes line null and Split throws.
                int columnCount = line.Split(',').Length;
                int row = 0;

                processLine(line, row, columnCount, ref harvestCounts, ref harvestEffort);

                row++;

                while (!sr.EndOfStream)
                {
                    line = sr.ReadLine();
                    processLine(line, row, columnCount, ref harvestCounts, ref harvestEffort);
                    row++;
                }

                // The counts were added row by row, so they are copied back in the same order. For
                // example, the rows "5,7,2.5" and "3,4,1.0" give counts [[5,7],[3,4]] and effort
                // [2.5,1.0].
                harvestCounts_ = new int[row, columnCount - 1];
                harvestEffort_ = new double[row];

                int harvestCounter = 0;
                for (int r = 0; r < harvestCounts_.GetLength(0); r++)
                    for (int c = 0; c < harvestCounts_.GetLength(1); c++)
                        harvestCounts_[r, c] = harvestCounts[harvestCounter++];

                for (int r = 0; r < harvestEffort_.Length; r++)
                    harvestEffort_[r] = harvestEffort[r];
            }
        }

        private void processLine(string line, int row, int columnCount, ref List<int> counts, ref List<double> effort)
        {
            string[] fields = getFields(row, line, columnCount);

            for (int i = 0; i < fields.Length - 1; i++)
                counts.Add(getIntValue(row, i, fields[i]));

            effort.Add(getDoubleValue(row, fields.Length - 1, fields.Last()));
        }
    }
}
