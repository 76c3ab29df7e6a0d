/*
 * Builds a fixed-layout modal login dialog entirely in code, with no designer file. The
 * constructor creates and places every control, ties each button to a DialogResult and sizes the
 * form from the Cancel button's position. The public properties read and write the controls
 * directly, so values set before ShowDialog appear in the fields and values read afterwards are
 * what the user typed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixritra.PM.Windows.Forms
{
	/// <summary>
	/// Asks for a user name and password. OK returns DialogResult.OK, Work Offline
	/// returns DialogResult.Abort, Cancel returns DialogResult.Cancel.
	/// </summary>
	public class LoginDialog : Form
	{
		private Label _instructionsLabel;
		private Label _usernameLabel;
		private TextBox _usernameTextBox;
		private Label _passwordLabel;
		private TextBox _passwordTextBox;
		private CheckBox _savePasswordCheckBox;
		private Button _okButton;
		private Button _workOfflineButton;
		private Button _cancelButton;
		/// <summary>
		/// Holds the requested visibility. The getter returns this flag rather than the control's
		/// Visible, which reports false while the dialog is not on screen.
		/// </summary>
		private bool _showSavePassword = true;
		private bool _showWorkOfflineButton = true;

		public LoginDialog(Form parentForm)
		{
			// The owner keeps the dialog above the parent form.
			this.Owner = parentForm;
			this.Text = "Log In";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;

			_instructionsLabel = new Label();
			_instructionsLabel.Location = new Point(12, 12);
			_instructionsLabel.Size = new Size(296, 40);
			_instructionsLabel.Text = "Enter your user name and password.";

			_usernameLabel = new Label();
			_usernameLabel.Location = new Point(12, 60);
			_usernameLabel.Size = new Size(80, 20);
			_usernameLabel.Text = "User name:";
			_usernameTextBox = new TextBox();
			_usernameTextBox.Location = new Point(96, 58);
			_usernameTextBox.Size = new Size(212, 20);

			_passwordLabel = new Label();
			_passwordLabel.Location = new Point(12, 88);
			_passwordLabel.Size = new Size(80, 20);
			_passwordLabel.Text = "Password:";
			_passwordTextBox = new TextBox();
			_passwordTextBox.Location = new Point(96, 86);
			_passwordTextBox.Size = new Size(212, 20);
			// Masks the typed characters with the system password character.
			_passwordTextBox.UseSystemPasswordChar = true;

			_savePasswordCheckBox = new CheckBox();
			_savePasswordCheckBox.Location = new Point(96, 112);
			_savePasswordCheckBox.Size = new Size(212, 20);
			_savePasswordCheckBox.Text = "Save password";

			_okButton = new Button();
			_okButton.Text = "OK";
			// A button with a DialogResult closes the modal dialog with that result when clicked,
			// so no click handlers are needed.
			_okButton.DialogResult = DialogResult.OK;
			_okButton.Location = new Point(72, 142);
			_workOfflineButton = new Button();
			_workOfflineButton.Text = "Work Offline";
			_workOfflineButton.DialogResult = DialogResult.Abort;
			_workOfflineButton.Location = new Point(152, 142);
			_cancelButton = new Button();
			_cancelButton.Text = "Cancel";
			_cancelButton.DialogResult = DialogResult.Cancel;
			_cancelButton.Location = new Point(232, 142);

			this.Controls.AddRange(new Control[] { _instructionsLabel, _usernameLabel, _usernameTextBox,
				_passwordLabel, _passwordTextBox, _savePasswordCheckBox, _okButton, _workOfflineButton, _cancelButton });
			// Enter presses OK and Escape presses Cancel.
			this.AcceptButton = _okButton;
			this.CancelButton = _cancelButton;
			// Must run after the buttons are placed. With the default 75 x 23 button size, Cancel
			// spans 232 to 307 across and 142 to 165 down, giving a 319 x 177 client area.
			this.ClientSize = CalculateClientSize();
		}

		public string Instructions
		{
			get { return _instructionsLabel.Text; }
			set { _instructionsLabel.Text = value; }
		}

		public string Username
		{
			get { return _usernameTextBox.Text; }
			set { _usernameTextBox.Text = value; }
		}

		public string Password
		{
			get { return _passwordTextBox.Text; }
			set { _passwordTextBox.Text = value; }
		}

		public bool SavePassword
		{
			get { return _savePasswordCheckBox.Checked; }
			set { _savePasswordCheckBox.Checked = value; }
		}

		public bool ShowSavePassword
		{
			get { return _showSavePassword; }
			set { _showSavePassword = value; _savePasswordCheckBox.Visible = value; }
		}

		public bool ShowWorkOfflineButton
		{
			get { return _showWorkOfflineButton; }
			set { _showWorkOfflineButton = value; _workOfflineButton.Visible = value; }
		}

		/// <summary>
		/// The client size that holds every control of the dialog.
		/// </summary>
		public Size CalculateClientSize()
		{
			// Depends only on the Cancel button. Hiding Work Offline or the check box changes
			// neither the size nor the other controls' positions.
			return new Size(_cancelButton.Right + 12, _cancelButton.Bottom + 12);
		}
	}
}
