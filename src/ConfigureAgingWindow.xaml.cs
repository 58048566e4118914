using System.Windows;
using System.ComponentModel;

namespace PopRecon
{
    /// <summary>
    /// Interaction logic for ConfigureAgingWindow.xaml
    /// </summary>
    public partial class ConfigureAgingWindow : Window
    {
        public enum AgingTypeEnum {
            /// <summary>
            /// Assume all (100%) individuals are aged
            /// </summary>
            Assume100Percent,
            /// <summary>
            /// Assume a constant aging proportion
            /// </summary>
            Constant,       
            /// <summary>
            /// Assue a different aging proportion for each year
            /// </summary>
            YearSpecific,
        };

        /// <summary>
        /// Describes the type of aging assumption that the user wants to employ
        /// </summary>
        public AgingTypeEnum AgingType { get; private set; }
        public bool Canceled { get; private set; }

        public ConfigureAgingWindow()
        {
            InitializeComponent();

            // Matches the radio button checked by default in XAML.
            AgingType = AgingTypeEnum.Assume100Percent;
        }

        /// <summary>
        /// Event handler for loading the window
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Validate();
        }

        /// <summary>
        /// Enable or disable the buttons depending on the options that are selected
        /// </summary>
        private void Validate()
        {
            // Done is only available for the 100% assumption; the other two choices must go
            // through Enter Data, which still sets Canceled to false.
            DoneButton.IsEnabled = AssumeAllButton.IsChecked.Value;
            EnterDataButton.IsEnabled = !AssumeAllButton.IsChecked.Value;
        }

        private void DoneButton_Click(object sender, RoutedEventArgs e)
        {
            Canceled = false;
            // Hiding instead of closing lets the owner keep reading AgingType and Canceled
            // afterwards and show the same instance again.
            base.Hide();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Canceled = true;
            base.Hide();
        }

        private void EnterDataButton_Click(object sender, RoutedEventArgs e)
        {
            // Leaves the chosen AgingType for the caller to act on; no data is entered here.
            Canceled = false;
            base.Hide();
        }

        #region EventHandlers
        private void AssumeAllButton_Checked(object sender, RoutedEventArgs e)
        {
            AgingType = AgingTypeEnum.Assume100Percent;
            // IsChecked="True" in XAML raises this during InitializeComponent, before DoneButton
            // and EnterDataButton exist; Window_Loaded runs Validate for that first state.
            if (this.IsLoaded)
                Validate();
        }

        private void ConstantButton_Checked(object sender, RoutedEventArgs e)
        {
            AgingType = AgingTypeEnum.Constant;
            Validate();
        }

        private void YearSpecificButton_Checked(object sender, RoutedEventArgs e)
        {
            AgingType = AgingTypeEnum.YearSpecific;
            Validate();
        }

        /// <summary>
        /// Just hide the window, don't close it.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling the close keeps the window object usable; the title-bar close counts as a
            // cancel, so Canceled is set to true.
            e.Cancel = true;
            Canceled = true;
            this.Visibility = Visibility.Hidden;
        }
        #endregion
    }
}
