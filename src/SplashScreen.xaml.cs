using System;
using System.Reflection;
using System.Windows;

namespace PopRecon
{
    /// <summary>
    /// Interaction logic for SplashScreen.xaml
    /// </summary>
    public partial class SplashScreen : Window
    {
        public SplashScreen()
        {
            InitializeComponent();
            Assembly assembly = Assembly.GetExecutingAssembly();
            Version version = assembly.GetName().Version;
            Version.Content = "Version " + version.Major.ToString() +
                "." + version.Minor.ToString() + "." + version.Build.ToString();
            // Uses the first AssemblyDescriptionAttribute found; if the assembly declares none,
            // the [0] index throws.
            Description.Content = ((AssemblyDescriptionAttribute)assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0]).Description;
        }
    }
}
