/*
 * Asks for a configuration service's current password and a new one typed twice, and it closes
 * with OK only when the two new entries match. The caller reads CurrentPassword and NewPassword
 * after ShowDialog returns OK. The form checks nothing else, not even the current password.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using AlnoLix.Resource;

namespace AlnoLix.Admin.SnapIn.Forms
{
	/// <summary>
	/// The current and the new administrator password of a configuration service; the new one is
	/// typed twice and must match.
	/// </summary>
	public class ChangeServiceCredentialsForm : Form
	{
		private TextBox txtCurrent;
		private TextBox txtNew;
		private TextBox txtConfirm;
		private ErrorProvider errProvider = new ErrorProvider();

		public ChangeServiceCredentialsForm(string configurationName)
		{
			Text = configurationName;
			txtCurrent = AddRow("Current password:", 12);
			txtNew = AddRow("New password:", 42);
			txtConfirm = AddRow("Confirm password:", 72);
			Button btnOK = new Button();
			Button btnCancel = new Button();
			btnOK.Text = StringResource.Singleton.GetString("Btn_OK");
			btnCancel.Text = StringResource.Singleton.GetString("Btn_Cancel");
			btnOK.SetBounds(209, 110, 75, 23);
			btnCancel.SetBounds(290, 110, 75, 23);
			// OK gets no DialogResult of its own. Pressing it, or Enter as the AcceptButton,
			// therefore runs btnOK_Click instead of closing the dialog at once.
			btnCancel.DialogResult = DialogResult.Cancel;
			btnOK.Click += new EventHandler(btnOK_Click);
			Controls.AddRange(new Control[] { btnOK, btnCancel });
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(380, 145);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		public string CurrentPassword { get { return txtCurrent.Text; } }
		public string NewPassword { get { return txtNew.Text; } }

		/// <summary>
		/// Each row is a masked text box with a label 3 pixels lower. The callers place rows 30
		/// pixels apart.
		/// </summary>
		private TextBox AddRow(string caption, int top)
		{
			Label label = new Label();
			label.Text = caption;
			label.SetBounds(12, top + 3, 120, 20);
			TextBox box = new TextBox();
			box.SetBounds(135, top, 230, 20);
			box.UseSystemPasswordChar = true;
			Controls.Add(label);
			Controls.Add(box);
			return box;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// Clearing the error first removes the marker left by an earlier mismatch once the
			// entries agree.
			errProvider.SetError(txtConfirm, String.Empty);
			if (txtNew.Text != txtConfirm.Text)
			{
				errProvider.SetError(txtConfirm, "The passwords do not match.");
				return;
			}
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
