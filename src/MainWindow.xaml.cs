/*
 * Runs a WPF desktop workflow for population reconstruction. The user loads a harvest CSV,
 * optionally enters auxiliary abundance, harvest, survival and aging data, and sets probability
 * bounds; the window keeps all of this in public read-only properties. The compute step hands the
 * window to DatFileCreator and PinFileCreator, then starts PopReconCompute.exe with the per-user
 * application data folder as its working directory and streams its output into the output box.
 * When the run exits, estimates load only if both the .par and .cor files exist. Every data view
 * is an AvalonDock document paired by title with a checkable View menu item, and Validate
 * recomputes which menus are enabled after each input change.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using Xceed.Wpf.AvalonDock.Layout;

namespace PopRecon
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Probability bounds taken from the configuration windows. The constructor sets all four
        /// to -1, and ComputeMenuItem averages each min/max pair into a starting coefficient.
        /// </summary>
        private double _minHarvestProbability;
        private double _maxHarvestProbability;
        private double _minSurvivalProbability;
        private double _maxSurvivalProbability;
        /// <summary>
        /// These three flags feed Validate, which enables Compute only when both probabilities are
        /// configured and some auxiliary data is in use.
        /// </summary>
        private bool _harvestDataLoaded;
        private bool _harvestProbConfigured;
        private bool _survivalProbConfigured;
        /// <summary>
        /// Average of HarvestEffort, computed when harvest data loads; the harvest random-effects
        /// sigma uses it to convert probability bounds into coefficients.
        /// </summary>
        private double _meanHarvestEffort;
        /// <summary>
        /// A new cancel dialog is created for each compute run and closed by whichever exit path
        /// runs.
        /// </summary>
        private CancelDialog _cancelDialog;
        private string _path;
        /// <summary>
        /// Holds the version-query process from Window_Loaded at first, and is replaced by the
        /// estimation process at each compute run.
        /// </summary>
        private Process _process;
        /// <summary>
        /// Tells ProcessAbortedUi whether a missing result came from a user cancel or from a failed
        /// run; it is reset to false at each start.
        /// </summary>
        private bool _processCanceled;
        private AboutDialog _aboutDialog;
        private AboutAdmbDialog _aboutAdmbDialog;
        private SplashScreen _splashScreen;
        private Timer _splashScreenTimer;
        private string _companyName;
        private string _programName;
        /// <summary>
        /// LocalApplicationData\company\product, built in Window_Loaded from assembly attributes;
        /// it is the working directory for every compute process.
        /// </summary>
        private string _appDataPath;
        /// <summary>
        /// _documents and _menuItems grow together in addDocument, but lookups between them go by
        /// matching title, so two documents with the same title would both resolve to the first
        /// match.
        /// </summary>
        private List<LayoutDocument> _documents;
        private List<MenuItem> _menuItems;
        /// <summary>
        /// Filled only in Process_Exited after a run that left both output files; every result view
        /// reads from it.
        /// </summary>
        private EstimatesLoader _estimates;
        /// <summary>
        /// The configuration windows are created on first use and then reused, so reopening one
        /// shows the settings the user last accepted.
        /// </summary>
        private ConfigureProbabilityWindow _harvestProbabilityWindow;
        private ConfigureProbabilityWindow _survivalProbabilityWindow;
        private ConfigureAgingWindow _agingProbabilityWindow;
        private ModelSummaryControl _modelSummaryControl;
        /// <summary>
        /// Auxiliary input documents are kept so the Remove methods can take the matching view out
        /// again.
        /// </summary>
        private LayoutDocument _auxAbundanceDoc;
        private LayoutDocument _auxHarvestDoc;
        private LayoutDocument _auxSurvivalDoc;
        /// <summary>
        /// Result documents stay null until their menu item is first used;
        /// ResetEstimatesMenuItem_Click removes them and sets them back to null so the next use
        /// rebuilds them from new estimates.
        /// </summary>
        private LayoutDocument _abundanceEstimatesDoc;
        private LayoutDocument _harvestProbsDoc;
        private LayoutDocument _survivalProbsDoc;
        private LayoutDocument _recruitmentDoc;
        private LayoutDocument _harvestRandomEffectsDoc;
        private LayoutDocument _survivalRandomEffectsDoc;
        private LayoutDocument _annualAbundancePlotDoc;
        private LayoutDocument _annualHarvestPlotDoc;
        private LayoutDocument _annualSurvivalPlotDoc;
        private LayoutDocument _recruitmentPlotDoc;
        private LayoutDocument _harvestRandomEffectsPlotDoc;
        private LayoutDocument _survivalRandomEffectsPlotDoc;
        /// <summary>
        /// Added to the View menu after each successful run to separate result items from input
        /// items, and removed on reset.
        /// </summary>
        private Separator _menuSeparator;
        /// <summary>
        /// Both paths are set in Window_Loaded and deleted before each run, so their presence after
        /// exit is the only signal of success.
        /// </summary>
        private string _parFile;
        private string _corFile;

        /// <summary>
        /// NumYears and NumAges are -1 until harvest data loads, then they take the dimensions of
        /// HarvestCounts.
        /// </summary>
        public int NumYears { get; private set; }
        public int NumAges { get; private set; }
        /// <summary>
        /// Indexed [year, age]; its row count sets NumYears and its column count sets NumAges.
        /// </summary>
        public int[,] HarvestCounts { get; private set; }
        public double[] HarvestEffort { get; private set; }
        public bool DataPooled { get; private set; }

        public bool AuxAbundanceUsed { get; private set; }
        public int[] AuxAbundanceYears { get; private set; }
        public double[] AuxAbundanceEstimates { get; private set; }
        public double[] AuxAbundanceStandardErrors { get; private set; }

        public bool AuxHarvestReleaseRecapUsed { get; private set; }
        public bool AuxHarvestEstimatesUsed { get; private set; }
        public int[] AuxHarvestYears { get; private set; }
        public int[] AuxHarvestAges { get; private set; }
        public int[] AuxHarvestNumTagged { get; private set; }
        public int[] AuxHarvestNumRecovered { get; private set; }
        public double[] AuxHarvestEstimates { get; private set; }
        public double[] AuxHarvestStandardErrors { get; private set; }

        public bool AuxSurvivalReleaseRecapUsed { get; private set; }
        public bool AuxSurvivalEstimatesUsed { get; private set; }
        public int[] AuxSurvivalYears { get; private set; }
        public int[] AuxSurvivalAges { get; private set; }
        public int[] AuxSurvivalNumTagged { get; private set; }
        public int[] AuxSurvivalNumRecovered { get; private set; }
        public double[] AuxSurvivalEstimates { get; private set; }
        public double[] AuxSurvivalStandardErrors { get; private set; }

        /// <summary>
        /// Holds the integer value of ConfigureAgingWindow.AgingTypeEnum and is passed to
        /// EstimatesLoader.
        /// </summary>
        public int AgingProbabilityType { get; private set; }
        /// <summary>
        /// Length NumYears for year-specific aging and 1 otherwise; element i pairs the total with
        /// the number aged.
        /// </summary>
        public int[] AgingProbabilityTotal { get; private set; }
        public int[] AgingProbabilityAged { get; private set; }

        public int LastJuvenileAgeHarvest { get; private set; }
        public bool HarvestRandomEffectsUsed { get; private set; }
        /// <summary>
        /// The coefficient bounds are recomputed at every compute run from the effort range, not
        /// from the user's probability bounds.
        /// </summary>
        public double MinHarvestCoefficient { get; private set; }
        public double MaxHarvestCoefficient { get; private set; }
        /// <summary>
        /// Set only when random effects are turned on, as ln(|maxCoef - minCoef| / 4); otherwise
        /// the earlier value stays.
        /// </summary>
        public double HarvestProbabilitySigma { get; private set; }

        public int LastJuvenileAgeSurvival { get; private set; }
        public bool SurvivalRandomEffectsUsed { get; private set; }
        public double MinSurvivalCoefficient { get; private set; }
        public double MaxSurvivalCoefficient { get; private set; }
        public double SurvivalProbabilitySigma { get; private set; }

        /// <summary>
        /// Starting coefficients computed at each compute run from the midpoint of the configured
        /// probability bounds.
        /// </summary>
        public double HarvestCoefficient { get; private set; }
        public double SurvivalCoefficient { get; private set; }

        public MainWindow()
        {
            InitializeComponent();
            _documents = new List<LayoutDocument>();
            _menuItems = new List<MenuItem>();
            // -1 means no harvest data has been loaded yet.
            NumYears = NumAges = -1;
            _minHarvestProbability = _maxHarvestProbability = _minSurvivalProbability = _maxSurvivalProbability = -1d;
            AuxAbundanceUsed = AuxHarvestReleaseRecapUsed = AuxHarvestEstimatesUsed = AuxSurvivalReleaseRecapUsed = AuxSurvivalEstimatesUsed = false;
        }

        private void LoadHarvestData_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Whether the data are pooled is asked before the file is chosen; cancelling that
            // dialog stops the load with nothing changed.
            DataPooledDialog pooledDialog = new DataPooledDialog();
            // ShowDialog returns bool?, so comparing against true treats both false and null as a
            // cancel.
            if (pooledDialog.ShowDialog() != true)
            {
                return;
            }
            DataPooled = pooledDialog.Pooled;

            // An empty name is treated as no file selected.
            string fileName = FileSelector.GetCsvFileName("Select Harvest Data File");
            if (fileName == "")
            {
                return;
            }

            HarvestDataLoader loader = new HarvestDataLoader(fileName);
            // The directory is recorded before the load is attempted, so it changes even when the
            // load then fails.
            _path = Path.GetDirectoryName(fileName);
            // A load exception shows a warning and returns before any property is replaced, so
            // earlier data stay in effect.
            try
            {
                loader.load();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Load Harvest Data", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            HarvestCounts = loader.HarvestCounts;
            HarvestEffort = loader.HarvestEffort;

            // Arithmetic mean of the efforts; for example, 2, 4 and 6 give 12 / 3 = 4. An empty
            // effort array would divide 0 by 0 and give NaN.
            _meanHarvestEffort = 0d;
            foreach (double effort in HarvestEffort)
            {
                _meanHarvestEffort += effort;
            }
            _meanHarvestEffort /= HarvestEffort.Length;

            NumYears = HarvestCounts.GetLength(0);
            NumAges = HarvestCounts.GetLength(1);

            LayoutDocument document = new LayoutDocument { Title = "Harvest Data" };
            document.Content = new HarvestDataControl(HarvestCounts, HarvestEffort, DataPooled);
            addDocument(document);

            // A new summary control replaces any earlier one; the auxiliary and configuration
            // handlers below call into it and rely on it existing.
            _modelSummaryControl = new ModelSummaryControl(this, fileName, NumYears, NumAges);
            ModelSummary.Content = _modelSummaryControl;

            OutputTextBox.Text += "Data loaded\n";
            _harvestDataLoaded = true;
            // Shares the year count with YearValidator so later year entries can be checked
            // against the loaded data.
            YearValidator.NumYears = NumYears;
            Validate();
        }

        private void EnterAuxAbundanceData_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The dialog receives the year count so entered years can be limited to the data's
            // range.
            AuxAbundDataEntryDialog dialog = new AuxAbundDataEntryDialog(NumYears);
            if (dialog.ShowDialog() != true)
            {
                return;
            }
            AuxAbundanceUsed = true;

            // The records are copied into three parallel arrays, so index i holds the year,
            // estimate and standard error of record i.
            List<AuxAbundDataRecord> records = dialog.Data.ToList();
            AuxAbundanceYears = new int[records.Count];
            AuxAbundanceEstimates = new double[records.Count];
            AuxAbundanceStandardErrors = new double[records.Count];
            for (int i = 0; i < records.Count; i++)
            {
                AuxAbundanceYears[i] = records[i].Year;
                AuxAbundanceEstimates[i] = records[i].Abundance;
                AuxAbundanceStandardErrors[i] = records[i].StandardError;
            }

            _auxAbundanceDoc = new LayoutDocument { Title = "Auxiliary Abundance Data" };
            _auxAbundanceDoc.Content = new AuxAbundEstimatesControl(AuxAbundanceYears, AuxAbundanceEstimates, AuxAbundanceStandardErrors);
            addDocument(_auxAbundanceDoc);
            // _modelSummaryControl exists here because Validate enables the auxiliary menu only
            // after harvest data has loaded.
            _modelSummaryControl.AddAuxData(ModelSummaryControl.AuxDataTypeEnum.Abundance);

            AuxAbundanceUsed = true;
            Validate();
            // Entry is disabled so only one abundance set exists at a time; RemoveAbundanceData
            // enables it again.
            LoadAuxAbundanceData.IsEnabled = false;
        }

        /// <summary>
        /// Takes out the abundance view and its menu entry, clears the flag, and re-enables entry.
        /// Validate then disables Compute if no other auxiliary source remains.
        /// </summary>
        public void RemoveAbundanceData()
        {
            removeDocument(_auxAbundanceDoc);
            AuxAbundanceUsed = false;
            LoadAuxAbundanceData.IsEnabled = true;
            Validate();
        }

        /// <summary>
        /// Clears both harvest auxiliary flags whichever kind was entered, and tells an existing
        /// configuration window that its auxiliary data is gone.
        /// </summary>
        public void RemoveHarvestData()
        {
            removeDocument(_auxHarvestDoc);
            AuxHarvestReleaseRecapUsed = AuxHarvestEstimatesUsed = false;
            if (_harvestProbabilityWindow != null)
            {
                _harvestProbabilityWindow.SetAuxDataRemoved();
            }
            Validate();
        }

        /// <summary>
        /// Mirrors RemoveHarvestData for survival: the document, both survival auxiliary flags and
        /// the configuration window's auxiliary state are cleared together.
        /// </summary>
        public void RemoveSurvivalData()
        {
            removeDocument(_auxSurvivalDoc);
            AuxSurvivalReleaseRecapUsed = AuxSurvivalEstimatesUsed = false;
            if (_survivalProbabilityWindow != null)
            {
                _survivalProbabilityWindow.SetAuxDataRemoved();
            }
            Validate();
        }

        private void ConfigHarvestProbability_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (_harvestProbabilityWindow == null)
            {
                _harvestProbabilityWindow = new ConfigureProbabilityWindow(ProbabilityType.Harvest, NumYears, NumAges)
                {
                    Title = "Configure Harvest Probability"
                };
            }
            // Cancellation is read from the window's Canceled property rather than the ShowDialog
            // result.
            _harvestProbabilityWindow.ShowDialog();
            if (_harvestProbabilityWindow.Canceled)
            {
                return;
            }

            LastJuvenileAgeHarvest = _harvestProbabilityWindow.LastDistinctAge;
            _minHarvestProbability = _harvestProbabilityWindow.MinValue;
            _maxHarvestProbability = _harvestProbabilityWindow.MaxValue;
            HarvestRandomEffectsUsed = _harvestProbabilityWindow.UseRandomEffects;
            // The min and max probabilities are turned into coefficients at the mean effort, and
            // sigma is the log of a quarter of their spread. For example, coefficients -2 and 2
            // give ln(4 / 4) = 0.
            if (HarvestRandomEffectsUsed)
            {
                double minCoefficient = ProbabilityFunctions.InverseHarvest(_minHarvestProbability, _meanHarvestEffort);
                double maxCoefficient = ProbabilityFunctions.InverseHarvest(_maxHarvestProbability, _meanHarvestEffort);
                HarvestProbabilitySigma = Math.Log(Math.Abs(maxCoefficient - minCoefficient) / 4d);
            }
            _modelSummaryControl.setHarvestProbConfig(LastJuvenileAgeHarvest, _minHarvestProbability, _maxHarvestProbability, HarvestRandomEffectsUsed);
            _harvestProbConfigured = true;

            // The arrays are rebuilt from the window's records, and a new document is created for
            // them each time this block runs.
            if (_harvestProbabilityWindow.AuxiliaryDataEntered)
            {
                List<AuxProbDataRecord> records = _harvestProbabilityWindow.AuxiliaryData.ToList();
                int count = records.Count;
                AuxHarvestAges = new int[count];
                AuxHarvestYears = new int[count];
                _auxHarvestDoc = new LayoutDocument { Title = "Auxiliary Harvest Data" };

                // For release-recapture, Value1 and Value2 are tagged and recovered counts cast to
                // int, which truncates toward zero (12.9 becomes 12). Otherwise they are an
                // estimate and its standard error.
                if (_harvestProbabilityWindow.AuxiliaryDataType == AuxiliaryDataType.ReleaseRecapture)
                {
                    AuxHarvestReleaseRecapUsed = true;
                    AuxHarvestNumTagged = new int[count];
                    AuxHarvestNumRecovered = new int[count];
                    for (int i = 0; i < count; i++)
                    {
                        AuxHarvestYears[i] = records[i].Year;
                        AuxHarvestAges[i] = records[i].Age;
                        AuxHarvestNumTagged[i] = (int)records[i].Value1;
                        AuxHarvestNumRecovered[i] = (int)records[i].Value2;
                    }
                    _auxHarvestDoc.Content = new AuxProbReleaseRecapControl(ProbabilityType.Harvest, AuxHarvestYears, AuxHarvestAges, AuxHarvestNumTagged, AuxHarvestNumRecovered);
                }
                else
                {
                    AuxHarvestEstimatesUsed = true;
                    AuxHarvestEstimates = new double[count];
                    AuxHarvestStandardErrors = new double[count];
                    for (int i = 0; i < count; i++)
                    {
                        AuxHarvestYears[i] = records[i].Year;
                        AuxHarvestAges[i] = records[i].Age;
                        AuxHarvestEstimates[i] = records[i].Value1;
                        AuxHarvestStandardErrors[i] = records[i].Value2;
                    }
                    _auxHarvestDoc.Content = new AuxProbEstimatesControl(AuxHarvestYears, AuxHarvestAges, AuxHarvestEstimates, AuxHarvestStandardErrors);
                }
                addDocument(_auxHarvestDoc);
                // Registering the auxiliary data with the summary lets the summary show it as an
                // input source.
                _modelSummaryControl.AddAuxData(ModelSummaryControl.AuxDataTypeEnum.Harvest);
            }
            Validate();
        }

        private void ConfigSurvivalProbability_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (_survivalProbabilityWindow == null)
            {
                _survivalProbabilityWindow = new ConfigureProbabilityWindow(ProbabilityType.Survival, NumYears, NumAges)
                {
                    Title = "Configure Survival Probability"
                };
            }
            // The survival handler follows the harvest flow, except that InverseSurvival takes no
            // effort argument.
            _survivalProbabilityWindow.ShowDialog();
            if (_survivalProbabilityWindow.Canceled)
            {
                return;
            }

            LastJuvenileAgeSurvival = _survivalProbabilityWindow.LastDistinctAge;
            _minSurvivalProbability = _survivalProbabilityWindow.MinValue;
            _maxSurvivalProbability = _survivalProbabilityWindow.MaxValue;
            SurvivalRandomEffectsUsed = _survivalProbabilityWindow.UseRandomEffects;
            if (SurvivalRandomEffectsUsed)
            {
                // Example: if the two survival coefficients are 1 and 5, sigma is ln(4 / 4) = 0.
                double minCoefficient = ProbabilityFunctions.InverseSurvival(_minSurvivalProbability);
                double maxCoefficient = ProbabilityFunctions.InverseSurvival(_maxSurvivalProbability);
                SurvivalProbabilitySigma = Math.Log(Math.Abs(maxCoefficient - minCoefficient) / 4d);
            }
            _modelSummaryControl.setSurvivalProbConfig(LastJuvenileAgeSurvival, _minSurvivalProbability, _maxSurvivalProbability, SurvivalRandomEffectsUsed);
            _survivalProbConfigured = true;

            if (_survivalProbabilityWindow.AuxiliaryDataEntered)
            {
                List<AuxProbDataRecord> records = _survivalProbabilityWindow.AuxiliaryData.ToList();
                int count = records.Count;
                AuxSurvivalAges = new int[count];
                AuxSurvivalYears = new int[count];
                _auxSurvivalDoc = new LayoutDocument { Title = "Auxiliary Survival Data" };

                // The chosen type picks which pair of arrays is filled and which flag is set; the
                // flag for the other type is left as it was.
                if (_survivalProbabilityWindow.AuxiliaryDataType == AuxiliaryDataType.ReleaseRecapture)
                {
                    AuxSurvivalReleaseRecapUsed = true;
                    AuxSurvivalNumTagged = new int[count];
                    AuxSurvivalNumRecovered = new int[count];
                    for (int i = 0; i < count; i++)
                    {
                        AuxSurvivalYears[i] = records[i].Year;
                        AuxSurvivalAges[i] = records[i].Age;
                        AuxSurvivalNumTagged[i] = (int)records[i].Value1;
                        AuxSurvivalNumRecovered[i] = (int)records[i].Value2;
                    }
                    _auxSurvivalDoc.Content = new AuxProbReleaseRecapControl(ProbabilityType.Survival, AuxSurvivalYears, AuxSurvivalAges, AuxSurvivalNumTagged, AuxSurvivalNumRecovered);
                }
                else
                {
                    AuxSurvivalEstimatesUsed = true;
                    AuxSurvivalEstimates = new double[count];
                    AuxSurvivalStandardErrors = new double[count];
                    for (int i = 0; i < count; i++)
                    {
                        AuxSurvivalYears[i] = records[i].Year;
                        AuxSurvivalAges[i] = records[i].Age;
                        AuxSurvivalEstimates[i] = records[i].Value1;
                        AuxSurvivalStandardErrors[i] = records[i].Value2;
                    }
                    _auxSurvivalDoc.Content = new AuxProbEstimatesControl(AuxSurvivalYears, AuxSurvivalAges, AuxSurvivalEstimates, AuxSurvivalStandardErrors);
                }
                addDocument(_auxSurvivalDoc);
                _modelSummaryControl.AddAuxData(ModelSummaryControl.AuxDataTypeEnum.Survival);
            }
            Validate();
        }

        private void ConfigAgingProbability_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (_agingProbabilityWindow == null)
            {
                _agingProbabilityWindow = new ConfigureAgingWindow();
            }
            // A reused window keeps the previous aging choice between openings.
            _agingProbabilityWindow.ShowDialog();
            if (_agingProbabilityWindow.Canceled)
            {
                return;
            }

            // The aging type is recorded before the Assume100Percent check, so choosing it still
            // overwrites an earlier type.
            AgingProbabilityType = (int)_agingProbabilityWindow.AgingType;
            // Assume100Percent needs no counts, so the arrays, the summary and the documents are
            // left as they were.
            if (_agingProbabilityWindow.AgingType == ConfigureAgingWindow.AgingTypeEnum.Assume100Percent)
            {
                return;
            }

            bool yearSpecific = _agingProbabilityWindow.AgingType == ConfigureAgingWindow.AgingTypeEnum.YearSpecific;
            // A year-specific dialog gets the year count so it can ask for one row per year;
            // otherwise it asks for a single row.
            AgingDataEntryDialog dialog = yearSpecific ? new AgingDataEntryDialog(NumYears) : new AgingDataEntryDialog();
            if (dialog.ShowDialog() != true)
            {
                return;
            }

            // Only the first count records are read, so the dialog's data must hold at least that
            // many rows.
            int count = yearSpecific ? NumYears : 1;
            AgingProbabilityTotal = new int[count];
            AgingProbabilityAged = new int[count];
            List<AgingDataRecordEntry> records = dialog.Data.ToList();
            for (int i = 0; i < count; i++)
            {
                AgingProbabilityTotal[i] = records[i].Total;
                AgingProbabilityAged[i] = records[i].NumAged;
            }
            _modelSummaryControl.setAgingConfig(_agingProbabilityWindow.AgingType);

            LayoutDocument document = new LayoutDocument { Title = "Aging/Reporting Data" };
            document.Content = new AgingDataControl(AgingProbabilityTotal, AgingProbabilityAged);
            addDocument(document);
        }

        private void ComputeMenuItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Old outputs are removed first so a previous run's files cannot look like success in
            // Process_Exited; File.Delete does not throw when the file is absent.
            File.Delete(_parFile);
            File.Delete(_corFile);

            // Mean, minimum and maximum effort are found in one pass. For example, efforts 3, 5
            // and 10 give mean 6, min 3 and max 10.
            double meanEffort = 0d;
            double minEffort = HarvestEffort[0];
            double maxEffort = HarvestEffort[0];
            foreach (double effort in HarvestEffort)
            {
                meanEffort += effort;
                if (effort < minEffort)
                {
                    minEffort = effort;
                }
                if (effort > maxEffort)
                {
                    maxEffort = effort;
                }
            }
            meanEffort /= HarvestEffort.Length;

            // Midpoint example: harvest bounds 0.2 and 0.6 give InverseHarvest(0.4, meanEffort) as
            // the starting coefficient.
            HarvestCoefficient = ProbabilityFunctions.InverseHarvest((_minHarvestProbability + _maxHarvestProbability) / 2d, meanEffort);
            SurvivalCoefficient = ProbabilityFunctions.InverseSurvival((_minSurvivalProbability + _maxSurvivalProbability) / 2d);
            // The lowest coefficient pairs a near-zero probability with the highest effort, and
            // the highest pairs a near-one probability with the lowest effort, so the bounds cover
            // every observed effort. Survival bounds are fixed at -12 and 12.
            MinHarvestCoefficient = ProbabilityFunctions.InverseHarvest(1e-05, maxEffort);
            MaxHarvestCoefficient = ProbabilityFunctions.InverseHarvest(0.99999, minEffort);
            MinSurvivalCoefficient = -12d;
            MaxSurvivalCoefficient = 12d;

            OutputTextBox.AppendText("=================\n");
            OutputTextBox.AppendText(DateTime.Now.ToString() + "\n");

            OutputTextBox.AppendText("Creating .dat file...\n");
            string datFile = _appDataPath + ".\\PopReconCompute.dat";
            // Both creators read this window's public properties; a failure shows the error and
            // returns before the process is started.
            DatFileCreator datCreator = new DatFileCreator(this, datFile);
            try
            {
                datCreator.create();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Unable to create .dat file", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            OutputTextBox.AppendText("Creating .pin file...\n");
            string pinFile = _appDataPath + ".\\PopReconCompute.pin";
            PinFileCreator pinCreator = new PinFileCreator(this, pinFile);
            try
            {
                pinCreator.create();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Unable to create .pin file", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // Compute stays disabled during the run; ProcessAbortedUi enables it again, while a
            // successful run leaves it off until reset.
            ComputeMenuItem.IsEnabled = false;
            _cancelDialog = new CancelDialog();
            _cancelDialog.CancelComputeEvent += cancelDialog_CancelComputeEvent;

            _process = new Process();
            ProcessStartInfo startInfo = new ProcessStartInfo(".\\PopReconCompute.exe");
            startInfo.WorkingDirectory = _appDataPath;
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            startInfo.CreateNoWindow = true;
            _process.StartInfo = startInfo;
            // Without EnableRaisingEvents the Exited event would not be raised, and no result or
            // abort handling would happen.
            _process.EnableRaisingEvents = true;
            _process.Exited += Process_Exited;
            // Standard output and standard error share one handler, so both appear interleaved in
            // the output box.
            _process.OutputDataReceived += process_OutputDataReceived;
            _process.ErrorDataReceived += process_OutputDataReceived;
            _process.Start();
            // The asynchronous line reads can only begin after Start, once the redirected streams
            // exist.
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
            _processCanceled = false;
            // The dialog is shown modeless so the UI thread stays free to append streamed output.
            _cancelDialog.Show();
        }

        /// <summary>
        /// Runs on the UI thread, so the flag is set before the dispatched ProcessAbortedUi can
        /// run. That handler, reached through the Exited event after the kill, then reports a
        /// cancel instead of a failure.
        /// </summary>
        private void cancelDialog_CancelComputeEvent(object sender, EventArgs e)
        {
            _process.Kill();
            _processCanceled = true;
            _cancelDialog.Close();
        }

        private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Called on a background thread for each line. Dispatcher.Invoke moves the append onto the
        /// UI thread, and the null Data sent at end of stream becomes an empty line.
        /// </summary>
        private void process_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            Dispatcher.Invoke(() =>
            {
                OutputTextBox.AppendText(e.Data + "\n");
                OutputTextBox.ScrollToEnd();
            });
        }

        /// <summary>
        /// Runs off the UI thread. The exit code is not consulted; success means both output files
        /// exist. The estimates load here before the UI update is dispatched.
        /// </summary>
        private void Process_Exited(object sender, EventArgs e)
        {
            if (File.Exists(_parFile) && File.Exists(_corFile))
            {
                _estimates = new EstimatesLoader(_parFile, _corFile, NumYears, NumAges, AgingProbabilityType, LastJuvenileAgeHarvest, LastJuvenileAgeSurvival);
                Dispatcher.Invoke(() => ProcessExitedNormallyUi());
                return;
            }
            Dispatcher.Invoke(() => ProcessAbortedUi());
        }

        /// <summary>
        /// Result menus are enabled and input menus are locked, so the inputs cannot drift from the
        /// estimates shown. The random-effects items are enabled only when the matching option was
        /// used.
        /// </summary>
        private void ProcessExitedNormallyUi()
        {
            _cancelDialog.Close();
            ResultsMenuItem.IsEnabled = true;
            AnnualSurvivalProbPlotMenuItem.IsEnabled = SurvivalRandomEffectsUsed;
            HarvestRandomEffectsMenuItem.IsEnabled = HarvestRandomEffectsUsed;
            HarvestRandomEffectsPlotMenuItem.IsEnabled = HarvestRandomEffectsUsed;
            SurvivalRandomEffectsMenuItem.IsEnabled = SurvivalRandomEffectsUsed;
            SurvivalRandomEffectsPlotMenuItem.IsEnabled = SurvivalRandomEffectsUsed;
            WriteEstimatesMenuItem.IsEnabled = true;
            WriteCorMenuItem.IsEnabled = true;
            LoadHarvestData.IsEnabled = false;
            ConfigureMenu.IsEnabled = false;
            AuxiliaryDataMenu.IsEnabled = false;
            ComputeMenuItem.IsEnabled = false;
            ResetEstimatesMenuItem.IsEnabled = true;
            _menuSeparator = new Separator();
            ViewMenu.Items.Add(_menuSeparator);
            OutputTextBox.AppendText("Exited normally\n");
            // The summary shows the parameter count and log likelihood from the loaded estimates,
            // and its editing is switched off until reset.
            _modelSummaryControl.setModelConfig(_estimates.NumParameters, _estimates.LogLikelihood);
            _modelSummaryControl.setEditEnable(false);
        }

        private void ProcessAbortedUi()
        {
            _cancelDialog.Close();
            if (_processCanceled)
            {
                MessageBox.Show("Estimation Canceled", _programName, MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                MessageBox.Show("Unable to compute Estimates", _programName, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // Compute is enabled again so the user can retry with the same inputs.
            ComputeMenuItem.IsEnabled = true;
        }

        private void AboutMenuItem_Click(object sender, RoutedEventArgs e)
        {
            _aboutDialog = new AboutDialog();
            _aboutDialog.Show();
        }

        private void AboutAdmbMenuItem_Click(object sender, RoutedEventArgs e)
        {
            _aboutAdmbDialog = new AboutAdmbDialog();
            _aboutAdmbDialog.Show();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            _splashScreen = new SplashScreen();
            _splashScreen.Show();
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so its handler has to
            // marshal back to the UI.
            _splashScreenTimer = new Timer(5000d);
            _splashScreenTimer.Elapsed += SplashScreenTimer_Elapsed;
            _splashScreenTimer.Enabled = true;

            Assembly assembly = Assembly.GetExecutingAssembly();
            // Index 0 is read directly, so the assembly must declare company, product and
            // description attributes.
            object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
            _companyName = ((AssemblyCompanyAttribute)attributes[0]).Company;
            attributes = assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
            _programName = ((AssemblyProductAttribute)attributes[0]).Product;

            // Example: company C and product P give LocalApplicationData\C\P. CreateDirectory does
            // nothing if the folder already exists.
            _appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + _companyName + "\\" + _programName;
            _parFile = _appDataPath + "\\PopReconCompute.par";
            _corFile = _appDataPath + "\\PopReconCompute.cor";
            Directory.CreateDirectory(_appDataPath);

            attributes = assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
            Title = ((AssemblyDescriptionAttribute)attributes[0]).Description;

            // Runs the compute program with --showVersion so its version lines stream into the
            // output box. No Exited handler is attached for this run.
            _process = new Process();
            ProcessStartInfo startInfo = new ProcessStartInfo(".\\PopReconCompute.exe");
            startInfo.Arguments = "--showVersion";
            startInfo.WorkingDirectory = _appDataPath;
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            startInfo.CreateNoWindow = true;
            _process.StartInfo = startInfo;
            _process.EnableRaisingEvents = true;
            _process.OutputDataReceived += process_OutputDataReceived;
            _process.ErrorDataReceived += process_OutputDataReceived;
            _process.Start();
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
        }

        private void SplashScreenTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Closing the timer after the first tick keeps it from repeating, since AutoReset is
            // true by default.
            Dispatcher.Invoke(() => _splashScreen.Close());
            _splashScreenTimer.Close();
        }

        /// <summary>
        /// Each result view is built once from _estimates; later uses only bring the existing
        /// document back to the front.
        /// </summary>
        private void AbundanceEstimatesMenuItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (_abundanceEstimatesDoc == null)
            {
                AbundanceEstimatesControl control = new AbundanceEstimatesControl(_estimates.Abundance, _estimates.AbundanceVariances, _estimates.AnnualAbundance, _estimates.AnnualAbundanceVariances, DataPooled);
                _abundanceEstimatesDoc = new LayoutDocument { Title = "Abundance Estimates" };
                _abundanceEstimatesDoc.Content = control;
                addDocument(_abundanceEstimatesDoc);
                return;
            }
            _abundanceEstimatesDoc.IsActive = true;
        }

        private void HarvestProbsMenuItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (_harvestProbsDoc == null)
            {
                ProbabilityEstimatesControl control = new ProbabilityEstimatesControl(LastJuvenileAgeHarvest, _estimates.Harvest, _estimates.HarvestVariances, DataPooled);
                _harvestProbsDoc = new LayoutDocument { Title = "Harvest Estimates" };
                _harvestProbsDoc.Content = control;
                addDocument(_harvestProbsDoc);
                return;
            }
            _harvestProbsDoc.IsActive = true;
        }

        private void SurvivalProbsMenuItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (_survivalProbsDoc == null)
            {
                ProbabilityEstimatesControl control = new ProbabilityEstimatesControl(LastJuvenileAgeSurvival, _estimates.Survival, _estimates.SurvivalVariances, DataPooled);
                _survivalProbsDoc = new LayoutDocument { Title = "Survival Estimates" };
                _survivalProbsDoc.Content = control;
                addDocument(_survivalProbsDoc);
                return;
            }
            _survivalProbsDoc.IsActive = true;
        }

        private void RecruitmentMenuItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (_recruitmentDoc == null)
            {
                // Recruitment is the age-0 column of the abundance matrix, so year y takes
                // Abundance[y, 0] and its variance.
                double[] recruitment = new double[NumYears];
                double[] variances = new double[NumYears];
                for (int year = 0; year < NumYears; year++)
                {
                    recruitment[year] = _estimates.Abundance[year, 0];
                    variances[year] = _estimates.AbundanceVariances[year, 0];
                }
                RecruitmentControl control = new RecruitmentControl(recruitment, variances);
                _recruitmentDoc = new LayoutDocument { Title = "Recruitment Estimates" };
                _recruitmentDoc.Content = control;
                addDocument(_recruitmentDoc);
                return;
            }
            _recruitmentDoc.IsActive = true;
        }

        private void HarvestRandomEffectsMenuItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (_harvestRandomEffectsDoc == null)
            {
                RandomEffectsControl control = new RandomEffectsControl(_estimates.HarvestRandomEffects);
                _harvestRandomEffectsDoc = new LayoutDocument { Title = "Harvest Random Effects" };
                _harvestRandomEffectsDoc.Content = control;
                addDocument(_harvestRandomEffectsDoc);
                return;
            }
            _harvestRandomEffectsDoc.IsActive = true;
        }

        private void SurvivalRandomEffectsMenuItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (_survivalRandomEffectsDoc == null)
            {
                RandomEffectsControl control = new RandomEffectsControl(_estimates.SurvivalRandomEffects);
                _survivalRandomEffectsDoc = new LayoutDocument { Title = "Survival Random Effects" };
                _survivalRandomEffectsDoc.Content = control;
                addDocument(_survivalRandomEffectsDoc);
                return;
            }
            _survivalRandomEffectsDoc.IsActive = true;
        }

        private void AnnualAbundancePlotMenuItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (_annualAbundancePlotDoc == null)
            {
                AnnualPlotControl control = new AnnualPlotControl("Abundance", _estimates.AnnualAbundance, _estimates.AnnualAbundanceVariances);
                _annualAbundancePlotDoc = new LayoutDocument { Title = "Annual Abundance Plot" };
                _annualAbundancePlotDoc.Content = control;
                addDocument(_annualAbundancePlotDoc);
                return;
            }
            _annualAbundancePlotDoc.IsActive = true;
        }

        private void AnnualHarvestProbPlotMenuItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (_annualHarvestPlotDoc == null)
            {
                // This AnnualPlotControl overload also takes the last juvenile age and the age
                // count so it can plot the separate age classes of the harvest matrix.
                AnnualPlotControl control = new AnnualPlotControl("Harvest", LastJuvenileAgeHarvest, NumAges, _estimates.Harvest, _estimates.HarvestVariances, DataPooled);
                _annualHarvestPlotDoc = new LayoutDocument { Title = "Annual Harvest Plot" };
                _annualHarvestPlotDoc.Content = control;
                addDocument(_annualHarvestPlotDoc);
                return;
            }
            _annualHarvestPlotDoc.IsActive = true;
        }

        private void AnnualSurvivalProbPlotMenuItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (_annualSurvivalPlotDoc == null)
            {
                AnnualPlotControl control = new AnnualPlotControl("Survival", LastJuvenileAgeSurvival, NumAges, _estimates.Survival, _estimates.SurvivalVariances, DataPooled);
                _annualSurvivalPlotDoc = new LayoutDocument { Title = "Annual Survival Plot" };
                _annualSurvivalPlotDoc.Content = control;
                addDocument(_annualSurvivalPlotDoc);
                return;
            }
            _annualSurvivalPlotDoc.IsActive = true;
        }

        private void RecruitmentPlotMenuItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (_recruitmentPlotDoc == null)
            {
                double[] recruitment = new double[NumYears];
                double[] variances = new double[NumYears];
                for (int year = 0; year < NumYears; year++)
                {
                    recruitment[year] = _estimates.Abundance[year, 0];
                    variances[year] = _estimates.AbundanceVariances[year, 0];
                }
                AnnualPlotControl control = new AnnualPlotControl("Recruitment", recruitment, variances);
                _recruitmentPlotDoc = new LayoutDocument { Title = "Recruitment Estimates Plot" };
                _recruitmentPlotDoc.Content = control;
                addDocument(_recruitmentPlotDoc);
                return;
            }
            _recruitmentPlotDoc.IsActive = true;
        }

        /// <summary>
        /// Unlike the other result handlers, a second use does nothing once the plot exists; it
        /// does not bring the document to the front.
        /// </summary>
        private void HarvestRandomEffectsPlotMenuItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (_harvestRandomEffectsPlotDoc == null)
            {
                RandomEffectsPlotControl control = new RandomEffectsPlotControl("Harvest", _estimates.HarvestRandomEffects, _estimates.HarvestRESigma);
                _harvestRandomEffectsPlotDoc = new LayoutDocument { Title = "Harvest Random Effects Plot" };
                _harvestRandomEffectsPlotDoc.Content = control;
                addDocument(_harvestRandomEffectsPlotDoc);
            }
        }

        private void SurvivalRandomEffectsPlotMenuItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (_survivalRandomEffectsPlotDoc == null)
            {
                RandomEffectsPlotControl control = new RandomEffectsPlotControl("Survival", _estimates.SurvivalRandomEffects, _estimates.SurvivalRESigma);
                _survivalRandomEffectsPlotDoc = new LayoutDocument { Title = "Survival Random Effects Plot" };
                _survivalRandomEffectsPlotDoc.Content = control;
                addDocument(_survivalRandomEffectsPlotDoc);
            }
        }

        /// <summary>
        /// Each document gets a checked View item with the same title. That title is the only link
        /// that removeDocument, Document_Closed and the menu handlers use to find the pair.
        /// </summary>
        private void addDocument(LayoutDocument document)
        {
            DocumentPane.Children.Add(document);
            document.Closed += Document_Closed;

            MenuItem menuItem = new MenuItem
            {
                Header = document.Title,
                IsCheckable = true,
                IsChecked = true
            };
            menuItem.Checked += MenuItem_Checked;
            menuItem.Unchecked += MenuItem_Unchecked;
            ViewMenu.Items.Add(menuItem);

            document.IsActive = true;
            _documents.Add(document);
            _menuItems.Add(menuItem);
        }

        /// <summary>
        /// The document must have been added through addDocument under its current title; otherwise
        /// FindIndex returns -1 and the indexer throws.
        /// </summary>
        private void removeDocument(LayoutDocument doc)
        {
            int index = _menuItems.FindIndex(x => x.Header.ToString() == doc.Title);
            MenuItem menuItem = _menuItems[index];
            ViewMenu.Items.Remove(menuItem);
            DocumentPane.Children.Remove(doc);
            _menuItems.RemoveAt(index);
            _documents.Remove(doc);
        }

        /// <summary>
        /// Unchecked is detached while the item is cleared, so that handler does not call Close on
        /// a document that is already closed. The document stays in _documents so checking the item
        /// can bring it back.
        /// </summary>
        private void Document_Closed(object sender, EventArgs e)
        {
            LayoutDocument doc = sender as LayoutDocument;
            int index = _menuItems.FindIndex(x => x.Header.ToString() == doc.Title);
            MenuItem menuItem = _menuItems[index];
            menuItem.Unchecked -= MenuItem_Unchecked;
            menuItem.IsChecked = false;
            menuItem.Unchecked += MenuItem_Unchecked;
        }

        /// <summary>
        /// Puts the document kept in _documents back into the pane and activates it.
        /// </summary>
        private void MenuItem_Checked(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            int index = _documents.FindIndex(x => x.Title == item.Header.ToString());
            DocumentPane.Children.Add(_documents[index]);
            _documents[index].IsActive = true;
        }

        /// <summary>
        /// Closing raises Document_Closed, which sets IsChecked to false; the item is already
        /// unchecked, so this does not start another round.
        /// </summary>
        private void MenuItem_Unchecked(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            int index = _documents.FindIndex(x => x.Title == item.Header.ToString());
            _documents[index].Close();
        }

        /// <summary>
        /// Example: with both probabilities configured and only abundance data in use, Compute is
        /// enabled; removing the abundance data disables it again.
        /// </summary>
        private void Validate()
        {
            LoadHarvestData.IsEnabled = !_harvestDataLoaded;
            ConfigureMenu.IsEnabled = AuxiliaryDataMenu.IsEnabled = _harvestDataLoaded;
            bool auxDataUsed = AuxAbundanceUsed || AuxHarvestReleaseRecapUsed || AuxHarvestEstimatesUsed || AuxSurvivalReleaseRecapUsed || AuxSurvivalEstimatesUsed;
            ComputeMenuItem.IsEnabled = _harvestProbConfigured && _survivalProbConfigured && auxDataUsed;
            AuxiliaryDataMenu.IsExpanded = true;
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Shutting down explicitly ends the application even while modeless windows, such as
            // the about or splash windows, are still open.
            Application.Current.Shutdown();
        }

        private void ResetEstimatesMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // With OK/Cancel buttons, closing the box also returns Cancel, so the estimates are
            // kept.
            if (MessageBox.Show("Delete current estimates?", _programName, MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
            {
                return;
            }

            // Each existing result document is removed together with its menu item, and its field
            // is set back to null so the view is rebuilt from the next run's estimates.
            if (_abundanceEstimatesDoc != null)
            {
                removeDocument(_abundanceEstimatesDoc);
                _abundanceEstimatesDoc = null;
            }
            if (_harvestProbsDoc != null)
            {
                removeDocument(_harvestProbsDoc);
                _harvestProbsDoc = null;
            }
            if (_survivalProbsDoc != null)
            {
                removeDocument(_survivalProbsDoc);
                _survivalProbsDoc = null;
            }
            if (_recruitmentDoc != null)
            {
                removeDocument(_recruitmentDoc);
                _recruitmentDoc = null;
            }
            if (_harvestRandomEffectsDoc != null)
            {
                removeDocument(_harvestRandomEffectsDoc);
                _harvestRandomEffectsDoc = null;
            }
            if (_survivalRandomEffectsDoc != null)
            {
                removeDocument(_survivalRandomEffectsDoc);
                _survivalRandomEffectsDoc = null;
            }
            if (_annualAbundancePlotDoc != null)
            {
                removeDocument(_annualAbundancePlotDoc);
                _annualAbundancePlotDoc = null;
            }
            if (_annualHarvestPlotDoc != null)
            {
                removeDocument(_annualHarvestPlotDoc);
                _annualHarvestPlotDoc = null;
            }
            if (_annualSurvivalPlotDoc != null)
            {
                removeDocument(_annualSurvivalPlotDoc);
                _annualSurvivalPlotDoc = null;
            }
            if (_recruitmentPlotDoc != null)
            {
                removeDocument(_recruitmentPlotDoc);
                _recruitmentPlotDoc = null;
            }
            if (_harvestRandomEffectsPlotDoc != null)
            {
                removeDocument(_harvestRandomEffectsPlotDoc);
                _harvestRandomEffectsPlotDoc = null;
            }
            if (_survivalRandomEffectsPlotDoc != null)
            {
                removeDocument(_survivalRandomEffectsPlotDoc);
                _survivalRandomEffectsPlotDoc = null;
            }

            ViewMenu.Items.Remove(_menuSeparator);
            LoadHarvestData.IsEnabled = true;
            ConfigureMenu.IsEnabled = true;
            AuxiliaryDataMenu.IsEnabled = true;
            // Compute is enabled directly here rather than through Validate, because the inputs
            // were already valid for the run being reset.
            ComputeMenuItem.IsEnabled = true;
            ResultsMenuItem.IsEnabled = false;
            WriteEstimatesMenuItem.IsEnabled = false;
            WriteCorMenuItem.IsEnabled = false;
            _modelSummaryControl.setEditEnable(true);
            _modelSummaryControl.resetEstimates();
        }

        private void WriteEstimatesMenuItem_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog
            {
                DefaultExt = "*.csv",
                Filter = "CSV Files (*.csv)|*.csv"
            };
            if (dialog.ShowDialog() == true)
            {
                string fileName = dialog.FileName;
                EstimatesFileCreator creator = new EstimatesFileCreator(_estimates, LastJuvenileAgeHarvest, LastJuvenileAgeSurvival, fileName);
                // The confirmation appears only when CreateFile reports success.
                if (creator.CreateFile())
                {
                    MessageBox.Show("File \"" + fileName + "\" created.", "Estimates", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
        }

        private void WriteCorMenuItem_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog
            {
                DefaultExt = "*.txt",
                Filter = "TXT Files (*.txt)|*.txt"
            };
            if (dialog.ShowDialog() == true)
            {
                string fileName = dialog.FileName;
                // File.Copy without the overwrite flag throws if the target exists, so an existing
                // target is deleted first.
                if (File.Exists(fileName))
                {
                    try
                    {
                        File.Delete(fileName);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "ADMB Correlation Matrix", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }
                try
                {
                    File.Copy(_corFile, fileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "ADMB Correlation Matrix", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                MessageBox.Show("File \"" + fileName + "\" created.", "ADMB Correlation matrix", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        private void ShowSplashScreenMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The splash is opened here without the timer used at startup, so nothing in this
            // window closes it.
            _splashScreen = new SplashScreen();
            _splashScreen.Show();
        }
    }
}
