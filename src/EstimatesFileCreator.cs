/*
 * Turns a loaded set of population-reconstruction estimates into a comma-separated text file in
 * which each row names an estimate type and gives its year, age, value and standard error. The
 * constructor only stores the estimates source, the two juvenile-age cut-offs and the output path,
 * and CreateFile does all the work in one pass. Rows are built in a fixed order: model header,
 * harvest and survival coefficients with their optional random effects, optional aging
 * probabilities, then the per-year-and-age harvest, survival and abundance tables and the yearly
 * abundance totals. Each standard error is the square root of the stored variance.
 */
using System;
using System.Globalization;
using System.Text;

using System.IO;
using System.Windows;

namespace PopRecon
{
    public class EstimatesFileCreator
    {
        /// <summary>
        /// Source of every array and scalar written out; it is read during CreateFile, never
        /// changed.
        /// </summary>
        private IEstimatesLoader _estimates;

        /// <summary>
        /// Count of harvest ages that get their own coefficient; it is also the index of the single
        /// coefficient shared by all older ages.
        /// </summary>
        private int _lastJuvAgeHarvest;
        private int _lastJuvAgeSurvival;

        private string _outputFileName;

        /// <summary>
        /// Stores the arguments without checking them; a bad cut-off or path only surfaces when
        /// CreateFile runs.
        /// </summary>
        public EstimatesFileCreator(IEstimatesLoader estimates, 
                                    int lastJuvAgeHarvest,
                                    int lastJuvAgeSurvival,
                                    string outputFileName)
        {
            _estimates = estimates;

            _lastJuvAgeHarvest = lastJuvAgeHarvest;
            _lastJuvAgeSurvival = lastJuvAgeSurvival;

            _outputFileName = outputFileName;
        }

        /// <summary>
        /// Takes a PopRecon estimate file and converts it into an output file where values 
        /// are organized by estimate type, and their associated year and age.
        /// </summary>
        /// <returns>
        /// true if the file was created, otherwise false
        /// </returns>
        public bool CreateFile()
        {

            // The whole file is assembled in memory first, so nothing is written unless every row
            // formats; an exception while formatting, such as an index out of range, is thrown to
            // the caller rather than caught below.
            StringBuilder s = new StringBuilder();

            // Dimension 0 of Harvest is the year count and dimension 1 the age count; every
            // per-year array below is indexed up to numYears.
            var numYears = _estimates.Harvest.GetLength(0);
            // Later loops assume every per-year array has at least numYears entries and every
            // year-by-age array matches this shape.
            var numAges = _estimates.Harvest.GetLength(1);

            // Write parameters and likelihood
            s.AppendLine(string.Format(CultureInfo.InvariantCulture, "# parameters:,{0}", _estimates.NumParameters));
            // InvariantCulture keeps '.' as the decimal mark on every locale, so numbers never add
            // commas that would split the comma-separated columns.
            s.AppendLine(string.Format(CultureInfo.InvariantCulture, "Log-likelihood:,{0}", _estimates.LogLikelihood));

            // Write out column headers for annual parameter estimates
            s.AppendLine("Name,Year,Age,Estimate, s.e.");

            // Write harvest coefficients
            for (var i = 0; i < _lastJuvAgeHarvest; ++i)
            {
                // Ages print one-based here, so index 0 is written as age 1.
                s.AppendLine(string.Format(CultureInfo.InvariantCulture, "harvest_coefficient,,{0},{1},{2}",
                    (i + 1).ToString(),
                    _estimates.HarvestCoefficients[i],
                    Math.Sqrt(_estimates.HarvestCoefficientVariances[i])));
            }
            // Every age past the cut-off reuses the coefficient at index _lastJuvAgeHarvest; with
            // a cut-off of 2 and 5 ages, ages 1 and 2 use indexes 0 and 1, while ages 3, 4 and 5
            // all repeat index 2.
            for (var i = _lastJuvAgeHarvest; i < numAges; ++i)
            {
                s.AppendLine(string.Format(CultureInfo.InvariantCulture, "harvest_coefficient,,{0},{1},{2}",
                    (i + 1).ToString(),
                    _estimates.HarvestCoefficients[_lastJuvAgeHarvest],
                    Math.Sqrt(_estimates.HarvestCoefficientVariances[_lastJuvAgeHarvest])));
            }

            // Write annual harvest random effects
            if (_estimates.HarvestRandomEffects != null)
            {
                // A null random-effects array skips both the yearly rows and the log-sigma row;
                // when it is present, the variance array must be present too.
                for (var year = 0; year < numYears; ++year)
                {
                    s.AppendLine(string.Format(CultureInfo.InvariantCulture, "harvest_random_effect,{0},,{1},{2}",
                        (year + 1).ToString(),
                        _estimates.HarvestRandomEffects[year],
                        Math.Sqrt(_estimates.HarvestRandomEffectVariances[year])));
                }
                s.AppendLine(string.Format(CultureInfo.InvariantCulture, "harvest_random_effects_log_sigma,,,{0},{1}",
                    _estimates.HarvestLogRESigma,
                    Math.Sqrt(_estimates.HarvestLogRESigmaVariance)));
            }

            // Write survival coefficients
            for (var i = 0; i < _lastJuvAgeSurvival; ++i)
            {
                s.AppendLine(string.Format(CultureInfo.InvariantCulture, "survival_coefficient,,{0},{1},{2}",
                    (i + 1).ToString(),
                    _estimates.SurvivalCoefficients[i],
                    Math.Sqrt(_estimates.SurvivalCoefficientVariances[i])));
            }
            // Same sharing scheme as harvest, with its own cut-off: older ages repeat the survival
            // coefficient at index _lastJuvAgeSurvival.
            for (var i = _lastJuvAgeSurvival; i < numAges; ++i)
            {
                s.AppendLine(string.Format(CultureInfo.InvariantCulture, "survival_coefficient,,{0},{1},{2}",
                    (i + 1).ToString(),
                    _estimates.SurvivalCoefficients[_lastJuvAgeSurvival],
                    Math.Sqrt(_estimates.SurvivalCoefficientVariances[_lastJuvAgeSurvival])));
            }

            // Write annual survival random effects
            if (_estimates.SurvivalRandomEffects != null)
            {
                for (var year = 0; year < numYears; ++year)
                {
                    s.AppendLine(string.Format(CultureInfo.InvariantCulture, "survival_random_effect,{0},,{1},{2}",
                        (year + 1).ToString(),
                        _estimates.SurvivalRandomEffects[year],
                        Math.Sqrt(_estimates.SurvivalRandomEffectVariances[year])));
                }
                s.AppendLine(string.Format(CultureInfo.InvariantCulture, "survival_random_effects_log_sigma,,,{0},{1}",
                    _estimates.SurvivalLogRESigma,
                    Math.Sqrt(_estimates.SurvivalLogRESigmaVariance)));
            }

            // Write annual aging random effects
            if (_estimates.Aging != null)
            {
                // Aging rows are written only when aging estimates exist and carry a year but no
                // age.
                for (var year = 0; year < numYears; ++year)
                {
                    s.AppendLine(string.Format(CultureInfo.InvariantCulture, "aging_probability,{0},,{1},{2}",
                        (year + 1).ToString(),
                        _estimates.Aging[year],
                        Math.Sqrt(_estimates.AgingVariances[year])));
                }
            }

            // Write harvest probabilities
            for (var year = 0; year < numYears; ++year)
            {
                for (var age = 0; age < numAges; ++age)
                {
                    // Years print one-based but age prints as the raw zero-based index, unlike the
                    // coefficient rows above.
                    s.AppendLine(string.Format(CultureInfo.InvariantCulture, "harvest_probability,{0},{1},{2},{3}",
                        (year + 1).ToString(),
                        age.ToString(),
                        _estimates.Harvest[year, age],
                        Math.Sqrt(_estimates.HarvestVariances[year, age])));
                }
            }

            // Write survival probabilities
            for (var year = 0; year < numYears; ++year)
            {
                for (var age = 0; age < numAges; ++age)
                {
                    s.AppendLine(string.Format(CultureInfo.InvariantCulture, "survival_probability,{0},{1},{2},{3}",
                        (year + 1).ToString(),
                        age.ToString(),
                        _estimates.Survival[year, age],
                        Math.Sqrt(_estimates.SurvivalVariances[year, age])));
                }
            }

           
            for (var year = 0; year < numYears; ++year)
            {
                for (var age = 0; age < numAges; ++age)
                {
                    // A negative variance makes Math.Sqrt return NaN, which InvariantCulture
                    // writes as "NaN" in the s.e. column.
                    s.AppendLine(string.Format(CultureInfo.InvariantCulture, "abundance_estimate,{0},{1},{2},{3}",
                        (year + 1).ToString(),
                        age.ToString(),
                        _estimates.Abundance[year, age],
                        Math.Sqrt(_estimates.AbundanceVariances[year, age])));
                }
            }

            // Write summed abundance for each year too.
            for(var year = 0; year < numYears; ++year)
            {
                // The age column is left empty because each row holds a whole-year total.
                s.AppendLine(string.Format(CultureInfo.InvariantCulture, "annual_abundance_estimate,{0},,{1},{2}",
                        (year + 1).ToString(),
                        _estimates.AnnualAbundance[year],
                        Math.Sqrt(_estimates.AnnualAbundanceVariances[year])));
            }

            // Write the results to file
            var estimateFile = s.ToString();
            try
            {
                // Overwrites any existing file at the path.
                File.WriteAllText(_outputFileName, estimateFile);
            }
            catch (Exception e)
            {
                // Any write error, such as a bad path or a locked file, is reported to the user in
                // a message box instead of being thrown.
                MessageBox.Show(e.Message, "Write estimates to file", MessageBoxButton.OK, MessageBoxImage.Error);

                return false;
            }

            return true;
        }
    }
}
