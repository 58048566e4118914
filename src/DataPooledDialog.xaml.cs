/*
 * Dialog asking whether the data are pooled. OK closes it with DialogResult true, and Pooled then
 * reads the checkbox, throwing if IsChecked is null.
 */
using System.Windows;

namespace PopRecon
{
    /// <summary>
    /// Interaction logic for DataPooledDialog.xaml
    /// </summary>
    public partial class DataPooledDialog : Window
    {
        public bool Pooled { get { return PooledCheckBox.IsChecked.Value; } }

        public DataPooledDialog()
        {
            InitializeComponent();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
