/*
 * Collects a SQL Server name, database and credentials, and checks them by opening an
 * administration connection before the wizard moves on. Initialize must run first, because IsValid
 * and Result both use the WizardResult it stores. IsValid fills the result's connection string
 * only after the test succeeds, and Result then fills in any empty name and description from the
 * database name.
 */
using System;
using System.Windows.Forms;

using AlnoLix.Resource;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Administration;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.Log;
using QuateTo.Controls;

namespace AlnoLix.Admin.SnapIn.CosRegistrationWizard
{
	/// <summary>
	/// The SQL Server and database of the store to register; the connection is tested when the
	/// page is left, and the options page follows.
	/// </summary>
	public class SqlConnectionPage : UserControl, IWizardPage
	{
		private uscSQLConnectionPage uscSQLConnectionPage;
		private WizardResult m_Result;

		public SqlConnectionPage()
		{
			uscSQLConnectionPage = new uscSQLConnectionPage();
			uscSQLConnectionPage.Dock = DockStyle.Fill;
			uscSQLConnectionPage.ShowDatabases = true;
			Controls.Add(uscSQLConnectionPage);
			Name = "SqlConnectionPage";
		}

		bool IWizardPage.IsValid
		{
			get
			{
				if (IsValidSQLConnect())
				{
					// The test fills a builder made from the connection string's text, so the
					// result's own builder is written only here, after success.
					FillConnectionString(m_Result.ConnectionString);
					return true;
				}
				return false;
			}
		}

		WizardPage IWizardPage.PreviousPage { get { return WizardPage.DatabaseType; } }
		WizardPage IWizardPage.NextPage { get { return WizardPage.SqlConnectionOptions; } }
		bool IWizardPage.IsLastPage { get { return false; } }

		void IWizardPage.Initialize(WizardResult wizardResult)
		{
			m_Result = wizardResult;
		}

		WizardResult IWizardPage.Result
		{
			get
			{
				// For example, database "Sales" with no name or description entered gives "Sales"
				// for both.
				if (String.IsNullOrEmpty(m_Result.RegistrationName))
					m_Result.RegistrationName = m_Result.ConnectionString.InitialCatalog;
				if (String.IsNullOrEmpty(m_Result.RegistrationDescription))
					m_Result.RegistrationDescription = m_Result.ConnectionString.InitialCatalog;
				m_Result.SQLAuthenticationType = uscSQLConnectionPage.IsCustomSecurity ? SQLAuthenticationType.NamePwd : SQLAuthenticationType.Windows;
				return m_Result;
			}
		}

		private void FillConnectionString(DWCoreConnectionStringBuilderBase connStringBuilder)
		{
			connStringBuilder.DataSource = uscSQLConnectionPage.ServerName;
			connStringBuilder.InitialCatalog = uscSQLConnectionPage.DatabaseName;
			// With Windows security, UserID and Password are left as they were.
			if (uscSQLConnectionPage.IsCustomSecurity)
			{
				connStringBuilder.UserID = uscSQLConnectionPage.Username;
				connStringBuilder.Password = uscSQLConnectionPage.Password;
			}
			// This stores the bool's text form, "True" or "False".
			connStringBuilder.IntegratedSecurity = uscSQLConnectionPage.IsIntegratedSecurity.ToString();
		}

		private bool IsValidSQLConnect()
		{
			DWCoreConnectionStringBuilderBase connStringBuilder = DatabaseConnectionStringBuilder.GetDataBaseConnectionStringBuilder(m_Result.ConnectionString.ToString(true), DatabaseProviderType.SqlServer2000);
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				FillConnectionString(connStringBuilder);
				ISqlServerAdministration sqlServerAdministration = (ISqlServerAdministration)Administration.DatabaseAdministration(connStringBuilder, DatabaseProviderType.SqlServer2000, string.Empty);
				// The returned value is ignored, so failure is only detected by an exception. If
				// this call throws, Close is not reached.
				sqlServerAdministration.IsValidConnection(true);
				sqlServerAdministration.Close();
				return true;
			}
			catch (Exception ex)
			{
				// DWCoreException is not logged, but the message naming the server is shown for
				// every exception.
				if (!(ex is DWCoreException))
					LOG.WriteError(ex);
				CommonBox.ShowCritical(SnapinEnvironment.Singleton.ProductName, String.Format(StringResource.Singleton.GetStringWithReplace("Msg_CreationWizard_BadConnectSqlServer"), uscSQLConnectionPage.ServerName), ex, CommonBoxButtons.OK, null);
				return false;
			}
			finally
			{
				// Restores the cursor on both the success and the failure path.
				Cursor.Current = Cursors.Default;
			}
		}
	}
}
