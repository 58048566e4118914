using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PopRecon
{
    /// <summary>
    /// Interaction logic for AuxProbDataEntryDialog.xaml
    /// </summary>
    public partial class AuxProbDataEntryDialog : Window
    {
        private ObservableCollection<AuxProbDataRecord> _data;

        public IEnumerable<AuxProbDataRecord> Data { get { return _data; } }

        /// <summary>
        /// Value1 and Value2 are the numbers marked and recaptured for release-recapture data, and
        /// the estimate and its standard error otherwise.
        /// </summary>
        public AuxProbDataEntryDialog(ProbabilityType probabilityType, AuxiliaryDataType dataType, int numYears, int lastDistinctAge)
        {
            InitializeComponent();
            YearValidator.NumYears = numYears;
            AgeValidator.LastDistinctAge = lastDistinctAge;
            Value1Validator.DataType = Value2Validator.DataType = dataType;
            if (dataType == AuxiliaryDataType.ReleaseRecapture)
            {
                Value1Column.Header = "# Marked";
                Value2Column.Header = (probabilityType == ProbabilityType.Harvest) ? "# Harvested" : "# Survived";
            }
            else
            {
                Value1Column.Header = "Estimate";
                Value2Column.Header = "Standard Error";
            }
            _data = new ObservableCollection<AuxProbDataRecord>();
            EntryGrid.ItemsSource = _data;
        }

        /// <summary>
        /// Value2Validator keeps its bound in a static, so it is set to the row's number marked
        /// before that row's Value2 cell is edited and checked.
        /// </summary>
        private void EntryGrid_PreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            AuxProbDataRecord record = e.Row.Item as AuxProbDataRecord;
            if (e.Column == Value2Column && record != null)
            {
                Value2Validator.Maximum = (int)record.Value1;
            }
        }

        /// <summary>
        /// The cell rules only check the cells that were edited, so every row is checked again with
        /// the same rules before the data is accepted.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            if (!EntryGrid.CommitEdit(DataGridEditingUnit.Row, true) || _data.Count == 0 || _data.Any(r => !isValid(r)))
            {
                MessageBox.Show("Enter at least one row, each with a valid year, age and values.", Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            DialogResult = true;
        }

        private bool isValid(AuxProbDataRecord record)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            Value2Validator.Maximum = (int)record.Value1;
            return new YearValidator().Validate(record.Year.ToString(), culture).IsValid &&
                   new AgeValidator().Validate(record.Age.ToString(), culture).IsValid &&
                   new Value1Validator().Validate(record.Value1.ToString(), culture).IsValid &&
                   new Value2Validator().Validate(record.Value2.ToString(), culture).IsValid;
        }
    }
}
