using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PopRecon
{
    /// <summary>
    /// Interaction logic for AuxAbundDataEntryDialog.xaml
    /// </summary>
    public partial class AuxAbundDataEntryDialog : Window
    {
        private ObservableCollection<AuxAbundDataRecord> _data;

        public IEnumerable<AuxAbundDataRecord> Data { get { return _data; } }

        public AuxAbundDataEntryDialog(int numYears)
        {
            InitializeComponent();
            YearValidator.NumYears = numYears;
            _data = new ObservableCollection<AuxAbundDataRecord>();
            EntryGrid.ItemsSource = _data;
        }

        /// <summary>
        /// The cell rules only check the cells that were edited, so every row is checked again with
        /// the same rules before the data is accepted.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            if (!EntryGrid.CommitEdit(DataGridEditingUnit.Row, true) || _data.Count == 0 ||
                _data.Any(r => !new YearValidator().Validate(r.Year.ToString(), culture).IsValid ||
                               !new AbundanceValidator().Validate(r.Abundance.ToString(), culture).IsValid ||
                               !new StandardErrorValidator().Validate(r.StandardError.ToString(), culture).IsValid))
            {
                MessageBox.Show("Enter at least one row, each with a valid year, abundance and standard error.", Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            DialogResult = true;
        }
    }
}
