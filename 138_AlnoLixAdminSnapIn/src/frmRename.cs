/*
 * Builds a small fixed dialog in code for entering a new name, prefilled with the current one and
 * followed by a hint label that IgnoreHint can hide. Pressing OK trims the text and rejects an
 * empty or taken name by marking the box through the ErrorProvider. Otherwise it sets DialogResult
 * to OK and closes, after which NewName holds the trimmed result.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using AlnoLix.Resource;

namespace AlnoLix.Admin.SnapIn
{
	/// <summary>
	/// Renames an object: the new name must not be empty nor, ignoring case, one of the names the
	/// caller lists as taken (its own current name may stay).
	/// </summary>
	public class frmRename : Form
	{
		private TextBox txtName = new TextBox();
		private Label lblHint = new Label();
		private ErrorProvider errProvider = new ErrorProvider();
		/// <summary>
		/// Entries may be of any type; each is compared as Convert.ToString of itself, and null
		/// skips the duplicate check.
		/// </summary>
		private ArrayList m_existingNames;
		private string m_oldName;

		public frmRename(string title, int nameMaxLength, Icon dialogIcon, string currentName, ArrayList existingNames)
		{
			Text = title;
			m_oldName = currentName;
			m_existingNames = existingNames;
			Label lblName = new Label();
			lblName.Text = StringResource.Singleton.GetString("Dialog_NameDescription_Lable");
			lblName.SetBounds(12, 15, 90, 20);
			txtName.SetBounds(105, 12, 260, 20);
			txtName.MaxLength = nameMaxLength;
			// Prefilled, so pressing OK without edits passes, because the old name is exempt from
			// the duplicate check.
			txtName.Text = currentName;
			lblHint.SetBounds(12, 40, 353, 30);
			lblHint.Text = StringResource.Singleton.GetString("Msg_RenameHint");
			Button btnOK = new Button();
			Button btnCancel = new Button();
			btnOK.Text = StringResource.Singleton.GetString("Btn_OK");
			btnCancel.Text = StringResource.Singleton.GetString("Btn_Cancel");
			btnOK.SetBounds(209, 80, 75, 23);
			btnCancel.SetBounds(290, 80, 75, 23);
			btnCancel.DialogResult = DialogResult.Cancel;
			btnOK.Click += new EventHandler(btnOK_Click);
			Controls.AddRange(new Control[] { lblName, txtName, lblHint, btnOK, btnCancel });
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(380, 115);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ShowIcon = dialogIcon != null;
			if (dialogIcon != null)
				Icon = dialogIcon;
		}

		public string NewName
		{
			get { return txtName.Text; }
		}

		/// <summary>Hides the hint line under the name.</summary>
		public void IgnoreHint()
		{
			lblHint.Visible = false;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			txtName.Text = txtName.Text.Trim();
			errProvider.SetError(txtName, String.Empty);
			if (txtName.Text.Length == 0)
			{
				errProvider.SetError(txtName, Strings_Controls.Error_NameCannotBeEmpty);
				return;
			}
			// Skipped when the new name equals the old one ignoring case, so "Report" can become
			// "REPORT" even if "Report" is in the list.
			if (m_existingNames != null && String.Compare(txtName.Text, m_oldName, true) != 0)
			{
				foreach (object name in m_existingNames)
				{
					if (String.Compare(Convert.ToString(name), txtName.Text, true) == 0)
					{
						errProvider.SetError(txtName, Strings_Controls.Error_NameAlreadyExists);
						return;
					}
				}
			}
			// Reached only when both checks pass; Cancel returns through its own DialogResult.
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
