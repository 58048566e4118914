/*
 * Displays a fixed block of ADMB citation, license and background text in a window, and closes the
 * window when the OK button is clicked. The constructor builds the elements declared in the XAML
 * and then writes one concatenated string into the AdmbText element. The click handler is the only
 * other code path. No state is shared with other windows, and nothing is read from files, settings
 * or the assembly.
 */
using System.Windows;

namespace PopRecon
{
    /// <summary>
    /// Interaction logic for AboutAdmbDialog.xaml
    /// </summary>
    public partial class AboutAdmbDialog : Window
    {
        /// <summary>
        /// Shows fixed citation, license and background text for ADMB. No runtime data is needed,
        /// so changing the text means editing this literal.
        /// </summary>
        public AboutAdmbDialog()
        {
            // This call has to come first because it creates AdmbText and the other named elements
            // from the XAML. Assigning AdmbText.Text before it would hit a null field and throw a
            // NullReferenceException. Line breaks in the text come only from the \n characters in
            // the literal. The underline rows of = and - have the same length as their headings
            // (16, 16 and 7 characters), so renaming a heading means changing its underline to
            // match.
            InitializeComponent();
            
            // ADMB information            
            AdmbText.Text =
            "ADMB Information\n" +
            "================\n\n" +
            "How to Cite ADMB\n" +
            "----------------\n\n" +
            "Fournier, D.A., H.J. Skaug, J. Ancheta, J. Ianelli, A. Magnusson, "+
            "M.N. Maunder, A. Nielsen, and J. Sibert. 2012. AD Model Builder: "+
            "using automatic differentiation for statistical inference of highly "+
            "parameterized complex nonlinear models. Optim. Methods Softw. 27:233-249.\n" +
            "\n" +
            "License\n-------\n\n"+
            "Copyright (c) 2008-2012\nRegents of the University of California and ADMB Foundation\n" +
            "\n" +
            "ADMB is free software and comes with ABSOLUTELY NO WARRANTY. "+
            "You are welcome to redistribute it under certain conditions.\n" +
            "\n" +
            "AD Model Builder, or ADMB, was developed by David Fournier "+
            "of Otter Research Ltd, Sidney, BC, Canada. In 2007, scientists from the "+
            "University of Hawai'i at Manoa Pelagic Fisheries Research Program "+
            "(John Sibert and Anders Nielsen) and the Inter-American Tropical Tuna "+
            "Commission (Mark Maunder), in consultation with scientists from "+
            "NOAA Fisheries (Richard Methot), created the non-profit ADMB "+
            "Foundation (admb-foundation.org) with the goal of increasing the number of "+
            "ADMB users by making the software free and open source. In partnership "+
            "with NOAA Fisheries and the National Center for Ecological Analysis and "+
            "Synthesis (NCEAS, www.nceas.ucsb.edu), the ADMB Foundation obtained "+
            "funding from the Gordon and Betty Moore Foundation (www.moore.org) to "+
            "acquire the copyright to the ADMB software suite, in order to make it "+
            "broadly and freely available to the research community. In 2008 the "+
            "copyright was transferred from Otter Research Ltd to the University of "+
            "California. The binary files were released in November 2008 and the source "+
            "code was released in December 2009. More information about the ADMB "+
            "Project can be found at admb-project.org.\n" +
            "\n" +
            "ADMB was originally developed by David Fournier of Otter Research Ltd. It is now "+
            "maintained by the ADMB Core Team, currently consisting of\n" +
            "\n Anders Nielsen (Denmark)" +
            "\n  Arni Magnusson (Iceland)"+
            "\n  Ben Bolker (Canada)"+
            "\n  Casper Berg (Denmark)"+
            "\n  Chris Grandin (Canada)"+
            "\n  David Fournier (Canada)"+
            "\n  Derek Seiple (USA)"+
            "\n  Hans Skaug (Norway)"+
            "\n  Ian Taylor (USA)"+
            "\n  Jim Ianelli (USA)"+
            "\n  John Sibert (USA)"+
            "\n  Johnoel Ancheta (USA)"+
            "\n  Mark Maunder (USA)"+
            "\n  Matthew Supernaw (USA)"+
            "\n  Mollie Brooks (USA)"+
            "\n  Steve Martell (Canada)"+
            "\n  Teresa A'mar (USA)"+
            "\n  Weihai Liu (USA)\n";
        }
        
        /// <summary>
        /// The window is closed rather than hidden, so each showing uses a new instance.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // Close makes a pending ShowDialog call return to its caller. DialogResult is not set
            // first, so that call reports false rather than true. Once closed, the window cannot
            // be shown again, and calling Show on it throws an InvalidOperationException.
            Close();
        }
    }
}
