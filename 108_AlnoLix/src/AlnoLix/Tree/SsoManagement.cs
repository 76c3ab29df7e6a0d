using System;
using System.Collections.Generic;

using ZalneZa.Repository.Sso;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    /// <summary>
    /// A container to store and get access to Sso related properties.
    /// </summary>
    public class SsoManagement
    {
        Root m_Root;
        SsoRoles m_SsoRoles = null;
        SsoManualUsers m_SsoManualUsers = null;
        SsoManualGroups m_SsoManualGroups = null;
        SsoCustomUsers m_SsoCustomUsers = null;
        SsoCustomGroups m_SsoCustomGroups = null;
        SsoPermissions m_SsoPermissions = null;
        SsoPropertyDefinitionSets m_SsoPropertyDefinitionSets = null;
        SsoSetting m_SsoSetting = null;
        SsoGlobalPropertyValues m_SsoGlobalPropertyValues = null;

        internal SsoManagement(Root root)
        {
            m_Root = root;
        }

        /// <summary>
        /// Create Authorization Objects from the objects in the Authentication Collection.
        /// Existing standard users <![CDATA[ <==>]]> standard users. All others will be 
        /// placed in the custom groups or users. 
        /// </summary>
        public void TransferAuthenticationObjectsToAuthorization()
        {
            ((IGeneralAdministration)m_Root).TransferAuthenticationObjectsToAuthorizationObjects();
            // Once the transfer has run, every cached collection is refreshed so the type info,
            // authorization objects and SSO lists all reflect it.
            m_Root.TypeInfo.AuthorizationObjectTypes.Refresh();
            m_Root.AuthorizationObjects.Refresh();
            ManualUsers.Refresh();
            ManualGroups.Refresh();
            CustomUsers.Refresh();
            CustomGroups.Refresh();
        }

        /// <summary>
        /// Synchronize the Authorization Object collection with the external data
        /// stored in the Sso Providers.
        /// </summary>
        public void SynchronizeAuthenticationObjectsWithSso()
        {
            ((IGeneralAdministration)m_Root).SynchronizeAuthorizationObjectWithSso();
            m_Root.TypeInfo.AuthorizationObjectTypes.Refresh();
            m_Root.AuthorizationObjects.Refresh();
            ManualUsers.Refresh();
            ManualGroups.Refresh();
            CustomUsers.Refresh();
            CustomGroups.Refresh();
        }

        /// <summary>
        /// Retrieves the Sid (security identifier) for a specific Windows user in 
        /// a specific local domain.
        /// </summary>
        /// <param name="UserAccountName">An account name for a user e.g. domainname\administrator or servername\administrator.</param>
        /// <param name="Username">The username of the person that have the right to fetch the registrated users from the specified domain.</param>
        /// <param name="Password">The password of the person that have the right to fetch the registrated users from the specified domain.</param>
        /// <returns>Returns the Sid (security identifier) for a specific Windows user.</returns>
        public string GetWindowsUserAccountSid(string UserAccountName, string Username, string Password)
        {
            return AlnoLix.Tools.Windows.WindowsAccount.GetUserAccountSid(UserAccountName, Username, Password);
        }

        /// <summary>
        /// Retrieves the Sid (security identifier) for a specific Windows group in 
        /// a specific local domain.
        /// </summary>
        /// <param name="GroupAccountName">An account name for a group e.g. domainname\groupname or servername\groupname.</param>
        /// <param name="Username">The username of the person that have the right to fetch the registrated users from the specified domain.</param>
        /// <param name="Password">The password of the person that have the right to fetch the registrated users from the specified domain.</param>
        /// <returns>Returns the Sid (security identifier) for a specific Windows group.</returns>
        public string GetWindowsGroupAccountSid(string GroupAccountName, string Username, string Password)
        {
            return AlnoLix.Tools.Windows.WindowsAccount.GetGroupAccountSid(GroupAccountName, Username, Password);
        }

        [Obsolete("Use ChangePassword(string OldPassword, string NewPassword) instead.")]
        public bool ChangePassword(string NewPassword)
        {
            bool RetVal = false;

            // Returns false, with no change, when the user lacks password permission, is not a
            // manual user, or has no matching SSO record.
            if (((ISsoConnection)m_Root.SsoData).HasSsoPermission(SsoPermissionType.Password))
            {
                AuthorizationObject authObj = m_Root.User();
                if (authObj != null && authObj.AuthorizationObjectTypeEnum == EAuthorizationObjectType.ManualUser)
                {

                    SsoManualUsers users = m_Root.Factory.CreateSsoManualUsers(null, false);
                    // Single quotes in the name are doubled so the value stays inside the SQL
                    // string literal.
                    users.Init(String.Format("@@Name='{0}'", authObj.Name == null ? null : authObj.Name.Replace("'", "''")));

                    SsoManualUser sso = users[authObj.Name];
                    if (sso != null)
                    {
                        // The read-only state is lifted only for the update, and is restored
                        // afterwards whichever branch runs.
                        bool readOnlyObject = sso.IsReadOnly;

                        if (readOnlyObject)
                            sso.SetReadOnly(false);

                        // An object already checked out is only updated, so the caller's existing
                        // checkout is neither released nor taken twice.
                        if (sso.IsCheckedout)
                        {
                            sso.Password = NewPassword;
                            sso.Update(true);
                        }
                        else
                        {
                            sso.Checkout(true);
                            sso.Password = NewPassword;
                            sso.Update(true);
                            sso.Checkin(true);
                        }

                        if (readOnlyObject)
                            sso.SetReadOnly(true);

                        RetVal = true;
                    }
                }
            }
            return RetVal;

        }

        /// <summary>
        /// Change password for a logged in user.
        /// </summary>
        /// <param name="OldPassword">The old password.</param>
        /// <param name="NewPassword">The new password.</param>
        /// <returns>True if the password is changed.</returns>
        public bool ChangePassword(string OldPassword, string NewPassword)
        {
            bool RetVal = false;

            // The server decides whether the change succeeds; the old password is passed along so
            // it can be verified.
            RetVal = m_Root.SsoData.ChangePassword(OldPassword, NewPassword);

            return RetVal;
        }

        /// <summary>
        /// Change password for a user.
        /// Requires administrator rights.
        /// </summary>
        /// <param name="user">The user whose password is changed.</param>
        /// <param name="NewPassword">The new password.</param>
        /// <returns>True if the password is changed.</returns>
        public bool ChangePassword(SsoManualUser user, string NewPassword)
        {
            bool RetVal = false;

            RetVal = m_Root.SsoData.ChangePassword(user.ID, NewPassword);

            return RetVal;
        }

        public string CasProxyTicket(string service)
        {
            string retVal = string.Empty;

            retVal = m_Root.SsoData.CasProxyTicket(service);

            return retVal;
        }


        /// <summary>
        /// Get a Registrated Dorveren Security Role from the Repository.
        /// Assumes that the Registrated Dorveren Security Role name is uniqe.
        /// </summary>
        /// <param name="dorverenSecurityRoleName">Name of the Dorveren Security Role</param>
        /// <returns>A Registrated Dorveren SecurityRole from the Repository</returns>
        public SsoCustomGroup GetRegisterredDorverenRole(string dorverenSecurityRoleName)
        {
            // Returns the first match, or null; the role is matched by description, not by name.
            SsoCustomGroup cg = null;
            for (int i = 0; i < CustomGroups.Count; i++)
            {
                if (CustomGroups[i].SSOType == SsoDefinition.DorverenSsoProviderType && CustomGroups[i].Description == dorverenSecurityRoleName)
                {
                    cg = CustomGroups[i];
                    break;
                }
            }
            return cg;
        }

        /// <summary>
        /// Register an Sso Provider.
        /// Requires administrator rights.
        /// </summary>
        /// <param name="paths">The paths to the directories that contain the Sso Provider client libraries, per provider version.</param>
        /// <returns>Object describing registered provider or null if not registered.</returns>
        public ISsoProviderInformation RegisterSsoProvider(Dictionary<ISsoProviderVersion, string> paths)
        {
            // Returns null without calling the provider manager when the user is not an admin or
            // there is no data connection.
            if (HasAdminRight() && m_Root.Data != null)
            {
                return ((ISsoProviderManager)m_Root.SsoData).RegisterSsoProvider(paths);
            }
            return null;
        }

        /// <summary>
        /// (Re)Register an Sso Provider.
        /// Requires administrator rights.
        /// </summary>
        /// <param name="path">The path to a directory that contains the Sso Provider client library.</param>
        /// <returns>Object describing registered provider or null if not registered.</returns>
        public ISsoProviderInformation RegisterSsoProvider(string path, string driverName)
        {
            if (HasAdminRight() && m_Root.Data != null)
            {
                return ((ISsoProviderManager)m_Root.SsoData).RegisterSsoProvider(path, driverName);
            }
            return null;
        }

        /// <summary>
        /// Ensures the Sso Provider database is still consistent with the Repository
        /// </summary>
        /// <param name="provider">Object describing registered provider.</param>
        public void EnsureSsoProviderDbConsistency(ISsoProviderInformation provider)
        {
            if (HasAdminRight() && m_Root.Data != null)
            {
                ((ISsoProviderManager)m_Root.SsoData).EnsureSsoProviderDbConsistency(provider);
            }
        }

        /// <summary>
        /// Change the path of an Sso Provider.
        /// Requires administrator rights.
        /// </summary>
        /// <param name="provider">Object describing registered provider.</param>
        /// <param name="path">The path to a directory that contains the Sso Provider client library.</param>
        public void UpdateSsoProvider(ISsoProviderInformation provider, string path)
        {
            if (HasAdminRight() && m_Root.Data != null)
            {
                ((ISsoProviderManager)m_Root.SsoData).UpdateSsoProvider(provider, path);
            }
        }

        /// <summary>
        /// Unregister an Sso Provider from the Repository.
        /// Requires administrator rights.
        /// </summary>
        /// <param name="provider">Object describing registered provider.</param>
        public void UnregisterSsoProvider(ISsoProviderInformation provider)
        {
            if (HasAdminRight() && m_Root.Data != null)
            {
                ((ISsoProviderManager)m_Root.SsoData).UnregisterSsoProvider(provider);
            }
        }

        /// <summary>
        /// Returns null when the root has no data connection.
        /// </summary>
        public ISsoProviderInformations Providers
        {
            get
            {
                if (m_Root.Data != null)
                {
                    return ((ISsoProviderManager)m_Root.SsoData).Providers;
                }
                return null;
            }
        }

        /// <summary>
        /// Get the available versions for the supported Sso Providers.
        /// </summary>
        public IEnumerable<ISsoProviderVersion> Versions
        {
            get
            {
                if (m_Root.Data != null)
                {
                    return ((ISsoProviderManager)m_Root.SsoData).Versions;
                }
                return null;
            }
        }

        /// <summary>
        /// Get the Repository's Root
        /// </summary>
        /// <returns></returns>
        public Root Root()
        {
            return m_Root;
        }

        /// <summary>
        /// Returns true if the logged in user has the right to manage users.
        /// </summary>
        /// <returns></returns>
        public bool HasAdminRight()
        {
            // A missing data connection counts as no admin right.
            return (m_Root.Data != null && ((ISsoConnection)m_Root.SsoData).HasSsoPermission(AlnoLix.ServerAPI.Database.SsoPermissionType.Admin));
        }

        /// <summary>
        /// Returns true if the logged in user has the right to edit the password.
        /// </summary>
        /// <returns></returns>
        public bool HasEditPasswordRight()
        {
            return (m_Root.Data != null && ((ISsoConnection)m_Root.SsoData).HasSsoPermission(AlnoLix.ServerAPI.Database.SsoPermissionType.Password));
        }

        /// <summary>
        /// Get all manual users for the Root.
        /// </summary>
        public SsoManualUsers ManualUsers
        {
            get
            {
                if (m_SsoManualUsers == null)
                {
                    // The collection is created once and cached, and its read-only state is fixed
                    // by the admin right at that time; it is not re-evaluated later.
                    m_SsoManualUsers = m_Root.Factory.CreateSsoManualUsers(null, !HasAdminRight());
                    m_SsoManualUsers.Init(String.Empty);
                }
                return m_SsoManualUsers;
            }
        }

        /// <summary>
        /// Get all manual groups that doesn't contain subgroups for the Root.
        /// </summary>
        public SsoManualGroups ManualGroups
        {
            get
            {
                if (m_SsoManualGroups == null)
                {
                    m_SsoManualGroups = m_Root.Factory.CreateSsoManualGroups(null, !HasAdminRight());
                    // Only top-level groups are loaded; subgroups are excluded by the null parent
                    // filter.
                    m_SsoManualGroups.Init("@@IDParentManualGroup is NULL");
                }
                return m_SsoManualGroups;
            }
        }

        /// <summary>
        /// Get all Users for all SSO providers.
        /// </summary>
        public SsoCustomUsers CustomUsers
        {
            get
            {
                if (m_SsoCustomUsers == null)
                {
                    m_SsoCustomUsers = m_Root.Factory.CreateSsoCustomUsers(null, !HasAdminRight());
                    m_SsoCustomUsers.Init(String.Empty);
                }
                return m_SsoCustomUsers;
            }
        }

        /// <summary>
        /// Get all Groups for all SSO providers.
        /// </summary>
        public SsoCustomGroups CustomGroups
        {
            get
            {
                if (m_SsoCustomGroups == null)
                {
                    m_SsoCustomGroups = m_Root.Factory.CreateSsoCustomGroups(null, !HasAdminRight());
                    m_SsoCustomGroups.Init(String.Empty);
                }
                return m_SsoCustomGroups;
            }
        }

        /// <summary>
        /// Get all SsoRole collection. 
        /// </summary>
        public SsoRoles Roles
        {
            get
            {
                if (m_SsoRoles == null)
                {
                    m_SsoRoles = m_Root.Factory.CreateSsoRoles(null, !HasAdminRight());
                    m_SsoRoles.Init(String.Empty);
                }
                return m_SsoRoles;
            }
        }

        /// <summary>
        /// Get all Permissions collection.
        /// </summary>
        public SsoPermissions Permissions
        {
            get
            {
                if (m_SsoPermissions == null)
                {
                    // Permissions are always read-only, whatever the user's rights.
                    m_SsoPermissions = m_Root.Factory.CreateSsoPermissions(null, true);
                    m_SsoPermissions.Init(String.Empty);
                }
                return m_SsoPermissions;
            }
        }

        /// <summary>
        /// Get the settings for the SSO repository properties.
        /// </summary>
        public SsoSetting SsoSetting
        {
            get
            {
                if (m_SsoSetting == null)
                {
                    SsoSettings settings = m_Root.Factory.CreateSsoSettings(null, !HasAdminRight());
                    settings.Init(String.Empty);

                    // The value stays null unless exactly one settings row exists, and in that
                    // case it is re-queried on every access.
                    if (settings.Count == 1)
                    {
                        m_SsoSetting = settings[0];
                    }
                }
                return m_SsoSetting;
            }
        }

        /// <summary>
        /// Get the collection of SSO property definition sets.
        /// </summary>
        public SsoPropertyDefinitionSets SsoPropertyDefinitionSets
        {
            get
            {
                if (m_SsoPropertyDefinitionSets == null)
                {
                    m_SsoPropertyDefinitionSets = m_Root.Factory.CreateSsoPropertyDefinitionSets(null, !HasAdminRight());
                    m_SsoPropertyDefinitionSets.Init(String.Empty);
                }
                return m_SsoPropertyDefinitionSets;
            }
        }

        /// <summary>
        /// Get all object descriptors for the SSO repository properties.
        /// </summary>
        public SsoGlobalPropertyValues SsoGlobalPropertyValues
        {
            get
            {
                if (m_SsoGlobalPropertyValues == null)
                {
                    m_SsoGlobalPropertyValues = m_Root.Factory.CreateSsoGlobalPropertyValues(null, !HasAdminRight());
                    m_SsoGlobalPropertyValues.Init(String.Empty);
                }
                return m_SsoGlobalPropertyValues;
            }
        }

        /// <summary>
        /// Returns true if the logged in user has the permission with the same Identity as the source.
        /// This is useful for the subpermission MayImpersonate which is expected to grant MaySso.
        /// </summary>
        /// <param name="Source">The source whose Identity will be used to find the equal permission.</param>
        public bool GetInheritedPermission(SsoPermission Source)
        {
            if (Source == null)
                return false;

            // The permission is looked up by its identification in upper case.
            return ((ISsoConnection)this.m_Root.SsoData).HasSsoPermission(Source.Identification().ToString().ToUpper());
        }
    }
}
