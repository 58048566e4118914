/*
 * Dialog that asks whether the auxiliary data are release-recapture counts or probabilities. It
 * shows a SelectDataTypePage in its frame, and OK closes it with DialogResult true. The caller
 * then reads DataType, which maps the page's release-recapture flag to the enum.
 */
using System.Windows;

namespace PopRecon
{
    /// <summary>
    /// Interaction logic for AuxSelectDataTypeDialog.xaml
    /// </summary>
    public partial class AuxSelectDataTypeDialog : Window
    {
        private SelectDataTypePage _page;

        public AuxiliaryDataType DataType
        {
            get { return _page.ReleaseRecapSelected ? AuxiliaryDataType.ReleaseRecapture : AuxiliaryDataType.Probabilities; }
        }

        public AuxSelectDataTypeDialog()
        {
            InitializeComponent();
            _page = new SelectDataTypePage();
            PageFrame.Content = _page;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
