/*
 * Window whose cancel button raises CancelComputeEvent for any subscriber, doing nothing if there
 * are none; it neither closes itself nor sets DialogResult.
 */
using System;
using System.Windows;

namespace PopRecon
{
    /// <summary>
    /// Interaction logic for CancelDialog.xaml
    /// </summary>
    public partial class CancelDialog : Window
    {
        public event EventHandler CancelComputeEvent;

        public CancelDialog()
        {
            InitializeComponent();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            CancelComputeEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
