/*
 * Turns the settings and data held by the main window into a plain-text input file, where each
 * value or vector sits on the line after a "#" label line. create gathers everything in one
 * StringBuilder in a fixed section order, then writes the whole text to the given path in one
 * step. Each optional auxiliary section always writes its count line, as 0 when it is unused, and
 * adds its vectors only when it is used.
 */
using System;
using System.Globalization;
using System.Text;
using System.IO;

namespace PopRecon
{
    class DatFileCreator : InputFileCreator
    {
        /// <summary>
        /// Every value written comes from this window, and its properties are read only when create
        /// runs.
        /// </summary>
        private MainWindow _mainWindow;
        private String _fileName;

        public DatFileCreator(MainWindow mainWindow, String fileName)
        {
            _mainWindow = mainWindow;
            _fileName = fileName;
        }

        /// <summary>
        /// The full text is built before anything is written to disk, so an exception from an empty
        /// or missing array leaves no partial file.
        /// </summary>
        public override void create()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("#numYears");
            sb.AppendLine(_mainWindow.NumYears.ToString());

            sb.AppendLine("#numAges");
            sb.AppendLine(_mainWindow.NumAges.ToString());

            sb.AppendLine("#harvestCounts");
            // Writes one line per year, with the age counts separated by spaces and no trailing
            // space. With NumYears 2, NumAges 3 and counts 1 to 6, the lines are "1 2 3" and "4 5
            // 6".
            for (int year = 0; year < _mainWindow.NumYears; year++)
            {
                for (int age = 0; age < _mainWindow.NumAges - 1; age++)
                {
                    sb.Append(_mainWindow.HarvestCounts[year, age].ToString() + " ");
                }

                sb.AppendLine(_mainWindow.HarvestCounts[year, _mainWindow.NumAges - 1].ToString());
            }

            writeVector(sb, "harvestEffort", _mainWindow.HarvestEffort);

            sb.AppendLine("#lastJuvAgeHarvest");
            sb.AppendLine(_mainWindow.LastJuvenileAgeHarvest.ToString());

            sb.AppendLine("#lastJuvAgeSurvival");
            sb.AppendLine(_mainWindow.LastJuvenileAgeSurvival.ToString());

            sb.AppendLine("#agingProbType");
            sb.AppendLine(_mainWindow.AgingProbabilityType.ToString());

            // The aging vectors are written only when the type is above zero; for 0 the file holds
            // just the type line.
            if (_mainWindow.AgingProbabilityType > 0)
            {
                writeVector(sb, "agingTotal", _mainWindow.AgingProbabilityTotal);
                writeVector(sb, "agingAged", _mainWindow.AgingProbabilityAged);
            }

            sb.AppendLine("#auxAbundanceCount");
            if (_mainWindow.AuxAbundanceUsed)
            {
                // Years are written one lower than stored, so stored year 1 becomes 0 and year 5
                // becomes 4. The copy leaves the window's own array unchanged.
                int[] tempYears = new int[_mainWindow.AuxAbundanceYears.Length];
                for (int i = 0; i < tempYears.Length; i++)
                    tempYears[i] = _mainWindow.AuxAbundanceYears[i] - 1;

                // The count is the length of the years array alone; the estimate and
                // standard-error vectors are written at whatever length they have.
                sb.AppendLine(_mainWindow.AuxAbundanceYears.Length.ToString());
                writeVector(sb, "auxAbundanceYear", tempYears);
                writeVector(sb, "auxAbundanceEst", _mainWindow.AuxAbundanceEstimates);
                writeVector(sb, "auxAbundanceSigma", _mainWindow.AuxAbundanceStandardErrors);
            }
            else
            {
                sb.AppendLine("0");
            }

            sb.AppendLine("#auxHarvestMRCount");
            // Both harvest count lines are always written, and each is the shared years length or
            // 0 depending on its own flag.
            sb.AppendLine(_mainWindow.AuxHarvestReleaseRecapUsed ? _mainWindow.AuxHarvestYears.Length.ToString() : "0");

            sb.AppendLine("#auxHarvestEstCount");
            sb.AppendLine(_mainWindow.AuxHarvestEstimatesUsed ? _mainWindow.AuxHarvestYears.Length.ToString() : "0");

            // Release-recapture is checked first, so when both harvest flags are set, only the
            // tagged and recovered vectors follow the two counts.
            if (_mainWindow.AuxHarvestReleaseRecapUsed)
            {
                int[] tempYears = new int[_mainWindow.AuxHarvestYears.Length];
                for (int i = 0; i < tempYears.Length; i++)
                    tempYears[i] = _mainWindow.AuxHarvestYears[i] - 1;

                writeVector(sb, "auxHarvestYear", tempYears);
                writeVector(sb, "auxHarvestAge", _mainWindow.AuxHarvestAges);
                writeVector(sb, "auxHarvestNumTagged", _mainWindow.AuxHarvestNumTagged);
                writeVector(sb, "auxHarvestNumRecovered", _mainWindow.AuxHarvestNumRecovered);
            }
            else if (_mainWindow.AuxHarvestEstimatesUsed)
            {
                int[] tempYears = new int[_mainWindow.AuxHarvestYears.Length];
                for (int i = 0; i < tempYears.Length; i++)
                    tempYears[i] = _mainWindow.AuxHarvestYears[i] - 1;

                writeVector(sb, "auxHarvestYear", tempYears);
                writeVector(sb, "auxHarvestAge", _mainWindow.AuxHarvestAges);
                writeVector(sb, "auxHarvestEst", _mainWindow.AuxHarvestEstimates);
                writeVector(sb, "auxHarvestSigma", _mainWindow.AuxHarvestStandardErrors);
            }

            // The survival sections follow the harvest pattern: two count lines, then one vector
            // group, with release-recapture taking precedence.
            sb.AppendLine("#auxSurvivalMRCount");
            sb.AppendLine(_mainWindow.AuxSurvivalReleaseRecapUsed ? _mainWindow.AuxSurvivalYears.Length.ToString() : "0");

            sb.AppendLine("#auxSurvivalEstCount");
            sb.AppendLine(_mainWindow.AuxSurvivalEstimatesUsed ? _mainWindow.AuxSurvivalYears.Length.ToString() : "0");

            if (_mainWindow.AuxSurvivalReleaseRecapUsed)
            {
                int[] tempYears = new int[_mainWindow.AuxSurvivalYears.Length];
                for (int i = 0; i < tempYears.Length; i++)
                    tempYears[i] = _mainWindow.AuxSurvivalYears[i] - 1;

                writeVector(sb, "auxSurvivalYears", tempYears);
                writeVector(sb, "auxSurvivalAge", _mainWindow.AuxSurvivalAges);
                writeVector(sb, "auxSurvivalNumTagged", _mainWindow.AuxSurvivalNumTagged);
                writeVector(sb, "auxSurvivalNumRecovered", _mainWindow.AuxSurvivalNumRecovered);
            }
            else if (_mainWindow.AuxSurvivalEstimatesUsed)
            {
                int[] tempYears = new int[_mainWindow.AuxSurvivalYears.Length];
                for (int i = 0; i < tempYears.Length; i++)
                    tempYears[i] = _mainWindow.AuxSurvivalYears[i] - 1;

                writeVector(sb, "auxSurvivalYears", tempYears);
                writeVector(sb, "auxSurvivalAge", _mainWindow.AuxSurvivalAges);
                writeVector(sb, "auxSurvivalEst", _mainWindow.AuxSurvivalEstimates);
                writeVector(sb, "auxSurvivalSigma", _mainWindow.AuxSurvivalStandardErrors);
            }

            // Booleans are written as 1 or 0 rather than True or False.
            sb.AppendLine("#useHarvestRE");
            sb.AppendLine(_mainWindow.HarvestRandomEffectsUsed ? "1" : "0");
            sb.AppendLine("#useSurvivalRE");
            sb.AppendLine(_mainWindow.SurvivalRandomEffectsUsed ? "1" : "0");

            sb.AppendLine("#minHarvestCoeff");
            // The bounds use the invariant culture, so 0.25 is written with a point, not a comma,
            // whatever the machine's locale.
            sb.AppendLine(_mainWindow.MinHarvestCoefficient.ToString(CultureInfo.InvariantCulture));
            sb.AppendLine("#maxHarvestCoeff");
            sb.AppendLine(_mainWindow.MaxHarvestCoefficient.ToString(CultureInfo.InvariantCulture));

            sb.AppendLine("#minSurvivalCoeff");
            sb.AppendLine(_mainWindow.MinSurvivalCoefficient.ToString(CultureInfo.InvariantCulture));
            sb.AppendLine("#maxSurvivalCoeff");
            sb.AppendLine(_mainWindow.MaxSurvivalCoefficient.ToString(CultureInfo.InvariantCulture));

            sb.AppendLine("#lastAgeClassPooled");
            sb.AppendLine(this._mainWindow.DataPooled ? "1" : "0");

            // WriteAllText creates the file at _fileName, or overwrites it if it exists.
            String contents = sb.ToString();
            File.WriteAllText(_fileName, contents);
        }
    }
}
