/*
 * Shows an About window whose version line and header come from the running assembly's metadata
 * and whose body is a fixed description of the program followed by a list of references. The
 * constructor first builds the XAML elements and then fills three of them. The version element
 * gets the assembly version, the header gets the assembly description attribute, and the body text
 * gets a literal. The OK handler is the only other member, and it ends the window.
 */
using System;
using System.Reflection;
using System.Windows;

namespace PopRecon
{
    /// <summary>
    /// Interaction logic for AboutDialog.xaml
    /// </summary>
    public partial class AboutDialog : Window
    {
        /// <summary>
        /// Every displayed value is computed once, here. Nothing refreshes the version, header or
        /// body while the window stays open.
        /// </summary>
        public AboutDialog()
        {
            // This must run before the assignments below because it creates the named elements
            // Version, Description and AboutText from the XAML. Until then those fields are null,
            // and setting their content would throw a NullReferenceException.
            InitializeComponent();
            // Reads the version recorded in the assembly that defines this class. That is the
            // assembly version, not a file or product version.
            Version version = typeof(AboutDialog).Assembly.GetName().Version;
            Version.Content = "Version " + version.Major.ToString() +
                "." + version.Minor.ToString() + "." + version.Build.ToString();
            
            // GetExecutingAssembly returns the assembly containing this code, which is the same
            // one whose version was read above. GetCustomAttributes returns an object array
            // holding only attributes of the requested type, so each element must be cast before
            // use.
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
            AssemblyCompanyAttribute company = (AssemblyCompanyAttribute)attributes[0];
            
            // The assembly must carry an AssemblyDescriptionAttribute. If it does not, the array
            // is empty and attributes[0] throws.
            attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
            // The cast cannot fail, since the array holds only attributes of the requested type.
            // AssemblyDescriptionAttribute may appear at most once on an assembly, so element 0 is
            // the only description there is.
            AssemblyDescriptionAttribute description = (AssemblyDescriptionAttribute)attributes[0];
            // The bold header line comes from assembly metadata, so it changes with the assembly
            // attributes and not with this code.
            Description.Content = description.Description;

            // program information
            AboutText.Text = 
            "Program POPRECON was developed to estimate population abundance based on "+
            "full age-at-harvest data, and supplemented with harvest effort and auxiliary "+
            "estimates of survival, abundance, or harvest vulnerability. Maximum likelihood "+
            "methods are used to estimate annual harvest probabilities which are, in turn, "+
            "used to estimate age class and annual abundance, based on Horwitz-Thompson "+
            "type estimators as described in Gast et al. (2013a). Random effects can be added "+
            "to the survival and/or harvest processes to account for annual stochasticity in the "+
            "parameters. Data processing is based on AD Model Builder (Fournier et al. 2011), "+
            "which uses both symbolic differentiation and numerical integration. Program "+
            "POPRECON has combined ADMB with a user-friendly interface for ease and "+
            "convenience of use. Similarly, the traditional output from ADMB has been "+
            "restructured for the specific purposes of statistical population reconstruction. "+
            "Program POPRECON can be installed without the installation of ADMB or a C++ "+
            "compiler. Future versions of the program will include the ability to analyze pooled "+
            "age-class data from adult animals, expanded ability to incorporate auxiliary study "+
            "data, and advanced model selection capabilities. Further information on statistical "+
            "population reconstruction can be found in the following references:\n"+
            "\n" +
            "Clawson, M. V., J. R. Skalski, and J. J. Millspaugh. 2013. The utility of auxiliary data "+
            "in statistical population reconstruction. Wildlife Biology 19:147-155.\n"+
            "\n" +
            "Gast, C., J. R. Skalski, and D. E. Beyer. 2013a. Evaluation of fixed- and random-effects models "+
            "and multistage estimation procedures in statistical population reconstruction. Journal of Wildlife "+
            "Management 77(6):1258-1270.\n"+
            "\n" +
            "Gast, C. M., J. R. Skalski, J. L. Isabelle, and M. V. Clawson. 2013b. Random effects models "+
            "and multistate estimation procedures for statistical population reconstruction of small game "+
            "populations. PLoS One 8(6):e65244 (DOI:10.1371/journal.pone.0065244).\n"+
            "\n" +
            "Skalski, J. R., M. V. Clawson, and J. J. Millspaugh. 2012. Model evaluation in statistical "+
            "population reconstruction. Wildlife Biology 18:225-234.\n"+
            "\n" +
            "Skalski, J. R., J. J. Millspaugh, and M. V. Clawson. 2012. Comparison of statistical population "+
            "reconstruction using full and pooled adult age-class data. PLoS ONE 7(3):1-7 (DOI 10.1371/journal.pone.0033910).\n"+
            "\n" +
            "Fournier, D. A., H. J. Skaug, J. Ancheta, J. Ianelli, A. Magnusson, M. N. Maunder, A. Nielsen and J. "+
            "Sibert. 2011. AD Model Builder: using automatic differentiation for statistical inference of highly "+
            "parameterized complex nonlinear models. Optimization Methods and Software 27(2):233-249.\n"+
            "\n" +
            "Broms, K. M., J. R. Skalski, J. J. Millspaugh, C. A. Hagen, and J. H. Schulz. 2010. Using statistical population "+
            "reconstruction to estimate demographic trends in small game populations. Journal of Wildlife Management 74(2):310-317.\n"+
            "\n" +
            "Skalski, J. R., J. J. Millspaugh, M. V. Clawson, J. L. Belant, D. R. Etter, B. J. Frawley, and P. D. Friedrich. 2010. Abundance trends "+
            "of American martens in Michigan based on statistical population reconstruction. Journal of Wildlife Management 75(8):1767-1773.\n"+
            "\n" +
            "Skalski, J. R., R. L. Townsend, and B. A. Gilbert. 2007. Calibrating population reconstruction models using catch-effort and index data. "+
            "Journal of Wildlife Management 71(4):1309-1316.\n"+
            "\n" +
            "Skalski, J. R., K. E. Ryding, and J. J. Millspaugh. 2005. Wildlife demography: Analysis of sex, age, and count data. Academic Press. San Diego, CA. 656 pp.\n"+
            "\n" +
            "Gove, N. E., J. R. Skalski, P. Zager, and R. Townsend. 2002. Statistical models for population reconstruction using age-at-harvest data. "+
            "Journal of Wildlife Management 66:310-320.";
        }

        /// <summary>
        /// The window is closed rather than hidden, so each showing reads the version and
        /// description again.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // Close returns control to the caller if the window was opened with ShowDialog.
            // DialogResult is never set here, so that ShowDialog call reports false.
            Close();
        }
    }
}
