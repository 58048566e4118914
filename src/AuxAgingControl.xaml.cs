/*
 * Builds a grid of aging counts from parallel totals and numAged arrays, numbering rows by
 * position and passing them to AuxAgingData for display.
 */
using System.Windows.Controls;

namespace PopRecon {
    /// <summary>
    /// Interaction logic for AuxAgingControl.xaml
    /// </summary>
    public partial class AuxAgingControl : UserControl {
        public AuxAgingControl(int[] totals, int[] numAged) {
            InitializeComponent();

            var years = new int[totals.Length];
            // With a single row, the year column is hidden and the year is set to -1; three totals
            // would instead give years 1, 2 and 3.
            if (years.Length == 1) {
                AuxAgingGrid.Columns[0].Visibility = System.Windows.Visibility.Hidden;
                years[0] = -1;
            }
            else {
                for (var i = 0; i < years.Length; i++) {
                    years[i] = i + 1;
                }
            }
            var data = new AuxAgingData(years, totals, numAged);
            AuxAgingGrid.ItemsSource = data.Records;
        }
    }
}
