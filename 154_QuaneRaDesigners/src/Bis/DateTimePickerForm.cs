/*
 * A small fixed dialog around one MonthCalendar. The caller sets Value, shows the form modally and
 * reads Value back after OK. A click on a date closes the dialog as OK right away.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneRa.Designers.Bis
{
	/// <summary>
	/// Dialog that picks one date for a date parameter; Value holds the date shown and the one picked.
	/// </summary>
	internal class DateTimePickerForm : Form
	{
		private readonly MonthCalendar calendar;
		private readonly Button bOk;
		private readonly Button bCancel;

		public DateTimePickerForm()
		{
			calendar = new MonthCalendar { Location = new Point(8, 8), MaxSelectionCount = 1 };
			bOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Name = "bOk" };
			bCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Name = "bCancel" };
			// There is an 8-pixel margin on each side of the calendar, plus 8 pixels between the
			// calendar and the buttons and 8 pixels below them. For a 230×160 calendar and
			// 23-pixel buttons, that gives 246×207.
			ClientSize = new Size(calendar.Width + 16, calendar.Height + bOk.Height + 24);
			// Cancel sits at the right edge, and OK sits 8 pixels to its left on the same row.
			bCancel.Location = new Point(ClientSize.Width - bCancel.Width - 8, calendar.Bottom + 8);
			bOk.Location = new Point(bCancel.Left - bOk.Width - 8, bCancel.Top);
			// Setting DialogResult on a modal form closes it, so picking a date works like
			// pressing OK.
			calendar.DateSelected += delegate { DialogResult = DialogResult.OK; };
			Controls.AddRange(new Control[] { calendar, bOk, bCancel });
			AcceptButton = bOk;
			CancelButton = bCancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
		}

		/// <summary>
		/// The selected date.
		/// </summary>
		public DateTime Value
		{
			// .Date drops any time part, so the result is midnight of the chosen day.
			get { return calendar.SelectionStart.Date; }
			// SetDate selects the date and brings its month into view.
			set { calendar.SetDate(value); }
		}
	}
}
