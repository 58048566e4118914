using System.Collections.Generic;
using System.Windows.Controls;

namespace PopRecon
{
    /// <summary>
    /// Interaction logic for AuxProbEstimatesControl.xaml
    /// </summary>
    public partial class AuxProbEstimatesControl : UserControl
    {
        /// <summary>
        /// Stores a record of the estimate and standard error for the year and age for the probability of selection in the aux expansion model.
        /// </summary>
        class DataRecord
        {
            /// <summary>
            /// Year.
            /// </summary>
            public int Year { get; set; }

            /// <summary>
            /// Age.
            /// </summary>
            public int Age { get; set; }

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
        /// <param name="years">Years in which probabilities are estimate in the aux expansion model.</param>
        /// <param name="ages">Ages at which probabilities are estimated in the aux expansion model.</param>
        /// <param name="estimates">Estimates of probabilities.</param>
        /// <param name="standardErrors">Standard errors of probability estimates.</param>
        public AuxProbEstimatesControl(int[] years, int[] ages, double[] estimates, double[] standardErrors)
        {
            InitializeComponent();
            this.DataContext = this;

            var data = new List<DataRecord>();
            // The arrays are parallel and the loop is bounded by years.Length. ages, estimates and
            // standardErrors must be at least that long, and any extra entries are ignored.
            for (int i = 0; i < years.Length; i++)
            {
                data.Add(new DataRecord { Year = years[i], Age = ages[i], Estimate = estimates[i], StandardError = standardErrors[i] });
            }

            EstimatesGrid.ItemsSource = data;
        }
    }
}
