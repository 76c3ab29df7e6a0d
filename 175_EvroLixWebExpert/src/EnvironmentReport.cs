/*
 * Builds a plain-text report from a list of property entries and hands it to the clipboard or to a
 * file the user picks. The report has a header, a legend block and then every entry's tree, each
 * nested level indented one more tab. A single shared instance is reached through the Singleton
 * property.
 */
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;
using EvroLix.WebConfiguration;

namespace EvroLix.WebExpert
{
	public sealed class EnvironmentReport
	{
		#region eigene Variablen

		private static EnvironmentReport m_refEnvironmentReport;

		#endregion

		#region eigene Funktionen

		private EnvironmentReport()
		{
		}

		/// <summary>
		/// Depth-first walk of one entry: it writes the entry on its own line with one tab per
		/// level, then visits each child one level deeper. For example, a root at level 0 gets no
		/// tab, its child one tab and a grandchild two. Because level is a local copy, raising it
		/// does not change the caller's siblings.
		/// </summary>
		private void AppendToReportRecursivley(StringBuilder report, WSPropertyInfo propertyInfo, int level)
		{
			if (level != 0)
			{
				for (int i = 0; i < level; i++)
					report.Append("\t");
			}
			report.Append(propertyInfo.ToString());

			report.Append("\r\n");

			if(propertyInfo.Children.Count > 0)
				level++;
			foreach (WSPropertyInfo child in propertyInfo.Children)
				AppendToReportRecursivley(report, child, level);

		}

		/// <summary>
		/// Layout: the header, a blank line, four legend lines each formatted with a tab, a blank
		/// line, then each top-level entry starting at level 0.
		/// </summary>
		internal string CreateReport(ArrayList wsPropertyInfos, string reportHeader)
		{
			StringBuilder report = new StringBuilder();  
			report.Append(reportHeader);
			report.Append("\r\n\r\n");
			report.Append(string.Format(Resources.Strings.Msg_TrueMeans, "\t"));
			report.Append("\r\n");
			report.Append(string.Format(Resources.Strings.Msg_FalseMeans, "\t"));
			report.Append("\r\n");
			report.Append(string.Format(Resources.Strings.Msg_InfoMeans, "\t"));
			report.Append("\r\n");
			report.Append(string.Format(Resources.Strings.Msg_WarningMeans, "\t"));
			report.Append("\r\n\r\n");

			foreach (WSPropertyInfo propertyInfo in wsPropertyInfos)
				AppendToReportRecursivley(report, propertyInfo, 0);
			return report.ToString();
		}

		#endregion

		#region eigene Methoden

		public void SaveToClipboard(ArrayList wsPropertyInfos, string reportHeader)
		{
			string report = CreateReport(wsPropertyInfos, reportHeader);
			// Passing false leaves the text on the clipboard only while the application runs.
			Clipboard.SetDataObject(report.ToString(), false);
		}

		public void SaveToFile(ArrayList wsPropertyInfos, string reportHeader)
		{
			SaveFileDialog fileDlg = new SaveFileDialog();
			fileDlg.Title =  Resources.Strings.Cap_Save;
			fileDlg.Filter = Resources.Strings.Cap_TextFiles + "|*.txt";
			fileDlg.FileName =  Resources.Strings.Cap_DefaultReportFileName;
			fileDlg.DefaultExt = "txt";

			// The report is built and written only when the user confirms. FileMode.Create
			// replaces any existing file of that name.
			if (fileDlg.ShowDialog() == DialogResult.OK)
			{
				string report = CreateReport(wsPropertyInfos, reportHeader);

				FileStream fileStream = new FileStream(fileDlg.FileName, System.IO.FileMode.Create, FileAccess.Write);
				StreamWriter writer = new StreamWriter(fileStream);
				writer.AutoFlush = true;
				writer.Write(report);
				writer.Close();
				fileStream.Close();
			}
			fileDlg.Dispose();
		}
		#endregion
		/// <summary>
		/// The instance is created on first access and reused after that.
		/// </summary>
		public static EnvironmentReport Singleton
		{
			get
			{
				if (m_refEnvironmentReport==null)
					m_refEnvironmentReport = new EnvironmentReport();
				return m_refEnvironmentReport;
			}
		}
	}
}
