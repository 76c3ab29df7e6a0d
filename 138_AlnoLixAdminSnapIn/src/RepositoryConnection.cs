/*
 * Keeps one administrator session against a repository: the credentials, the chosen SSO provider,
 * the registration store that supplies the database, and a tree Root that does the actual login,
 * logout and permission checks. Login and RegistrationLogin pick a Root login overload by whether
 * the provider guid is empty, then run checks that can end the session again. Login also drives
 * the server-version, schema and database-update dialogs. LogOut clears the connected flag, and
 * the permission and flat-root properties read that flag to return false or null. Other members
 * delete the database, refresh the allowed authentication systems and wrap per-object permission
 * queries.
 */
#region using directives
using System;
using ZalneZa.Common.Extenders;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalneZa.Repository;
using ZalneZa.Repository.Sso;
using QuateTo.Controls;
using QuateTo.Resources;
using QuateTo.Tools.Authentication;
using AlnoLix.Controls;
using AlnoLix.Global;
using AlnoLix.Resource;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Administration;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.SSO;
using AlnoLix.Tree;
using DatabaseProviderType = AlnoLix.Tools.Configuration.DatabaseProviderType;
using ConfigurationFactory = AlnoLix.Tools.Configuration.ConfigurationFactory;

#endregion using directives

namespace AlnoLix.Admin.SnapIn
{
	/// <summary>
	/// Holds the login state and the tree root of a repository connection.
	/// </summary>
	public class RepositoryConnection
	{
		#region Own Properties

		/// <summary>
		/// Set only by the login methods and cleared by LogOut and the error paths; it gates
		/// FlatRoot, FlatRootSso and the rights properties.
		/// </summary>
		private bool m_blnLoggedIn;
		/// <summary>
		/// Guid.Empty means the built-in user and password login; any other value must match the
		/// ProviderType of a registered custom SSO provider.
		/// </summary>
		private Guid m_guidProvider;
		/// <summary>
		/// Only stored and returned through SavePassword; InitializeFrom does not copy it.
		/// </summary>
		private bool m_blnSavePassword;

		private string m_strUserName = string.Empty;
		private string m_strPassword = string.Empty;


		//CommonObjectStore:	Singletion instance of the application configuration
		//					Contains parameters like DB-connection, Culture infos
		//					and information, which are only relevant for the SnapIn like localization of the tree.

		private IRepositoryRegistration m_refCommonObjectStore;

		//TreeRoot:			Tree Root and Parent for all DWCore Objects stored in the repository database
		private Root m_objTreeRoot;

		// Datenbank Root Knoten
		private IDWCoreDataObject m_objFlatRoot = null;

		// DBRoot f\u00FCr SSO
		private IDWCoreDataObject m_objFlatRootSso = null;

		#endregion Own Properties

		/// <summary>
		/// Only stores the arguments and builds a fresh Root; no connection is made until one of
		/// the login methods runs.
		/// </summary>
		public RepositoryConnection(IRepositoryRegistration commonobjectstore, Guid providerID, string cosUserName, string cosPassword)
		{
			Initialize(commonobjectstore, providerID, cosUserName, cosPassword);
		}

		private void Initialize(IRepositoryRegistration commonobjectstore, Guid providerID, string cosUserName, string cosPassword)
		{
			m_refCommonObjectStore = commonobjectstore;

			m_guidProvider		 = providerID;
			m_strUserName        = cosUserName;
			m_strPassword        = cosPassword;

			//Tree-View
			m_objTreeRoot = null;
			// A new Root is created with database updates allowed before any login call uses it.
			m_objTreeRoot = new Root();
			m_objTreeRoot.AllowDatabaseUpdate();

			// Datenbank Root Knoten
			m_blnLoggedIn = false;
		}

        /// <summary>
        /// Deep-copy of the repository connection
        /// </summary>
        /// <param name="repoConnection">Object to be copied</param>
        /// <param name="keepCos">If specified to 'true', the COS-object will not be overwritten</param>
        public void InitializeFrom(RepositoryConnection repoConnection, bool keepCos)
        {
            // Copies field by field: the Root and both flat-root objects become shared references
            // with the source, so a LogOut on either connection acts on the same tree.
            // SavePassword is not copied.
            this.m_blnLoggedIn = repoConnection.m_blnLoggedIn;
            this.m_guidProvider = repoConnection.m_guidProvider;
            this.m_strUserName = repoConnection.m_strUserName;
            this.m_strPassword = repoConnection.m_strPassword;
            // With keepCos true this instance keeps its own registration store while taking the
            // other's Root and credentials.
            if (!keepCos)
            {
                this.m_refCommonObjectStore = repoConnection.m_refCommonObjectStore;
            }
            this.m_objTreeRoot = repoConnection.m_objTreeRoot;
            this.m_objFlatRoot = repoConnection.m_objFlatRoot;
            this.m_objFlatRootSso = repoConnection.m_objFlatRootSso;
        }

		/// <summary>
		/// Returns true when the provider differs, or when the user name differs ignoring case, or
		/// when the password differs with case. Example: same provider, "Admin"/"pw" against
		/// "admin"/"pw" gives false; against "admin"/"PW" gives true.
		/// </summary>
		public bool DidAuthenticationInfoChange(Guid providerID, string userName, string password)
		{
			if (this.m_guidProvider == providerID)
			{
				if (string.Compare(this.m_strUserName, userName, true) != 0 ||
					string.Compare(this.m_strPassword, password, false) != 0)
				{
					return true;
				}
				return false;
			}
			return true;
		}

//************************************************************************************
//* Login
//************************************************************************************
		public void Login()
		{
			// The flag is cleared first, so a failed or throwing login leaves Connected false;
			// every later check runs only while the flag is still set.
			try
            {
				this.m_blnLoggedIn = false;
                // An empty provider guid selects the plain Root login for the
                // repository-administration application key.
                if (m_guidProvider == Guid.Empty)
					{
					//Berechtigung f\u00FCr diese Anwendung
					this.m_blnLoggedIn = m_objTreeRoot.Login(m_refCommonObjectStore, 
                        this.m_strUserName,
                        this.m_strPassword,
						RegisteredApplicationKeys.RepositoryAdministration);
				} 
				else 
				{
					bool blndone = false;
					// Uses the first registered custom SSO provider whose type equals the stored
					// guid; the loop stops there.
					foreach(ISsoProviderInformation provider in Root.GetCustomSsoProviders(m_refCommonObjectStore)) 
					{
						if (provider.ProviderType == m_guidProvider) 
						{
							blndone = true;
							this.m_blnLoggedIn = m_objTreeRoot.Login(m_refCommonObjectStore, provider, 
                                this.m_strUserName, 
                                this.m_strPassword, 
                                null,
								RegisteredApplicationKeys.RepositoryAdministration);
							break;
						}
					}

					if (blndone == false) 
					{
                        // No matching provider: the message carries the guid in upper case, and
                        // the outer catch clears the flag before rethrowing.
                        throw new Exception(((UICultureResourceManager)StringResource.Singleton).GetStringWithReplace("Msg_Sso_NoProviderWithThisGuid", 
                            m_guidProvider.ToString().ToUpper()));
					}
				}

                if (this.m_blnLoggedIn)
                {
                    // A root that asks for an SSO-link reset ends the session unless the user
                    // holds the inherited AdministerSSOLink permission; the logout clears the flag
                    // that the expiry warning below depends on.
                    if (m_objTreeRoot.ResetSsoLink && false == m_objTreeRoot.GetInheritedPermission(PermissionID.RepositoryPermission.AdministerSSOLink))
                    {
                        this.LogOut();
                    }

                    //serverversion zu alt
                    if (ServerVersionOK() == false)
                    {
                        // ServerVersionOK has already informed the user; UpdateDB is switched off
                        // and the session ends. The schema and out-of-date checks below sit in the
                        // same else-if chain, so they are skipped.
                        CommonObjectStore.Database.UpdateDB = false;
                        this.LogOut();
                        m_blnLoggedIn = false;
                    }


                    // Check the Schema 
                    else if (CommonObjectStore.Database.IsDBSchemaNewer == true)
                    {
                        // A database schema newer than this client is kept open only when the user
                        // answers Yes; any other answer logs out.
                        if (SnapinEnvironment.Singleton.Messages.Question(
                            Strings_Snapin_Forms.Question_NewerDBSchema.RTranslate(),
                                CommonObjectStore.Database.OldDBShemaVersion, 
                                DWCoreDefinition.DatabaseVersion.SchemaVersion) == QuestionResult.Yes)
                        {
                            //nothing to do
                        } 
                        else
                        {
                            this.LogOut();
                            this.m_blnLoggedIn = false;
                        }
                    }
                    else if (CommonObjectStore.Database.IsOutOfDate == true)
				    {
					    // The administration object is used here only to read host and instance
					    // names for the question text.
					    IDatabaseAdministration objDBAdmin = null;
					    string strDBName;

					    objDBAdmin = Administration.DatabaseAdministration(this.ConnectionString, DatabaseProviderType,
						    SnapinEnvironment.Singleton.SnapinSubCulture);

					    // Builds host name plus the instance part from the last backslash on, so
					    // "srv" and "ORA\PROD" give "srv\PROD"; for SQL Server the instance name
					    // is taken as it is.
					    string strName = (DatabaseProviderType == DatabaseProviderType.SQLServer) ? objDBAdmin.InstanceName : objDBAdmin.HostName + objDBAdmin.InstanceName.Substring(objDBAdmin.InstanceName.LastIndexOf('\\'));
					    // SqlServer2000 shows the plain instance name; every provider other than
					    // SqlServer2000 gets the Oracle label in the question.
					    strDBName = (DatabaseProviderType == DatabaseProviderType.SqlServer2000) ? objDBAdmin.InstanceName : strName;

					    // Frage: DB ist nicht auf dem letztem Stand wollen Sie updaten
					    if (SnapinEnvironment.Singleton.Messages.Question(
						    Strings_Snapin_Forms.Question_DBOutOfDate.RTranslate(), 
						    strDBName, 
						    (DatabaseProviderType == DatabaseProviderType.SqlServer2000) ? Strings.SQLServer : Strings.Oracle, 
                            CommonObjectStore.Database.OldDBShemaVersion, 
                            DWCoreDefinition.DatabaseVersion.SchemaVersion) != QuestionResult.Yes)
					    {
						    // Declining the update leaves the database untouched and ends the
						    // session.
						    CommonObjectStore.Database.UpdateDB = false;
						    this.LogOut();
						    this.m_blnLoggedIn = false;
					    }
					    else
					    {
                            // UpdateDB is set before the rights check, so it stays true even when
                            // the user turns out not to be an SSO administrator.
                            CommonObjectStore.Database.UpdateDB = true;

                            // Update is allowed only for SSO administrators

                            if (m_objTreeRoot.SsoManagement.HasAdminRight())
                            {
                                try
                                {
                                    // open update page without check anything
                                    frmUpdateDatabase myForm = new frmUpdateDatabase(this.m_refCommonObjectStore,
                                        SnapinEnvironment.Singleton.ProductName, null, null, TreeRoot);

                                    // The session is closed before the update dialog runs; Cancel
                                    // leaves the database marked out of date and the connection
                                    // down.
                                    this.LogOut();
                                    if (myForm.ShowDialog() == DialogResult.Cancel)
                                    {
                                        CommonObjectStore.Database.IsOutOfDate = true;

                                        //not logged in
                                        this.m_blnLoggedIn = false;
                                    }
                                    else
                                    {
                                        CommonObjectStore.Database.IsOutOfDate = false;
                                        // Clearing the out-of-date flag first keeps the recursive
                                        // Login from entering this branch again on the flag set
                                        // here.
                                        this.Login();
                                        // The connected flag keeps the value set by the nested
                                        // login.
                                        // SSO providers are refreshed only after the new login, so
                                        // they are read from the updated database.
                                        myForm.UpdateSsoProviders();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failure while building or showing the dialog, in the
                                    // nested login or in the provider refresh marks the database
                                    // out of date again, ends the session and reports the error
                                    // instead of throwing.
                                    CommonObjectStore.Database.IsOutOfDate = true;
                                    this.LogOut();
                                    this.m_blnLoggedIn = false;
                                    SnapinEnvironment.Singleton.MessageStack.Add(ex);
                                    SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin_Forms.Error_UpdateDB);
                                }
                            }
                            else
                            {
                                // Users without SSO admin rights get an error naming them and the
                                // store; the empty exception that follows reaches the outer catch,
                                // which clears the flag and rethrows, so the caller also sees a
                                // failure.
                                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin_Forms.Error_No_Admin_Rights,
                                    UserName, CommonObjectStore.Name);

                                CommonObjectStore.Database.IsOutOfDate = true;
                                this.m_blnLoggedIn = false;
                                throw new Exception();
                            }

					    }
				    }
                }

                // Check if password will soon expire
                if (this.m_blnLoggedIn)
                {
                    // The ticket is read from the Root after login, so this runs only while still
                    // connected.
                    AuthenticationTicket ticket = TicketFormatter.Deserialize(TreeRoot.Ticket);
                    // Threshold for the expiry warning, compared with the ticket's remaining
                    // password lifetime.
                    const long hardCodedPasswordExpiration = 5; 

                    // Example: a remaining lifetime of 3 warns with 3, 0 warns with " < 1", and 6
                    // gives no warning; negative values also pass the test.
                    if (ticket.PasswordLifeTime <= hardCodedPasswordExpiration 
                        && ticket.PasswordLifeTime < 99999)
                    {
                        if (ticket.PasswordLifeTime == 0)
                        {
                            SnapinEnvironment.Singleton.Messages.Warning(
                                Strings_Controls.Sso_PasswordWillExpireLong, " < 1");
                        }
                        else
                        {
                            SnapinEnvironment.Singleton.Messages.Warning(
                                Strings_Controls.Sso_PasswordWillExpireLong, ticket.PasswordLifeTime);
                        }
                    }
                }
                
            }
			catch(SSOSecurityValidatorException secEx)
			{
				// Both catches clear the flag and rethrow, so the caller sees the failure with
				// Connected false.
				this.m_blnLoggedIn = false;
				throw secEx;
			}
			catch(Exception ex)
			{
				this.m_blnLoggedIn = false;
				throw ex;
			}
		}

		/// <summary>
		/// Same provider selection and SSO-link rule as Login, but without the server-version,
		/// schema and update dialogs: an out-of-date database just ends the session, and a failed
		/// login switches off UpdateDB.
		/// </summary>
		public void RegistrationLogin()
		{
			try
			{
				// Berechtigung uberpr\u00FCfen
				this.m_blnLoggedIn = false;
                if (m_guidProvider == Guid.Empty)
				{
					//Berechtigung f\u00FCr diese Anwendung
					this.m_blnLoggedIn = m_objTreeRoot.Login(m_refCommonObjectStore, 
						this.m_strUserName, 
						this.m_strPassword,
                        RegisteredApplicationKeys.RepositoryAdministration);
				}
				else
				{
					bool blndone = false;
					foreach(ISsoProviderInformation provider in Root.GetCustomSsoProviders(m_refCommonObjectStore))
					{
						if (provider.ProviderType == m_guidProvider)
						{
							blndone = true;
							this.m_blnLoggedIn = m_objTreeRoot.Login(m_refCommonObjectStore, provider,
								this.m_strUserName, this.m_strPassword, null,
                                RegisteredApplicationKeys.RepositoryAdministration);
							break;
						}
					}

					if (!blndone)
					{
                        throw new Exception(((UICultureResourceManager)StringResource.Singleton).GetStringWithReplace("Msg_Sso_NoProviderWithThisGuid",
							this.m_guidProvider.ToString().ToUpper()));
					}
				}

				if (this.m_blnLoggedIn)
				{
					if (m_objTreeRoot.ResetSsoLink)
					{
						if (!m_objTreeRoot.GetInheritedPermission(PermissionID.RepositoryPermission.AdministerSSOLink))
						{
							this.LogOut();
						}
						else
						{
							//nothing to do
						}
					}
					//update needed
					if (CommonObjectStore.Database.IsOutOfDate == true)
					{
						// No update is offered here; the connection is only dropped.
						this.LogOut();
					}
				}
				else
				{
					// A login that returned false switches off UpdateDB and still calls LogOut on
					// the Root.
					CommonObjectStore.Database.UpdateDB = false;
					this.LogOut();
					this.m_blnLoggedIn = false;
				}

				// Check if password will soon expire
				if (this.m_blnLoggedIn)
				{
					// Same warning rule as Login: a lifetime of 5 or less warns, with 0 shown as "
					// < 1".
					AuthenticationTicket ticket = TicketFormatter.Deserialize(TreeRoot.Ticket);
					// 5 = HardCodedVariable password expiration
					if (ticket.PasswordLifeTime <= 5)
					{
						if (ticket.PasswordLifeTime == 0)
						{
							SnapinEnvironment.Singleton.Messages.Warning(Strings_Controls.Sso_PasswordWillExpireLong, " < 1");
						}
						else
						{
							SnapinEnvironment.Singleton.Messages.Warning(Strings_Controls.Sso_PasswordWillExpireLong, ticket.PasswordLifeTime);
						}
					}
				}
			}
			catch(SSOSecurityValidatorException secEx)
			{
				this.m_blnLoggedIn = false;
				throw secEx;
			}
			catch(Exception ex)
			{
				this.m_blnLoggedIn = false;
				throw ex;
			}
		}

        /// <summary>
        /// Disables the logged in account and remove cached objects 
        /// </summary>
        public void DisableAcount()
        {
            // Only the empty-provider path calls Root.DisableAcount and stores its boolean result
            // in the connected flag; with an SSO provider the flag stays false, so the else branch
            // switches off UpdateDB and logs out.
            try
            {
                // Berechtigung uberpr\u00FCfen
                this.m_blnLoggedIn = false;
                if (m_guidProvider == Guid.Empty)
                {
                    //Berechtigung f\u00FCr diese Anwendung
                    this.m_blnLoggedIn = m_objTreeRoot.DisableAcount(m_refCommonObjectStore,
                        this.m_strUserName,
                        this.m_strPassword);
                }

                if (this.m_blnLoggedIn)
                {
                    // Same SSO-link rule as the login methods.
                    if (m_objTreeRoot.ResetSsoLink)
                    {
                        if (!m_objTreeRoot.GetInheritedPermission(PermissionID.RepositoryPermission.AdministerSSOLink))
                        {
                            this.LogOut();
                        }
                        else
                        {
                            //nothing to do
                        }
                    }
                }
                else
                {
                    CommonObjectStore.Database.UpdateDB = false;
                    this.LogOut();
                    this.m_blnLoggedIn = false;
                }
            }
            catch (Exception ex)
            {
                // Any exception clears the flag and is rethrown.
                this.m_blnLoggedIn = false;
                throw ex;
            }
        }

        /// <summary>
        /// Changes the password of the current user after successfull login 
        /// </summary>
        public void LoginAndChangePassword(string sNewPassword)
        {
            try
            {
                // Berechtigung uberpr\u00FCfen
                this.m_blnLoggedIn = false;
                // The new password is passed to Root only on the empty-provider path; with an SSO
                // provider nothing is called, the flag stays false and no error is raised.
                if (m_guidProvider == Guid.Empty)
                {
                    //Berechtigung f\u00FCr diese Anwendung
                    this.m_blnLoggedIn = m_objTreeRoot.LoginAndChangePassword(m_refCommonObjectStore,
                        this.m_strUserName,
                        this.m_strPassword,
                        sNewPassword);
                }

                // Unlike DisableAcount, a false result neither calls LogOut nor touches UpdateDB.
                if (this.m_blnLoggedIn)
                {
                    if (m_objTreeRoot.ResetSsoLink)
                    {
                        if (!m_objTreeRoot.GetInheritedPermission(PermissionID.RepositoryPermission.AdministerSSOLink))
                        {
                            this.LogOut();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.m_blnLoggedIn = false;
                throw ex;
            }
        }

        public void LogOut()
        {
            // Root.Logout runs first; the flag is cleared whether or not it throws, and an
            // exception is rethrown.
            try
            {
                m_objTreeRoot.Logout();
                this.m_blnLoggedIn = false;
            }
            catch(Exception ex)
            {
                this.m_blnLoggedIn = false;
                throw ex;
            }
        }

        /// <summary>
        /// Deletes the database. Caller is responsible for asking User.
        /// </summary>
        public void DeleteDatabase()
        {
            IRepositoryDatabase db;
            DWCoreConnectionStringBuilderBase builder = null;

            // Only SqlServer2000 and Oracle9i are handled; other provider types return without
            // doing anything.
            switch (m_refCommonObjectStore.Database.Type)
            {
                case DatabaseProviderType.SqlServer2000:
                    {
                        db = m_refCommonObjectStore.Database;
                        builder = DatabaseConnectionStringBuilder.GetDataBaseConnectionStringBuilder(
                            db.ConnectionString, DatabaseProviderType.SqlServer2000);
                		// The target name is read before the builder is pointed at master, since
                		// SQL Server cannot drop the database the connection is using.
                		string strDBName = builder.InitialCatalog;
                		builder.InitialCatalog = "master";
						ISqlServerAdministration sqlAdmin=
							(ISqlServerAdministration)Administration.DatabaseAdministration(builder, db.Type, string.Empty);
						sqlAdmin.DropDatabase(strDBName);

                        break;
                    }
                case DatabaseProviderType.Oracle9i:
                    {
                        db = m_refCommonObjectStore.Database;

                        // The Oracle drop runs under other credentials, so the user is asked for
                        // an administrator login first.
                        frmAdminUsernamePassword frm = new frmAdminUsernamePassword(m_refCommonObjectStore);
                        if (frm.ShowDialog() == DialogResult.OK)
                        {
                            builder = DatabaseConnectionStringBuilder.GetDataBaseConnectionStringBuilder(
                                db.ConnectionString, DatabaseProviderType.Oracle9i);

                            // The original user ID names the schema to drop; the builder then
                            // connects as the administrator entered in the form.
                            string oldUser = builder.UserID;
                            builder.UserID = frm.UserName;
                            builder.Password = frm.Password;

                            IOracleServerAdministration oracleAdmin = 
                                (IOracleServerAdministration)Administration.DatabaseAdministration(builder, db.Type, string.Empty);
                            try
                            {
                                DWFormsUtilities.SetClientBusy();
                                // The schema's default tablespace is looked up and passed to
                                // DropSchema together with the user.
                                string defaultTablespace = oracleAdmin.GetDefaultTablespace(oldUser);
                                oracleAdmin.DropSchema(oldUser, defaultTablespace);
                            }
                            finally
                            {
                                // The busy cursor is reset and the admin connection closed even
                                // when the lookup or drop throws.
                                DWFormsUtilities.SetClientReady();
                                oracleAdmin.Close();
                            }
                        }
                        else
                        {
                            // Cancelling the credentials form aborts with a localized exception,
                            // so the caller knows nothing was deleted.
                            throw new DWCoreException("Msg_OracleDatabaseDeletionCancelled",
                                TreeRoot.Culture);
                        }

                        break;
                    }
            }
        }

        public COSLoginControlProviders GetCosLoginControlProviders()
        {
            // Uses the static Root lookup with the registration store, not this connection's Root
            // instance, so it does not depend on being logged in.
            return Root.GetCOSLoginControlProviders(m_refCommonObjectStore);
        }
        
        /// <summary>
        /// Updates the list of allowed authentication systems with the alist of currently registered
        /// SSO providers.
        /// </summary>
        public void UpdateAuthenticationSystems(bool save)
        {
        	// Replaces the allowed systems with the ProviderType of each provider from
        	// GetCosLoginControlProviders and, when save is true, saves through the store's
        	// Parent. Exceptions are swallowed, so a failure after Clear can leave the list empty
        	// or partly filled without the caller knowing.
        	try 
        	{
				// Update the authentication systems
				m_refCommonObjectStore.AuthenticationSystems.Clear();
				m_refCommonObjectStore.AuthenticationSystems.AddRange(
					GetCosLoginControlProviders().Cast<COSLoginControlProvider>().Select(provider => provider.ProviderType));
					
				if( save )
				{
					m_refCommonObjectStore.Parent.Save();
				}
			} 
			catch 
			{
				// fail silently
			}        
		}


        /// <summary>
        /// Checks if server-version is OK. If server version is not OK, the user will be informed and connection will be closed.
        /// </summary>
        /// <returns></returns>
        private bool ServerVersionOK()
        {
            // Only the obsolete-version exception is turned into false, after an info box naming
            // the found and required versions; other exceptions from CheckServerVersion reach
            // Login's catch.
            try
            {
                return CommonObjectStore.Database.CheckServerVersion();
            }
            catch (DWCoreServerVersionIsObsoleteException)
            {
                // The SQL Server text is used only for SqlServer2000; every other type gets the
                // Oracle text and required version.
                if (this.DatabaseProviderType == DatabaseProviderType.SqlServer2000)
                {
                    CommonBoxWithSuppressMessage.ShowInfoWithSuppressMessage(m_refCommonObjectStore.Name, SnapinEnvironment.Singleton.ProductName,
                        Strings_Snapin_Forms.Error_ObsoleteSQLServer.RFormat(CommonObjectStore.Database.ServerVersion, ConfigurationFactory.SqlServerVersion), null);
                }
                else
                {
                    CommonBoxWithSuppressMessage.ShowInfoWithSuppressMessage(m_refCommonObjectStore.Name, SnapinEnvironment.Singleton.ProductName,
                        Strings_Snapin_Forms.Error_ObsoleteOracleServer.RFormat(CommonObjectStore.Database.ServerVersion, ConfigurationFactory.OracleServerVersion), null);
                }

                return false;
            }
        }

        public ArrayList GetAvailableReportingTypeNames()
        {
            // Refresh(true) reloads the reporting types before the loop; entries whose Enum equals
            // Unknown are left out, and names come back in the collection's order.
            ArrayList availableReportingTypeNames = new ArrayList();
            ReportingTypes reportingTypes = m_objTreeRoot.TypeInfo.ReportingTypes;
			reportingTypes.Refresh(true);
            foreach (ReportingType reportingType in reportingTypes)
            {
                if (reportingType.Enum != (int)EReportingType.Unknown)
                {
                    availableReportingTypeNames.Add(reportingType.Name);
                }
            }
            return availableReportingTypeNames;
        }

        #region Permissions
        /// <summary>
        /// Is the current user allowed to delete the project?
        /// </summary>
        /// <returns></returns>
        public bool HasPermission_Delete(Project project)
        {
            // Each helper looks the permission up in the Root's table and lets the project decide
            // through its inherited-permission check.
            Permission objProjectPermission = m_objTreeRoot.Permissions[PermissionID.ObjectPermission.Delete];
            return project.GetInheritedPermission(objProjectPermission);
        }

        /// <summary>
        /// Is the current user allowed to edit the project?
        /// </summary>
        /// <returns></returns>
        public bool HasPermission_Edit(Project project)
        {
            Permission objProjectPermission = m_objTreeRoot.Permissions[PermissionID.ObjectPermission.Edit];
            return project.GetInheritedPermission(objProjectPermission);
        }

        /// <summary>
        /// Is the current user allowed to administer the project?
        /// </summary>
        /// <returns></returns>
        public bool HasPermission_Admin(Project project)
        {
            Permission objProjectPermission = m_objTreeRoot.Permissions[PermissionID.ObjectPermission.Administer];
            return project.GetInheritedPermission(objProjectPermission);
        }

        /// <summary>
        /// Is the current user allowed to insert children into the project?
        /// </summary>
        /// <returns></returns>
        public bool HasPermission_InsertChild(Project project)
        {
            // Inserting children is decided by the Edit permission, the same check as
            // HasPermission_Edit.
            Permission objProjectPermission = m_objTreeRoot.Permissions[PermissionID.ObjectPermission.Edit];
            return project.GetInheritedPermission(objProjectPermission);
        }

        /// <summary>
        /// Generic form of the helpers above; permID is used as a key into Root.Permissions.
        /// </summary>
        public bool HasPermission(Project project, Guid permID)
        {
            Permission objProjectPermission = m_objTreeRoot.Permissions[permID];
            return project.GetInheritedPermission(objProjectPermission);
        }

        /// <summary>
        /// Is the current user allowed to perform the given action on the alea?
        /// </summary>
        /// <returns></returns>
        public bool HasPermission(Alea alea, Guid permID)
        {
            Permission objAleaPermission = m_objTreeRoot.Permissions[permID];
            return alea.GetInheritedPermission(objAleaPermission);
        }

        public bool HasPermission(Reporting reportCatalog, Guid permID)
        {
            Permission objReportCatalogPermission = m_objTreeRoot.Permissions[permID];
            return reportCatalog.GetInheritedPermission(objReportCatalogPermission);
        }

        public bool HasPermission(ApplicationBookingStore consolidation, Guid permID)
        {
            Permission perm = m_objTreeRoot.Permissions[permID];
            return consolidation.GetInheritedPermission(perm);
        }

        public bool HasPermission(VisualFramework vf, Guid permID)
        {
            Permission perm = m_objTreeRoot.Permissions[permID];
            return vf.GetInheritedPermission(perm);
        }

        /// <summary>
        /// Is the current user allowed to perfom the given action at repository root.
        /// </summary>
        /// <returns></returns>
        public bool HasPermission(Guid permID)
        {
            // Checks against the Root itself rather than a child object, so the answer comes from
            // repository level.
            Permission objRootPermission = m_objTreeRoot.Permissions[permID];
            return m_objTreeRoot.GetInheritedPermission(objRootPermission);
        }
        #endregion Permissions


        #region Properties

        /// <summary>
        /// Setting a different store changes what ConnectionString, DatabaseProviderType and the
        /// database checks read, without resetting the Root or the login state.
        /// </summary>
        public IRepositoryRegistration CommonObjectStore
        {
            get { return this.m_refCommonObjectStore; }
            set { this.m_refCommonObjectStore = value; }
        } 
        
        /// <summary>
        /// Read through the store on every access, so it follows a replaced CommonObjectStore.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return m_refCommonObjectStore.Database.ConnectionString;
            }
        }

        public DatabaseProviderType DatabaseProviderType
        {
            get { return this.m_refCommonObjectStore.Database.Type; }
        }

        public Guid SsoProviderID
        {
            get { return m_guidProvider; }
            set { m_guidProvider = value; }
        }

        public string UserName
        {
            get { return m_strUserName; }
            set { m_strUserName = value; }
        }

        public string Password
        {
            get { return m_strPassword; }
            set { m_strPassword = value; }
        }

        public bool SavePassword
        {
            get { return m_blnSavePassword; }
            set { m_blnSavePassword = value; }
        }

        /// <summary>
        /// Reflects the last login attempt and LogOut; it is not read back from the Root.
        /// </summary>
        public bool Connected
        {
            get { return m_blnLoggedIn; }
        }

        public Root TreeRoot
        {
            get 
            { 
                return m_objTreeRoot; 
            }  
        }

        /// <summary>
        /// Each read fetches the root data object again, so the field only holds the result of the
        /// last read.
        /// </summary>
        public IDWCoreDataObject FlatRoot
        {
            get
            {
                RetrieveFlatRoot();
                return m_objFlatRoot;
            }
        }

        public IDWCoreDataObject FlatRootSso
        {
            get
            {
                RetrieveFlatRootSso();
                return m_objFlatRootSso;
            }
        }

        /// <summary>
        /// Reads the non-public Data property of the Root instance through reflection; the result
        /// is null when logged out or when no such property exists.
        /// </summary>
        protected void RetrieveFlatRoot()
        {
            if (this.m_blnLoggedIn)
            {
                System.Reflection.PropertyInfo pInfo = TreeRoot.GetType().GetProperty("Data", 
                    System.Reflection.BindingFlags.NonPublic |
                    System.Reflection.BindingFlags.Instance);
                if (pInfo != null)
                {
                    System.Reflection.MethodInfo GetProp = pInfo.GetGetMethod(true);
                    m_objFlatRoot = (IDWCoreDataObject)GetProp.Invoke(TreeRoot, null);
                }
                else
                {
                    m_objFlatRoot = null;
                }

            }
            else
            {
                m_objFlatRoot = null;
            }
        }

        protected void RetrieveFlatRootSso()
        {
            if (this.m_blnLoggedIn)
            {
                // Same as RetrieveFlatRoot, but with the non-public SsoData property.
                System.Reflection.PropertyInfo pInfo = TreeRoot.GetType().GetProperty("SsoData", 
                    System.Reflection.BindingFlags.NonPublic |
                    System.Reflection.BindingFlags.Instance);
                if (pInfo != null)
                {
                    System.Reflection.MethodInfo GetProp = pInfo.GetGetMethod(true);
                    m_objFlatRootSso = (IDWCoreDataObject)GetProp.Invoke(TreeRoot, null);
                }
                else
                {
                    m_objFlatRootSso = null;
                }

            }
            else
            {
                m_objFlatRootSso = null;
            }
        }
        
        /// <summary>
        /// This and the following rights properties return false while disconnected, without asking
        /// the Root.
        /// </summary>
        public bool IsSsoAdministrator
        {
            get
            {
                if (this.m_blnLoggedIn)
                {
                    return m_objTreeRoot.SsoManagement.HasAdminRight();
                }
                return false;
            }
        }

        public bool HasEditPasswordPermission
        {
            get
            {
                if (this.m_blnLoggedIn)
                {
                    return m_objTreeRoot.SsoManagement.HasEditPasswordRight();
                }
                return false;
            }
        }

        public bool IsRepositoryAdministrator
        {
            get
            {
                if (this.m_blnLoggedIn)
                {
                    // AdministerCOS is looked up in the Root's table first, whereas
                    // IsSsoLinkAdministrator passes its permission id straight to
                    // GetInheritedPermission.
                    Permission permission = m_objTreeRoot.Permissions[PermissionID.RepositoryPermission.AdministerCOS];
                    return m_objTreeRoot.GetInheritedPermission(permission);
                }
                return false;
            }   
        }

        public bool HasInsertProjectPermission
        {
            get
            {
                if (this.m_blnLoggedIn)
                {
                    Permission permission = m_objTreeRoot.Permissions[PermissionID.RepositoryPermission.InsertProject];
                    return m_objTreeRoot.GetInheritedPermission(permission);
                }
                return false;
            }   
        }


        public bool IsSsoLinkAdministrator
        {
            get 
            { 
                if (this.m_blnLoggedIn)
                {
                    return m_objTreeRoot.GetInheritedPermission(PermissionID.RepositoryPermission.AdministerSSOLink);
                }
                return false;
            }
        }

        #endregion Properties
    }
}
