/*
 * Plots yearly random effects as points against year, with a black zero line and red lines at plus
 * and minus 1.96 sigma, the bounds of a normal 95% interval for effects with standard deviation
 * sigma. The constructor stores the inputs and builds the displayed model with createPlotModel.
 * The save handler calls createPlotModel again on the same fields and exports that second model as
 * a PNG.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Wpf;

namespace PopRecon
{
    /// <summary>
    /// Interaction logic for RandomEffectsPlotControl.xaml
    /// </summary>
    public partial class RandomEffectsPlotControl : UserControl
    {
        /// <summary>
        /// Kept so createPlotModel can rebuild the plot when saving.
        /// </summary>
        private string _name;
        private double[] _randomEffects;
        private double _sigma;

        public RandomEffectsPlotControl(string name, double[] randomEffects, double sigma)
        {
            InitializeComponent();

            _name = name;
            _randomEffects = randomEffects;
            _sigma = sigma;

            RandomEffectsPlotView.Model = createPlotModel();
        }

        private PlotModel createPlotModel()
        {
            // find min, max on y axis
            double min = -1.96 * _sigma;
            // The y range always covers plus and minus 1.96 sigma, widens to include every effect,
            // then is padded by a fiftieth of its span: sigma 0.5 and a largest effect of 1.2 give
            // -0.98 to 1.2, span 2.18, pad 0.0436.
            double max = 1.96 * _sigma;
            foreach (double value in _randomEffects)
            {
                max = Math.Max(max, value);
                min = Math.Min(min, value);
            }
            double pad = (max - min) / 50.0;
            min -= pad;
            max += pad;

            InitializeComponent();

            var plotModel = new PlotModel { Title = _name + " Random Effects" };

            // Running from 0 to n + 1 keeps the points at years 1 to n off the edges, with one
            // gridline per year.
            LinearAxis xAxis = new LinearAxis()
            {
                Title = "Year",
                Position = AxisPosition.Bottom,
                Minimum = 0,
                Maximum = _randomEffects.Length + 1,
                MajorStep = 1,
                MinorStep = 1,
                MajorGridlineStyle = LineStyle.Dot,
                MinorGridlineStyle = LineStyle.None
            };
            plotModel.Axes.Add(xAxis);

            LinearAxis yAxis = new LinearAxis()
            {
                Title = "Value",
                Position = AxisPosition.Left,
                Minimum = min,
                Maximum = max,
                MajorGridlineStyle = LineStyle.Dash,
                MinorGridlineStyle = LineStyle.Dot
            };
            plotModel.Axes.Add(yAxis);

            // base line
            LineSeries baseline = new LineSeries() { Color = OxyColors.Black };
            // Reference lines span the whole x axis, from 0 to n + 1.
            baseline.Points.Add(new DataPoint(0, 0));
            baseline.Points.Add(new DataPoint(_randomEffects.Length + 1, 0));
            plotModel.Series.Add(baseline);
            double upper95 = 1.96 * _sigma;
            double lower95 = -1.96 * _sigma;
            LineSeries upper = new LineSeries() { Color = OxyColors.Red };
            upper.Points.Add(new DataPoint(0, upper95));
            upper.Points.Add(new DataPoint(_randomEffects.Length + 1, upper95));
            plotModel.Series.Add(upper);
            LineSeries lower = new LineSeries() { Color = OxyColors.Red };
            lower.Points.Add(new DataPoint(0, lower95));
            lower.Points.Add(new DataPoint(_randomEffects.Length + 1, lower95));
            plotModel.Series.Add(lower);

            // plot points
            ScatterSeries scatterSeries = new ScatterSeries() { MarkerFill = OxyColors.Blue };
            for (int i = 0; i < _randomEffects.Length; i++)
            {
                // Effect i is plotted at year i + 1.
                scatterSeries.Points.Add(new ScatterPoint(i + 1, _randomEffects[i]));
            }
            plotModel.Series.Add(scatterSeries);

            return plotModel;
        }

        private void SaveToFile_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog()
            {
                Title = "Graph Output File",
                Filter = "Portable Network Graphics file (*.png)|*.png"
            };

            // ShowDialog returns true only when the user confirms a file name.
            if (saveFileDialog.ShowDialog().Value)
            {
                // export the plot as a PNG
                Stream stream = File.Create(saveFileDialog.FileName);
                // Exports a freshly built model at 600 by 400 pixels on a white background.
                PngExporter.Export(createPlotModel(), stream, 600, 400, OxyColors.White);
                stream.Close();
            }

        }
    }
}
