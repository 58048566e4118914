/*
 * Lists estimated random effects by year in a grid and copies them to the clipboard as
 * tab-separated text. The constructor numbers the array entries as years and exposes them through
 * Data, which the copy handler walks to build one line per year.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace PopRecon
{
    public class RandomEffectsRecord
    {
        public int Year { get; set; }
        public double RandomEffect { get; set; }
    }

    /// <summary>
    /// Interaction logic for RandomEffectsControl.xaml
    /// </summary>
    public partial class RandomEffectsControl : UserControl
    {
        public IList<RandomEffectsRecord> Data { get; private set; }

        public RandomEffectsControl(double[] randomEffects)
        {
            InitializeComponent();
            // Makes Data reachable by bindings in the control's XAML.
            this.DataContext = this;

            Data = new List<RandomEffectsRecord>();
            for(int i = 0; i < randomEffects.Length; i++)
            {
                // Years are numbered from 1 in array order.
                Data.Add(new RandomEffectsRecord() {Year = i + 1, RandomEffect = randomEffects[i]});
            }
            RandomEffectsGrid.ItemsSource = Data;
        }

        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            StringBuilder clipboardString = new StringBuilder();
            // The header line comes from the grid's own columns; each data line then writes Year
            // and RandomEffect, the latter as the unrounded double.
            for(int i =0; i < RandomEffectsGrid.Columns.Count() - 1; i++)
            {
                clipboardString.Append(RandomEffectsGrid.Columns[i].Header.ToString() + "\t");
            }
            clipboardString.AppendLine(RandomEffectsGrid.Columns[RandomEffectsGrid.Columns.Count() - 1].Header.ToString());
            foreach(RandomEffectsRecord record in Data)
            {
                clipboardString.AppendLine(string.Format("{0}\t{1}", record.Year, record.RandomEffect));
            }
            Clipboard.SetData(DataFormats.Text, clipboardString.ToString());
        }
    }
}
