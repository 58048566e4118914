/*
 * Shows release-recapture counts in a grid, one row per index of the parallel years, ages, marked
 * and recaptured arrays, under a column header chosen by probability type.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace PopRecon {
    /// <summary>
    /// Interaction logic for AuxProbReleaseRecapControl.xaml
    /// </summary>
    public partial class AuxProbReleaseRecapControl : UserControl {
        public AuxProbReleaseRecapControl(ProbabilityType probType, int[] years, int[] ages, int[] numMarked, int[] numRecaptured) {
            InitializeComponent();

            // Any probability type other than Harvest labels the recapture count as survivors.
            this.NumRecapturedColumn.Header = (probType == ProbabilityType.Harvest) ? "# Harvested" : "# Survived";

            // Makes the control its own binding source, so XAML bindings resolve against its
            // members.
            DataContext = this;

            var data = new List<DataRecord>();

            // The loop runs over years.Length, so the other three arrays must be at least that
            // long or indexing throws.
            for (var i = 0; i < years.Length; i++) {
                data.Add(new DataRecord { Year = years[i], Age = ages[i], NumMarked = numMarked[i], NumRecaptured = numRecaptured[i] });
            }
            DataGrid.ItemsSource = data;
        }

        private class DataRecord {
            public int Year { get; set; }
            public int Age { get; set; }
            public int NumMarked { get; set; }
            public int NumRecaptured { get; set; }
        }

    }
}
