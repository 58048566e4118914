/*
 * Builds a text file of starting parameter values from the main window's settings and writes it to
 * the given path when create is called. Harvest and survival coefficient vectors are always
 * written. Aging probabilities and random-effect blocks are added only when the window's settings
 * call for them. All text is gathered in a StringBuilder and written once at the end, replacing
 * any existing file at that path.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows;

namespace PopRecon
{
    internal class PinFileCreator : InputFileCreator
    {
        private MainWindow mainWindow_;
        private String     fileName_;

        public PinFileCreator(MainWindow mainWindow, String fileName)
        {
            mainWindow_ = mainWindow;
            fileName_   = fileName;
        }

        public override void create()
        {
            // Each vector has one entry for every juvenile age from 0 through the last one, so a
            // last juvenile age of 2 gives three entries, each set to the window's single
            // coefficient.
            double[] harvestCoeff = new double[mainWindow_.LastJuvenileAgeHarvest + 1];
            double[] survivalCoeff = new double[mainWindow_.LastJuvenileAgeSurvival + 1];
            double[] agingProbs;
            StringBuilder sBuilder;

            for (int age = 0; age < harvestCoeff.Length; age++)
            {
                harvestCoeff[age] = mainWindow_.HarvestCoefficient;
            }
            for (int age = 0; age < survivalCoeff.Length; age++)
            {
                survivalCoeff[age] = mainWindow_.SurvivalCoefficient;
            }
            agingProbs = null;
            // Type 0 writes no aging block. Type 1 gives one shared probability and type 2 gives
            // one per year, each starting at 0.5.
            if (mainWindow_.AgingProbabilityType > 0)
            {
                if (mainWindow_.AgingProbabilityType == 1)
                {
                    agingProbs = new double[1];
                }
                else if (mainWindow_.AgingProbabilityType == 2)
                {
                    agingProbs = new double[mainWindow_.NumYears];
                }
                for (int i = 0; i < agingProbs.Length; i++)
                {
                    agingProbs[i] = 0.5;
                }
            }
            sBuilder = new StringBuilder();
            writeVector<double>(sBuilder, "harvestCoeff", harvestCoeff);
            writeVector<double>(sBuilder, "survivalCoeff", survivalCoeff);
            if (mainWindow_.AgingProbabilityType > 0)
            {
                writeVector<double>(sBuilder, "agingProbs", agingProbs);
            }
            if (mainWindow_.HarvestRandomEffectsUsed || mainWindow_.SurvivalRandomEffectsUsed)
            {
                // One zero per year is the starting random effect, and the same array is written
                // for both harvest and survival.
                int[] randomEffects = new int[mainWindow_.NumYears];
                for (int i = 0; i < randomEffects.Length; i++)
                {
                    randomEffects[i] = 0;
                }
                if (mainWindow_.HarvestRandomEffectsUsed)
                {
                    sBuilder.AppendLine("#harvestLogRESigma");
                    // The sigma is written with a decimal point whatever the culture.
                    sBuilder.AppendLine(mainWindow_.HarvestProbabilitySigma.ToString(CultureInfo.InvariantCulture));
                    writeVector<int>(sBuilder, "harvestRE", randomEffects);
                }
                if (mainWindow_.SurvivalRandomEffectsUsed)
                {
                    sBuilder.AppendLine("#SurvivalLogRESigma");
                    sBuilder.AppendLine(mainWindow_.SurvivalProbabilitySigma.ToString(CultureInfo.InvariantCulture));
                    writeVector<int>(sBuilder, "survivalRE", randomEffects);
                }
            }
            // The file is written only after every block is built, so an exception above leaves no
            // partial file.
            File.WriteAllText(fileName_, sBuilder.ToString());
        }
    }
}
