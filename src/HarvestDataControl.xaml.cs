/*
 * Shows harvest counts in a grid with one row per year, appending effort, total catch and catch
 * per effort after the age columns, and copies the whole grid to the clipboard on request.
 * HarvestData wraps each row's strings so grid columns can bind to them by position.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace PopRecon
{
	public class HarvestDataValues {
		public IList<string> Values { get; private set; }
		public HarvestDataValues(IList<string> values) {
			Values = values;
		}
	}
	public class HarvestData {
		public IList<HarvestDataValues> Counts { get; private set; }

		public HarvestData(int numAgeClasses)
		{
			Counts = new List<HarvestDataValues>();
		}

		public void addCountsRecord(IList<string> counts) {
			Counts.Add(new HarvestDataValues(counts));
		}
	}

	public partial class HarvestDataControl : UserControl
	{
		int[] _totalCatch;

		public HarvestDataControl(int[,] harvestCounts, double[] harvestEffort, bool pooled)
		{
			InitializeComponent();
			int numYears = harvestCounts.GetLength(0);
			int numAgeClasses = harvestCounts.GetLength(1);
			HarvestData harvestData = new HarvestData(numAgeClasses);
			HarvestDataGrid.ItemsSource = harvestData.Counts;
			_totalCatch = new int[numYears];
			String [] colHeadings = new String[numAgeClasses+3];
			for (int y = 0; y < numYears; y++) {
				_totalCatch [y] = 0;
				List<String> rowItem = new List<string> ();
				// One-digit year numbers are padded with a space so the labels line up: y = 0
				// gives "Year  1" and y = 9 gives "Year 10".
				rowItem.Add (String.Format("Year {0}{1}",(y < 9)? " ":"",y+1));
				for (int age = 0; age < numAgeClasses; age++) {
					_totalCatch [y] += harvestCounts [y, age];
					rowItem.Add(harvestCounts[y,age].ToString());
				}
				rowItem.Add (harvestEffort [y].ToString("0.0000"));
				rowItem.Add (_totalCatch[y].ToString());
				// Dividing the integer total by the double effort gives a fractional result; for
				// example, 15 over an effort of 4.0 shows as 3.7500.
				double catchEffort = _totalCatch [y] / harvestEffort [y];
				rowItem.Add(catchEffort.ToString("0.0000"));
				harvestData.addCountsRecord(rowItem);
			}
			for (int age = 0; age < numAgeClasses; age++) {
				colHeadings[age] = String.Format("Age {0}",age);
			}
			// With pooled data, the last age heading gets a "+" suffix; for example, "Age 5"
			// becomes "Age 5+".
			if (pooled)
				colHeadings[numAgeClasses-1] += "+";
			colHeadings [numAgeClasses] = "Effort";
			colHeadings [numAgeClasses + 1] = "Total Catch";
			colHeadings [numAgeClasses + 2] = "Catch/Effort";
			HarvestDataGrid.Columns.Add (new DataGridTextColumn {
				Header = "",
				Binding = new Binding("Values[0]"),
				FontWeight = FontWeights.Bold
			});

			// Binding indices are shifted up by one because Values[0] holds the year label, which
			// the bold first column shows.
			for (int c = 0; c < numAgeClasses + 3; c++) {
				HarvestDataGrid.Columns.Add (new DataGridTextColumn {
					Header = colHeadings[c],
					Binding = new Binding(String.Format("Values[{0}]",(c+1)))
				});
			}
		}

		void CopyToClipboardButton_Click(object sender, RoutedEventArgs e)
		{
			// Selecting all cells with the header mode set makes the copy command take every row
			// along with the headings. The cells are unselected afterwards.
			this.HarvestDataGrid.SelectAllCells ();
			this.HarvestDataGrid.ClipboardCopyMode = DataGridClipboardCopyMode.IncludeHeader;
			ApplicationCommands.Copy.Execute (null, this.HarvestDataGrid);
			this.HarvestDataGrid.UnselectAllCells ();
		}


	}

}
