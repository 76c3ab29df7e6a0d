/*
 * A wizard page that embeds an Oracle connection control and collects the user name, password and
 * data source. IsValid builds a builder from the result's connection string, fills in the user's
 * input and opens a test connection through the database administration API. Only when that test
 * succeeds is the same input written into the shared WizardResult's connection string, so a failed
 * test leaves the connection string unchanged. A failed test logs the exception unless it is a
 * DWCoreException, then shows a critical message box. Result defaults the registration name and
 * description to the Oracle user name when they are empty.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.Resource;
using AlnoLix.Admin.SnapIn;
using AlnoLix.ProviderODP;
using AlnoLix.ServerAPI;
using AlnoLix.ServerLibrary;
using QuateTo.Controls;
using AlnoLix.Tools.Configuration;
using AlnoLix.ServerAPI.Administration;


namespace AlnoLix.Admin.SnapIn.CosRegistrationWizard {
	/// <summary>
	/// Wizard page to enter the Oracle connection.
	/// </summary>
	public class OracleConnectionPage : System.Windows.Forms.UserControl, IWizardPage {
		
		private System.ComponentModel.IContainer components;

		#region " CLASS VARIABLE DECLARATION "

		private System.Windows.Forms.Panel pnlConnection;
		private System.Windows.Forms.Label lblActionDescription;
		private System.Windows.Forms.Label lblAction;
		private System.Windows.Forms.Panel pnlAction;
		/// <summary>
		/// The embedded control that supplies the user name, the password and either a net service
		/// name or an advanced data source string.
		/// </summary>
		private AlnoLix.ProviderODP.uscOracleConnectionPage uscOracleConnectionPage;
		/// <summary>
		/// Set by Initialize; IsValid and Result dereference it, so Initialize must come first.
		/// </summary>
		private WizardResult m_Result;

		#endregion

		#region " Constructors and destructors "
	
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OracleConnectionPage));
			this.pnlConnection = new System.Windows.Forms.Panel();
			this.uscOracleConnectionPage = new AlnoLix.ProviderODP.uscOracleConnectionPage();
			this.lblActionDescription = new System.Windows.Forms.Label();
			this.lblAction = new System.Windows.Forms.Label();
			this.pnlAction = new System.Windows.Forms.Panel();
			this.pnlConnection.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlConnection
			// 
			this.pnlConnection.Controls.Add(this.uscOracleConnectionPage);
			resources.ApplyResources(this.pnlConnection, "pnlConnection");
			this.pnlConnection.Name = "pnlConnection";
			// 
			// uscOracleConnectionPage
			// 
			resources.ApplyResources(this.uscOracleConnectionPage, "uscOracleConnectionPage");
			this.uscOracleConnectionPage.MaximumSize = new System.Drawing.Size(768, 614);
			this.uscOracleConnectionPage.MinimumSize = new System.Drawing.Size(10, 10);
			this.uscOracleConnectionPage.Name = "uscOracleConnectionPage";
			this.uscOracleConnectionPage.Password = "";
			this.uscOracleConnectionPage.UserName = "";

			// 
			// lblActionDescription
			// 
			resources.ApplyResources(this.lblActionDescription, "lblActionDescription");
			this.lblActionDescription.BackColor = System.Drawing.Color.White;
			this.lblActionDescription.Name = "lblActionDescription";
			// 
			// lblAction
			// 
			resources.ApplyResources(this.lblAction, "lblAction");
			this.lblAction.BackColor = System.Drawing.Color.White;
			this.lblAction.Name = "lblAction";
			// 
			// pnlAction
			// 
			resources.ApplyResources(this.pnlAction, "pnlAction");
			this.pnlAction.BackColor = System.Drawing.Color.White;
			this.pnlAction.Name = "pnlAction";
			// 
			// OracleConnectionPage
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.lblActionDescription);
			this.Controls.Add(this.lblAction);
			this.Controls.Add(this.pnlAction);
			this.Controls.Add(this.pnlConnection);
			this.Name = "OracleConnectionPage";
			resources.ApplyResources(this, "$this");
			this.pnlConnection.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
        
		public OracleConnectionPage() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#region - IWizardPage Members -
		/// <summary>
		/// The test runs against its own builder; only when it succeeds is the input filled into
		/// m_Result.ConnectionString.
		/// </summary>
		bool IWizardPage.IsValid {
			get {
				if (IsValidOracleConnect()) {
					FillConnectionString(m_Result.ConnectionString);
					return true;
				}
				else
					return false;

			}
		}

		WizardPage IWizardPage.PreviousPage {
			get {
				return WizardPage.DatabaseType;
			}
		}

		WizardPage IWizardPage.NextPage {
			get {
				return WizardPage.OracleConnectionOptions;
			}
		}

		bool IWizardPage.IsLastPage {
			get {
				return false;
			}
		}

		/// <summary>
		/// Stores the reference only; the connection control is not filled from the result.
		/// </summary>
		void IWizardPage.Initialize(WizardResult wizardResult) {
			m_Result = wizardResult;
		}

 
		/// <summary>
		/// Existing non-empty values are kept; only empty or null ones take the user name.
		/// </summary>
		WizardResult IWizardPage.Result {
			get {
				if (String.IsNullOrEmpty(m_Result.RegistrationName))
					m_Result.RegistrationName = this.uscOracleConnectionPage.UserName;

				if (String.IsNullOrEmpty(m_Result.RegistrationDescription))
					m_Result.RegistrationDescription = this.uscOracleConnectionPage.UserName;

			
				return m_Result;
			}
		}
		#endregion
      
		#region Private Methods

		/// <summary>
		/// When NetServiceName is true the data source is the service name; otherwise it is the
		/// advanced data source string.
		/// </summary>
		private void FillConnectionString(DWCoreConnectionStringBuilderBase connStringBuilder) {
            
			connStringBuilder.UserID = this.uscOracleConnectionPage.UserName;
			connStringBuilder.Password=this.uscOracleConnectionPage.Password;

			if (this.uscOracleConnectionPage.NetServiceName == true) {
				connStringBuilder.DataSource = this.uscOracleConnectionPage.OracleServiceName;
			}
			else {
				connStringBuilder.DataSource = this.uscOracleConnectionPage.AdvancedOracleDataSourceString;
			}
		}

		private bool IsValidOracleConnect() {
			
			DWCoreConnectionStringBuilderBase connStringBuilder = DatabaseConnectionStringBuilder.GetDataBaseConnectionStringBuilder(m_Result.ConnectionString.ToString(true), DatabaseProviderType.Oracle9i);
			FillConnectionString(connStringBuilder);
			// An empty user or password becomes "*" only in this test builder. m_Result never
			// receives it, because IsValid refills from the control.
			if (connStringBuilder.UserID.Length == 0) {
				connStringBuilder.UserID = "*";
			}
			if (connStringBuilder.Password.Length == 0) {
				connStringBuilder.Password = "*";
			}
			// The busy cursor state is always restored by the finally block, whether the test
			// succeeds or throws.
			try {
				DWFormsUtilities.SetClientBusy();
				// create an instance of the DatabaseAdministration class to test the Database connection
				IOracleServerAdministration dbAdmin = (IOracleServerAdministration)AlnoLix.ServerLibrary.Administration.DatabaseAdministration(connStringBuilder, DatabaseProviderType.Oracle9i, string.Empty);
				dbAdmin.IsValidConnection(true);
				dbAdmin.Close();
				return true;
			}
			catch (Exception exc) {
				// Every failure is shown to the user, but only exceptions that are not
				// DWCoreException are also written to the log.
				if (!(exc is DWCoreException)) {
					LOG.WriteError(exc);
				}

				CommonBox.ShowCritical(SnapinEnvironment.Singleton.ProductName,
					string.Format(StringResource.Singleton.GetStringWithReplace("Msg_CreationWizard_BadConnectOracleServer"), this.uscOracleConnectionPage.OracleServiceName),
					exc, CommonBoxButtons.OK, null);

				return false;
			}
			finally {
				DWFormsUtilities.SetClientReady();
			}
		}

		private void btnTest_Click(object sender, System.EventArgs e) {
			if (IsValidOracleConnect())
				QuateTo.Controls.CommonBox.ShowInfo(StringResource.Singleton.GetString("Msg_DatabaseConnectionString_ConnectionSuccessful"), null);
		}

		#endregion

	}
}
