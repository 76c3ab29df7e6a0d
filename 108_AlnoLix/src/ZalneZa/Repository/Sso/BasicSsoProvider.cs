/*
 * Describes the basic user-name-and-password sign-on provider through one shared, lazily created
 * instance. Identity Guids come from SsoDefinition, the display name from a resource string, and
 * version and company from the application context. Every other member returns a fixed value:
 * authentication calls succeed for any input, while directory, dialog and configuration calls
 * return null, false or nothing. No state is held besides the shared instance, so members can be
 * called in any order.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using AlnoLix.Tools.Controls.Dialog;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools;
using ZalneZa.Common.Diagnostics;
using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.Querying;
using AlnoLix.Repository;
using AlnoLix.Tools.Extensions;

namespace ZalneZa.Repository.Sso
{
    internal class BasicSsoProvider : ISsoProviderInformation, IDisposable
    {
        /// <summary>
        /// Shared instance, filled on the first read of Instance.
        /// </summary>
        private static BasicSsoProvider _instance;

        /// <summary>
        /// Private so that objects can only come from Instance.
        /// </summary>
        private BasicSsoProvider()
        {
        }

        public static BasicSsoProvider Instance
        {
            get
            {
                // Creates the provider on first access and returns that same object on every later
                // read.
                return _instance ?? (_instance = new BasicSsoProvider());
            }
        }


        #region ISsoProviderInformation Members

        public SsoDefinition.Provider Type
        {
            get { return SsoDefinition.Provider.Basic; }
        }

        public Guid ProviderType
        {
            get { return SsoDefinition.BasicSsoProviderType; }
        }

        public Guid ProviderUserType
        {
            get { return SsoDefinition.BasicSsoProviderUserType; }
        }

        public Guid ProviderGroupType
        {
            get { return SsoDefinition.BasicSsoProviderGroupType; }
        }

        /// <summary>
        /// Both this and NeedsUserPassword return true, so callers are told to collect a name and a
        /// password.
        /// </summary>
        public bool NeedsUserName
        {
            get { return true; }
        }

        public bool NeedsUserPassword
        {
            get { return true; }
        }

        /// <summary>
        /// Matches GetCurrentUser, which never yields a user.
        /// </summary>
        public bool SupportsCurrentUser
        {
            get { return false; }
        }

        public string Name
        {
            get { return AlnoLix.Resource.Strings_Controls.Res_Basic_Authentication; }
        }

        public string Description
        {
            get { return string.Empty; }
        }

        public string Version
        {
            // Read from the application context on every access, not cached.
            get { return BI.Common.Application.ApplicationContext.Info.Version.ToString(); }
        }

        public string Company
        {
            get { return BI.Common.Application.ApplicationContext.Info.Company; }
        }

        public string ExtendedInformation
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// No assembly name is given; the icon properties below also return null.
        /// </summary>
        public string AssemblyName
        {
            get { return null; }
        }

        public Image ProviderIconLarge
        {
            get { return null; }
        }

        public Image ProviderIconSmall
        {
            get { return null; }
        }

        public Image UserIconLarge
        {
            get { return null; }
        }

        public Image UserIconSmall
        {
            get { return null; }
        }

        public Image GroupIconLarge
        {
            get { return null; }
        }

        public Image GroupIconSmall
        {
            get { return null; }
        }

        public bool IsWorking
        {
            get { return true; }
        }

        #region Configuration

        /// <summary>
        /// Returns null rather than an empty list, so there are no settings to show, and
        /// SaveConfiguration ignores whatever values it receives.
        /// </summary>
        public List<Tuple<string, Type>> GetConfigurationDefinition()
        {
            return null;
        }

        public void SaveConfiguration(List<Tuple<string, string>> values)
        {
        }
        #endregion // Configuration

        #region Authentication

        /// <summary>
        /// Returns true for any name, password and parameters without checking them.
        /// </summary>
        public bool SetUserContext(string userName, string password, string[] additionalParameters)
        {
            return true;
        }

        /// <summary>
        /// Any ticket is accepted the same way.
        /// </summary>
        public bool SetUserContext(string ticket)
        {
            return true;
        }

        /// <summary>
        /// Every member is reported as invalid, whatever is passed.
        /// </summary>
        public bool IsValid(SsoMember member)
        {
            return false;
        }

        /// <summary>
        /// Sets the ticket to null and returns no user.
        /// </summary>
        public SsoUser GetCurrentUser(out string providerTicket)
        {
            providerTicket = null;
            return null;
        }
        #endregion // Authentication


        #region IUserDirectory

        /// <summary>
        /// Returns null, not an empty sequence, for any user and group list.
        /// </summary>
        public IEnumerable<SsoGroup> GetUserGroups(SsoUser user, IEnumerable<SsoGroup> registeredGroups)
        {
            return null;
        }

        public IEnumerable<SsoUser> GetGroupUsers(SsoGroup group)
        {
            return null;
        }

        public SsoMember UpdateMember(SsoMember member)
        {
            return null;
        }

        #endregion // IUserDirectory

        #region Dialogs
        /// <summary>
        /// No dialog is shown; false is returned right away.
        /// </summary>
        public bool ShowSettingsDialog(IRepositoryRegistration repository)
        {
            return false;
        }

        /// <summary>
        /// Sets members to null and returns false without showing a dialog.
        /// </summary>
        public bool ShowAddDialog(out IEnumerable<SsoMember> members)
        {
            members = null;
            return false;
        }
        #endregion // Dialogs

        #region Deprecated

        /// <summary>
        /// Returns null for any requested service type.
        /// </summary>
        public T Service<T>()
             where T : class
        {
            return null;
        }

        /// <summary>
        /// Holds nothing to release, so the shared instance stays usable after this call.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion
        #endregion // ISsoProviderInformation Members
    }
}
