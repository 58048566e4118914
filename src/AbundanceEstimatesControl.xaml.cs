using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;

namespace PopRecon
{
    /// <summary>
    /// Maintains a set of estimates (i.e., a row of results).
    /// </summary>
    class AbundanceEstimatesValues
    {
        /// <summary>
        /// The values (i.e., items) that are in the row.
        /// </summary>
        public ObservableCollection<string> Values { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="values">The values (i.e., items) that will be in the row.</param>
        public AbundanceEstimatesValues(ObservableCollection<string> values)
        {
            Values = values;
        }
    }

    /// <summary>
    /// Maintains a collection of results (each appears as a row) used to populate a DataDrid.
    /// </summary>
    class AbundanceEstimates
    {
        /// <summary>
        /// The collection of rows of estimates.
        /// </summary>
        public ObservableCollection<AbundanceEstimatesValues> Estimates { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="numAgeClasses">The number of age classes (i.e., columns) in the results table.</param>
        public AbundanceEstimates(int numAgeClasses)
        {
            Estimates = new ObservableCollection<AbundanceEstimatesValues>();
        }

        /// <summary>
        /// Adds a row of estimates to the collection.
        /// </summary>
        /// <param name="counts">The estimates.</param>
        public void AddEstimatesRecord(ObservableCollection<string> counts)
        {
            Estimates.Add(new AbundanceEstimatesValues(counts));
        }

        /// <summary>
        /// Clears all the estimates from the collection.
        /// </summary>
        public void Clear()
        {
            Estimates.Clear();
        }
    }

    /// <summary>
    /// Interaction logic for AbundanceEstimatesControl.xaml
    /// </summary>
    public partial class AbundanceEstimatesControl : UserControl
    {
        /// <summary>
        /// Abundance estimates.
        /// </summary>
        private double[,] _abundances;

        /// <summary>
        /// Variances of abundance estimates.
        /// </summary>
        private double[,] _abundanceVariances;

        /// <summary>
        /// Annual abundances.
        /// </summary>
        private double[] _annualAbundances;

        /// <summary>
        /// Variances of annual abundance estimates.
        /// </summary>
        private double[] _annualAbundanceVariances;

        /// <summary>
        /// Whether data were pooled (and thus, age 6+ data exist).
        /// </summary>
        private bool _dataPooled;

        /// <summary>
        /// Headers for displayed results (i.e., age classes).
        /// </summary>
        private string[] _columnHeaders;

        /// <summary>
        /// Number of years (i.e., number of rows in results table).
        /// </summary>
        private int _numYears;

        /// <summary>
        /// Number of age classes (i.e., number of columns in results table).
        /// </summary>
        private int _numAges;

        /// <summary>
        /// The estimates to display in the DataGrid.
        /// </summary>
        private AbundanceEstimates _abundanceEstimates;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="abundances">Abundance estimates</param>
        /// <param name="abundanceVariances">Variances of abundance estimates.</param>
        /// <param name="annualAbundances">Annual abundances.</param>
        /// <param name="annualAbundanceVariances">Variances of annual abundance estimates.</param>
        /// <param name="dataPooled">Whether data were pooled (and thus, age 6+ data exist).</param>
        public AbundanceEstimatesControl(double[,] abundances, double[,] abundanceVariances, double[] annualAbundances, double[] annualAbundanceVariances, bool dataPooled)
        {
            InitializeComponent();
            _abundances = abundances;
            _abundanceVariances = abundanceVariances;
            _annualAbundances = annualAbundances;
            _annualAbundanceVariances = annualAbundanceVariances;
            _dataPooled = dataPooled;
            // Rows of the grid are years and columns are age classes. The variance matrix must
            // have the same shape, and both annual arrays need at least _numYears entries.
            _numYears = abundances.GetLength(0);
            _numAges = abundances.GetLength(1);
            _abundanceEstimates = new AbundanceEstimates(_numAges);
            AbundanceEstimatesGrid.ItemsSource = _abundanceEstimates.Estimates;

            // Add columns to the results table.
            _columnHeaders = new string[_numAges + 1];
            // The header array has one slot more than the age count, so the last slot can hold the
            // "Total Annual" column.
            for (int a = 0; a < _numAges; a++)
            {
                _columnHeaders[a] = string.Format("Age {0}", a);
            }
            if (_dataPooled)
            {
                // With pooled data the last age class is a plus group. With 7 age classes, for
                // example, the last header becomes "Age 6+".
                _columnHeaders[_numAges - 1] += "+";
            }
            _columnHeaders[_numAges] = "Total Annual";
            // The first column shows the year label held in Values[0]. Because of it, data column
            // a binds to Values[a + 1].
            AbundanceEstimatesGrid.Columns.Add(new DataGridTextColumn
            {
                Header = "",
                Binding = new Binding("Values[0]"),
                FontWeight = FontWeights.Bold
            });
            // The loop runs _numAges + 1 times so the annual total column is included. This
            // matches the row layout built in Reset: a label, one value per age, then the annual
            // total.
            for (int a = 0; a < _numAges + 1; a++)
            {
                AbundanceEstimatesGrid.Columns.Add(new DataGridTextColumn
                {
                    Header = _columnHeaders[a],
                    Binding = new Binding(string.Format("Values[{0}]", a + 1))
                });
            }

            // Add rows.
            Reset();
        }

        /// <summary>
        /// Clears the estimates collection, then adds new rows of estimates to the collection.
        /// </summary>
        private void Reset()
        {
            // The collection is cleared first so that toggling the checkbox replaces the rows
            // instead of appending a second copy of every year.
            _abundanceEstimates.Clear();
            for (int y = 0; y < _numYears; y++)
            {
                var estimates = new ObservableCollection<string>();
                // A space is added before years 1 to 9 (y < 9), so "Year  1" and "Year 10" line up
                // in the label column.
                estimates.Add(string.Format("Year {0}{1}", y < 9 ? " " : "", y + 1));
                for (int a = 0; a < _numAges; a++)
                {
                    // Strings to display depend on whether checkbox is checked.
                    if ((bool)StandardErrorsCheckBox.IsChecked)
                    {
                        // The standard error comes from the stored variance. The digit counts 1
                        // and 3 are passed through to DataFormatting as given.
                        estimates.Add(DataFormatting.EstimateAndSEString(_abundances[y, a], _abundanceVariances[y, a], 1, 3));
                    }
                    else
                    {
                        estimates.Add(DataFormatting.EstimateString(_abundances[y, a], 1));
                    }
                }
                // The annual column always shows the standard error, whether or not the checkbox
                // is checked.
                estimates.Add(DataFormatting.EstimateAndSEString(_annualAbundances[y], _annualAbundanceVariances[y], 1, 3));  // Annual estimate (and variance)
                _abundanceEstimates.AddEstimatesRecord(estimates);  // Append results to DataGrid
            }

            // Set the width of each column to be resized to the width of the data in the DataGrid.
            for (int i = 0; i < AbundanceEstimatesGrid.Columns.Count(); i++)
            {
                // Widths are set again after every rebuild because the text length changes when
                // standard errors are shown or hidden.
                AbundanceEstimatesGrid.Columns[i].Width = new DataGridLength(1, DataGridLengthUnitType.SizeToCells);
            }
        }

        /// <summary>
        /// Copies the results in the table to the clipboard.
        /// </summary>
        private void CopyToClipboardButton_Click(object sender, RoutedEventArgs e)
        {
            var str = new StringBuilder();

            // Write row headers.
            str.Append("\t");
            // The output is tab-separated. The header row starts with an empty cell that sits
            // above the year-label column.
            for (int column = 0; column < _columnHeaders.Length - 1; column++)
            {
                str.Append(_columnHeaders[column] + "\t");
            }
            str.AppendLine(_columnHeaders[_columnHeaders.Length - 1]);

            // Write values.
            foreach (AbundanceEstimatesValues estimate in _abundanceEstimates.Estimates)
            {
                // Every value except the last is followed by a tab. The last value ends the line
                // instead.
                for (int column = 0; column < estimate.Values.Count - 1; column++)
                {
                    str.Append(estimate.Values[column] + "\t");
                }
                str.AppendLine(estimate.Values[estimate.Values.Count - 1]);
            }

            // Write everything to the clipboard.
            Clipboard.SetData(DataFormats.Text, str.ToString());
        }

        /// <summary>
        /// Calls the Reset method.
        /// </summary>
        private void StandardErrorsCheckBox_StateChanged(object sender, RoutedEventArgs e)
        {
            // The cell strings are fixed when they are built, so all rows must be rebuilt to
            // reflect the checkbox.
            Reset();
        }
    }
}
