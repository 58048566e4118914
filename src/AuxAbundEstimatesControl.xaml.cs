using System.Collections.Generic;
using System.Windows.Controls;

namespace PopRecon
{
    /// <summary>
    /// Interaction logic for AuxAbundEstimatesControl.xaml
    /// </summary>
    public partial class AuxAbundEstimatesControl : UserControl
    {
        /// <summary>
        /// Stores a record of the estimate and standard error for the year for population abundance in the aux expansion model.
        /// </summary>
        class DataRecord
        {
            /// <summary>
            /// Year.
            /// </summary>
            public int Year { get; set; }

            /// <summary>
            /// Estimate.
            /// </summary>
            public double Estimate { get; set; }

            /// <summary>
            /// Standard error.
            /// </summary>
            public double StandardError { get; set; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="years">Years in which population abundances are estimated in the aux expansion model.</param>
        /// <param name="estimates">Estimates of population abundance.</param>
        /// <param name="standardErrors">Standard errors of abundance estimates.</param>
        public AuxAbundEstimatesControl(int[] years, double[] estimates, double[] standardErrors)
        {
            InitializeComponent();
            // The DataContext is set to this control. The grid itself is fed through ItemsSource
            // below.
            this.DataContext = this;

            var data = new List<DataRecord>();
            // The arrays are parallel and the loop is bounded by years.Length. The other arrays
            // must be at least that long, and any extra entries are ignored.
            for (int i = 0; i < years.Length; i++)
            {
                data.Add(new DataRecord{ Year = years[i], Estimate = estimates[i], StandardError = standardErrors[i]});
            }

            EstimatesGrid.ItemsSource = data;
        }
    }
}
