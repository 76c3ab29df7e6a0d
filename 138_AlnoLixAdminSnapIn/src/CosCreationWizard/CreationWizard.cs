/*
 * Guides the user through a series of pages, then creates a common object store database on a
 * worker thread and registers it in the snap-in. Each page is a UserControl created by reflection
 * from an attribute on its WizardPage enum member and kept in an array indexed by that value.
 * ShowPage swaps pages in the panel and passes the shared m_Result from each page to the next.
 * Finishing on the CreationEnd page starts a SQL Server or Oracle creation thread, which marshals
 * back through Invoke to DataBaseCreated. On success, RegisterCOS adds and saves a registration,
 * optionally renames the Admin user, registers SSO providers, stores logon data and inserts a tree
 * node.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using AlnoLix.Controls;
using AlnoLix.Resource;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Administration;
using AlnoLix.ProviderODP;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.Log;
using ZalneZa.Repository.Sso;
using AlnoLix.ServerLibrary;

namespace AlnoLix.Admin.SnapIn.CosCreationWizard
{
	/// <summary>
	/// Create a new object store wizard
	/// </summary>
	public class CreationWizard : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.Button btnBack;
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Panel pnlPage;
		private System.Windows.Forms.GroupBox buttonSplitter;

		private DWCoreConnectionStringBuilderBase conStringBuilder;

		/// <summary>
		/// Indexed by WizardPage values and sized PageCount. The slot for Unknown, and any member
		/// without a page attribute, stays null.
		/// </summary>
		private System.Windows.Forms.UserControl[] m_WizardPages = new System.Windows.Forms.UserControl[(int)WizardPage.PageCount];
		/// <summary>
		/// Shared state of the wizard. It is passed to each page's Initialize and replaced by that
		/// page's Result when the page is left, and it is finally read by the creation and
		/// registration code.
		/// </summary>
		private WizardResult m_Result = new WizardResult();
		private DWCoreTreeWrapperBase m_refDWCoreTreeWrapperBase;
		/// <summary>
		/// Set by the worker thread on failure and rethrown on the UI thread by DataBaseCreated, so
		/// the error reaches the message stack there.
		/// </summary>
		private Exception m_DBException = null; 

		private System.ComponentModel.Container components = null;
		private System.Threading.Thread m_CreateDB = null;
		private CreationEndPage m_EndPage = null;
		/// <summary>
		/// True while a creation thread runs; CreationWizard_Closing cancels any close attempt
		/// while it is set.
		/// </summary>
		private bool m_DBCreateInProgress = false;
		/// <summary>
		/// Set once creation succeeded; from then on Next acts as an OK button that closes the
		/// form.
		/// </summary>
		private bool m_DBCreateFinished = false;
		private delegate void CreateDBComplete(bool bSuccess);
		/// <summary>
		/// Called through Control.Invoke from the worker thread so that DataBaseCreated touches the
		/// controls only on the UI thread.
		/// </summary>
		private CreateDBComplete m_CreateDBComplete = null;
		/// <summary>
		/// Unknown until the first ShowPage; while it is Unknown there is no outgoing page to
		/// collect a result from or remove.
		/// </summary>
		private WizardPage m_CurrentPage = WizardPage.Unknown;

		/// <summary>
		/// Create a new object store wizard
		/// </summary>
		public CreationWizard(CommonObjectStoresNode commonObjectStoresNode)
		{
			InitializeComponent();

			// The page panel fills the client area above the group box that separates the buttons.
			pnlPage.Location = new System.Drawing.Point(0, 0);
			pnlPage.Width = ClientRectangle.Width;
			pnlPage.Height = buttonSplitter.Location.Y;

			btnNext.Text = StringResource.Singleton.GetString("Btn_Next") + " >";
			btnHelp.Text = StringResource.Singleton.GetString("Btn_Help");
			btnBack.Text = "< " + StringResource.Singleton.GetString("Btn_Back");
			btnCancel.Text = StringResource.Singleton.GetString("Btn_Cancel");

			// Must be set before InitializeWizardPages, because ShowPage(Welcome) hands m_Result
			// to the first page's Initialize.
			m_Result.CommonObjectStoresNode = commonObjectStoresNode;

			InitializeWizardPages();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreationWizard));
			this.btnHelp = new System.Windows.Forms.Button();
			this.btnBack = new System.Windows.Forms.Button();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.pnlPage = new System.Windows.Forms.Panel();
			this.buttonSplitter = new System.Windows.Forms.GroupBox();
			this.SuspendLayout();
			// 
			// btnHelp
			// 
			resources.ApplyResources(this.btnHelp, "btnHelp");
			this.btnHelp.Name = "btnHelp";
			// 
			// btnBack
			// 
			resources.ApplyResources(this.btnBack, "btnBack");
			this.btnBack.Name = "btnBack";
			this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
			// 
			// btnNext
			// 
			resources.ApplyResources(this.btnNext, "btnNext");
			this.btnNext.Name = "btnNext";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			// 
			// pnlPage
			// 
			resources.ApplyResources(this.pnlPage, "pnlPage");
			this.pnlPage.Name = "pnlPage";
			// 
			// buttonSplitter
			// 
			resources.ApplyResources(this.buttonSplitter, "buttonSplitter");
			this.buttonSplitter.Name = "buttonSplitter";
			this.buttonSplitter.TabStop = false;
			// 
			// CreationWizard
			// 
			this.AcceptButton = this.btnNext;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.buttonSplitter);
			this.Controls.Add(this.pnlPage);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.btnBack);
			this.Controls.Add(this.btnHelp);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CreationWizard";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.CreationWizard_Closing);
			this.ResumeLayout(false);
		}

		#endregion

		private void InitializeWizardPages()
		{
			// Unknown and PageCount are bounds, not pages, so only the values strictly between
			// them are instantiated.
			for (int idx = ((int)(WizardPage.Unknown)) + 1; idx < (int)(WizardPage.PageCount); idx++)
			{
				Type pageType = GetWizardPageType((WizardPage)idx);
				if (pageType != null)
				{
					// Assembly.CreateInstance with a type name uses the public parameterless
					// constructor of the page type.
					m_WizardPages[idx] = (UserControl)pageType.Assembly.CreateInstance(pageType.FullName);
					m_WizardPages[idx].Dock = DockStyle.Fill;
				}
			}

			ShowPage(WizardPage.Welcome);
		}

		/// <summary>
		/// Scans the public static fields of the WizardPage enum, which are its members, for a
		/// WizardPageAttribute and returns the page type of the member equal to wizardPage. Returns
		/// null if no member matches. The attribute type must match exactly, so a subclass of the
		/// attribute is not recognized.
		/// </summary>
		private System.Type GetWizardPageType(WizardPage wizardPage)
		{
			Type wizardPageType = typeof(WizardPage);

			foreach (System.Reflection.FieldInfo fi in wizardPageType.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
			{
				object[] attributes = fi.GetCustomAttributes(false);

				for (int j = 0; j < attributes.Length; j++)
				{
					if (attributes[j].GetType() == typeof(WizardPageAttribute))
					{
						if (wizardPage == (WizardPage)fi.GetValue(fi))
						{
							return ((WizardPageAttribute)attributes[j]).WizardPageType;
						}
					}
				}
			}

			return null;
		}

		internal void ShowPage(WizardPage page)
		{
			// Showing the page that is already current does nothing, so its Initialize is not run
			// again.
			if (m_CurrentPage != page)
			{
				if (m_CurrentPage != WizardPage.Unknown)
				{
					// The outgoing page's result is collected before it is removed, so its edits
					// reach the next page's Initialize.
					IWizardPage wizardPage = (IWizardPage)m_WizardPages[(int)m_CurrentPage];
					m_Result = wizardPage.Result;

					pnlPage.Controls.Remove(m_WizardPages[(int)m_CurrentPage]);
				}

				switch (page)
				{
				// The bound values have no page, so nothing is added to the panel.
				case WizardPage.Unknown:
				case WizardPage.PageCount:
					break;
				default:
					m_WizardPages[(int)page].Dock = DockStyle.Fill;
					pnlPage.Controls.Add(m_WizardPages[(int)page]);
				
					((IWizardPage)m_WizardPages[(int)page]).Initialize(m_Result);

					m_CurrentPage = page;

					// SetButtonState reads m_CurrentPage, so it has to run after the assignment.
					SetButtonState();
					break;
				}
			}
		}
		#region Events

		private void btnNext_Click(object sender, System.EventArgs e)
		{
			// After a successful creation, the Next button reads OK and only closes the form.
			if (m_DBCreateFinished)
			{
				Close();
			}
			else
			{
				IWizardPage page = (IWizardPage)m_WizardPages[(int)m_CurrentPage];

				// An invalid page keeps the wizard where it is.
				if (page.IsValid)
				{
					if (page.IsLastPage)
					{
						// The last page is never left through ShowPage, so its result is taken
						// here before execution.
						m_Result = page.Result;
						Execute();
					}
					else
					{
						btnNext.Focus();
						ShowPage(page.NextPage);
					}
				}
			}
		}

		private void btnBack_Click(object sender, System.EventArgs e)
		{
			IWizardPage page = (IWizardPage)m_WizardPages[(int)m_CurrentPage];
			
			btnBack.Focus();
			ShowPage(page.PreviousPage);
		}

		private void SetButtonState()
		{
			// Back is disabled only on the Welcome page.
			btnBack.Enabled = (m_CurrentPage != WizardPage.Welcome);

			IWizardPage wizardPage = (IWizardPage)m_WizardPages[(int)m_CurrentPage];
			if (wizardPage.IsLastPage)
			{
				btnNext.Text = StringResource.Singleton.GetString("Btn_Finish");
			}
			else
			{
				btnNext.Text = StringResource.Singleton.GetString("Btn_Next") + " >";
			}
		}
		#endregion

		#region DB creation

		private void Execute()
		{
			string info = StringResource.Singleton.GetString("Msg_CreateCOS_Wait");
			SetButtonState();
			// Only the CreationEnd page starts creation; a different last page just refreshes the
			// buttons. The wait message is formatted with the target database name.
			if( m_CurrentPage == WizardPage.CreationEnd )
			{
				m_CreateDBComplete = new CreateDBComplete( DataBaseCreated );
				m_EndPage = (CreationEndPage)m_WizardPages[ (int)(m_CurrentPage) ];
				m_EndPage.SetDescription( string.Format(info, m_Result.DatabaseIndicateDatabaseName) );
				CreateDB();    
			}
		}

		private DWCoreConnectionStringBuilderBase GetSqlServerConnectionString(bool useMasterDatabase)
		{
			// Changes the shared builder in m_Result. Creation connects with master as catalog,
			// while RegisterCOS passes false so the catalog becomes the new database name.
			m_Result.ConnectionString.InitialCatalog = useMasterDatabase ? "master" : m_Result.DatabaseIndicateDatabaseName;
			return m_Result.ConnectionString;
		}

		/// <summary>
		/// With true, the builder keeps the credentials already entered. With false, UserID and
		/// Password are overwritten with the schema owner's, which stays in effect on the shared
		/// builder.
		/// </summary>
		private DWCoreConnectionStringBuilderBase GetOracleConnectionString(bool withSystemAdmin)
		{
			if (withSystemAdmin)
			{
				return m_Result.ConnectionString;
			}
			m_Result.ConnectionString.UserID = m_Result.OracleDatabaseSchema;
			m_Result.ConnectionString.Password = m_Result.OracleSchemaPassword;
			return m_Result.ConnectionString;
		}

		#region Create DB thread
		
		/// <summary> 
		/// Create new Database object
		/// </summary>
		private void CreateDB()
		{
			try
			{
				// m_EndPage is set only by Execute on the CreationEnd page.
				if (m_EndPage != null)
				{
					// All buttons stay disabled while the thread runs; DataBaseCreated enables
					// them again.
					btnBack.Enabled = false;
					btnCancel.Enabled = false;
					btnNext.Enabled = false;
					btnHelp.Enabled = false;

					m_EndPage.ShowBusyBar();			

					// Every provider type other than SqlServer2000 takes the Oracle path.
					if (m_Result.DatabaseType == DatabaseProviderType.SqlServer2000)
					{
						m_CreateDB = new System.Threading.Thread(new System.Threading.ThreadStart(Create_SqlDatabase));
					}
					else
					{
						m_CreateDB = new System.Threading.Thread(new System.Threading.ThreadStart(Create_OracleDatabase));
					}

					m_CreateDB.Name = "Create CommonObjectStore Database";
					m_CreateDB.Start();
				}
			}
			catch
			{
				// A failure to start the thread is reported synchronously through the same
				// completion handler.
				DataBaseCreated(false);  // database creation failed
			}
		}

		private void Create_SqlDatabase()
		{
			bool bResult = false;

			try
			{
				m_DBCreateInProgress = true;
				
				conStringBuilder = GetSqlServerConnectionString(true);
				ISqlServerAdministration sqlAdmin = (ISqlServerAdministration)Administration.DatabaseAdministration(conStringBuilder, DatabaseProviderType.SqlServer2000, String.Empty);
				// Script mode builds the schema from the script file; otherwise the given data
				// file is attached under the database name.
				if (m_Result.SQLFileType == SQLFileType.Script)
				{
					sqlAdmin.CreateSchema(m_Result.DatabaseIndicateDatabaseName, m_Result.SQLScriptFile, !(m_Result.DatabaseNew));
				}
				else
				{
					sqlAdmin.AttachDatabaseFile(m_Result.DatabaseIndicateDatabaseName, m_Result.SQLMdfFile);
				}
				bResult = true;
			}
			catch (DWCoreDatabaseException sqlExc)
			{
				// Database exceptions are only kept for display; other exceptions are also logged
				// below unless they are DWCoreExceptions.
				m_DBException = sqlExc;
				bResult = false;
			}
			catch (Exception anyExc)
			{
				if ((anyExc as DWCoreException) == null)
				{
					LOG.WriteError(anyExc);
				}
				m_DBException = anyExc;
				bResult = false;
			}
			finally
			{
				try
				{
					if (m_CreateDB.Join(50) == false)
					{
						m_CreateDB.Abort();
					}
				}
				catch (ThreadAbortException)
				{
				}
				finally
				{
					// Invoke blocks until DataBaseCreated has finished on the UI thread, including
					// registration, and the in-progress flag is cleared only afterwards, so the
					// form cannot be closed during registration.
					Invoke(m_CreateDBComplete, new object[] { bResult });
					m_DBCreateInProgress = false;
				}
			}
		}

		private void Create_OracleDatabase()
		{
			bool bResult = false;

			try
			{
				m_DBCreateInProgress = true;

				// The Oracle administration object comes prepared in m_Result; it is initialized,
				// used to create the schema in the given tablespace, and then closed.
				IOracleServerAdministration orclAdmin = m_Result.IOracleAdmin;
				orclAdmin.Init(String.Empty);
				orclAdmin.CreateSchema(m_Result.OracleDatabaseFile, m_Result.OracleDatabaseSchema, m_Result.OracleSchemaPassword, m_Result.OracleDatabaseTablespace, false);
				orclAdmin.Close();
				bResult = true;
			}
			catch (Exception anyExc)
			{
				if ((anyExc as DWCoreException) == null)
				{
					LOG.WriteError(anyExc);
				}
				m_DBException = anyExc;
				bResult = false;
			}
			finally
			{
				try
				{
					if (m_CreateDB.Join(50) == false)
					{
						m_CreateDB.Abort();
					}
				}
				catch (ThreadAbortException)
				{
				}
				finally
				{
					Invoke(m_CreateDBComplete, new object[] { bResult });
					m_DBCreateInProgress = false;
				}
			}
		}
		#endregion

		/// <summary>
		/// DatabaseCreatedEventHandler
		/// </summary>
        private void DataBaseCreated(bool bSucceeded)
        {
            try
            {
                if (bSucceeded)
                {
                    m_EndPage.HideBusyBar();
                    m_EndPage.SetDescription(StringResource.Singleton.GetStringWithReplace("Msg_Create_COS_DB_Succeeded"));

                    // Registration runs before Next is enabled again, and it reports its own
                    // errors, so a registration problem does not mark the creation as failed.
                    RegisterCOS();

                    btnNext.Text = StringResource.Singleton.GetString("Btn_OK");
                    btnNext.Enabled = true;
                    m_DBCreateFinished = true;
                }
                else
                {
                    // On failure the buttons are enabled again so the user can go back and change
                    // the inputs.
                    m_EndPage.HideBusyBar();

                    btnBack.Enabled = true;
                    btnCancel.Enabled = true;
                    btnNext.Enabled = true;
                    btnHelp.Enabled = true;

                    if (m_DBException != null)
                    {
                        // Rethrown so the handler below shows it and closes the wizard. Without a
                        // stored exception, the wizard just stays open with the buttons enabled.
                        throw m_DBException;
                    }
                }
            }
            catch (Exception anyExc)
            {
                // This handler also catches anything thrown on the success path outside
                // RegisterCOS's own handlers.
                SnapinEnvironment.Singleton.MessageStack.Add(anyExc);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin_Forms.Error_CreateRepositoryDB);
                Close();
            }
        }
				
		/// <summary>
		/// Register CommonObjectStore
		/// </summary>
		private void RegisterCOS()
		{
			DWCoreConnectionStringBuilderBase newConStringBuilder;
			// The builder is switched from the creation settings to the new store: the SQL catalog
			// becomes the database name, and Oracle uses the schema credentials.
			if (m_Result.DatabaseType == DatabaseProviderType.SqlServer2000)
			{
				newConStringBuilder = GetSqlServerConnectionString(false);
			}
			else
			{
				newConStringBuilder = GetOracleConnectionString(false);
			}

			// get the databaseregistry entry
			IRepositoryDatabase repoDb = newConStringBuilder.GetDatabase("PrimaryConnection", string.Empty, true, true) as IRepositoryDatabase;

			// The registration is added and the configuration saved before any login, because the
			// logins below use repoReg.
			IRepositoryRegistration repoReg = m_Result.Configuration.Registrations.Add(m_Result.RegistrationName, repoDb);
			repoReg.Description = m_Result.RegistrationDescription;

			m_Result.Configuration.Save();

			RepositoryConnection repC = new RepositoryConnection(repoReg, Guid.Empty, m_Result.CosUserName, m_Result.CosPassword);
			try
			{
				// With a password, the Admin account is logged in with an empty password, renamed
				// and given the chosen credentials, and SSO providers are registered in the same
				// session. Without a password, Admin is left as is, and only SSO providers are
				// registered, if any were chosen.
				if (!string.IsNullOrEmpty(m_Result.CosPassword))
				{
					AlnoLix.Tree.Root rt = new AlnoLix.Tree.Root();

					// If the login fails, the renaming and provider registration are skipped
					// without a message.
					if (rt.Login(repoReg, "Admin", string.Empty))
					{
						// now modify the user name and password
						AlnoLix.Tree.SsoManualUser usr = rt.SsoManagement.ManualUsers["Admin"];

						if (usr != null)
						{
							// The user is checked out before the name and password change and
							// checked in afterwards.
							usr.Checkout(true);
							usr.Name = m_Result.CosUserName;
							usr.Password = m_Result.CosPassword;
							usr.Checkin(true);
						}

						if(m_Result.AuthSystems.Count > 0)
						{
							RegisterSsoProvider(repC, rt);
						}
						
                        rt.Logout();
					}
				}
				// register all authentication systems
				else if(m_Result.AuthSystems.Count > 0)
				{
					AlnoLix.Tree.Root refTreeRoot = new AlnoLix.Tree.Root();

					if (refTreeRoot.Login(repoReg, "Admin", string.Empty))
					{
						RegisterSsoProvider(repC, refTreeRoot);

						refTreeRoot.Logout();
					}
				}

				// Errors in this block are reported to the user. The authentication update and
				// the tree node below still run.
				repC.RegistrationLogin();
			}
			catch (Exception exAny)
			{
				if ((exAny as DWCoreException) == null)
				{
					LOG.WriteError(exAny);
				}
				SnapinEnvironment.Singleton.MessageStack.Add(exAny);
				SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin_Forms.Error_CosRegistrationFailedRegisterAnway);
			}
			// Runs whether or not the logins above succeeded.
			repC.UpdateAuthenticationSystems(true);
			RememberAuthenticationInfo();

			// Create the repository root node.
			try
			{
				// create and add repository node.
				RepositoryNode rn = new RepositoryNode(repC, m_Result.CommonObjectStoresNode, repoReg);
				// A failure here is reported, but the saved registration stays in the
				// configuration.
				rn.MMCNode.Insert(m_Result.CommonObjectStoresNode.BaseNode, true);
			}
			catch (Exception exAny)
			{
				SnapinEnvironment.Singleton.MessageStack.Add(exAny);
				SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin_Forms.Error_CreateRegistration);
			}
		}

		/// <summary>
		/// Register Sso provider
		/// </summary>
		private void RegisterSsoProvider(RepositoryConnection repoConnect, AlnoLix.Tree.Root rt)
		{
			try
			{
				// The wrapper over the logged-in root lists the providers already registered.
				m_refDWCoreTreeWrapperBase = new DWCoreTreeWrapperBase(rt);

				foreach (string provName in m_Result.AuthSystems)
				{
					// Providers other than the Windows SSO provider are registered directly.
					if (provName != SsoDefinition.WindowsSsoProviderDisplayName)
					{
						RegisterSingleProvider(provName, rt);
					}
					else
					{
						// For the Windows provider, each existing third-party provider with the
						// same display name is unregistered and then registered again. If none
						// exists, the provider is registered once.
						bool isNewDwLatestVersion = true;
						foreach (SsoProviderWrapper p in m_refDWCoreTreeWrapperBase.Providers)
						{
							if (p.IsThirdPartyProvider
								&& p.DisplayName == SsoDefinition.WindowsSsoProviderDisplayName)
							{
								isNewDwLatestVersion = false;
								UnRegisterSingleProvider(rt, p);
								RegisterSingleProvider(provName, rt);				
							}
						}
						if (isNewDwLatestVersion)
						{
							RegisterSingleProvider(provName, rt);
						}
					}					
				}
			}
			catch (Exception exAny)
			{
				SnapinEnvironment.Singleton.MessageStack.Add(exAny);
				SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin_Forms.Error_RegisterSSOProvider);
			}
		}

		/// <summary>
		/// Single Sso provider 
		/// </summary>
		/// <param name="provName">provider name</param>
		/// <param name="rt">root</param>
		private void RegisterSingleProvider(string provName, AlnoLix.Tree.Root rt)
		{
			try
			{
				// Errors are reported per provider, so the remaining providers are still
				// processed.
				rt.SsoManagement.RegisterSsoProvider(m_Result.AuthSystemsPath, provName);							
			}
			catch(Exception exAny)
			{
				SnapinEnvironment.Singleton.MessageStack.Add(exAny);
				SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin_Forms.Error_RegisterSSOProvider);
			}
		}

		/// <summary>
		/// Unregister single Sso provider 
		/// </summary>
		/// <param name="rt">root</param>
		/// <param name="providerWrapper">provider</param>
        private void UnRegisterSingleProvider(AlnoLix.Tree.Root rt, SsoProviderWrapper providerWrapper)
		{
			try
			{
				// The provider is looked up by its ID in the root's own provider collection.
				rt.SsoManagement.UnregisterSsoProvider(rt.SsoManagement.Providers[providerWrapper.ID]);
			}
			catch(Exception exAny)
			{
				SnapinEnvironment.Singleton.MessageStack.Add(exAny);
				SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin_Forms.Error_UnregisterSSOProvider);
			}
		}

		/// <summary>
		/// judge whether the dll file is the new version
		/// </summary>
		/// <param name="oldVersion">old version</param>
		/// <param name="newVersion">new version</param>
		/// <returns></returns>
		private bool isNewerVersion(string oldVersion,string newVersion)
		{
			// Compares the dot-separated numeric parts from left to right. For example, with
			// "1.2.3" against "1.10.0", 2 < 10 gives true. Only as many parts as oldVersion has
			// are compared, so "1.2" against "1.2.5" gives false.
			if (oldVersion == newVersion)
			{
				return false;
			}

			string[] oldVersions = oldVersion.Split('.');
			string[] newVersions = newVersion.Split('.');
			for (int i = 0; i < oldVersions.Length ; i++)
			{ 
				if ( int.Parse(oldVersions[i]) < int.Parse(newVersions[i]) )
				{				
					return true;
				}
				else if ( int.Parse(oldVersions[i]) > int.Parse(newVersions[i]) )
				{
					return false;		
				}
			}
			return false;
		}
		#endregion

		/// <summary>
		/// Remember user and optional password and store it in the registry
		/// </summary>
		private void RememberAuthenticationInfo()
		{
			// Remember user information if requested.
			if( m_Result.SaveCOSLogonData )
			{
				// Runs only when the user asked to save the logon data. Save errors are logged
				// unless they are DWCoreExceptions, and they are never shown to the user.
				AuthenticationRegistryManager authRegManager = new AuthenticationRegistryManager();
				try
				{
					// The registration is found by the name that RegisterCOS added to the
					// configuration.
					authRegManager.TrySave( Guid.Empty, m_Result.CosUserName, m_Result.CosPassword, m_Result.SaveCOSLogonData, m_Result.Configuration.Registrations[m_Result.RegistrationName]);
				}
				catch( Exception anyExc )
				{
					if ((anyExc as DWCoreException) == null)
					{
						LOG.WriteError(anyExc);
					}
				}
			}
		}

		/// <summary>
		/// prevent closing of window while creation / update of database takes place
		/// </summary>
		private void CreationWizard_Closing(object sender, CancelEventArgs e)
		{
			// Closing is cancelled only while the creation thread's flag is set.
			if (m_DBCreateInProgress)
			{
				e.Cancel = true;
			}
		}

	}
}
