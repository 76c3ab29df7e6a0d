using System;
using AlnoLix.SSO;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.SSO;
using System.Runtime.InteropServices;
using ZalneZa.Repository.Sso;
using System.Collections.Generic;
using System.Linq;


namespace FendeZo
{
	#region SsoManagement/SSO/SSOManagement
	/// <summary>
	/// SsoManagement
	/// </summary>
	[ComVisible(true)]
	[Guid("91182BCB-A58E-4e7b-A089-2EC47F1A8A06")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[System.ComponentModel.Description(
		 "This class contains the SSO (single sign on) Custom user/Custom group/" +
		 " manual user/ manual group/sso role and sso permission management.")]
	public class SsoManagement
	{
		/// <summary>
		/// Every member reaches the repository through this root; nothing works until it is
		/// supplied.
		/// </summary>
		private Root m_Root=null;
		private SsoRoles m_SsoRoles=null;
		private SsoManualUsers m_SsoManualUsers=null;
        private SsoManualGroups m_SsoManualGroups = null;
		private SsoCustomUsers m_SsoCustomUsers=null;
		private SsoCustomGroups m_SsoCustomGroups=null;
		private SsoPermissions m_SsoPermissions=null;
        private SsoProviders m_SsoProviders = null;
        private SsoPropertyDefinitionSets m_SsoPropertyDefinitionSets = null;
        private SsoGlobalPropertyValues m_SsoGlobalPropertyValues = null;
		/// <summary>
		/// Internal, so COM clients get this object from the root rather than creating it
		/// themselves.
		/// </summary>
		internal SsoManagement(Root root)
		{
			m_Root = root;
		}
        /// <summary>
        /// this method transfers Al WindowsUser/ManualUser/ManualUsers/CustomUser/CustomUsersetc. from the
        /// authentication list to the authorization list.
        /// </summary>
        [DispIdAttribute(300000)]
        [System.ComponentModel.Description("transfer the different types of defined authentication objects " +
            "like windows user, windows groups, manual user and manual groups to the authorization collection.")]
        public void TransferAuthenticationObjectsToAuthorization()
        {
            try
            {
                ((AlnoLix.ServerAPI.Database.IDWCoreAdministration)m_Root.Data).TransferAuthenticationObjectsToAuthorizationObjects();
                // Types are refreshed before objects so the object list is read against current
                // type definitions.
                m_Root.TypeInfo.AuthorizationObjectTypes.Refresh(true);
                m_Root.AuthorizationObjects.Refresh(true);
                // Using the properties rather than the fields creates and initializes any list not
                // yet loaded before it is refreshed.
                this.ManualUsers.Refresh(true);
                this.ManualGroups.Refresh(true);
                this.CustomUsers.Refresh(true);
                this.CustomGroups.Refresh(true);
            }
            catch (Exception e)
            {
                // Every failure reaches COM callers wrapped in COMTreeException.
                throw new COMTreeException(e);
            }
        }
		/// <summary>
		/// Obsoleted. Use ChangePassword(string OldPassword, string NewPassword).
		/// The method changes the password of the current user, in case of the user
		/// is not using any externat credentiale storage.
		/// </summary>
        /// <remarks>Obsoleted</remarks>
		[Obsolete("Use ChangePassword(string OldPassword, string NewPassword) instead.")]
		[DispId(300001)]
		[System.ComponentModel.Description("Obsolete method. Use ChangePassword(string OldPassword, string NewPassword) instead.")]
		public bool ChangePassword(string NewPassword)
		{
            // Always throws; the overload that also takes the old password is the working one.
            throw new COMTreeException(new AlnoLix.Tools.DWCoreMethodIsObsoleteException("bool ChangePassword(string NewPassword)"));
		}
		/// <summary>
		/// Obsoleted. This method always throws a method-is-obsolete exception.
		/// </summary>
		/// <param name="Path">path to the source sso provide dll</param>
		[DispIdAttribute(300002)]
		[System.ComponentModel.Description("retrieve information about a possible valid SsoProvider dll.")]
		public SsoProviderInfo GetSsoProviderInformation(string Path)
		{
            throw new COMTreeException(new AlnoLix.Tools.DWCoreMethodIsObsoleteException("GetSsoProviderInformation"));
		}
		/// <summary>
		/// This method registers a SsoProvider dll compliant with 
		/// sso 2.0 and returns the registration informaitons.
		/// </summary>
		[DispIdAttribute(300003)]
		[System.ComponentModel.Description("register one valid SsoProvider dll and store all neccessary information on it for all database versions.")]
		public SsoProviderInfo RegisterSsoProvider(string Path,bool FullNameOnly)
		{
		    // A null version means the path is registered against the latest database version, as
		    // the overload below shows.
		    return RegisterSsoProvider(Path, null, FullNameOnly);
		}

		/// <summary>
		/// This method registers a SsoProvider dll compliant with 
		/// sso 2.0 for the latest database version and returns the registration informaitons.
		/// </summary>
		[DispIdAttribute(300021)]
		[System.ComponentModel.Description("register one valid SsoProvider dll and store all neccessary information on it for one or all database versions.")]
        public SsoProviderInfo RegisterSsoProvider(string Path, string version, bool FullNameOnly)
		{
			try
			{
				// Without the admin right or a connection, registration is skipped and null is
				// returned instead of an error.
				if(this.HasAdminRight() && m_Root.Data!=null)
				{
                    AlnoLix.ServerAPI.Database.ISsoProviderManager manager = (AlnoLix.ServerAPI.Database.ISsoProviderManager)m_Root.SsoData;
                    Dictionary<AlnoLix.ServerAPI.Database.ISsoProviderVersion, string> versionpath = new Dictionary<AlnoLix.ServerAPI.Database.ISsoProviderVersion, string>();
                    // Only the last entry of Versions is used, and the version argument is not
                    // read.
                    versionpath.Add(manager.Versions.Last(), Path);
                    ZalneZa.Repository.Sso.ISsoProviderInformation ssoprov = manager.RegisterSsoProvider(versionpath);
					if(ssoprov!=null)
					{
						SsoProviderInfo provinfo = new SsoProviderInfo(ssoprov);
						return provinfo;
					}
				}
				// Null covers both a skipped call and a manager that registered nothing.
				return null;
			}
			catch(Exception e)
			{
				throw new COMTreeException(e);
			}
		}

		/// <summary>
		/// This method registers versioned SsoProvider dlls compliant with 
		/// sso 2.0 and returns the registration informaitons.
		/// </summary>
		[DispIdAttribute(300024)]
		[System.ComponentModel.Description("register default SsoProvider dlls versioned per database interface and store all neccessary information on it.")]
		public SsoProviderInfo RegisterSsoProviderVersioned(string path, string drivername, bool FullNameOnly)
		{
			try
			{
				if(this.HasAdminRight() && m_Root.Data!=null)
				{
                    // This overload passes a driver name instead of a version map, so the manager
                    // chooses the versioned files.
                    ZalneZa.Repository.Sso.ISsoProviderInformation ssoprov = ((AlnoLix.ServerAPI.Database.ISsoProviderManager)m_Root.SsoData).RegisterSsoProvider(path, drivername);
					if(ssoprov!=null)
					{
						SsoProviderInfo provinfo = new SsoProviderInfo(ssoprov);
						return provinfo;
					}
				}
				return null;
			}
			catch(Exception e)
			{
				throw new COMTreeException(e);
			}
		}
        /// <summary>
        /// This method updates a SsoProvider 2.0 dll.
        /// </summary>
		[DispIdAttribute(300004)]
		[System.ComponentModel.Description("update a valid SsoProvider dll and store all neccessary information on it for all database versions.")]
        public void UpdateSsoProvider(SsoProviderInfo ProviderInfo, string Path, bool FullNameOnly)
		{
            // The null version is passed on, and the overload below does not use it either.
            UpdateSsoProvider(ProviderInfo, Path, null, FullNameOnly);
		}
		/// <summary>
		/// This method updates a SsoProvider 2.0 dll.
		/// </summary>
		[DispIdAttribute(300022)]
		[System.ComponentModel.Description("update a valid SsoProvider dll and store all neccessary information on it for one or all database versions.")]
        public void UpdateSsoProvider(SsoProviderInfo ProviderInfo, string Path, string version, bool FullNameOnly)
		{
			try
			{
				// Without the admin right the update is silently skipped; callers get no signal
				// that nothing happened.
				if(this.HasAdminRight() && m_Root.Data!=null)
				{
                    ((AlnoLix.ServerAPI.Database.ISsoProviderManager)m_Root.SsoData).UpdateSsoProvider(ProviderInfo.ISsoProviderInformation, Path);
				}
			}
			catch(Exception e)
			{
				throw new COMTreeException(e);
			}
		}

		/// <summary>
		/// This method returns the list of available default driver types.
		/// </summary>
		[DispIdAttribute(300023)]
		[System.ComponentModel.Description("returning the list of available default driver types.")]
        public string[] GetDriverTypes(string path)
		{
			try
			{
				// An empty array, not null, is returned when the caller has no admin right or no
				// connection.
				string[] result = new string[0];
				if(this.HasAdminRight() && m_Root.Data!=null)
				{
					result = ZalneZa.Repository.Sso.SsoDefinition.GetDriverTypes(path).ToArray();
				}
				return result;
			}
			catch(Exception e)
			{
				throw new COMTreeException(e);
			}
		}
		/// <summary>
		/// This method unregisters a SsoProvider 2.0 dll.
		/// </summary>
		[DispIdAttribute(300005)]
		[System.ComponentModel.Description("update a valid SsoProvider dll and store all neccessary information on it.")]
		public void UnregisterSsoProvider(SsoProviderInfo ProviderInfo)
		{
			try
			{
				// ProviderInfo is dereferenced with no null check, so a null argument surfaces as
				// a wrapped COMTreeException.
				if(this.HasAdminRight() && m_Root.Data!=null)
				{
					((AlnoLix.ServerAPI.Database.ISsoProviderManager)m_Root.SsoData).UnregisterSsoProvider(ProviderInfo.ISsoProviderInformation);
				}
			}
			catch(Exception e)
			{
				throw new COMTreeException(e);
			}
		}
		/// <summary>
		/// This method is used by the user logon combox to display the available SsoProviders/CustomAuthenticationModi
		/// on the datasource, in stored by the defined connection string. 
		///  In spite of a valid connection string, the method need to authenticate towards the database to be able
		/// to retrieve the provider list.
		/// </summary>
		[DispIdAttribute(300006)]
		[System.ComponentModel.Description("returning the whole list of available SsoProviderInfo objects")]
		public SsoProviderInfo[] GetSsoProviderInformations(string repositoryName)
		{
			try
			{
				// Opens its own authentication against the named repository, independent of
				// m_Root, so it works before login.
				using(SSOAuthentication ssoauth = new SSOAuthentication(repositoryName))
				{
					if(ssoauth!= null)
					{
                        ZalneZa.Repository.Sso.ISsoProviderInformations infos = ssoauth.GetSsoProviderInformations();
						SsoProviderInfo[] result = new SsoProviderInfo[infos.Count];
						for(int i=0; i<infos.Count; i++)
						{
							result[i] = new SsoProviderInfo(infos[i]);
						}
						// Closed explicitly before returning; the using block then disposes it as
						// well.
						ssoauth.Close();
						return result;  
					}
				}
				return null;
			}
			catch(Exception e)
			{
				throw new COMTreeException(e);
			}
		}
		/// <summary>
		/// This method is used by the user logon combox to display the available SsoProviders/CustomAuthenticationModi
		/// on the datasource, in stored by the defined connection string. 
		///  In spite of a valid connection string, the method need to authenticate towards the database to be able
		/// to retrieve the provider list.
		/// </summary>
		[DispIdAttribute(300007)]
		[System.ComponentModel.Description("returning the whole list of available SsoProviderInfo objects")]
		public SsoProviderInfo[] GetSsoProviderInformationsDirect(string ConnectionString, EDatabaseProviderType ProviderType)
		{
			try
			{
				// This initial value is always replaced or the default branch throws.
				DatabaseProviderType prov = DatabaseProviderType.SqlServer2000;
				switch(ProviderType)
				{
					case EDatabaseProviderType.SqlServer2000:
						prov = DatabaseProviderType.SqlServer2000;
						break;
					case EDatabaseProviderType.Oracle9i:
						prov = DatabaseProviderType.Oracle9i;
						break;
					default:
						// Only SQL Server 2000 and Oracle 9i map to a driver; any other enum value
						// fails here.
						throw new InvalidDatabaseProviderType();
				}
				// The third argument is passed as false for the direct connection-string path.
				using(SSOAuthentication ssoauth = new SSOAuthentication(ConnectionString, prov, false))
				{
					if(ssoauth!= null)
					{
                        ZalneZa.Repository.Sso.ISsoProviderInformations infos = ssoauth.GetSsoProviderInformations();
						SsoProviderInfo[] result = new SsoProviderInfo[infos.Count];
						for(int i=0; i<infos.Count; i++)
						{
							result[i] = new SsoProviderInfo(infos[i]);
						}
						ssoauth.Close();
						return result;  
					}
				}
				return null;
			}
			catch(Exception e)
			{
				throw new COMTreeException(e);
			}
		}
		#region Properties
        /// <summary>
        /// Returns all registered SsoProviderInformations for the test of the sso proper partitions.
        /// </summary>
        internal ZalneZa.Repository.Sso.ISsoProviderInformations SsoProviderInformations
        {
            get
            {
                try
                {
                    // Returns null when not connected instead of throwing.
                    if (m_Root.Data != null)
                    {
                        return ((AlnoLix.ServerAPI.Database.ISsoProviderManager)m_Root.SsoData).Providers;
                    }
                    return null;
                }
                catch (Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
        }

        /// <summary>
        /// This method returns true if the current user have the 'Administrate SSO' permission
        /// </summary>
        [DispIdAttribute(300008)]
        [System.ComponentModel.Description("Check wether the current user inherits the sso permission 'Administrate SSO'")]
        public bool HasAdminRight()
        {
            try
            {
                // With no connection the caller is treated as having no admin right.
                if (m_Root.Data != null)
                {
                    AlnoLix.ServerAPI.Database.IDWCoreSSO sso = (AlnoLix.ServerAPI.Database.IDWCoreSSO)m_Root.SsoData;
                    return sso.HasSsoPermission(AlnoLix.ServerAPI.Database.SsoPermissionType.Admin);

                }
                return false;
            }
            catch (Exception e)
            {
                throw new COMTreeException(e);
            }
        }
        /// <summary>
		/// Gets the list of Manual SSO users
		/// </summary>
		public SsoManualUsers ManualUsers
		{
			[DispId(300009)]
			[System.ComponentModel.Description("returns the list of manual users.")]
			get
			{
				try
				{
					if(m_SsoManualUsers == null)
					{
						// The read-only flag is the inverse of the admin right and is fixed when
						// the list is first created, so a later change in rights is not reflected.
						m_SsoManualUsers = m_Root.Factory.CreateSsoManualUsers(null, !this.HasAdminRight());
						// The empty filter loads the full list.
						m_SsoManualUsers.Init(string.Empty);
					}
					return m_SsoManualUsers;
				}
				catch(Exception e)
				{
					throw new COMTreeException(e);
				}
			}
		}
        /// <summary>
        /// Gets the list of Manual SSO user groups
        /// </summary>
        public SsoManualGroups ManualGroups
        {
            [DispId(300010)]
            [System.ComponentModel.Description("Returns the list of manual groups.")]
            get
            {
                try
                {
                    if (m_SsoManualGroups == null)
                    {
                        m_SsoManualGroups = m_Root.Factory.CreateSsoManualGroups(null, !this.HasAdminRight());
                        m_SsoManualGroups.Init(string.Empty);
                    }
                    return m_SsoManualGroups;
                }
                catch (Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
        }
        /// <summary>
        /// Gets the list of Custom SSO users
        /// </summary>
        public SsoCustomUsers CustomUsers
        {
            [DispId(300011)]
            [System.ComponentModel.Description("Returns the list of registered SSO Custom user.")]
            get
            {
                try
                {
                    if (m_SsoCustomUsers == null)
                    {
                        m_SsoCustomUsers = m_Root.Factory.CreateSsoCustomUsers(null, !this.HasAdminRight());
                        m_SsoCustomUsers.Init(string.Empty);
                    }
                    return m_SsoCustomUsers;
                }
                catch (Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
        }
        /// <summary>
        /// Gets the list of Custom SSO user groups
        /// </summary>
        public SsoCustomGroups CustomGroups
        {
            [DispId(300012)]
            [System.ComponentModel.Description("Returns the list of registered SSO Custom groups.")]
            get
            {
                try
                {
                    if (m_SsoCustomGroups == null)
                    {
                        m_SsoCustomGroups = m_Root.Factory.CreateSsoCustomGroups(null, !this.HasAdminRight());
                        m_SsoCustomGroups.Init(string.Empty);
                    }
                    return m_SsoCustomGroups;
                }
                catch (Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
        }
        /// <summary>
        /// Gets the list of standard SSO roles
        /// </summary>
        public SsoRoles Roles
        {
            [DispId(300013)]
            [System.ComponentModel.Description("returns the list of static SSO roles.")]
            get
            {
                try
                {
                    if (m_SsoRoles == null)
                    {
                        m_SsoRoles = m_Root.Factory.CreateSsoRoles(null, !this.HasAdminRight());
                        m_SsoRoles.Init(string.Empty);
                    }
                    return m_SsoRoles;
                }
                catch (Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
        }
        /// <summary>
        /// Gets the list of registered SSo Providers (list of assembly)
        /// </summary>
        public SsoProviders Providers
        {
            [DispId(300014)]
            [System.ComponentModel.Description("returns the list of registered sso providers in form of an assembly.")]
            get
            {
                try
                {
                    if (m_SsoProviders == null)
                    {
                        m_SsoProviders = m_Root.Factory.CreateSsoProviders(null, !this.HasAdminRight());
                        m_SsoProviders.Init(string.Empty);
                    }
                    return m_SsoProviders;
                }
                catch (Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
        }
        /// <summary>
        /// Gets the list of SSO permissions
        /// </summary>
        public SsoPermissions Permissions
        {
            [DispId(300015)]
            [System.ComponentModel.Description("returns the list of static SSO permissions.")]
            get
            {
                try
                {
                    if (m_SsoPermissions == null)
                    {
                        // Permissions are always created read-only, whatever the caller's rights.
                        m_SsoPermissions = this.m_Root.Factory.CreateSsoPermissions(null, true);
                        m_SsoPermissions.Init(string.Empty);
                    }
                    return this.m_SsoPermissions;
                }
                catch (Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
        }
	    /// <summary>
		/// Gets the list of Property definitions
		/// </summary>
		public SsoPropertyDefinitionSets SsoPropertyDefinitionSets
		{
			[DispId(300025)]
			[System.ComponentModel.Description("returns the list of SSO property definition sets.")]
			get
			{
				// Unlike the other lists, this getter has no try/catch, so failures are not
				// wrapped in COMTreeException.
				if(m_SsoPropertyDefinitionSets == null)
				{
					m_SsoPropertyDefinitionSets = m_Root.Factory.CreateSsoPropertyDefinitionSets(null, !this.HasAdminRight());
					m_SsoPropertyDefinitionSets.Init(string.Empty);
				}
				return m_SsoPropertyDefinitionSets;
			}
		}
        /// <summary>
		/// Gets the list of Global Property values
		/// </summary>
		public SsoGlobalPropertyValues SsoGlobalPropertyValues
		{
			[DispId(300026)]
			[System.ComponentModel.Description("returns the list of global SSO values on SSO property definition.")]
			get
			{
				if(m_SsoGlobalPropertyValues == null)
				{
					m_SsoGlobalPropertyValues = m_Root.Factory.CreateSsoGlobalPropertyValues(null, !this.HasAdminRight());
					m_SsoGlobalPropertyValues.Init(string.Empty);
				}
				return m_SsoGlobalPropertyValues;
			}
		}
		#endregion
		#region Methods

		/// <summary>
		/// This method checks wether the sso user inherits the defined SsoPermission or not.
		/// </summary>
		[DispId(300016)]
		[System.ComponentModel.Description("The method returns true if the current user inherits the defined SSO permission. The current state of the permission will be inherited from all relevant authorization objects the user is assigned to depending on the sso ticket.")]
		public bool GetInheritedPermission(SsoPermission Source)
		{
			try
			{
                // A null permission counts as not granted instead of raising an error.
                if (Source == null) return false;
                // The permission identification is upper-cased before lookup, so matching does not
                // depend on the case of the identifier.
                return ((AlnoLix.ServerAPI.Database.IDWCoreSSO)this.m_Root.SsoData).HasSsoPermission(Source.Identification().ToString().ToUpper());
			}
			catch(Exception e)
			{
				throw new COMTreeException(e);
			}
		}
		/// <summary>
		/// The method changes the currect user password, but the user must be of type
		/// UserPassword. The user must hava the defined permission TPermissionIdentifier.ePermissionIdentifier_SetPassword.
		/// </summary>
		[DispId(300017)]
		[System.ComponentModel.Description("Set the password of the current user if the user is of type User/password and inherits the permission 'Set Password'.")]
		public bool ChangePassword(string OldPassword, string NewPassword)
		{
			bool ok = false;
			try
			{
				// A false result means the server rejected the change; exceptions are wrapped for
				// COM.
				ok = m_Root.SsoData.ChangePassword(OldPassword, NewPassword);
				return ok;
			}
			catch(Exception e)
			{
				throw new COMTreeException(e);
			}
		}
		/// <summary>
		/// The method allows to change the passwords of the users manual defined in the business 
		/// repository. Users such as windows users, etc are not handled by the method.
		/// The current user must be of kind manual user, with the permission TPermissionIdentifier.ePermissionIdentifier_SsoAdministration.
		/// The parameter is the manual user node to be changed the password for.
		/// </summary>
		[DispId(300018)]
		[System.ComponentModel.Description("Set the password of the defined user if the user is of type User/password and if the current user inherits the permission 'Sso Admin'.")]
		public bool ChangePassword(SsoManualUser user, string NewPassword)
		{
			bool ok = false;

			// No admin-right check or exception wrapping here; a null user throws a raw
			// NullReferenceException.
			ok = m_Root.SsoData.ChangePassword(user.ID, NewPassword);

			return ok;
		}

        /// <summary>
        /// return the windows string identifier (SID) for a valid windows user account name,
        /// otherwise null. Username and password are used to define additional PDC credentials.
        /// </summary>
        /// <param name="UserAccountName">existing windows user account name</param>
        /// <param name="Username">username used to additional logon with, else null</param>
        /// <param name="Password">password used to additional logon with, else null</param>
        [DispIdAttribute(300019)]
        [System.ComponentModel.Description("return the windows string identifier (SID) for a valid windows user account name, otherwise null." +
            "Username and password are used to define additional PDC credentials. Both should be null on default.")]
        public string GetWindowsUserAccountSid(string UserAccountName, string Username, string Password)
        {
            // The username and password are passed straight through; null for both is the
            // documented default.
            string sSid = AlnoLix.Tools.Windows.WindowsAccount.GetUserAccountSid(UserAccountName, Username, Password);
            return sSid;
        }

        /// <summary>
        /// return the windows string identifier (SID) for a valid windows group account name,
        /// otherwise null. Username and password are used to define additional PDC credentials.
        /// </summary>
        /// <param name="GroupAccountName">existing windows group account name</param>
        /// <param name="Username">username used to additional logon with, else null</param>
        /// <param name="Password">password used to additional logon with, else null</param>
        [DispIdAttribute(300020)]
        [System.ComponentModel.Description("return the windows string identifier (SID) for a valid windows user account name, otherwise null." +
            "Username and password are used to define additional PDC credentials. Both should be null on default.")]
        public string GetWindowsGroupAccountSid(string GroupAccountName, string Username, string Password)
        {
            string sSid = AlnoLix.Tools.Windows.WindowsAccount.GetGroupAccountSid(GroupAccountName, Username, Password);
            return sSid;
        }

        [DispId(300030)]
        [System.ComponentModel.Description("This method returns a CAS PT (proxy ticket) for a specific service." +
            "This works only, in case of user logged in as a Dorveren CAS user and if the CAS Broker has been setup correctly.")]
        public string CasProxyTicket(string service)
        {
            string res = string.Empty;
            // Whatever the server returns is passed on, including null; the empty initial value is
            // always overwritten.
            res = m_Root.SsoData.CasProxyTicket(service);
            return res;
        }

        [DispId(300031)]
        [System.ComponentModel.Description("return the class with Dorveren SSO provider setting information")]
        public DorverenCasSetting DorverenSsoSetting()
        {
            // Always throws.
            throw new COMTreeException(new AlnoLix.Tools.DWCoreMethodIsObsoleteException("DorverenSsoSetting"));
        }
		#endregion
		#region AdditionalAPI

		/// <summary>
		/// This method is used by the user logon combox to display the available SsoProviders/CustomAuthenticationModi
		/// on the datasource, in stored by the defined connection string. 
		///  In spite of a valid connection string, the method need to authenticate towards the database to be able
		/// to retrieve the provider list.
		/// </summary>
		[DispIdAttribute(300040)]
		[System.ComponentModel.Description("returning the whole list of available SsoProviderInfo objects")]
		public SsoProviderInfos GetSsoProviderInfos(string repositoryName)
		{
			SsoProviderInfos ssoprovinfo = new SsoProviderInfos();
			// The call can return null, and the Length access would then throw
			// NullReferenceException.
			SsoProviderInfo[] provinfo = this.GetSsoProviderInformations(repositoryName);
			for(int i=0;i<provinfo.Length;i++)
			{
				ssoprovinfo.Add(provinfo[i]);
			}
			return ssoprovinfo;
		}

		/// <summary>
		/// This method is used by the user logon combox to display the available SsoProviders/CustomAuthenticationModi
		/// on the datasource, in stored by the defined connection string. 
		///  In spite of a valid connection string, the method need to authenticate towards the database to be able
		/// to retrieve the provider list.
		/// </summary>
		[DispIdAttribute(300041)]
		[System.ComponentModel.Description("returning the whole list of available SsoProviderInfo objects")]
		public SsoProviderInfos GetSsoProviderInfosDirect(string ConnectionString, EDatabaseProviderType ProviderType)
		{
			SsoProviderInfos ssoprovinfo = new SsoProviderInfos();
			// Unsupported provider types have already thrown inside this call.
			SsoProviderInfo[] provinfo = this.GetSsoProviderInformationsDirect(ConnectionString, ProviderType);
			for(int i=0;i<provinfo.Length;i++)
			{
				ssoprovinfo.Add(provinfo[i]);
			}
			return ssoprovinfo;
		}
        #endregion
	}
	#endregion
}
