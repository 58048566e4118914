using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace PopRecon
{
    /// <summary>
    /// Stores aging data for the specification tab.
    /// </summary>
    internal class AgingDataRecord
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AgingDataRecord() { }

        /// <summary>
        /// Year of aging data.
        /// </summary>
        public string Year { get; set; }

        /// <summary>
        /// Total number of animals in the year.
        /// </summary>
        public string Total { get; set; }

        /// <summary>
        /// Total number of animals aged in the year.
        /// </summary>
        public string NumAged { get; set; }
    }

    /// <summary>
    /// Interaction logic for AgingDataControl.xaml
    /// </summary>
    public partial class AgingDataControl : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="total">Total number of animals in each year of age data.</param>
        /// <param name="numAged">Total number of animals aged in each year of age data.</param>
        public AgingDataControl(int[] total, int[] numAged)
        {
            InitializeComponent();

            var data = new ObservableCollection<AgingDataRecord>();
            // A single entry is treated as data over all years and is labelled "All". Otherwise
            // the years are numbered from 1. numAged must be at least as long as total.
            if (total.Length == 1)
            {
                data.Add(new AgingDataRecord { Year = "All", Total = total[0].ToString(), NumAged = numAged[0].ToString() });
            }
            else
            {
                for (int year = 0; year < total.Length; year++)
                {
                    data.Add(new AgingDataRecord { Year = (year + 1).ToString(), Total = total[year].ToString(), NumAged = numAged[year].ToString() });
                }
            }
            AgingDataGrid.ItemsSource = data;
        }
    }
}
