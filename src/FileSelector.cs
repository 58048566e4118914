/*
 * Shows an open-file dialog limited to .csv files and returns the chosen path, or an empty string
 * when the dialog is not confirmed.
 */
using System;
using Microsoft.Win32;

namespace PopRecon
{
	static class FileSelector
	{
		public static string GetCsvFileName(string title)
		{
			string fileName;
			OpenFileDialog openFileDlg = new OpenFileDialog();
			openFileDlg.Title = title;
			openFileDlg.DefaultExt = "*.csv";
			openFileDlg.Filter = "CSV file (.csv)|*.csv";

			Nullable<bool> result = openFileDlg.ShowDialog();

			if (result.Value){
				fileName = openFileDlg.FileName;
			}
			else {
				fileName = "";
			}
			return fileName;
		}
	}
}
