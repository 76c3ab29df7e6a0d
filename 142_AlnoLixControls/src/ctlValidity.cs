/*
 * Wraps two date pickers with check boxes into one ValidityDate value. The Value getter builds a
 * new ValidityDate from whichever pickers are checked, and the setter checks and fills the pickers
 * from an existing one. A change in either picker is raised again as ValueChanged, with this
 * control as the sender. The owner must call ValidateData before accepting the value, because
 * nothing else here checks the order of the two dates.
 */
using System;
using System.Windows.Forms;
using AlnoLix.Tools.SSO;

namespace AlnoLix.Controls
{
	/// <summary>
	/// Edits a ValidityDate: an optional start and an optional end date (unchecked means not set).
	/// </summary>
	public class ctlValidity : UserControl
	{
		public delegate void OnValueChanged(object sender, EventArgs e);
		public event OnValueChanged ValueChanged;

		private DateTimePicker dtpStart = new DateTimePicker();
		private DateTimePicker dtpEnd = new DateTimePicker();
		private Label lblStart = new Label();
		private Label lblEnd = new Label();

		public ctlValidity()
		{
			lblStart.Text = "Valid from";
			lblEnd.Text = "Valid until";
			lblStart.SetBounds(0, 3, 80, 20);
			lblEnd.SetBounds(0, 29, 80, 20);
			dtpStart.SetBounds(85, 0, 160, 20);
			dtpEnd.SetBounds(85, 26, 160, 20);
			dtpStart.ShowCheckBox = dtpEnd.ShowCheckBox = true;
			// Both pickers start unchecked, so a fresh control yields a ValidityDate with neither
			// date set.
			dtpStart.Checked = dtpEnd.Checked = false;
			dtpStart.ValueChanged += new EventHandler(OnPickerChanged);
			dtpEnd.ValueChanged += new EventHandler(OnPickerChanged);
			Controls.AddRange(new Control[] { lblStart, dtpStart, lblEnd, dtpEnd });
			Height = 50;
		}

		public ValidityDate Value
		{
			get
			{
				ValidityDate val = new ValidityDate();
				if (dtpStart.Checked)
					val.StartDate = dtpStart.Value.Date;
				if (dtpEnd.Checked)
					val.EndDate = dtpEnd.Value.Date;
				return val;
			}
			set
			{
				// A null value unchecks both pickers, so the getter then returns a ValidityDate
				// with no dates set.
				dtpStart.Checked = value != null && value.IsStartSet;
				if (dtpStart.Checked)
					dtpStart.Value = value.StartDate;
				dtpEnd.Checked = value != null && value.IsEndSet;
				if (dtpEnd.Checked)
					dtpEnd.Value = value.EndDate;
			}
		}

		/// <summary>
		/// An end date before the start date is refused.
		/// </summary>
		public bool ValidateData()
		{
			if (dtpStart.Checked && dtpEnd.Checked && dtpEnd.Value.Date < dtpStart.Value.Date)
			{
				MessageBox.Show(this, "The end date lies before the start date.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				dtpEnd.Focus();
				return false;
			}
			return true;
		}

		private void OnPickerChanged(object sender, EventArgs e)
		{
			if (ValueChanged != null)
				ValueChanged(this, e);
		}
	}
}
