// Stand-in for OxyPlot.Wpf, which no registry reachable here serves. OxyPlot.Wpf is a renderer, so
// this is a plain stand-in: PlotView holds its model and shows only the model's title, and
// PngExporter writes a PNG of the asked size filled with the background colour, with no plot drawn.
using System.IO;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;

[assembly: XmlnsDefinition("http://oxyplot.org/wpf", "OxyPlot.Wpf")]

namespace OxyPlot.Wpf
{
    public class PlotView : ContentControl
    {
        private PlotModel _model;

        public PlotModel Model
        {
            get { return _model; }
            set
            {
                _model = value;
                Content = new TextBlock { Text = value.Title, Margin = new System.Windows.Thickness(10) };
            }
        }
    }

    public static class PngExporter
    {
        public static void Export(IPlotModel model, Stream stream, int width, int height, OxyColor background, double resolution = 96)
        {
            int[] pixels = new int[width * height];
            int argb = (background.A << 24) | (background.R << 16) | (background.G << 8) | background.B;
            for (int i = 0; i < pixels.Length; i++)
            {
                pixels[i] = argb;
            }
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(BitmapSource.Create(width, height, resolution, resolution, PixelFormats.Bgra32, null, pixels, width * 4)));
            encoder.Save(stream);
        }
    }
}
