/*
 * Modal dialog that takes a range as text and closes with OK only when an AreaValidation handler
 * accepts it. The OK button carries no DialogResult of its own, so OnOk decides: it wraps the text
 * in AreaEventArgs, lets subscribers set IsValid, and then either marks the box with an error or
 * sets DialogResult.OK. Cancel closes through its own DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EvroLix.SpreadsheetDialogs.Common;

namespace EvroLix.SpreadsheetDialogs.Actions
{
	/// <summary>
	/// Asks for a cell range (for example A1:C5). OK asks AreaValidation whether the range stands in the sheet; a
	/// refused range keeps the dialog open.
	/// </summary>
	public class InputRangeDialog : Form
	{
		private readonly TextBox textRange = new TextBox();
		private readonly ErrorProvider errorRange = new ErrorProvider();

		public InputRangeDialog()
		{
			Button ok = new Button { Text = "OK" };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			ClientSize = new Size(300, 76);
			textRange.SetBounds(12, 12, 256, 21);
			ok.SetBounds(132, 42, 75, 25);
			cancel.SetBounds(213, 42, 75, 25);
			ok.Click += OnOk;
			Controls.AddRange(new Control[] { textRange, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		public event EventHandler<AreaEventArgs> AreaValidation;

		public string Range
		{
			get { return textRange.Text; }
			// Null is stored as an empty string, so the getter never returns null.
			set { textRange.Text = value ?? string.Empty; }
		}

		private void OnOk(object sender, EventArgs e)
		{
			AreaEventArgs args = new AreaEventArgs(Range);
			// With no subscriber, the outcome rests on the IsValid value that AreaEventArgs starts
			// with.
			if (AreaValidation != null)
				AreaValidation(this, args);
			if (!args.IsValid)
			{
				errorRange.SetError(textRange, "The range is not valid.");
				return;
			}
			DialogResult = DialogResult.OK;
		}
	}
}
