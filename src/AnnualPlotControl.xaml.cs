using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Wpf;

namespace PopRecon
{
    /// <summary>
    /// Interaction logic for AnnualPlotControl.xaml
    /// </summary>
    public partial class AnnualPlotControl : UserControl
    {
        /// <summary>
        /// Name of results to display in the file (e.g., abundances, b5s, survival probabilities).
        /// </summary>
        private string _name;

        /// <summary>
        /// Last distinct age (i.e., 1 less than the number of distinct age classes).
        /// </summary>
        private int _lastDistinctAge;

        /// <summary>
        /// Estimates.
        /// </summary>
        private readonly double[,] _estimates;

        /// <summary>
        /// Variances of estimates.
        /// </summary>
        private readonly double[,] _variances;

        /// <summary>
        /// Number of available colors.
        /// </summary>
        private const int NumColors = 10;

        /// <summary>
        /// Available colors.
        /// </summary>
        readonly OxyColor[] _colors = { OxyColors.Blue, OxyColors.Green, OxyColors.Red, OxyColors.Yellow, OxyColors.Brown, OxyColors.LightBlue, OxyColors.LightGreen, OxyColors.Pink, OxyColors.Purple, OxyColors.Salmon};

        /// <summary>
        /// Names of age classes in plot title.
        /// </summary>
        List<string> _ageClassNames;

        /// <summary>
        /// The age class selected in the combobox of age classes.
        /// </summary>
        private int _selectedAgeClass;

        /// <summary>
        /// Whether variance results exist.
        /// </summary>
        private bool _variancesExist;

        /// <summary>
        /// Constructor, age class-specific results.
        /// </summary>
        /// <param name="name">Name of result to display.</param>
        /// <param name="lastDistinctAge">Last distinct age (i.e., 1 less than the number of distinct age classes).</param>
        /// <param name="numAgeClasses">The number of age classes.</param>
        /// <param name="estimates">Estimates.</param>
        /// <param name="variances">Variances of estimates.</param>
        /// <param name="isPooled">Whether data were pooled (and thus, age 6+ data exist).</param>
        public AnnualPlotControl(string name, int lastDistinctAge, int numAgeClasses, double[,] estimates, double[,] variances, bool isPooled)
        {
            InitializeComponent();

            _name = name;
            _lastDistinctAge = lastDistinctAge;
            _estimates = estimates;
            _variances = variances;
            _ageClassNames= new List<string>();

            // A negative value marks that no variances were supplied. Only the first entry is
            // checked.
            _variancesExist = (variances[0, 0] >= 0);

            // Populate list of age class names to display in plot titles.
            for (int a = 0; a <= lastDistinctAge; a++)
            {
                _ageClassNames.Add(string.Format("Age {0}", a));
            }
            // A "+" is added to the last name when ages beyond lastDistinctAge exist or the data
            // were pooled.
            if ((lastDistinctAge < numAgeClasses - 1) || isPooled)
            {
                _ageClassNames[_ageClassNames.Count() - 1] += "+";
            }

            // Populate combobox.
            DisplayComboBox.Items.Add("All ages");
            foreach (string ageClassName in _ageClassNames)
            {
                DisplayComboBox.Items.Add(ageClassName);
            }
            
            // If a single age class, immediately display plot and its error bars (if they exist), and make age class combobox invisible.
            if (lastDistinctAge == 0)
            {
                // With only one age class there is nothing to choose, so the combobox is hidden
                // and that class is plotted directly.
                _selectedAgeClass = 0;
                DisplayGroupBox.Visibility = Visibility.Hidden;
                ErrorGroupBox.IsEnabled = _variancesExist;
                AnnualPlotView.Model = createSinglePlotModel();
            }
            else  // Disable error bar selection and combobox, and immediately show plot without error bars.
            {
                // A value of -1 means "all ages". The save handler relies on this to choose which
                // plot to export.
                _selectedAgeClass = -1;
                DisplayGroupBox.Visibility = Visibility.Visible;
                ErrorGroupBox.IsEnabled = false;
                AnnualPlotView.Model = createAllPlotsModel();
                // Setting the index raises SelectionChanged. The handler returns early before the
                // control is loaded, so the plot set above stays.
                DisplayComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Constructor, single vector of results (e.g., total abundance).
        /// </summary>
        /// <param name="name">Name of result to display.</param>
        /// <param name="estimates">Estimates.</param>
        /// <param name="variances">Variances of estimates.</param>
        public AnnualPlotControl(string name, double[] estimates, double[] variances)
        {
            InitializeComponent();
            _name = name;
            _variancesExist = variances[0] >= 0;

            // The vectors are copied into one-column matrices so the shared plot code can index
            // them as [y, 0].
            _estimates = new double[estimates.Length, 1];
            _variances = new double[estimates.Length, 1];
            for (int y = 0; y < estimates.Length; y++)
            {
                _estimates[y, 0] = estimates[y];
                _variances[y, 0] = variances[y];
            }    
            _selectedAgeClass = 0;
            DisplayGroupBox.Visibility = Visibility.Hidden;
            ErrorGroupBox.IsEnabled = _variancesExist;
            AnnualPlotView.Model = createSinglePlotModel();
        }

        /// <summary>
        /// Creates single age class-specific plot with error bars (which may be invisible).
        /// </summary>
        /// <returns>Plot.</returns>
        private PlotModel createSinglePlotModel()
        {
            bool showCIs = (bool)CI95RadioButton.IsChecked;

            // Find the maximum upper CI value (or estimate if CI isn't visible) so that vertical axis can be scaled.
            double maxUpper = _estimates[0, _selectedAgeClass];
            if (_variancesExist)
            {
                // The axis has to reach the top of the error bar. For example, an estimate of 100
                // with SD 10 in CI mode gives 100 + 10 * 1.96 * 2 = 139.2.
                maxUpper += Math.Sqrt(_variances[0, _selectedAgeClass]) * (showCIs ? 1.96 : 1) * 2;
            }

            for (int y = 0; y < _estimates.GetLength(0); y++)
            {
                maxUpper = Math.Max(maxUpper, _estimates[y, _selectedAgeClass] + (_variancesExist ? Math.Sqrt(_variances[y, _selectedAgeClass]) * (showCIs ? 1.96 : 1) * 2 : 0));
            }

            // Create plot.
            var plotModel = new PlotModel { Title = string.Format("{0} Estimates {1}", _name, _variancesExist ? (showCIs ? "with 95% Confidence Interval" : "with +/- One Standard Error") : "") };

            // Create horizontal axis (year).
            var xAxis = new LinearAxis
            {
                Title = "Year",
                Position = AxisPosition.Bottom,
                Minimum = 0,
                Maximum = _estimates.GetLength(0) + 1,
                MajorStep = 1,
                MinorStep = 1,
                MajorGridlineStyle = LineStyle.Dot,
                MinorGridlineStyle = LineStyle.None
            };
            plotModel.Axes.Add(xAxis);

            // Create vertical axis.
            var yAxis = new LinearAxis
            {
                Title = string.Format("{0} Estimate", _name),
                Position = AxisPosition.Left,
                Minimum = 0,
                Maximum = maxUpper * 1.02,
                MajorGridlineStyle = LineStyle.Dash,
                MinorGridlineStyle = LineStyle.Dot
            };
            plotModel.Axes.Add(yAxis);

            // Create series.
            var lineSeries = new ScatterErrorSeries
                                 {
                                     MarkerFill = _colors[_selectedAgeClass % NumColors],
                                     ErrorBarStrokeThickness = 2,
                                     ErrorBarColor = OxyColors.Black
                                 };
            for (int y = 0; y < _estimates.GetLength(0); y++)
            {   
                double estimate = _estimates[y, _selectedAgeClass];
                // The value passed is the SD times the multiplier, times 2.
                double se = Math.Sqrt(_variances[y, _selectedAgeClass]) * (showCIs ? 1.96 : 1) * 2;  // Size of error bar.
                // Points sit at x = y + 1, so years 1..n fall inside the axis range of 0..n+1.
                lineSeries.Points.Add(new ScatterErrorPoint(y + 1, estimate, 0, se, double.NaN, double.NaN));
            }
            plotModel.Series.Add(lineSeries);

            return plotModel;
        }

        /// <summary>
        /// Creates combined plot without error bars (possibly of one age class).
        /// </summary>
        /// <returns>Plot.</returns>
        private PlotModel createAllPlotsModel()
        {
            // Find the maximum estimate so that vertical axis can be scaled.
            double maxUpper = _estimates[0, 0];
            for (int y = 0; y < _estimates.GetLength(0); y++)
            {
                for (int a = 0; a < _estimates.GetLength(1); a++)
                {
                    // The scan covers every column, including any beyond _lastDistinctAge, even
                    // though those columns are not plotted.
                    maxUpper = Math.Max(maxUpper, _estimates[y, a]);
                }
            }

            // Create plot.
            var plotModel = new PlotModel
                                {
                                    Title = "Estimates",
                                    LegendTitle = "Legend",
                                    LegendOrientation = LegendOrientation.Vertical,
                                    LegendPlacement = LegendPlacement.Inside,
                                    LegendPosition = LegendPosition.RightTop,
                                    LegendBorder = OxyColors.Black
                                };

            // Create horizontal axis.
            var xAxis = new LinearAxis
            {
                Title = "Year",
                Position = AxisPosition.Bottom,
                Minimum = 0,
                Maximum = _estimates.GetLength(0) + 1,
                MajorStep = 1,
                MinorStep = 1,
                MajorGridlineStyle = LineStyle.Dot,
                MinorGridlineStyle = LineStyle.None
            };
            plotModel.Axes.Add(xAxis);

            // Create vertical axis.
            var yAxis = new LinearAxis
            {
                Title = string.Format("{0} Estimate", _name),
                Position = AxisPosition.Left,
                Minimum = 0,
                Maximum = maxUpper * 1.02,
                MajorGridlineStyle = LineStyle.Dash,
                MinorGridlineStyle = LineStyle.Dot
            };
            plotModel.Axes.Add(yAxis);

            // Create series.
            for (int a = 0; a <= _lastDistinctAge; a++)
            {
                int colorIndex = a % NumColors;  // In case there are more than 10 age classes (in which case the colors will be re-used).
                var lineSeries = new LineSeries { Title = _ageClassNames[a], Color = _colors[colorIndex], MarkerFill = _colors[colorIndex], MarkerType = MarkerType.Square };
                for (int y = 0; y < _estimates.GetLength(0); y++)
                {
                    double abund = _estimates[y, a];
                    lineSeries.Points.Add(new DataPoint(y + 1, abund));
                }
                plotModel.Series.Add(lineSeries);
            }
            return plotModel;
        }

        /// <summary>
        /// Prompts for a filename, then saves the current graph as a PNG image.
        /// </summary>
        private void SaveToFileButton_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new SaveFileDialog { Title = "Graph Output File", Filter = "Portable Network Graphics file (*.png)|*.png" };

            if ((bool)dialog.ShowDialog())
            {
                var stream = System.IO.File.Create(dialog.FileName);
                // The model is rebuilt from the current selection instead of reusing the displayed
                // one. It is exported at 600x400 pixels and 96 dpi.
                PngExporter.Export(_selectedAgeClass < 0 ? createAllPlotsModel() : createSinglePlotModel(), stream, 600, 400, OxyColors.White, 96);
                stream.Close();
            }
        }

        /// <summary>
        /// Recreates the single-age-class plot when the radio button selection is changed by the user.
        /// </summary>
        private void RadioButton_Click(object sender, RoutedEventArgs e)
        {
            AnnualPlotView.Model = createSinglePlotModel();
        }

        /// <summary>
        /// Changes the selected age class (or "all") and recreates the plot.
        /// </summary>
        private void DisplayComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection changes raised while the constructor is still running are ignored.
            if (!IsLoaded)
            {
                return;
            }
            _selectedAgeClass = DisplayComboBox.SelectedIndex - 1;  // The -1 because these combobox indices start with "All" as element 0.
            // Error bars apply only to a single age class, never to the combined plot.
            ErrorGroupBox.IsEnabled = _variancesExist && DisplayComboBox.SelectedIndex > 0;
            AnnualPlotView.Model = (DisplayComboBox.SelectedIndex > 0) ? createSinglePlotModel() : createAllPlotsModel();
        }
    }
}
