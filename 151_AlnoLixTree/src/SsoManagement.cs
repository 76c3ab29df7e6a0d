using System;
using System.Collections.Generic;

using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Repository.Sso;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Entry point for SSO administration on a Root; the SSO collections are created on first use
    /// and then cached.
    /// </summary>
    public class SsoManagement
    {
        private Root m_Root;

        /// <summary>
        /// SSO
        /// </summary>
        private SsoRoles m_SsoRoles;
        private SsoManualUsers m_SsoManualUsers;
        private SsoManualGroups m_SsoManualGroups;
        private SsoCustomUsers m_SsoCustomUsers;
        private SsoCustomGroups m_SsoCustomGroups;
        private SsoPermissions m_SsoPermissions;
        private SsoPropertyDefinitionSets m_SsoPropertyDefinitionSets;
        private SsoSetting m_SsoSetting;
        private SsoGlobalPropertyValues m_SsoGlobalPropertyValues;

        internal SsoManagement(Root root)
        {
            m_Root = root;
        }

        public void TransferAuthenticationObjectsToAuthorization()
        {
            ((IDWCoreAdministration)m_Root).TransferAuthenticationObjectsToAuthorizationObjects();
            // refresh AO types
            m_Root.TypeInfo.AuthorizationObjectTypes.Refresh();
            // refresh AO
            m_Root.AuthorizationObjects.Refresh();
            //refresh sso objects
            ManualUsers.Refresh();
            ManualGroups.Refresh();
            CustomUsers.Refresh();
            CustomGroups.Refresh();
        }

        public void SynchronizeAuthenticationObjectsWithSso()
        {
            ((IDWCoreAdministration)m_Root).SynchronizeAuthorizationObjectWithSso();
            // refresh AO types
            m_Root.TypeInfo.AuthorizationObjectTypes.Refresh();
            // refresh AO
            m_Root.AuthorizationObjects.Refresh();
            //refresh sso objects
            ManualUsers.Refresh();
            ManualGroups.Refresh();
            CustomUsers.Refresh();
            CustomGroups.Refresh();
        }

        public string GetWindowsUserAccountSid(string UserAccountName, string Username, string Password)
        {
            return AlnoLix.Tools.Windows.WindowsAccount.GetUserAccountSid(UserAccountName, Username, Password);
        }

        public string GetWindowsGroupAccountSid(string GroupAccountName, string Username, string Password)
        {
            return AlnoLix.Tools.Windows.WindowsAccount.GetGroupAccountSid(GroupAccountName, Username, Password);
        }

        [Obsolete("Use ChangePassword(string OldPassword, string NewPassword) instead.")]
        public bool ChangePassword(string NewPassword)
        {
            // Needs the Password permission and a signed-in manual user; otherwise it returns
            // false with no change made.
            bool bChanged = false;
            if (((IDWCoreSSO)m_Root.SsoData).HasSsoPermission(SsoPermissionType.Password))
            {
                // Check credential
                AuthorizationObject ao = m_Root.User();
                if (ao != null && ao.AuthorizationObjectTypeEnum == EAuthorizationObjectType.ManualUser)
                {
                    SsoManualUsers users = m_Root.Factory.CreateSsoManualUsers(null, false);
                    // Single quotes in the name are doubled before they go into the filter, so a
                    // name such as O'Brien stays one quoted literal.
                    users.Init(String.Format("@@Name='{0}'", (ao.Name ?? String.Empty).Replace("'", "''")));
                    SsoManualUser user = users[ao.Name];
                    if (user != null)
                    {
                        // A read-only user is unlocked for the edit and locked again afterwards.
                        // Any exception in between leaves the user writable.
                        bool bSetReadOnly = user.IsReadOnly;
                        if (bSetReadOnly)
                            user.SetReadOnly(false);
                        // A user already checked out is updated in place; otherwise it is checked
                        // out, updated and checked in, so the checkout state ends as it began.
                        if (user.IsCheckedout)
                        {
                            user.Password = NewPassword;
                            user.Update(true);
                        }
                        else
                        {
                            user.Checkout(true);
                            user.Password = NewPassword;
                            user.Update(true);
                            user.Checkin(true);
                        }
                        if (bSetReadOnly)
                            user.SetReadOnly(true);
                        bChanged = true;
                    }
                }
            }

            return bChanged;
        }

        /// <summary>
        /// The old password is passed to the data layer to check; the result is whatever the data
        /// layer reports.
        /// </summary>
        public bool ChangePassword(string OldPassword, string NewPassword)
        {
            bool bChanged = false;

            bChanged = m_Root.SsoData.ChangePassword(OldPassword, NewPassword);

            return bChanged;
        }

        public bool ChangePassword(SsoManualUser user, string NewPassword)
        {
            bool bChanged = false;

            bChanged = m_Root.SsoData.ChangePassword(user.ID, NewPassword);

            return bChanged;
        }

        public string CasProxyTicket(string service)
        {
            string ticket = string.Empty;

            ticket = m_Root.SsoData.CasProxyTicket(service);

            return ticket;
        }

        /// <summary>
        /// Returns the first custom group from the Dorveren SSO provider whose Description equals the
        /// role name, or null when none matches.
        /// </summary>
        public SsoCustomGroup GetRegisterredDorverenRole(string dorverenSecurityRoleName)
        {
            SsoCustomGroup ret = null;

            for (int i = 0; i < CustomGroups.Count; ++i)
            {
                if (CustomGroups[i].SSOType == SsoDefinition.DorverenSsoProviderType && CustomGroups[i].Description == dorverenSecurityRoleName)
                {
                    ret = CustomGroups[i];
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Register a new dorveren Sso provider
        /// </summary>
        /// <param name="paths">paths to the directories where the Sso provider jar files can be found, per version</param>
        /// <returns>null if error occur (exception), otherwise an Sso provider informations instance
        /// @see ISsoProviderInformation</returns>
        public ISsoProviderInformation RegisterSsoProvider(Dictionary<ISsoProviderVersion, string> paths)
        {
            // Without admin rights or a data connection this returns null and registers nothing.
            if (this.HasAdminRight() && m_Root.Data != null)
                return ((ISsoProviderManager)m_Root.SsoData).RegisterSsoProvider(paths);
            return null;
        }

        public ISsoProviderInformation RegisterSsoProvider(string path, string driverName)
        {
            if (this.HasAdminRight() && m_Root.Data != null)
                return ((ISsoProviderManager)m_Root.SsoData).RegisterSsoProvider(path, driverName);
            return null;
        }

        /// <summary>
        /// This function is called to ensure about the provider definition consistency. It atempts to open a hidden workspace to test about the correct reading of the provider in the database.
        /// </summary>
        /// <param name="provider">This is the provider definition to test.</param>
        public void EnsureSsoProviderDbConsistency(ISsoProviderInformation provider)
        {
            // Does nothing when the caller is not an admin or there is no data connection; no
            // error is raised.
            if (this.HasAdminRight() && m_Root.Data != null)
                ((ISsoProviderManager)m_Root.SsoData).EnsureSsoProviderDbConsistency(provider);
        }

        /// <summary>
        /// Update an Sso provider
        /// </summary>
        /// <param name="provider">This is the provider to update</param>
        /// <param name="path">This is the path of the new version of the provider "jar"</param>
        public void UpdateSsoProvider(ISsoProviderInformation provider, string path)
        {
            if (this.HasAdminRight() && m_Root.Data != null)
                ((ISsoProviderManager)m_Root.SsoData).UpdateSsoProvider(provider, path);
        }

        /// <summary>
        /// Remove an Sso provider in the system
        /// </summary>
        /// <param name="provider">The provider to remove</param>
        public void UnregisterSsoProvider(ISsoProviderInformation provider)
        {
            if (this.HasAdminRight() && m_Root.Data != null)
                ((ISsoProviderManager)m_Root.SsoData).UnregisterSsoProvider(provider);
        }

        /// <summary>
        /// Property for providers list
        /// </summary>
        public ISsoProviderInformations Providers
        {
            get
            {
                // Null when there is no data connection.
                if (m_Root.Data != null)
                    return ((ISsoProviderManager)m_Root.SsoData).Providers;
                return null;
            }
        }

        /// <summary>
        /// Provide the list of available versions
        /// </summary>
        public IEnumerable<ISsoProviderVersion> Versions
        {
            get
            {
                if (m_Root.Data != null)
                    return ((ISsoProviderManager)m_Root.SsoData).Versions;
                return null;
            }
        }
        public Root Root()
        {
            return m_Root;
        }

        /// <summary>
        /// Return True if the connected user has the administration rights.
        /// </summary>
        /// <returns></returns>
        public bool HasAdminRight()
        {
            // False when there is no data connection, so SsoData is never asked without one.
            return m_Root.Data != null && ((IDWCoreSSO)m_Root.SsoData).HasSsoPermission(SsoPermissionType.Admin);
        }

        /// <summary>
        /// Return True if the connected user has the change password rights
        /// </summary>
        /// <returns></returns>
        public bool HasEditPasswordRight()
        {
            return m_Root.Data != null && ((IDWCoreSSO)m_Root.SsoData).HasSsoPermission(SsoPermissionType.Password);
        }

        /// <summary>
        /// SsoManualUsers
        /// </summary>
        public SsoManualUsers ManualUsers
        {
            get
            {
                if (m_SsoManualUsers == null)
                {
                    // The second argument is true for non-admins, so each collection's read-only
                    // state is fixed by the rights held on first access.
                    m_SsoManualUsers = m_Root.Factory.CreateSsoManualUsers(null, !HasAdminRight());
                    m_SsoManualUsers.Init(String.Empty);
                }
                return m_SsoManualUsers;
            }
        }

        /// <summary>
        /// SsoManualGroups
        /// </summary>
        public SsoManualGroups ManualGroups
        {
            get
            {
                if (m_SsoManualGroups == null)
                {
                    m_SsoManualGroups = m_Root.Factory.CreateSsoManualGroups(null, !HasAdminRight());
                    // Only top-level manual groups, those with no parent group, are loaded here.
                    m_SsoManualGroups.Init("@@IDParentManualGroup is NULL");
                }
                return m_SsoManualGroups;
            }
        }

        /// <summary>
        /// SsoCustomUsers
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
        /// SsoCustomGroups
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
        /// SsoRoles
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
        /// SsoPermissions
        /// </summary>
        public SsoPermissions Permissions
        {
            get
            {
                if (m_SsoPermissions == null)
                {
                    // Always created with true, whatever the caller's rights.
                    m_SsoPermissions = m_Root.Factory.CreateSsoPermissions(null, true);
                    m_SsoPermissions.Init(String.Empty);
                }
                return m_SsoPermissions;
            }
        }

        /// <summary>
        /// SsoSetting
        /// </summary>
        public SsoSetting SsoSetting
        {
            get
            {
                if (m_SsoSetting == null)
                {
                    SsoSettings ss = m_Root.Factory.CreateSsoSettings(null, !HasAdminRight());
                    ss.Init(String.Empty);
                    // Set only when exactly one settings record exists; with none or several it
                    // stays null, and it is retried on every access until set.
                    if (ss.Count == 1)
                        m_SsoSetting = ss[0];
                }
                return m_SsoSetting;
            }
        }

        /// <summary>
        /// SsoPropertyDefinitionSets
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
        /// SsoGlobalPropertyValues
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
        /// Help internal to know if the permission is inherited by another one (Implicit).
        /// </summary>
        /// <param name="Source">Source AO</param>
        /// <returns></returns>
        public bool GetInheritedPermission(SsoPermission Source)
        {
            if (Source == null)
                return false;
            // The permission's ID is upper-cased before the check, the same form used for history
            // lookups.
            return ((IDWCoreSSO)m_Root.SsoData).HasSsoPermission(Source.Identification().ToString().ToUpper());
        }
    }
}
