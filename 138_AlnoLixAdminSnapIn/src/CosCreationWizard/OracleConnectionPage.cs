/*
 * Takes an Oracle server from an embedded connection control and proves it by opening an
 * administration connection before the wizard moves on. IsValid first tests a separate connection
 * string built from the current one. Only after that test succeeds does it copy the user, password
 * and data source into the WizardResult's own connection string. Result then uses the Oracle user
 * name as the registration name and description when earlier pages left them empty. Initialize
 * must have run before either member is read.
 */
using System;
using System.Windows.Forms;

using AlnoLix.ProviderODP;
using AlnoLix.Resource;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Administration;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.Log;
using QuateTo.Controls;

namespace AlnoLix.Admin.SnapIn.CosCreationWizard
{
	/// <summary>
	/// The Oracle server the new store is created on; the connection is tested when the page is left.
	/// </summary>
	public class OracleConnectionPage : UserControl, IWizardPage
	{
		private uscOracleConnectionPage uscOracleConnectionPage;
		private WizardResult m_Result;

		public OracleConnectionPage()
		{
			uscOracleConnectionPage = new uscOracleConnectionPage();
			uscOracleConnectionPage.Dock = DockStyle.Fill;
			Controls.Add(uscOracleConnectionPage);
			Name = "OracleConnectionPage";
		}

		bool IWizardPage.IsValid
		{
			get
			{
				if (IsValidOracleConnect())
				{
					FillConnectionString(m_Result.ConnectionString);
					return true;
				}
				return false;
			}
		}

		WizardPage IWizardPage.PreviousPage { get { return WizardPage.DatabaseType; } }
		WizardPage IWizardPage.NextPage { get { return WizardPage.OracleConnectionOptions; } }
		bool IWizardPage.IsLastPage { get { return false; } }
		void IWizardPage.Initialize(WizardResult wizardResult) { m_Result = wizardResult; }

		WizardResult IWizardPage.Result
		{
			get
			{
				// Only empty values are filled in, so a name or description entered elsewhere is
				// kept.
				if (String.IsNullOrEmpty(m_Result.RegistrationName))
					m_Result.RegistrationName = uscOracleConnectionPage.UserName;
				if (String.IsNullOrEmpty(m_Result.RegistrationDescription))
					m_Result.RegistrationDescription = uscOracleConnectionPage.UserName;
				return m_Result;
			}
		}

		/// <summary>
		/// The data source is the net service name when that option is chosen in the control.
		/// Otherwise it is the free-form advanced data source string.
		/// </summary>
		private void FillConnectionString(DWCoreConnectionStringBuilderBase connStringBuilder)
		{
			connStringBuilder.UserID = uscOracleConnectionPage.UserName;
			connStringBuilder.Password = uscOracleConnectionPage.Password;
			connStringBuilder.DataSource = uscOracleConnectionPage.NetServiceName ? uscOracleConnectionPage.OracleServiceName : uscOracleConnectionPage.AdvancedOracleDataSourceString;
		}

		private bool IsValidOracleConnect()
		{
			// The test works on its own builder parsed from the current string, so a failed test
			// leaves m_Result.ConnectionString untouched.
			DWCoreConnectionStringBuilderBase connStringBuilder = DatabaseConnectionStringBuilder.GetDataBaseConnectionStringBuilder(m_Result.ConnectionString.ToString(true), DatabaseProviderType.Oracle9i);
			FillConnectionString(connStringBuilder);
			try
			{
				// The finally block resets the busy cursor whether the test succeeds or throws.
				DWFormsUtilities.SetClientBusy();
				IOracleServerAdministration dbAdmin = (IOracleServerAdministration)Administration.DatabaseAdministration(connStringBuilder, DatabaseProviderType.Oracle9i, string.Empty);
				// A failed connection is detected only when this call or Close throws.
				dbAdmin.IsValidConnection(true);
				dbAdmin.Close();
				return true;
			}
			catch (Exception exc)
			{
				// DWCoreException instances go straight to the critical box. Any other exception
				// is also written to the log first.
				if (!(exc is DWCoreException))
					LOG.WriteError(exc);
				CommonBox.ShowCritical(SnapinEnvironment.Singleton.ProductName,
					string.Format(StringResource.Singleton.GetStringWithReplace("Msg_CreationWizard_BadConnectOracleServer"), uscOracleConnectionPage.OracleServiceName),
					exc, CommonBoxButtons.OK, null);
				return false;
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}
	}
}
