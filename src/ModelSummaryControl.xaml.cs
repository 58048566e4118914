/*
 * Shows a read-only summary of a model run in small property/value grids: the loaded harvest
 * counts, the harvest and survival probability settings, the aging assumption, auxiliary data sets
 * and fit statistics. The owning MainWindow builds it with the counts file details, then calls the
 * public set and add methods as the user configures and fits the model. Each call clears and
 * refills the matching ObservableCollection so its bound grid refreshes. Auxiliary data rows can
 * be removed from a context menu, which calls back into MainWindow to drop the data before
 * updating the list, and _auxDataLoaded tracks whether that list holds real entries or only a
 * placeholder row.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PopRecon
{
    /// <summary>
    /// Interaction logic for ModelSummaryControl.xaml
    /// </summary>
    public partial class ModelSummaryControl : UserControl
    {
        /// <summary>
        /// Kinds of auxiliary data AddAuxData can list; any value other than Abundance or Harvest
        /// is shown as Survival.
        /// </summary>
        public enum AuxDataTypeEnum{ Abundance, Harvest, Survival }

        /// <summary>
        /// Row labels for auxiliary data; RemoveAuxMenuItem_Click compares a row's label, minus its
        /// trailing colon, against these to choose which MainWindow removal to call.
        /// </summary>
        private readonly string AbundanceStr = "Abundance";
        private readonly string SurvivalStr = "Survival";
        private readonly string HarvestStr = "Harvest";

        /// <summary>
        /// Each collection backs one grid; methods clear and refill them in place, so the
        /// ItemsSource bindings set in the constructor stay valid.
        /// </summary>
        private ObservableCollection<SummaryItem> _harvestProbConfig, _survivalProbConfig,
            _agingProbConfig, _auxData, _modelData;

        /// <summary>
        /// False while _auxData holds only the placeholder row; the first AddAuxData call clears
        /// that row before adding.
        /// </summary>
        private bool _auxDataLoaded;

        private MainWindow _mainWindow;

        public ModelSummaryControl(MainWindow mainWindow, string harvestCountsFileName,
            int numYears, int numAgeClasses)
        {
            InitializeComponent();

            _mainWindow = mainWindow;

            // initialize harvest data summary, harvest prob configuration summary,
            // and survival prob configuration summary

            List<SummaryItem> harvestData = new List<SummaryItem>();
            // Only the part after the last backslash is shown, so "dir\counts.csv" becomes
            // "counts.csv"; a name with no backslash is shown whole.
            harvestData.Add(new SummaryItem() { Property = "File:", 
                Value = harvestCountsFileName.Split('\\').Last() });
            harvestData.Add(new SummaryItem() { Property = "Years:", Value = numYears.ToString() });
            harvestData.Add(new SummaryItem() { Property = "Age classes:", Value = numAgeClasses.ToString() });
            harvestData.Add(new SummaryItem() { Property = "Pooled:", Value = (mainWindow.DataPooled ? "Yes" : "No") });
            HarvestDataGrid.ItemsSource = harvestData;

            _harvestProbConfig = new ObservableCollection<SummaryItem>();
            // Placeholder values until the user configures harvest or survival; setProbConfig
            // reads only the first three.
            string[] probConfigDefaults = new string[] { "--", "--", "--", "--" };
            setProbConfig(_harvestProbConfig, probConfigDefaults);
            HarvestProbGrid.ItemsSource = _harvestProbConfig;

            _survivalProbConfig = new ObservableCollection<SummaryItem>();
            setProbConfig(_survivalProbConfig, probConfigDefaults);
            SurvivalProbGrid.ItemsSource = _survivalProbConfig;

            _agingProbConfig = new ObservableCollection<SummaryItem>();
            // Starts with the same text setAgingConfig gives the Assume100Percent case.
            AgingTypeLabel.Content = "Assume 100%";
            AgingProbGrid.ItemsSource = _agingProbConfig;

            _auxData = new ObservableCollection<SummaryItem>();
            // Placeholder row, removed by the first AddAuxData call.
            _auxData.Add(new SummaryItem() { Value = "-None-", Property = "" });
            AuxDataGrid.ItemsSource = _auxData;
            _auxDataLoaded = false;

            _modelData = new ObservableCollection<SummaryItem>();
            ModelDataGrid.ItemsSource = _modelData;
        }

        public void setEditEnable(bool enabled)
        {
            RemoveAuxMenuItem.IsEnabled = enabled;
        }

        public void resetEstimates()
        {
            // Leaves the fit statistics grid empty until setModelConfig writes new values.
            _modelData.Clear();
        }

        public void setHarvestProbConfig(int lastDistinctAge, double min, double max, bool randomEffects)
        {
            setProbConfig(_harvestProbConfig, lastDistinctAge, min, max, randomEffects);
            // Black marks the section as configured; the auxiliary data label is switched between
            // black and red the same way.
            HarvestProbLabel.Foreground = Brushes.Black;
        }

        public void setSurvivalProbConfig(int lastDistinctAge, double min, double max, bool randomEffects)
        {
            setProbConfig(_survivalProbConfig, lastDistinctAge, min, max, randomEffects);
            SurvivalProbLabel.Foreground = Brushes.Black;
        }

        /// <summary>
        /// Formats the numeric settings for display; the range uses two decimals, so min 0.05 and
        /// max 0.9 show as "0.05 - 0.90". The fourth slot stays null and is never shown.
        /// </summary>
        private void setProbConfig(ObservableCollection<SummaryItem> items, int lastDistinctAge,
            double min, double max, bool randomEffects)
        {
            items.Clear();
            string[] itemValues = new string[4];
            itemValues[0] = lastDistinctAge.ToString();
            itemValues[1] = string.Format("{0} - {1}", min.ToString("0.00"), max.ToString("0.00"));
            itemValues[2] = randomEffects ? "Yes" : "No";

            setProbConfig(items, itemValues);
        }

        /// <summary>
        /// Rebuilds the three rows from itemValues[0] to itemValues[2], so the array needs at least
        /// three elements.
        /// </summary>
        private void setProbConfig(ObservableCollection<SummaryItem> items, string[] itemValues)
        {
            items.Clear();
            items.Add(new SummaryItem() { Property = "Last distinct age:", Value = itemValues[0] });
            items.Add(new SummaryItem() { Property = "Range:", Value = itemValues[1] });
            items.Add(new SummaryItem() { Property = "Random effects?", Value = itemValues[2]});
        }

        public void setAgingConfig(ConfigureAgingWindow.AgingTypeEnum type)
        {
            // Empties the aging grid; only the label text reflects the chosen type.
            _agingProbConfig.Clear();
            switch (type)
            {
                case ConfigureAgingWindow.AgingTypeEnum.Assume100Percent:
                    AgingTypeLabel.Content = "Assume 100%";
                    break;
                case ConfigureAgingWindow.AgingTypeEnum.Constant:
                    AgingTypeLabel.Content = "Same for all years";
                    break;
                // Any aging type other than the two named cases is shown as year-specific.
                default:
                    AgingTypeLabel.Content = "Year-specific";
                    break;
            }
        }

        public void AddAuxData(AuxDataTypeEnum auxDataType)
        {
            // Drops the placeholder before the first real entry; later calls append, so adding the
            // same type twice lists it twice.
            if(!_auxDataLoaded)
            {
                _auxData.Clear();
            }
            switch(auxDataType)
            {
                case AuxDataTypeEnum.Abundance:
                    _auxData.Add(new SummaryItem() { Property = AbundanceStr + ":", Value = "loaded" });
                    break;
                case AuxDataTypeEnum.Harvest:
                    _auxData.Add(new SummaryItem() { Property = HarvestStr + ":", Value = "loaded" });
                    break;
                default:
                    _auxData.Add(new SummaryItem() { Property = SurvivalStr + ":", Value = "loaded" });
                    break;
            }
            // Once data is present the label turns black and removal is enabled, even after an
            // earlier setEditEnable(false).
            AuxDataLabel.Foreground = Brushes.Black;
            _auxDataLoaded = true;
            RemoveAuxMenuItem.IsEnabled = true;
        }

        /// <summary>
        /// Recovers the grid from the menu's placement target so the selected row can be read; with
        /// no selected cell, nothing is removed.
        /// </summary>
        private void RemoveAuxMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = (MenuItem) sender;
            ContextMenu contextMenu = (ContextMenu) menuItem.Parent;
            DataGrid dataGrid = (DataGrid) contextMenu.PlacementTarget;
            if (dataGrid.SelectedCells.Count == 0)
                return;
            SummaryItem row = (SummaryItem) dataGrid.SelectedCells[0].Item;
            string auxDataIdentifier = row.Property;
            // Strips the trailing colon, so "Harvest:" becomes "Harvest" for the prompt and the
            // comparisons below.
            auxDataIdentifier = auxDataIdentifier.Substring(0, auxDataIdentifier.Length - 1);
            if (MessageBox.Show(string.Format("Remove auxiliary {0} data?", auxDataIdentifier.ToLower()), "PopRecon",
                MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.Cancel) == MessageBoxResult.OK)
            {
                // MainWindow drops the data before the row leaves the grid; a label matching
                // neither Abundance nor Harvest is treated as survival data.
                if(auxDataIdentifier == AbundanceStr)
                {
                    _mainWindow.RemoveAbundanceData();
                    
                }
                else if(auxDataIdentifier == HarvestStr)
                {
                    _mainWindow.RemoveHarvestData();
                }
                else
                {
                    _mainWindow.RemoveSurvivalData();
                }
                _auxData.Remove(row);
                // When the last entry goes, the placeholder row returns, the label turns red and
                // _auxDataLoaded resets so the next AddAuxData clears the placeholder again.
                if(_auxData.Count == 0)
                {
                    _auxData.Add(new SummaryItem() { Property = "-None-", Value = "" });
                    AuxDataLabel.Foreground = Brushes.Red;
                    _auxDataLoaded = false;
                    RemoveAuxMenuItem.IsEnabled = false;
                }
            }
        }

        public void setModelConfig(int numParameters, double logLikelihood)
        {
            _modelData.Clear();

            // AIC = 2k - 2 ln L; for 5 parameters and a log-likelihood of -100.0 this gives 2 * (5
            // + 100) = 210.
            double aic = 2.0 * (numParameters - logLikelihood);

            _modelData.Add(new SummaryItem() { Property = "# parameters:", Value = numParameters.ToString() });
            // Log-likelihood and AIC are both shown with four decimals.
            _modelData.Add(new SummaryItem() { Property = "log-likelihood:", Value = logLikelihood.ToString("0.0000") });
            _modelData.Add(new SummaryItem() { Property = "AIC:", Value = aic.ToString("0.0000") });
        }
    }
}
