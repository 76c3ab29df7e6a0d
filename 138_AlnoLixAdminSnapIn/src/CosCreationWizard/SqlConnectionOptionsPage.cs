/*
 * A wizard page that takes SQL Server connection options from the embedded options control and
 * tests them against the server. IsValidSQLConnect applies the options to a builder made from the
 * text of the shared result's connection string. It then opens an administration object, checks
 * the connection and the server version, and stores the file type and the admin object in the
 * WizardResult. The wizard's IsValid runs that check and copies the options into the result's own
 * builder only when it succeeds. The Test button runs the same check and reports success.
 */
using System;
using System.Windows.Forms;
using AlnoLix.Resource;
using AlnoLix.ServerAPI.Administration;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools.Log;
using QuateTo.Controls;
using System.Net;

namespace AlnoLix.Admin.SnapIn.CosCreationWizard
{
	public partial class SqlConnectionOptionsPage : UserControl, IWizardPage
	{
		WizardResult m_Result;
		/// <summary>
		/// Outcome of the latest connection check; Result copies it into the WizardResult.
		/// </summary>
		private bool m_blnSqlServerIsConnected;

		public SqlConnectionOptionsPage()
		{
			InitializeComponent();
		}

		bool IWizardPage.IsValid
		{
			get
			{
				if (IsValidSQLConnect())
				{
					FillConnectionString(m_Result.ConnectionString);
					return true;
				}
				return false;
			}
		}

		WizardPage IWizardPage.PreviousPage
		{
			get
			{
				return WizardPage.SqlConnection;
			}
		}

		WizardPage IWizardPage.NextPage
		{
			get
			{
				return WizardPage.SqlDatabaseName;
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
			m_Result = wizardResult;
		}

		WizardResult IWizardPage.Result
		{
			get
			{
				m_Result.SQLServerIsConnected = m_blnSqlServerIsConnected;
				return m_Result;
			}
		}
		/// <summary>
		/// Pool sizes are written only when pooling is on; otherwise the builder keeps whatever
		/// sizes it already had.
		/// </summary>
		private void FillConnectionString(AlnoLix.ServerAPI.DWCoreConnectionStringBuilderBase connStringBuilder)
		{
			connStringBuilder.ConnectionLifetime = uscSQLOptionsPage.ConnLifeTime.ToString();
			connStringBuilder.ConnectTimeout = uscSQLOptionsPage.ConnTimeout.ToString();
			connStringBuilder.ConnectionReset = uscSQLOptionsPage.ConnReset;
			connStringBuilder.PersistSecurityInfo = uscSQLOptionsPage.PersistSecInfo;
			connStringBuilder.Enlist = uscSQLOptionsPage.Enlist;
			connStringBuilder.Encrypt = uscSQLOptionsPage.Encrypt;
			connStringBuilder.Pooling = uscSQLOptionsPage.Pooling;
			if (uscSQLOptionsPage.Pooling)
			{
				connStringBuilder.MinPoolSize = uscSQLOptionsPage.MinPoolSize.ToString();
				connStringBuilder.MaxPoolSize = uscSQLOptionsPage.MaxPoolSize.ToString();
			}
		}

		private bool IsValidSQLConnect()
		{
			AlnoLix.ServerAPI.DWCoreConnectionStringBuilderBase connStringBuilder = DatabaseConnectionStringBuilder.GetDataBaseConnectionStringBuilder(m_Result.ConnectionString.ToString(true),  DatabaseProviderType.SqlServer2000);
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				FillConnectionString(connStringBuilder);
				ISqlServerAdministration sqlAdmin;

				sqlAdmin = (ISqlServerAdministration)Administration.DatabaseAdministration(connStringBuilder, DatabaseProviderType.SqlServer2000, string.Empty);
				sqlAdmin.IsValidConnection(true);
				IRepositoryDatabase db = ConfigurationFactory.CreateDatabase("db", DatabaseProviderType.SqlServer2000);
				db.ServerVersion = GetServerVersion(sqlAdmin.GetProviderInformation());
				db.CheckServerVersion();

				// Host names are compared ignoring case: a server on this machine gets MDF files,
				// and any other server gets Script.
				if (sqlAdmin.HostName.ToUpper() == Dns.GetHostName().ToUpper())
				{
					m_Result.SQLFileType = SQLFileType.MDF;
				}
				else
				{
					m_Result.SQLFileType = SQLFileType.Script;
				}
				m_blnSqlServerIsConnected = true;
				// The admin object is closed before it is stored in the result.
				sqlAdmin.Close();
				m_Result.ISQLAdmin = sqlAdmin;
				return true;
			}
			catch(Exception ex)
			{
                // A DWCoreException is not logged, but every failure still shows the critical
                // message naming the data source.
                if (!(ex is DWCoreException))
				    LOG.WriteError(ex);
				m_blnSqlServerIsConnected = false;
				CommonBox.ShowCritical(SnapinEnvironment.Singleton.ProductName,
                string.Format(StringResource.Singleton.GetStringWithReplace("Msg_CreationWizard_BadConnectSqlServer"),
                m_Result.ConnectionString.DataSource), ex, null);
				return false;
			}
			finally
			{
				// Runs on both paths, so the wait cursor is cleared after a failed attempt too.
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Returns the first space-separated token that RegexDisposable.IsMatch accepts for the
		/// pattern. A five-part pattern is used when the text contains "Oracle". Returns an empty
		/// string when no token matches.
		/// </summary>
		private string GetServerVersion(string versionString)
		{
			string serverString = string.Empty;
			if(!QuateTo.Tools.RegexDisposable.IsMatch(versionString, "Oracle"))
			{
				string[] setTokens = versionString.Split(' ');
				foreach (string str in setTokens)
				{
					if (QuateTo.Tools.RegexDisposable.IsMatch(str, "\\d.\\d\\d.\\d*"))
					{
						serverString = str;
						break;
					}
				}
			}
			else
			{
				string[] setTokens = versionString.Split(' ');
				foreach (string str in setTokens)
				{
					if (QuateTo.Tools.RegexDisposable.IsMatch(str, "\\d.\\d.\\d.\\d.\\d"))
					{
						serverString = str;
						break;
					}
				}
			}
			return serverString;
		}

		private void btnTest_Click(object sender, EventArgs e)
		{
			// A failure needs no branch here, since IsValidSQLConnect has already shown the
			// critical message.
			if (IsValidSQLConnect())
			{
				CommonBox.ShowInfo(StringResource.Singleton.GetString("Msg_DatabaseConnectionString_ConnectionSuccessful"), null);
			}
		}
	}
}
