/*
 * A dialog that collects a probability range, a random-effects switch, a last distinct age and
 * optional auxiliary data, and exposes them through read-only properties. Every input change runs
 * Validate, which copies control values into the properties and enables Done only when both range
 * boxes parse and the minimum is below the maximum. The auxiliary button opens a type-selection
 * dialog and then a data-entry dialog, and disables itself until SetAuxDataRemoved is called.
 * Closing only hides the window, so callers read Canceled and the other properties afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace PopRecon
{
    /// <summary>
    /// Interaction logic for ConfigureProbabilityWindow.xaml
    /// </summary>
    public partial class ConfigureProbabilityWindow : Window
    {
        IEnumerable<AuxProbDataRecord> _auxiliaryData;
        ProbabilityType _probabilityType;

        int _numYears;
        int _numAges;

        public int LastDistinctAge { get; private set; }
        public double MinValue { get; private set; }
        public double MaxValue { get; private set; }
        public bool UseRandomEffects { get; private set; }
        public bool AuxiliaryDataEntered { get; private set; }
        public bool Canceled { get; private set; }
        public AuxiliaryDataType AuxiliaryDataType { get; private set; }
        /// <summary>
        /// Setting this property raises AuxiliaryDataEntered and reading it clears the flag, so the
        /// flag tells whether new data arrived since the last read.
        /// </summary>
        public IEnumerable<AuxProbDataRecord> AuxiliaryData
        {
            get
            {
                AuxiliaryDataEntered = false;
                return _auxiliaryData;
            }
            private set
            {
                _auxiliaryData = value;
                AuxiliaryDataEntered = true;
            }
        }

        public ConfigureProbabilityWindow(ProbabilityType probabilityType, int numYears, int numAges)
        {
            InitializeComponent();
            LastDistinctAge = 0;
            LastDistinctAgeEntry.Maximum = numAges - 1;
            _probabilityType = probabilityType;
            _numYears = numYears;
            _numAges = numAges;
            AuxiliaryDataEntered = false;
            // Starts as canceled, so a window closed without pressing Done reads as canceled.
            Canceled = true;
            // Binds the shared age validator to the control's initial value;
            // LastDistinctAgeEntry_ValueChanged keeps it current after that.
            AgeValidator.LastDistinctAge = LastDistinctAgeEntry.Value.Value;
        }

        public void SetAuxDataRemoved()
        {
            AuxDataButton.IsEnabled = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Canceled = true;
            Hide();
        }

        private void DoneButton_Click(object sender, RoutedEventArgs e)
        {
            Canceled = false;
            Hide();
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            Validate();
        }

        private void Validate()
        {
            CancelButton.IsEnabled = true;
            // Read before the probabilities, so the auxiliary data dialog gets the current age
            // even while a probability box is empty.
            LastDistinctAge = LastDistinctAgeEntry.Value.Value;

            try
            {
                MinValue = Convert.ToDouble(MinProbEntry.Text);
                MaxValue = Convert.ToDouble(MaxProbEntry.Text);
            }
            catch (Exception)
            {
                DoneButton.IsEnabled = false;
                return;
            }

            UseRandomEffects = EnableRandomEffectsEntry.IsChecked.Value;
            // The comparison is strict: min 0.2 with max 0.2 leaves Done disabled, while min 0.1
            // with max 0.2 enables it.
            DoneButton.IsEnabled = MinValue < MaxValue;
        }

        private void AuxDataButton_Click(object sender, RoutedEventArgs e)
        {
            Validate();

            AuxSelectDataTypeDialog dataTypeDlg = new AuxSelectDataTypeDialog();
            if (!dataTypeDlg.ShowDialog().Value)
                return;
            AuxiliaryDataType dataType = dataTypeDlg.DataType;

            // Passes the last distinct age that the Validate call above has just read.
            AuxProbDataEntryDialog dataEntryDlg = new AuxProbDataEntryDialog(_probabilityType, dataType, _numYears, LastDistinctAge);

            if (dataEntryDlg.ShowDialog().Value)
            {
                AuxiliaryDataType = dataType;
                AuxiliaryData = dataEntryDlg.Data;
                // Stays disabled until SetAuxDataRemoved, so only one auxiliary data set is
                // entered at a time.
                AuxDataButton.IsEnabled = false;
            }
        }

        private void EnableRandomEffectsEntry_Click(object sender, RoutedEventArgs e)
        {
            Validate();
        }

        private void LastDistinctAgeEntry_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            AgeValidator.LastDistinctAge = LastDistinctAgeEntry.Value.Value;
            // Validate touches other controls, so it is skipped for changes raised before the
            // window has loaded.
            if (IsLoaded)
                Validate();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling the close keeps the window object reusable, and Canceled keeps whatever
            // value it last had.
            e.Cancel = true;
            Visibility = System.Windows.Visibility.Hidden;
        }
    }
}
