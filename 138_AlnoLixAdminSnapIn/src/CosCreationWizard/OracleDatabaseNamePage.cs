/*
 * A wizard page that collects an Oracle schema name, its password and a tablespace name.
 * Initialize fills the boxes from the shared WizardResult and sanitizes the names as it does.
 * While the user types, TextChanged strips disallowed characters and KeyPress stops input at 30
 * characters. The checks run when the wizard asks for NextPage, and any failure keeps the wizard
 * on this page. Result writes the sanitized values back into the same WizardResult.
 */
using System;
using System.Windows.Forms;
using AlnoLix.Resource;
using AlnoLix.ServerAPI.Administration;
using QuateTo.Controls;

namespace AlnoLix.Admin.SnapIn.CosCreationWizard
{
	public partial class OracleDatabaseNamePage : UserControl, IWizardPage
	{
		/// <summary>
		/// Upper bound on schema and tablespace name length, enforced by truncation in
		/// GetValidDatabaseName and by the KeyPress handlers.
		/// </summary>
		private const int MaxDbNameLength = 30;
		WizardResult m_Result;
		public OracleDatabaseNamePage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Always true; the real checks run in IsValid(), which is reached through NextPage.
		/// </summary>
		bool IWizardPage.IsValid
		{
			get
			{
				return true;
			}
		}

		WizardPage IWizardPage.PreviousPage
		{
			get
			{
				ClearErrorProvider();
				return WizardPage.OracleConnectionOptions;
			}
		}

		/// <summary>
		/// When validation fails, this page's own value is returned so the wizard stays here, and
		/// IsValid() has already set the error icon.
		/// </summary>
		WizardPage IWizardPage.NextPage
		{
			get
			{
				if (IsValid())
					return WizardPage.OracleSelectDatabaseFile;
				else
					return WizardPage.OracleDatabaseName;
			}
		}

		bool IWizardPage.IsLastPage
		{
			get
			{
				return false;
			}
		}

		void IWizardPage.Initialize(WizardResult wizardResult)
		{
			ClearErrorProvider();
			m_Result = wizardResult;
			if (!string.IsNullOrEmpty(m_Result.OracleDatabaseSchema))
			{
				txtSchema.Text = GetValidDatabaseName(m_Result.OracleDatabaseSchema);
			}
			else
			{
				txtSchema.Text = GetValidDatabaseName(m_Result.RegistrationName);
			}
			txtPassword.Text = m_Result.OracleSchemaPassword;
			// For "_TS" the tablespace becomes the sanitized schema followed by "_TS": schema
			// "Sales Data" gives "SalesData", so the tablespace is "SalesData_TS".
			if (m_Result.OracleDatabaseTablespace == "_TS")
			{
				txtTablespace.Text = GenerateValidTsName(txtSchema.Text, m_Result.OracleDatabaseTablespace);
			}
			else
			{
				txtTablespace.Text = GetValidDatabaseName(m_Result.OracleDatabaseTablespace);
			}
		}

		private void pnlPage_Paint(object sender, PaintEventArgs e)
		{
		}

		/// <summary>
		/// Checks run in a fixed order and stop at the first failure, so at most one error icon is
		/// shown. The schema, password and tablespace boxes are rewritten with their trimmed text.
		/// The server lookup for the tablespace runs before its syntax check.
		/// </summary>
		public bool IsValid()
		{
			ClearErrorProvider();

			txtSchema.Text = txtSchema.Text.Trim();
			if (string.IsNullOrEmpty(txtSchema.Text))
			{
				errorProviderSchema.SetError(txtSchema, Strings_Snapin_Forms.Error_SchemaCannotBeAnEmpty);
				return false;
			}
			else if (!hasRightSyntax(txtSchema.Text))
			{
				errorProviderSchema.SetError(txtSchema, Strings_Snapin_Forms.Error_InvalidDatabaseName);
				return false;
			}

			txtPassword.Text = txtPassword.Text.Trim();
			if (string.IsNullOrEmpty(txtPassword.Text))
			{
				errorProviderPassword.SetError(txtPassword, Strings_Snapin_Forms.Error_PasswordCannotBeEmpty);
				return false;
			}
			else if (txtPassword.Text != txtConfirmPassword.Text)
			{
				errorProviderPassword.SetError(txtPassword, Strings_Snapin_Forms.Error_NotConfirmWithPassword);
				return false;
			}

			txtTablespace.Text = txtTablespace.Text.Trim();
			if (string.IsNullOrEmpty(txtTablespace.Text))
			{
				errorProviderTablespace.SetError(txtTablespace, Strings_Snapin_Forms.Error_TablespaceCannotBeEmpty);
				return false;
			}
			else if (TablespaceExists())
			{
				errorProviderTablespace.SetError(txtTablespace, Strings_Snapin_Forms.Error_TablespaceAllreadyExists);
				return false;
			}
			else if (!hasRightSyntax(txtTablespace.Text))
			{
				errorProviderTablespace.SetError(txtTablespace, Strings_Snapin_Forms.Error_InvalidTablespaceName);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Compares each entry in the server's tablespace list with the box, ignoring case. Each
		/// entry is cut at ';', then '=', then ' ', and the second token is compared, so "A=B C;D"
		/// yields "C". Any exception, including one from an entry too short to split, returns true,
		/// so IsValid reports the name as taken.
		/// </summary>
		private bool TablespaceExists()
		{
			try
			{
				IOracleServerAdministration oracleAdmin = m_Result.IOracleAdmin;
				oracleAdmin.Init(string.Empty);
				foreach (string st in oracleAdmin.GetListOfTablespaces())
				{
					string[] setLine = st.Split(';');
					string[] setCurLine = setLine[0].Split('=');
					string[] setDbName = setCurLine[1].Split(' ');
					if (setDbName[1].ToUpper() == txtTablespace.Text.ToUpper())
					{
						return true;
					}
				}
				oracleAdmin.Close();
			}
			catch (Exception)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// True when the first character is an ASCII letter; later characters are not checked here.
		/// </summary>
		private bool hasRightSyntax(string str)
		{
			System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("^[a-zA-Z]{1}");
			if (regex.IsMatch(str))
			{
				return true;
			}
			return false;
		}
		private void ClearErrorProvider()
		{
			errorProviderSchema.SetError(txtSchema, string.Empty);
			errorProviderTablespace.SetError(txtTablespace, string.Empty);
			errorProviderPassword.SetError(txtPassword, string.Empty);
		}

		/// <summary>
		/// Removes every character outside a-z, A-Z, 0-9, '_', '#' and '$', then cuts the result to
		/// 30 characters: "my-db.name" becomes "mydbname".
		/// </summary>
		private string GetValidDatabaseName(string name)
		{
			string strResult = System.Text.RegularExpressions.Regex.Replace(name, "[^a-zA-Z0-9_#\\$]", string.Empty);
			int length = Math.Min(strResult.Length, MaxDbNameLength);
			return strResult.Substring(0, length);
		}

		/// <summary>
		/// Shortens the name so that name plus suffix fit in 30 characters: a 30-character schema
		/// keeps 27 characters before "_TS".
		/// </summary>
		private string GenerateValidTsName(string name, string postfix)
		{
			string strResult = GetValidDatabaseName(name);
			string strPostFix = GetValidDatabaseName(postfix);

			int length = Math.Min(strResult.Length, MaxDbNameLength - strPostFix.Length);
			return strResult.Substring(0, length) + strPostFix;
		}

		WizardResult IWizardPage.Result
		{
			get
			{
				m_Result.OracleDatabaseSchema = GetValidDatabaseName(txtSchema.Text);
				m_Result.OracleSchemaPassword = txtPassword.Text;
				m_Result.OracleDatabaseTablespace = GetValidDatabaseName(txtTablespace.Text);
				return m_Result;
			}
		}

		/// <summary>
		/// Rewrites the box when it holds disallowed characters and moves the caret back by the
		/// number of characters removed. Typing '-' after "abcd" leaves the caret at 5; the text
		/// becomes "abcd" and the caret 5+4-5=4. The rewrite raises TextChanged again, which then
		/// finds nothing to change. A negative position throws in the setter and is ignored.
		/// </summary>
		private void txtSchema_TextChanged(object sender, EventArgs e)
		{
			string textValue = GetValidDatabaseName(txtSchema.Text);
			if (textValue != txtSchema.Text)
			{
				string oldText = txtSchema.Text;
				int pos = txtSchema.SelectionStart;
				txtSchema.Text = textValue;
				try
				{
					txtSchema.SelectionStart = pos + textValue.Length - oldText.Length;
				}
				catch { }
			}
		}

		private void txtTablespace_TextChanged(object sender, EventArgs e)
		{
			string textValue = GetValidDatabaseName(txtTablespace.Text);
			if (textValue != txtTablespace.Text)
			{
				string oldText = txtTablespace.Text;
				int pos = txtTablespace.SelectionStart;
				txtTablespace.Text = textValue;
				try
				{
					txtTablespace.SelectionStart = pos + textValue.Length - oldText.Length;
				}
				catch { }
			}
		}

		/// <summary>
		/// Blocks every key except backspace once the box holds exactly 30 characters; pasted text
		/// is still cut to 30 by TextChanged.
		/// </summary>
		private void txtSchema_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (txtSchema.Text.Length == MaxDbNameLength && e.KeyChar != '\b')
				e.Handled = true;
		}

		private void txtTablespace_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (txtTablespace.Text.Length == MaxDbNameLength && e.KeyChar != '\b')
				e.Handled = true;
		}
	}
}
