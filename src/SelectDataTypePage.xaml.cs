/*
 * A wizard page whose radio buttons record whether release-recapture data or estimates were
 * chosen. The flag starts true, so release-recapture counts as selected until the estimates radio
 * is checked.
 */
using System.Windows;
using System.Windows.Controls;

namespace PopRecon
{
    /// <summary>
    /// Interaction logic for SelectDataTypePage.xaml
    /// </summary>
    public partial class SelectDataTypePage : Page
    {
        public bool ReleaseRecapSelected { get; private set; }

        public SelectDataTypePage()
        {
            InitializeComponent();
            ReleaseRecapSelected = true;
        }

        private void ReleaseRecapRadio_Checked(object sender, RoutedEventArgs e)
        {
            ReleaseRecapSelected = true;
        }

        private void EstimatesRadio_Checked(object sender, RoutedEventArgs e)
        {
            ReleaseRecapSelected = false;
        }
    }
}
