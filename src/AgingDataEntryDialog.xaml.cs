using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PopRecon
{
    /// <summary>
    /// Interaction logic for AgingDataEntryDialog.xaml
    /// </summary>
    public partial class AgingDataEntryDialog : Window
    {
        private List<AgingDataRecordEntry> _data;

        public IEnumerable<AgingDataRecordEntry> Data { get { return _data; } }

        /// <summary>
        /// One row, labelled "All", for a constant aging proportion.
        /// </summary>
        public AgingDataEntryDialog()
        {
            InitializeComponent();
            _data = new List<AgingDataRecordEntry> { new AgingDataRecordEntry { Year = "All" } };
            EntryGrid.ItemsSource = _data;
        }

        /// <summary>
        /// One row per year, numbered from 1, for a year-specific aging proportion.
        /// </summary>
        public AgingDataEntryDialog(int numYears)
        {
            InitializeComponent();
            _data = new List<AgingDataRecordEntry>();
            for (int year = 1; year <= numYears; year++)
            {
                _data.Add(new AgingDataRecordEntry { Year = year.ToString() });
            }
            EntryGrid.ItemsSource = _data;
        }

        /// <summary>
        /// Rows that were never edited still hold zero counts, so every row is checked again with
        /// the cell rules before the data is accepted.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            if (!EntryGrid.CommitEdit(DataGridEditingUnit.Row, true) ||
                _data.Any(r => !new TotalCountsValidator().Validate(r.Total.ToString(), culture).IsValid ||
                               !new NumAgedValidator().Validate(r.NumAged.ToString(), culture).IsValid))
            {
                MessageBox.Show("Enter a valid total and number aged/reported in every row.", Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            DialogResult = true;
        }
    }
}
