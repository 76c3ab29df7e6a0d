/*
 * Exposes a COM-visible credentials object that passes its members through to one inner
 * QuateTo.Tools.Authentication.AuthenticationCredentials instance held in a single field. A new
 * instance starts with an inner object built from placeholder names. Initialize replaces that
 * object with one built from the real application and repository names, so Initialize must come
 * before Load or Save to act on the intended entry. Property getters and setters forward to the
 * inner object; when the field is null, getters return fixed defaults and setters ignore the
 * write. The two static methods skip the field and call the inner type's static methods directly,
 * and the Internal property lets code in the same assembly read or swap the wrapped object.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace TelteVo
{
    /// <summary>
    /// COM structure to store selections or logins.
    /// </summary>
    [ComVisible(true)]
    [Guid("B4294191-2DB0-4b14-8817-647E101CD356")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("TelteVo.AuthenticationCredentials")]
    [Description("Authentication system provider credential class storing latest login parameters.")]
    public class AuthenticationCredentials
    {
        /// <summary>
        /// The wrapper's only state; every instance member reads or writes through it. The
        /// constructor and Initialize always assign a new object here, so it becomes null only when
        /// Internal is set to null.
        /// </summary>
        private QuateTo.Tools.Authentication.AuthenticationCredentials m_AuthenticationCredentials;
        /// <summary>
        /// standard constructor
        /// </summary>
        public AuthenticationCredentials()
        {
           // COM activation needs a parameterless constructor, so this gives the object a usable
           // inner instance before Initialize. Until Initialize runs, Load and Save work with
           // these placeholder names.
           m_AuthenticationCredentials = new QuateTo.Tools.Authentication.AuthenticationCredentials("dummy","dummy");
        }
        /// <summary>
        /// Initialize the credential class with infos about application and repository
        /// </summary>
        /// <param name="sApplicationName"></param>
        /// <param name="sRepositoryName"></param>
        [DispId(0x60020004)]
        [Description("Initialize the credential class with information about application and repository")]
        public void Initialize( string sApplicationName,string sRepositoryName )
        {
            // remark: Any further change should also be made in the initial constructor class
            m_AuthenticationCredentials = new QuateTo.Tools.Authentication.AuthenticationCredentials(sApplicationName, sRepositoryName);
        }
        /// <summary>
        /// Delete all saved credentials from the registry for a given application and repository name
        /// </summary>
        /// <param name="sApplicationName"></param>
        /// <param name="RepositoryName"></param>
        [Description("Delete the latest stored entry in registry for the combination of application and repository")]
        public static void DeleteValue(string sApplicationName, string RepositoryName)
        {
            // Static, so it needs no instance and no Initialize call. The names go straight
            // through, and the field of any existing wrapper is not touched, even one built with
            // the same names.
            QuateTo.Tools.Authentication.AuthenticationCredentials.DeleteValue(sApplicationName, RepositoryName);
        }
        /// <summary>
        /// returns the repository name for the given appliction name
        /// </summary>
        /// <param name="sApplicationName">application to search data for</param>
        [Description("returns the latest connected reposiory name for the application.")]
        public static string GetLatestSavedRepositoryName(string sApplicationName)
        {
            // Returns whatever the inner static method gives back. Unlike the instance getters
            // below, it puts no empty-string fallback in place of a null.
            return QuateTo.Tools.Authentication.AuthenticationCredentials.GetLatestSavedRepositoryName(sApplicationName);
          
        }
        /// <summary>
        /// Save the current settings to the registry.
        /// </summary>
        /// <returns></returns>
        [DispId(0x60020005)]
        [Description("Save the current settings to the registry")]
        public bool Save()
        {
            // With no inner object there is nothing to save, so false is returned instead of
            // throwing. Otherwise the inner Save result is passed back unchanged.
            if (m_AuthenticationCredentials == null) return false;
            return m_AuthenticationCredentials.Save();
        }

        /// <summary>
        /// Load paramaters from registry if available.
        /// </summary>
        /// <returns></returns>
        [DispId(0x60020006)]
        [Description("Load the login parameters from registry identified by application and repository name. The method returns true if the parameters could be loaded.")]
        public bool Load()
        {
            // The inner object built by the constructor or by Initialize decides which application
            // and repository entry is read. False covers both a failed inner load and a missing
            // inner object.
            if (m_AuthenticationCredentials != null)
            {
                return m_AuthenticationCredentials.Load();
            }
            return false;
        }
        /// <summary>
        /// Is the current content already saved to the registry?
        /// </summary>
        public bool IsSaved
        {
            [DispId(0x60020007)]
            [Description("The property is true if the current content is already saved to the registry.")]
            get
            {
                // A missing inner object reports false, so callers see "not saved" rather than an
                // exception.
                if (m_AuthenticationCredentials == null)
                    return false;
                return m_AuthenticationCredentials.IsSaved;
            }
        }
        /// <summary>
        /// Do the login via basic authentication?
        /// </summary>
        public EAuthenticationGroupType AuthenticationGroup
        {
            [DispId(0x60020008)]
            [Description("The property defines the type of the selected authentication group (basic or custom authentication).")]
            get
            {
                // BasicAuthentication is the fallback when there is no inner object.
                if (m_AuthenticationCredentials == null)
                    return EAuthenticationGroupType.BasicAuthentication;
                // The cast converts by underlying numeric value, so both enum types must keep
                // matching numbers. An inner value with no named counterpart in
                // EAuthenticationGroupType comes back as a bare number.
                return (EAuthenticationGroupType)m_AuthenticationCredentials.Authentication;
            }
            set
            {
                if (m_AuthenticationCredentials != null)
                {
                   // The same numeric cast in reverse. A COM caller can pass any integer, and it
                   // is forwarded with no range check.
                   m_AuthenticationCredentials.Authentication = (QuateTo.Tools.Authentication.AuthenticationType)value;
                }
            }
        }
        /// <summary>
        /// Set or get the ssoProvider value.
        /// </summary>
        public System.Guid SsoProviderType
        {
            [DispId(0x6002000A)]
            [Description("The property contains the selected authentication system identifier")]
            get
            {
                // Guid.Empty stands for "no provider selected" when there is no inner object.
                if (m_AuthenticationCredentials == null)
                    return System.Guid.Empty;
                return m_AuthenticationCredentials.SsoProviderType;
            }
            set
            {
                if (m_AuthenticationCredentials != null)
                {
                    // The write is dropped silently when there is no inner object, as in every
                    // setter of this class.
                    m_AuthenticationCredentials.SsoProviderType = value;
                }
            }
        }
        /// <summary>
        /// Access to the repository name.
        /// </summary>
        public string RepositoryName
        {
            [DispId(0x6002000C)]
            [Description("The property contains the name of the repository to run on.")]
            get
            {
                // RepositoryName has no setter here; it changes only when Initialize or Internal
                // replaces the inner object.
                if (m_AuthenticationCredentials == null)
                    return "";
                return m_AuthenticationCredentials.RepositoryName;
            }
        }
        /// <summary>
        /// Access to the application name.
        /// </summary>
        public string ApplicationName
        {
            [DispId(0x6002000D)]
            [Description("The property contains the name of the application to run for.")]
            get
            {
                // Read-only like RepositoryName; the value is fixed by whichever inner object is
                // current.
                if (m_AuthenticationCredentials == null)
                    return "";
                return m_AuthenticationCredentials.ApplicationName;
            }
        }
        /// <summary>
        /// Set userName.
        /// </summary>
        public string UserName
        {
            [DispId(0x6002000E)]
            [Description("The property contains the user name in case of basic authentication or custom authenticatio")]
            get
            {
                // Returns an empty string only when there is no inner object. Otherwise the inner
                // value is returned as is, which may be null.
                if (m_AuthenticationCredentials == null)
                    return "";
                return m_AuthenticationCredentials.UserName;
            }
            set
            {
                if (m_AuthenticationCredentials != null)
                {
                    // Stored for both basic and custom authentication; the wrapper does not check
                    // which group is selected.
                    m_AuthenticationCredentials.UserName = value;
                }
            }
        }
        /// <summary>
        /// Set Password.
        /// </summary>
        public string Password
        {
            [DispId(0x60020010)]
            [Description("The property contains the password in case of basic authentication or custom authentication")]
            get
            {
                // The password is returned exactly as the inner object holds it. The empty string
                // appears only when there is no inner object.
                if (m_AuthenticationCredentials == null)
                    return "";
                return m_AuthenticationCredentials.Password;
            }
            set
            {
                if (m_AuthenticationCredentials != null)
                {
                    // Setting the password does not persist it by itself; Save must be called
                    // afterwards.
                    m_AuthenticationCredentials.Password = value;
                }
            }
        }
        /// <summary>
        /// Save password setting.
        /// </summary>
        public bool SavePassword
        {
            [DispId(0x60020012)]
            [Description("The property defines wether the password should be stored or not.")]
            get
            {
                // Defaults to false when there is no inner object, so a missing object never
                // reports that the password is kept.
                if (m_AuthenticationCredentials == null)
                    return false;
                return m_AuthenticationCredentials.SavePassword;
            }
            set
            {
                if (m_AuthenticationCredentials != null)
                {
                   // Only the flag is stored here; the inner object decides what Save does with
                   // it.
                   m_AuthenticationCredentials.SavePassword = value;
                }
            }
        }
        /// <summary>
        /// AutomaticLogin setting.
        /// </summary>
        public bool AutomaticLogin
        {
            [DispId(0x60020014)]
            [Description("The property defines wether the credentials are used automatically, or wether the dialog box will be shown.")]
            get
            {
                // False when there is no inner object, so callers fall back to showing the dialog
                // rather than logging in silently.
                if (m_AuthenticationCredentials == null)
                   return false;
                return m_AuthenticationCredentials.AutomaticLogin;
            }
            set
            {
                if (m_AuthenticationCredentials != null)
                {
                    // Takes effect for later callers only once Save has run, since this only
                    // changes the inner object.
                    m_AuthenticationCredentials.AutomaticLogin = value;
                }
            }
        }
        /// <summary>
        /// ProjectName
        /// </summary>
        public string ProjectName
        {
            [DispId(0x60020016)]
            [Description("The property contains the last used project name within this repository and application")]
            get
            {
                // Empty string when there is no inner object, matching the other string getters.
                if (m_AuthenticationCredentials == null) return "";
                return m_AuthenticationCredentials.ProjectName;
            }
            set
            {
                if (m_AuthenticationCredentials != null)
                {
                   m_AuthenticationCredentials.ProjectName = value;
                }
            }
        }
        /// <summary>
        /// ProjectGuid
        /// </summary>
        public System.Guid ProjectGuid
        {
            [DispId(0x60020018)]
            [Description("The property contains the last used project identifier within this repository and application")]
            get
            {
                // Guid.Empty signals "no project" when there is no inner object.
                if (m_AuthenticationCredentials == null)
                    return System.Guid.Empty;

                return m_AuthenticationCredentials.ProjectGuid;
            }
            set
            {
                if (m_AuthenticationCredentials != null)
                {
                    // The name and the Guid are set independently, so a caller must keep
                    // ProjectName and ProjectGuid consistent.
                    m_AuthenticationCredentials.ProjectGuid = value;
                }
            }
        }
        /// <summary>
        /// SubProjectName
        /// </summary>
        public string SubProjectName
        {
            [DispId(0x6002001A)]
            [Description("The property contains the last used sub project name within this repository and application. This can be e.g. an Alea name or a report catalog name.")]
            get
            {
                // The sub-project name is stored in the inner ReportCatalogName, so reading or
                // writing either one affects the same value.
                if (m_AuthenticationCredentials == null)
                    return "";
                return m_AuthenticationCredentials.ReportCatalogName;
            }
            set
            {
                if (m_AuthenticationCredentials != null)
                {
                    // Writes go to ReportCatalogName; there is no separate sub-project field in
                    // this wrapper.
                    m_AuthenticationCredentials.ReportCatalogName = value;
                }
            }
        }
        /// <summary>
        /// SubProjectGuid
        /// </summary>
        public System.Guid SubProjectGuid
        {
            [DispId(0x6002001C)]
            [Description("The property contains the last used report catalog identifier within this repository and application This can be e.g. the identifier of an Alea or report catalog.")]
            get
            {
                // Read from the inner ReportCatalogGuid, paired with SubProjectName the same way
                // ProjectGuid pairs with ProjectName.
                if (m_AuthenticationCredentials == null)
                    return System.Guid.Empty;
                return m_AuthenticationCredentials.ReportCatalogGuid;
            }
            set
            {
                if (m_AuthenticationCredentials != null)
                {
                   // Like the name, the Guid is written independently, so the two can disagree if
                   // only one is set.
                   m_AuthenticationCredentials.ReportCatalogGuid = value;
                }
            }
        }
        /// <summary>
        /// The internal class is sometimes needed for further use.
        /// </summary>
        internal QuateTo.Tools.Authentication.AuthenticationCredentials Internal
        {
            // Returns the live inner object, not a copy, so changes made through it show up in
            // this wrapper's properties.
            get
            {
                return m_AuthenticationCredentials;
            }
            set
            {
                // Replacing the inner object swaps all state at once. Assigning null is allowed
                // and sends every member into its default fallback branch.
                m_AuthenticationCredentials = value;
            }
        }
    }
}
