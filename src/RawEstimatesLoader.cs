/*
 * Reads a whitespace-delimited text file of parameter estimates into three parallel string arrays
 * of names, estimates and sigmas. load must be called before the arrays are read; they stay null
 * until then, and a later call replaces them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace PopRecon
{
    class RawEstimatesLoader
    {
        private string fileName_;

        public string[] Names { get; private set; }
        public string[] Estimates { get; private set; }
        public string[] Sigmas { get; private set; }

        public RawEstimatesLoader(string fileName)
        {
            fileName_ = fileName;
        }

        public void load()
        {
            List<string> names = new List<string>();
            List<string> ests = new List<string>();
            List<string> sigmas = new List<string>();
            using (StreamReader reader = new StreamReader(fileName_))
            {
                reader.ReadLine();     // skip header lines
                reader.ReadLine();
                while (!reader.EndOfStream)
                {
                    string line = reader.ReadLine();
                    // Regex.Split on whitespace runs; a line starting with whitespace yields an
                    // empty first token, which counts toward the indices 2, 3 and 4 used below.
                    string[] tokens = Regex.Split(line, @"\s+");
                    names.Add(tokens[2]);
                    ests.Add(tokens[3]);
                    sigmas.Add(tokens[4]);
                }
            }
            Names = names.ToArray();
            Estimates = ests.ToArray();
            // Values stay as strings; nothing is parsed here.
            Sigmas = sigmas.ToArray();
        }
    }
}
