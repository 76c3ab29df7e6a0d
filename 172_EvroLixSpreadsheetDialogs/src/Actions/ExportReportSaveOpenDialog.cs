/*
 * Shows the report name with its export type and returns the user's choice as the dialog's
 * DialogResult. The layout uses fixed coordinates sized for a 360 by 96 client area.
 */
using System.Drawing;
using System.Windows.Forms;

namespace EvroLix.SpreadsheetDialogs.Actions
{
	/// <summary>
	/// Asks what to do with an exported report: Open answers Yes, Save answers No, Cancel answers Cancel.
	/// </summary>
	public class ExportReportSaveOpenDialog : Form
	{
		public ExportReportSaveOpenDialog(string reportName, string exportType)
		{
			Label message = new Label
			{
				Text = string.Format("{0} ({1})", reportName, exportType),
				AutoSize = false,
				Location = new Point(12, 12),
				Size = new Size(336, 40)
			};
			// Because each button carries a DialogResult, clicking it closes a modally shown
			// dialog without any click handler.
			Button open = new Button { Text = "Open", DialogResult = DialogResult.Yes };
			Button save = new Button { Text = "Save", DialogResult = DialogResult.No };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			ClientSize = new Size(360, 96);
			// The buttons are 75 pixels wide with 6-pixel gaps. The last ends at 273 + 75 = 348,
			// which is 360 - 12, giving the same 12-pixel right margin the label has on its left.
			open.SetBounds(111, 62, 75, 25);
			save.SetBounds(192, 62, 75, 25);
			cancel.SetBounds(273, 62, 75, 25);
			Controls.AddRange(new Control[] { message, open, save, cancel });
			// Enter picks Open, and Escape picks Cancel.
			AcceptButton = open;
			CancelButton = cancel;
			Text = reportName;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}
	}
}
