/*
 * Shows a year-by-age table of estimated probabilities, with a button that copies it to the
 * clipboard as tab-separated text. The constructor turns the two arrays into
 * ProbabilityEstimatesRecord rows, each a list of strings whose first entry is the year label, and
 * binds the grid columns to those list positions by index. _columnHeaders is kept so the copy
 * handler can rebuild a header line that matches the grid.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace PopRecon
{
    /// <summary>
    /// One table row: Values[0] is the year label and Values[j + 1] the formatted estimate for age
    /// column j.
    /// </summary>
    internal class ProbabilityEstimatesRecord
    {
        public IList<string> Values { get; private set; }

        public ProbabilityEstimatesRecord(IList<string> values)
        {
            Values = values;
        }
    }

    internal class ProbabilityEstimates
    {
        public IList<ProbabilityEstimatesRecord> Estimates { get; private set; }

        public ProbabilityEstimates()
        {
            Estimates = new List<ProbabilityEstimatesRecord>();
        }

        /// <summary>
        /// The given list becomes the row's Values as it is, without copying.
        /// </summary>
        public void AddRecord(IList<string> record)
        {
            Estimates.Add(new ProbabilityEstimatesRecord(record));
        }
    }

    /// <summary>
    /// Interaction logic for ProbabilityEstimatesControl.xaml
    /// </summary>
    public partial class ProbabilityEstimatesControl : UserControl
    {
        private ProbabilityEstimates _probabilityEstimates;
        private string[] _columnHeaders;

        public ProbabilityEstimatesControl(int lastDistinctAge, double[,] probabilities,
            double[,] variances, bool dataPooled)
        {
            InitializeComponent();

            // assume the first array dimension is Years, and the second is AgeClasses
            int numYears = probabilities.GetLength(0);
            int numAgeClasses = probabilities.GetLength(1);

            _probabilityEstimates = new ProbabilityEstimates();

            ProbEstimatesGrid.ItemsSource = _probabilityEstimates.Estimates;

            // create column headers
            _columnHeaders = new string[lastDistinctAge + 1];
            // A lastDistinctAge of 0 pools every age into one column. Otherwise each younger age
            // gets its own column, and the last one is open-ended ("Ages 2+") when older classes
            // lie beyond it or the data are pooled; with lastDistinctAge 2, 3 age classes and
            // unpooled data it reads "Age 2".
            if (lastDistinctAge == 0)
            {
                _columnHeaders[0] = "All Ages";
            }
            else
            {
                for (int i = 0; i < lastDistinctAge; i++)
                {
                    _columnHeaders[i] = string.Format("Age {0}", i);
                }
                if (lastDistinctAge < (numAgeClasses - 1) | dataPooled)
                {
                    _columnHeaders[lastDistinctAge] = string.Format("Ages {0}+", lastDistinctAge);
                }
                else
                {
                    _columnHeaders[lastDistinctAge] = string.Format("Age {0}", lastDistinctAge);
                }
            }

            // build table, add values
            for (int i = 0; i < numYears; i++)
            {
                List<string> record = new List<string>();
                // Years before 10 get an extra space, so "Year  1" lines up with "Year 10"; years
                // are numbered from 1.
                record.Add(string.Format("Year {0}{1}", (i < 9 ? " " : ""), (i + 1)));
                // Reads only the first lastDistinctAge + 1 age columns of each array; the text
                // itself comes from DataFormatting.EstimateAndSEString.
                for (int j = 0; j <= lastDistinctAge; j++)
                {
                    record.Add(DataFormatting.EstimateAndSEString(probabilities[i, j], variances[i, j], 3, 4));
                }
                _probabilityEstimates.AddRecord(record);
            }

            // add column headers
            ProbEstimatesGrid.Columns.Add(new DataGridTextColumn()
            {
                Header = "",
                Binding = new Binding("Values[0]"),
                FontWeight = FontWeights.Bold
            });
            // After the unnamed bold year column bound to Values[0], age column j binds to
            // Values[j + 1].
            for (int j = 0; j <= lastDistinctAge; j++)
            {
                ProbEstimatesGrid.Columns.Add(new DataGridTextColumn()
                {
                    Header = _columnHeaders[j],
                    Binding = new Binding(string.Format("Values[{0}]", j + 1))
                });
            }

        }

        private void CopyButton_Click(object sender, RoutedEventArgs e)
        {
            StringBuilder clipboardString = new StringBuilder();
            // The leading tab leaves the year column's header cell empty, matching the grid.
            clipboardString.Append("\t");
            for (int i = 0; i < _columnHeaders.Length - 1; i++)
            {
                clipboardString.Append(_columnHeaders[i] + "\t");
            }
            clipboardString.AppendLine(_columnHeaders[_columnHeaders.Length - 1]);
            foreach (ProbabilityEstimatesRecord record in _probabilityEstimates.Estimates)
            {
                // Fields are tab-separated, with no tab after the last field of a line.
                for (int i = 0; i < record.Values.Count - 1; i++)
                {
                    clipboardString.Append(record.Values[i] + "\t");
                }
                clipboardString.AppendLine(record.Values[record.Values.Count - 1]);
            }
            Clipboard.SetData(DataFormats.Text, clipboardString.ToString());
        }
    }
}
