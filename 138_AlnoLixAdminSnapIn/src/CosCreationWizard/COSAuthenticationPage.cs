/*
 * Collects the new store's administrator logon on a wizard page and writes it into the shared
 * WizardResult when the wizard reads Result. Initialize must run first, because both PreviousPage
 * and Result use the stored m_Result. IsValid decides whether the page may be left, and it reports
 * the first failing check through the snap-in's message service.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using AlnoLix.Tools.Configuration;

namespace AlnoLix.Admin.SnapIn.CosCreationWizard
{
	/// <summary>
	/// The administrator of the new store (user name and password) and whether the console keeps
	/// this logon.
	/// </summary>
	public class COSAuthenticationPage : UserControl, IWizardPage
	{
		private TextBox txtUserName;
		private TextBox txtPassword;
		private TextBox txtConfirm;
		private CheckBox chkSaveLogon;
		private WizardResult m_Result;

		public COSAuthenticationPage()
		{
			// The rows are stacked 30 pixels apart, at 10, 40 and 70, and the check box sits below
			// them at 100. The user name box starts out filled with Administrator.
			txtUserName = AddRow("User name:", 10, false);
			txtUserName.Text = "Administrator";
			txtPassword = AddRow("Password:", 40, true);
			txtConfirm = AddRow("Confirm password:", 70, true);
			chkSaveLogon = new CheckBox();
			chkSaveLogon.Text = "Save logon information";
			chkSaveLogon.Location = new Point(10, 100);
			chkSaveLogon.AutoSize = true;
			Controls.Add(chkSaveLogon);
			Name = "COSAuthenticationPage";
		}

		/// <summary>
		/// Adds a caption label and a text box at the given top. The label sits 3 pixels lower so
		/// it lines up with the box text, and password rows mask their input.
		/// </summary>
		private TextBox AddRow(string caption, int top, bool password)
		{
			Label label = new Label();
			label.Text = caption;
			label.Location = new Point(10, top + 3);
			label.AutoSize = true;
			TextBox box = new TextBox();
			box.Location = new Point(140, top);
			box.Width = 200;
			box.UseSystemPasswordChar = password;
			Controls.Add(label);
			Controls.Add(box);
			return box;
		}

		bool IWizardPage.IsValid
		{
			get
			{
				// A blank or whitespace-only user name is checked first. The two passwords are
				// compared exactly as typed, so two empty boxes pass.
				if (txtUserName.Text.Trim().Length == 0 || txtPassword.Text != txtConfirm.Text)
				{
					SnapinEnvironment.Singleton.Messages.Error(txtUserName.Text.Trim().Length == 0 ? "Enter the administrator's user name." : "The passwords do not match.");
					return false;
				}
				return true;
			}
		}

		WizardPage IWizardPage.PreviousPage
		{
			// Going back leads to the database file page of the provider chosen earlier. Oracle9i
			// leads to the Oracle page, and every other type leads to the SQL one.
			get { return m_Result.DatabaseType == DatabaseProviderType.Oracle9i ? WizardPage.OracleSelectDatabaseFile : WizardPage.SqlSelectDatabaseFile; }
		}

		WizardPage IWizardPage.NextPage { get { return WizardPage.AuthenticationSystems; } }
		bool IWizardPage.IsLastPage { get { return false; } }
		void IWizardPage.Initialize(WizardResult wizardResult) { m_Result = wizardResult; }

		WizardResult IWizardPage.Result
		{
			get
			{
				// The user name is stored trimmed, while the password is stored exactly as typed.
				m_Result.CosUserName = txtUserName.Text.Trim();
				m_Result.CosPassword = txtPassword.Text;
				m_Result.SaveCOSLogonData = chkSaveLogon.Checked;
				return m_Result;
			}
		}
	}
}
