/*
 * Builds a read-only text report about the repository behind a connection and shows it in a
 * dialog, from which the user can copy the text to the clipboard. The constructor sets up the
 * controls, stores the connection, sets the localized button captions and then fills the text box
 * at once, so the repository is queried while the form is being created. GetDatabaseInformation
 * asks the connection's root object for database versions, supported interfaces, the SSO link type
 * and the registered SSO providers. It calls GetSSOConnectionString to show the link target with
 * any password removed. The Help button and an F1 request open the same help topic.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ZalneZa.Repository.Sso;
using QuateTo.Controls;
using HelpProvider = QuateTo.Controls.HelpProvider;
using AlnoLix.Resource;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;

namespace AlnoLix.Admin.SnapIn.Forms
{
	/// <summary>
	/// Form to display detailled version information 
	/// </summary>
	public class frmDatabaseInfo : Form
	{
		#region Private Fields

		private Label lblDescription;
		private GroupBox groupBox3;
		private Button btnCopy;
		private Button btnClose;
		private RichTextBox rtxtSupportInfo;
		private Container components = null;
		/// <summary>
		/// Created with this form and a key path built from the administration forms key plus
		/// DatabaseInfo, and kept for the form's lifetime.
		/// </summary>
		private FormsManager m_windowState;
		private Button btnHelp;
		/// <summary>
		/// Source of all report data; the form never creates it, and a null value gives an empty
		/// report.
		/// </summary>
		private RepositoryConnection m_refRepositoryConnection;
		private string m_ConfigurationName = string.Empty;

		#endregion

		#region Constructors, Init

		/// <summary>
		/// InitializeComponent has to run first because LocalizeForm and FillControls write to the
		/// controls it creates.
		/// </summary>
		public frmDatabaseInfo(string ConfigurationName, RepositoryConnection repositoryConnection)
		{
			this.InitializeComponent();

			this.m_windowState = new FormsManager(this, SnapinEnvironment.Singleton.AdministrationFormsRegistryKey + "\\DatabaseInfo");

			this.m_ConfigurationName = ConfigurationName;
			this.m_refRepositoryConnection = repositoryConnection;

			this.LocalizeForm();
			this.FillControls();
		}

		private void FillControls()
		{
			// Runs once from the constructor; the text is not refreshed while the form stays open.
			this.rtxtSupportInfo.Text = this.GetDatabaseInformation();
		}
		
		private void LocalizeForm()
		{
			this.btnClose.Text = StringResource.Singleton.GetString("Btn_Close");
			this.btnCopy.Text = StringResource.Singleton.GetString("Btn_Copy");
			this.btnHelp.Text = StringResource.Singleton.GetString("Btn_Help");
		}

		#endregion

		#region Disposing
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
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
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDatabaseInfo));
			this.lblDescription = new System.Windows.Forms.Label();
			this.btnCopy = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.rtxtSupportInfo = new System.Windows.Forms.RichTextBox();
			this.btnHelp = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblDescription
			// 
			resources.ApplyResources(this.lblDescription, "lblDescription");
			this.lblDescription.Name = "lblDescription";
			// 
			// btnCopy
			// 
			resources.ApplyResources(this.btnCopy, "btnCopy");
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
			// 
			// groupBox3
			// 
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// btnClose
			// 
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnClose.Name = "btnClose";
			// 
			// rtxtSupportInfo
			// 
			this.rtxtSupportInfo.AcceptsTab = true;
			resources.ApplyResources(this.rtxtSupportInfo, "rtxtSupportInfo");
			this.rtxtSupportInfo.Cursor = System.Windows.Forms.Cursors.Default;
			this.rtxtSupportInfo.Name = "rtxtSupportInfo";
			this.rtxtSupportInfo.ReadOnly = true;
			// 
			// btnHelp
			// 
			resources.ApplyResources(this.btnHelp, "btnHelp");
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// frmDatabaseInfo
			// 
			this.AcceptButton = this.btnClose;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnClose;
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.rtxtSupportInfo);
			this.Controls.Add(this.btnCopy);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.lblDescription);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDatabaseInfo";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmDatabaseInfo_HelpRequested);
			this.ResumeLayout(false);

		}
		#endregion

		#region Action Methods

		private void btnCopy_Click(object sender, System.EventArgs e)
		{
			this.Copy();
		}

        private void btnHelp_Click(object sender, System.EventArgs e)
		{
            HelpProvider.Singleton.ShowHelp(HelpTopics.ServerAdminRepories);
		}

        /// <summary>
        /// F1 pressed anywhere in the form opens the same topic as the Help button.
        /// </summary>
        private void frmDatabaseInfo_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
            HelpProvider.Singleton.ShowHelp(HelpTopics.ServerAdminRepories);
		}

		private void Copy()
		{
			// Passing false means the text is not kept on the clipboard after this process exits;
			// what is copied is the report built when the form was created.
			Clipboard.SetDataObject(this.rtxtSupportInfo.Text, false);
		}

		/// <summary>
		/// The early returns give an empty string when there is no connection, no root object, or a
		/// root that is not IDWCoreAdministration. Otherwise the sections are appended in a fixed
		/// order. Any exception stops the build and returns the text gathered so far, so a failure
		/// in the provider list still leaves the database and interface sections. SetClientReady in
		/// finally pairs with SetClientBusy on every path past that point.
		/// </summary>
		private string GetDatabaseInformation()
		{
            System.Text.StringBuilder description = new System.Text.StringBuilder();
			if (this.m_refRepositoryConnection == null || this.m_refRepositoryConnection.FlatRoot == null)
			{
				return description.ToString();
			}

            IDWCoreAdministration repositoryCAPI = this.m_refRepositoryConnection.FlatRoot as IDWCoreAdministration;
            if (repositoryCAPI == null)
            {
                return description.ToString();
            }
            DWFormsUtilities.SetClientBusy();

            try
            {
                // A null result skips the database section; each entry becomes a description line,
                // then a line such as ' Main : 3.1   created <stamp> ', then a blank line.
                IEnumerable<IDatabaseInfo> databaseInfos = repositoryCAPI.LoadDatabaseInformation();
                if (databaseInfos != null)
                {
                    foreach (IDatabaseInfo dbInfo in databaseInfos)
                    {
                        description.Append(string.Format(" {0} ", dbInfo.Description));
                        description.Append("\n");
                        description.Append(string.Format(" {0} : {1}   created {2} ", dbInfo.Name, dbInfo.Version, dbInfo.Stamp));
                        description.Append("\n\n");
                    }
                }
                description.Append(string.Format(" {0}: \n", StringResource.Singleton.GetString("Cap_SupportedInterfaces")));
                foreach (IDatabaseInterfaceInfo databaseInterface in repositoryCAPI.DatabaseInterfaces)
                {
                    description.Append(string.Format(" {0} - {1} ", databaseInterface.Name, databaseInterface.Description));
                    description.Append("\n");
                }

                description.Append("\n");
                description.Append(string.Format(" {0}: ", StringResource.Singleton.GetString("Cap_SSOLink")));
                // The root is cast to a second interface here; if it does not implement it, the
                // cast throws and the catch returns the report without the remaining sections.
                DatabaseProviderType ssoProvider = ((IDWCoreAdmin) this.m_refRepositoryConnection.FlatRoot).SSODatabaseType();
                // Provider types not listed below append nothing after the caption.
                switch (ssoProvider)
                {
                    case DatabaseProviderType.None:
                        description.Append(string.Format(" {0} ", StringResource.Singleton.GetString("Cap_NotSet")));
                        break;
                    // An Oracle link gets the Oracle caption.
                    case DatabaseProviderType.Oracle9i:
                        description.Append(string.Format(" {0} ({1})",
                                                      StringResource.Singleton.GetString("Cap_SetToOracle"),
                                                      this.GetSSOConnectionString()));
                        break;
                    case DatabaseProviderType.SqlServer2000:
                        description.Append(string.Format(" {0} ({1})",
                                                      StringResource.Singleton.GetString("Cap_SetToSQLServer"),
                                                      this.GetSSOConnectionString()));
                        break;
                }

                description.Append("\n\n");
                description.Append(string.Format(" {0} : \n", StringResource.Singleton.GetString("Cap_RegisteredSSOProviders")));

                ISsoProviderInformations providers = ((ISsoProviderManager) this.m_refRepositoryConnection.FlatRoot).Providers;

                foreach (ISsoProviderInformation provInfo in providers)
                {
                    // ExtendedInformation is preferred as the display name, and Name is the
                    // fallback when it is null or empty; a null Version prints as empty, giving '
                    // Name - ' on that line.
                    string Name = provInfo.ExtendedInformation;
                    if (string.IsNullOrEmpty(Name))
                        Name = provInfo.Name;

                    string Version = provInfo.Version ?? string.Empty;

                    description.Append(string.Format(" {0} - {1}\n", Name, Version));
                }
            }
            catch
            {
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }

            return description.ToString();
		}

		/// <summary>
		/// Reads the raw SSO connection string from the root object and strips every Password=value
		/// segment, including one trailing semicolon, ignoring case. For example, 'Data
		/// Source=db;Password=x;User Id=u' becomes 'Data Source=db;User Id=u'. Any exception,
		/// including a null raw string reaching Regex.Replace, leaves the result empty.
		/// </summary>
		private string GetSSOConnectionString()
		{
			string ssoConnectionString = string.Empty;
			IDWCoreAdmin repositoryCAPI = (IDWCoreAdmin)this.m_refRepositoryConnection.FlatRoot;
			if (repositoryCAPI != null)
			{
				try
				{
					string rawString = repositoryCAPI.SSOConnectionString();
					ssoConnectionString = System.Text.RegularExpressions.Regex.Replace(
						rawString, "Password=[^;]{0,};{0,1}", string.Empty,
						System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				}
				catch (Exception)
				{
				}
			}

			return ssoConnectionString;
		}

		#endregion

	}
}
