// Stand-in for the estimation engine PopReconCompute, an AD Model Builder model that is neither in
// this repository nor served anywhere. It FITS NOTHING: it reads PopReconCompute.dat and
// PopReconCompute.pin from the current directory, evaluates the model once at the .pin's starting
// values, and writes PopReconCompute.par and PopReconCompute.cor in the layout that the program's
// EstimatesLoader reads. With no Hessian, each std.dev is 10% of |value| and every correlation
// off the diagonal is 0. Numbers are read and written with a decimal point whatever the culture,
// as the program does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace PopReconCompute
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            if (args.Length > 0 && args[0] == "--showVersion")
            {
                Console.WriteLine("PopReconCompute stand-in engine 1.0.0 (evaluates the starting values, fits nothing)");
                return 0;
            }
            try
            {
                run();
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("PopReconCompute: " + e.Message);
                return 1;
            }
        }

        private static void run()
        {
            Console.WriteLine("Reading PopReconCompute.dat");
            List<KeyValuePair<string, double[]>> dat = readBlocks("PopReconCompute.dat");
            Console.WriteLine("Reading PopReconCompute.pin");
            List<KeyValuePair<string, double[]>> pin = readBlocks("PopReconCompute.pin");

            int numYears = (int)values(dat, "numYears", 1)[0];
            int numAges = (int)values(dat, "numAges", 1)[0];
            double[] counts = values(dat, "harvestCounts", numYears * numAges);
            double[] effort = values(dat, "harvestEffort", numYears);
            int lastJuvAgeHarvest = (int)values(dat, "lastJuvAgeHarvest", 1)[0];
            int lastJuvAgeSurvival = (int)values(dat, "lastJuvAgeSurvival", 1)[0];
            int agingType = (int)values(dat, "agingProbType", 1)[0];
            bool harvestREUsed = values(dat, "useHarvestRE", 1)[0] != 0;
            bool survivalREUsed = values(dat, "useSurvivalRE", 1)[0] != 0;

            double[] harvestCoeff = values(pin, "harvestCoeff", lastJuvAgeHarvest + 1);
            double[] survivalCoeff = values(pin, "survivalCoeff", lastJuvAgeSurvival + 1);
            double[] agingProbs = agingType == 0 ? null : values(pin, "agingProbs", agingType == 1 ? 1 : numYears);
            double[] harvestRE = harvestREUsed ? values(pin, "harvestRE", numYears) : new double[numYears];
            double[] survivalRE = survivalREUsed ? values(pin, "survivalRE", numYears) : new double[numYears];

            Console.WriteLine("Evaluating the model at the starting values (no fit)");
            double[] harvestProbs = new double[numYears * numAges];
            double[] survivalProbs = new double[numYears * numAges];
            double[] abundance = new double[numYears * numAges];
            double[] annualAbundance = new double[numYears];
            double objective = 0d;
            for (int y = 0; y < numYears; y++)
            {
                double aging = agingType == 0 ? 1d : agingProbs[agingType == 1 ? 0 : y];
                for (int a = 0; a < numAges; a++)
                {
                    int i = y * numAges + a;
                    harvestProbs[i] = 1d - Math.Exp(-effort[y] * Math.Exp(harvestCoeff[Math.Min(a, lastJuvAgeHarvest)] + harvestRE[y]));
                    survivalProbs[i] = 1d / (1d + Math.Exp(-(survivalCoeff[Math.Min(a, lastJuvAgeSurvival)] + survivalRE[y])));
                    double theta = harvestProbs[i] * aging;
                    abundance[i] = counts[i] / theta;
                    annualAbundance[y] += abundance[i];
                    objective -= counts[i] * Math.Log(theta) + (abundance[i] - counts[i]) * Math.Log(1d - theta);
                }
            }
            Console.WriteLine("Objective function value = " + objective);

            StringBuilder par = new StringBuilder();
            // The maximum gradient is written as a fixed 0, whereas an AD Model Builder fit
            // reports the largest gradient component left at its optimum, so here the number says
            // nothing about convergence.
            par.AppendLine(string.Format("# Number of parameters = {0}  Objective function value = {1}  Maximum gradient component = 0",
                pin.Sum(block => block.Value.Length), objective));
            foreach (KeyValuePair<string, double[]> block in pin)
            {
                par.AppendLine("# " + block.Key + ":");
                par.AppendLine(string.Join(" ", block.Value));
            }

            List<KeyValuePair<string, double>> rows = new List<KeyValuePair<string, double>>();
            addRows(rows, "harvestCoeff", harvestCoeff);
            addRows(rows, "survivalCoeff", survivalCoeff);
            if (agingProbs != null)
            {
                addRows(rows, "agingProb", agingProbs);
            }
            if (harvestREUsed)
            {
                addRows(rows, "harvestREUse", harvestRE);
                addRows(rows, "harvestLogRESigma", values(pin, "harvestLogRESigma", 1));
            }
            if (survivalREUsed)
            {
                addRows(rows, "survivalREUse", survivalRE);
                addRows(rows, "survivalLogRESigma", values(pin, "SurvivalLogRESigma", 1));
            }
            addRows(rows, "harvestProbs", harvestProbs);
            addRows(rows, "survivalProbs", survivalProbs);
            addRows(rows, "abundanceEstYear", annualAbundance);
            addRows(rows, "abundanceEst", abundance);

            StringBuilder cor = new StringBuilder();
            // An AD Model Builder .cor file opens with a line giving the logarithm of the
            // Hessian's determinant; here that line is a plain note, since no Hessian is formed.
            cor.AppendLine(" Stand-in engine: no Hessian; std.dev is 10% of |value| and correlations off the diagonal are 0");
            cor.AppendLine(" index   name   value      std.dev       correlations");
            for (int index = 1; index <= rows.Count; index++)
            {
                double value = rows[index - 1].Value;
                cor.Append(string.Format(" {0} {1} {2} {3}", index, rows[index - 1].Key, value, Math.Abs(value) / 10d));
                for (int j = 1; j <= index; j++)
                {
                    cor.Append(j == index ? " 1" : " 0");
                }
                cor.AppendLine();
            }

            Console.WriteLine("Writing PopReconCompute.par and PopReconCompute.cor");
            File.WriteAllText("PopReconCompute.par", par.ToString());
            File.WriteAllText("PopReconCompute.cor", cor.ToString());
        }

        /// <summary>
        /// Each block is a "#label" line followed by lines of space-separated numbers.
        /// </summary>
        private static List<KeyValuePair<string, double[]>> readBlocks(string fileName)
        {
            List<KeyValuePair<string, double[]>> blocks = new List<KeyValuePair<string, double[]>>();
            string label = null;
            List<double> numbers = new List<double>();
            foreach (string line in File.ReadAllLines(fileName).Append("#"))
            {
                if (line.StartsWith("#"))
                {
                    if (label != null)
                    {
                        blocks.Add(new KeyValuePair<string, double[]>(label, numbers.ToArray()));
                    }
                    label = line.Substring(1).Trim();
                    numbers.Clear();
                }
                else if (label == null && line.Trim().Length > 0)
                {
                    throw new FormatException(fileName + " does not begin with a #label line");
                }
                else
                {
                    numbers.AddRange(line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(double.Parse));
                }
            }
            return blocks;
        }

        private static double[] values(List<KeyValuePair<string, double[]>> blocks, string label, int count)
        {
            foreach (KeyValuePair<string, double[]> block in blocks)
            {
                if (block.Key == label)
                {
                    if (block.Value.Length != count)
                    {
                        throw new FormatException(string.Format("#{0} holds {1} values, {2} expected", label, block.Value.Length, count));
                    }
                    return block.Value;
                }
            }
            throw new FormatException("no #" + label + " block");
        }

        private static void addRows(List<KeyValuePair<string, double>> rows, string name, double[] values)
        {
            foreach (double value in values)
            {
                rows.Add(new KeyValuePair<string, double>(name, value));
            }
        }
    }
}
