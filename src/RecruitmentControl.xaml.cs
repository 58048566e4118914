/*
 * Shows recruitment estimates per year in a grid and copies them to the clipboard as tab-separated
 * text. The constructor pairs each estimate with the variance at the same index, formats the pair
 * through DataFormatting.EstimateAndSEString and numbers years from 1.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace PopRecon
{
    class RecruitmentEstimate
    {
        public int Year { get; set; }
        public string Estimate { get; set; }
    }

    /// <summary>
    /// Interaction logic for RecruitmentControl.xaml
    /// </summary>
    public partial class RecruitmentControl : UserControl
    {
        private IList<RecruitmentEstimate> Estimates;

        public RecruitmentControl(double[] estimates, double[] variances)
        {
            InitializeComponent();
            Estimates = new List<RecruitmentEstimate>();
            // Estimates and variances are read at the same index, so variances needs at least as
            // many elements as estimates.
            for(int i = 0; i < estimates.Length; i++)
            {
                string estString = DataFormatting.EstimateAndSEString(estimates[i], variances[i], 1, 3);
                Estimates.Add(new RecruitmentEstimate() { Year = i + 1, Estimate = estString });
            }
            RecruitmentEstimatesGrid.ItemsSource = Estimates;

        }

        private void CopyButton_Click(object sender, RoutedEventArgs e)
        {
            StringBuilder clipboardString = new StringBuilder();
            // The header line comes from the grid's columns, tab-separated with none after the
            // last; each row then writes Year and the preformatted estimate string.
            for(int i =0; i < RecruitmentEstimatesGrid.Columns.Count() - 1; i++)
            {
                clipboardString.Append(RecruitmentEstimatesGrid.Columns[i].Header.ToString() + "\t");
            }
            clipboardString.AppendLine(RecruitmentEstimatesGrid.Columns[RecruitmentEstimatesGrid.Columns.Count() - 1].Header.ToString());
            foreach (RecruitmentEstimate estimate in Estimates)
            {
                clipboardString.AppendLine(string.Format("{0}\t{1}", estimate.Year, estimate.Estimate));
            }
            Clipboard.SetData(DataFormats.Text, clipboardString.ToString());

        }
    }
}
