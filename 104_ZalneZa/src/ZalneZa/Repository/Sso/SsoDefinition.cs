/*
 * Holds the fixed identifiers of the built-in SSO providers and converts between them. Each
 * provider has a Provider enum value, a type GUID, group and user member-type GUIDs, and, for most
 * providers, an assembly file name, a folder name and a display name. The lookup methods turn
 * GUIDs into enum values, enum values into GUIDs, names or help keys, and folder names into
 * display names and back. GetDriverTypes scans the Provider folder under an install path and
 * reports each provider folder by display name.
 */
namespace ZalneZa.Repository.Sso
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Defines the main properties of SSO providers.
    /// </summary>
    public static class SsoDefinition
    {
        #region Fields
        /// <summary>
        /// Basic has only a type GUID and a display name here; it has no assembly, group, user or
        /// folder fields. The member-type lookups return Guid.Empty for it.
        /// </summary>
        public static Guid BasicSsoProviderType = Guid.Empty;

        public static Guid BasicSsoProviderGroupType = new Guid("57E2F1AA-9E96-46B4-9E11-C437711F1A98");

        public static Guid BasicSsoProviderUserType = new Guid("CBDF3849-24F6-4162-A1CF-40820E174BFA");

        /// <summary>
        /// GetProviderName(Provider) returns its own "Basic" literal rather than reading this
        /// field, so changing the field does not change that method.
        /// </summary>
        public static string BasicSsoProviderDisplayName = "Basic";

        public static string WindowsSsoProvider = "AlnoLix.WindowsSsoProvider.dll";

        public static Guid WindowsSsoProviderType = new Guid("7F59033D-A4BD-4D98-9493-0886580FFE3D");

        public static Guid WindowsSsoProviderGroupType = new Guid("7DDFB027-6931-4CDF-BF87-AE5602C65B57");

        public static Guid WindowsSsoProviderUserType = new Guid("C0248421-1639-405E-A576-314B151BABFD");

        /// <summary>
        /// For Windows, the folder name and the display name hold the same text, so
        /// GetProviderName(string) and GetProviderFolder map "Windows" to itself. The LDAP and OA
        /// Framework pairs behave the same way.
        /// </summary>
        public static string WindowsSsoProviderLocation = "Windows";

        public static string WindowsSsoProviderDisplayName = "Windows";

        public static string LdapSsoProvider = "AlnoLix.LdapSsoProvider.dll";

        public static Guid LdapSsoProviderType = new Guid("56CB3A60-9062-411e-BF84-CEEE8E663997");

        public static Guid LdapSsoProviderGroupType = new Guid("101EBA56-1D62-439E-9F17-7057249F91C1");

        public static Guid LdapSsoProviderUserType = new Guid("C2B0BFCE-61F2-44E4-8ACD-61BB1090AD60");

        public static string LdapSsoProviderLocation = "LDAP";

        public static string LdapSsoProviderDisplayName = "LDAP";

        public static string OaFrameworkSsoProvider = "AlnoLix.OaSsoProvider.dll";

        public static Guid OaFrameworkSsoProviderType = new Guid("E2A3B117-E566-4fa8-B945-A49415D17E33");

        public static Guid OaFrameworkSsoProviderGroupType = new Guid("8DEAB7C5-1559-4883-B19C-8CFC16C48B7A");

        public static Guid OaFrameworkSsoProviderUserType = new Guid("63F45C9F-09D0-40c3-83E0-3A0F8F0E4667");

        public static string OaFrameworkSsoProviderLocation = "OA Framework";

        public static string OaFrameworkSsoProviderDisplayName = "OA Framework";

        public static string DorverenBpaSsoProvider = "AlnoLix.BPAAuthProvider.dll";

        public static Guid DorverenBpaSsoProviderType = new Guid("4E2CDC96-3BD0-4825-ADC1-98995D2E95E3");

        public static Guid DorverenBpaSsoProviderGroupType = new Guid("63041CAF-F9A1-43d7-B443-2EA77C55BE36");

        public static Guid DorverenBpaSsoProviderUserType = new Guid("9135491A-C823-4e54-AE59-39DD85EA247F");

        public static string DorverenBpaSsoProviderLocation = "BPA";

        public static string DorverenBpaSsoProviderDisplayName = "Dorveren CPM Applications";

        public static string DorverenFsSsoProvider = "SolviTix.Repository.FsSsoProvider.dll";

        public static Guid DorverenFsSsoProviderType = new Guid("43A11889-6723-4AFB-A448-CF65668D98DA");

        public static Guid DorverenFsSsoProviderGroupType = new Guid("0FA792E3-E58C-49C9-90A2-CA052C5CFB8D");

        public static Guid DorverenFsSsoProviderUserType = new Guid("7832F555-6C37-4200-801A-1974FF7635E6");

        /// <summary>
        /// The folder name differs from the display name here, so the folder "IFS" is shown as
        /// "Dorveren Federation Services" and maps back to "IFS".
        /// </summary>
        public static string DorverenFsSsoProviderLocation = "IFS";

        public static string DorverenFsSsoProviderDisplayName = "Dorveren Federation Services";

        public static string DorverenSsoProvider = "Torvodex.Dorveren.SsoProvider.dll";

        public static Guid DorverenSsoProviderType = new Guid("0BAB2C5B-5054-4686-8B80-84474B7B76E5");

        public static Guid DorverenSsoProviderGroupType = new Guid("5C4A7137-4961-40b3-9303-777E656C8C99");

        public static Guid DorverenSsoProviderUserType = new Guid("78BBB0C2-BA64-4216-B376-BFE466B0E800");

        public static string DorverenSsoProviderLocation = "Dorveren";

        public static string DorverenSsoProviderDisplayName = "Dorveren SSO";

        #endregion

        #region Enums and Constants
        /// <summary>
        /// Specifies the SSO provider.
        /// </summary>
        public enum Provider
        {
            /// <summary>
            /// No values are given explicitly, so the members are numbered from 0 in declaration
            /// order. Inserting a member shifts the numbers of all later members.
            /// </summary>
            Basic,
            Windows,
            Ldap,
            OaFramework,
            DorverenBpa,
            DorverenFs,
            DorverenSso,
            /// <summary>
            /// GetProvider returns Custom for any GUID not listed above. The per-provider lookups
            /// treat it through their default branches.
            /// </summary>
            Custom,
        }
        /// <summary>
        /// Specifies the help topic of SSO provider.
        /// </summary>
        public enum ProviderHelpTopic
        {
            Provider,
            Settings,
            Register,
        }
        #endregion

        #region Provider Utilities
        /// <summary>
        /// Gets the provider name by the type ID.
        /// </summary>
        /// <param name="providerId"></param>
        /// <returns></returns>
        public static Provider GetProvider(Guid providerId)
        {
            // The checks run in order and the first match wins. Any other GUID falls through to
            // Custom.
            if (providerId == BasicSsoProviderType)
            {
                return Provider.Basic;
            }
            if (providerId == WindowsSsoProviderType)
            {
                return Provider.Windows;
            }
            if (providerId == LdapSsoProviderType)
            {
                return Provider.Ldap;
            }
            if (providerId == OaFrameworkSsoProviderType)
            {
                return Provider.OaFramework;
            }
            if (providerId == DorverenBpaSsoProviderType)
            {
                return Provider.DorverenBpa;
            }
            if (providerId == DorverenFsSsoProviderType)
            {
                return Provider.DorverenFs;
            }
            if (providerId == DorverenSsoProviderType)
            {
                return Provider.DorverenSso;
            }
            return Provider.Custom;
        }
        /// <summary>
        /// Gets the ID of the SSO provider.
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public static Guid GetProviderId(Provider provider)
        {
            // Custom, and any value outside the enum, gets Guid.Empty.
            switch (provider)
            {
                case Provider.Basic:
                    return BasicSsoProviderType;
                case Provider.Windows:
                    return WindowsSsoProviderType;
                case Provider.Ldap:
                    return LdapSsoProviderType;
                case Provider.OaFramework:
                    return OaFrameworkSsoProviderType;
                case Provider.DorverenBpa:
                    return DorverenBpaSsoProviderType;
                case Provider.DorverenFs:
                    return DorverenFsSsoProviderType;
                case Provider.DorverenSso:
                    return DorverenSsoProviderType;
                default:
                    return Guid.Empty;
            }
        }
        /// <summary>
        /// Gets the ID of the SSO member type which has the group of the given provider.
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public static Guid GetProviderGroupId(Provider provider)
        {
            switch (provider)
            {
                // Basic is listed explicitly but returns the same value as the default branch.
                case Provider.Basic:
                    return Guid.Empty;
                case Provider.Windows:
                    return WindowsSsoProviderGroupType;
                case Provider.Ldap:                       
                    return LdapSsoProviderGroupType;
                case Provider.OaFramework:                           
                    return OaFrameworkSsoProviderGroupType;
                case Provider.DorverenBpa:
                    return DorverenBpaSsoProviderGroupType;
                case Provider.DorverenFs:
                    return DorverenFsSsoProviderGroupType;
                case Provider.DorverenSso:
                    return DorverenSsoProviderGroupType;
                default:
                    return Guid.Empty;
            }
        }
        /// <summary>
        /// Gets the ID of the SSO member type which has the user of the given provider.
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public static Guid GetProviderUserId(Provider provider)
        {
            switch (provider)
            {
                case Provider.Basic:
                    return Guid.Empty;
                case Provider.Windows:
                    return WindowsSsoProviderUserType;
                case Provider.Ldap:
                    return LdapSsoProviderUserType;
                case Provider.OaFramework:
                    return OaFrameworkSsoProviderUserType;
                case Provider.DorverenBpa:
                    return DorverenBpaSsoProviderUserType;
                case Provider.DorverenFs:
                    return DorverenFsSsoProviderUserType;
                case Provider.DorverenSso:
                    return DorverenSsoProviderUserType;
                default:
                    return Guid.Empty;
            }
        }
        /// <summary>
        /// Get the provider name.
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public static string GetProviderName(Provider provider)
        {
            switch (provider)
            {
                // Custom and unknown values return null, so callers must handle a missing name.
                case Provider.Basic:
                    return "Basic";
                case Provider.Windows:
                    return WindowsSsoProviderDisplayName;
                case Provider.Ldap:
                    return LdapSsoProviderDisplayName;
                case Provider.OaFramework:
                    return OaFrameworkSsoProviderDisplayName;
                case Provider.DorverenBpa:
                    return DorverenBpaSsoProviderDisplayName;
                case Provider.DorverenFs:
                    return DorverenFsSsoProviderDisplayName;
                case Provider.DorverenSso:
                    return DorverenSsoProviderDisplayName;
                default:
                    return null;
            }
        }
        /// <summary>
        /// Gets the provider name by the folder name of provider.
        /// </summary>
        /// <param name="folderName"></param>
        /// <returns></returns>
        public static string GetProviderName(string folderName)
        {
            // The comparisons use string ==, which is ordinal and case-sensitive, so "ifs" is not
            // recognised. An unrecognised folder comes back unchanged; for example, "Custom1"
            // returns "Custom1".
            if (folderName == WindowsSsoProviderLocation)
            {
                return WindowsSsoProviderDisplayName;
            }
            if (folderName == LdapSsoProviderLocation)
            {
                return LdapSsoProviderDisplayName;
            }
            if (folderName == OaFrameworkSsoProviderLocation)
            {
                return OaFrameworkSsoProviderDisplayName;
            }
            if (folderName == DorverenBpaSsoProviderLocation)
            {
                return DorverenBpaSsoProviderDisplayName;
            }
            if (folderName == DorverenFsSsoProviderLocation)
            {
                return DorverenFsSsoProviderDisplayName;
            }
            if (folderName == DorverenSsoProviderLocation)
            {
                return DorverenSsoProviderDisplayName;
            }
            return folderName;
        }
        /// <summary>
        /// Gets the folder name of provider.
        /// </summary>
        /// <param name="providerName"></param>
        /// <returns></returns>
        public static string GetProviderFolder(string providerName) 
        {
            // This is the inverse of GetProviderName(string). For example, "Dorveren Federation
            // Services" gives "IFS". Names that do not match exactly, including "Basic", are
            // returned as given.
            if (providerName == WindowsSsoProviderDisplayName)
            {
                return WindowsSsoProviderLocation;
            }
            if (providerName == LdapSsoProviderDisplayName)
            {
                return LdapSsoProviderLocation;
            }
            if (providerName == OaFrameworkSsoProviderDisplayName)
            {
                return OaFrameworkSsoProviderLocation;
            }
            if (providerName == DorverenBpaSsoProviderDisplayName)
            {
                return DorverenBpaSsoProviderLocation;
            }
            if (providerName == DorverenFsSsoProviderDisplayName)
            {
                return DorverenFsSsoProviderLocation;
            }
            if (providerName == DorverenSsoProviderDisplayName)
            {
                return DorverenSsoProviderLocation;
            }
            return providerName;
        }
        /// <summary>
        /// Gets the key of the help topic specified.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="topic"></param>
        /// <returns></returns>
        public static string GetProviderHelpTopic(Provider provider, ProviderHelpTopic topic)
        {
            // Only the six named providers have help keys. Basic, Custom and any other value get
            // null.
            switch (provider)
            {
                case Provider.Windows:
                    switch (topic)
                    {
                        case ProviderHelpTopic.Settings:
                            return "DWCORE_WINDOWS_SETTING";
                        case ProviderHelpTopic.Provider:
                            return "DWCORE_WINDOWS_PROVIDER";
                        default:
                            // The default branch covers Register and any topic value outside the
                            // three defined ones.
                            return "DWCORE_WINDOWS_REGISTER";
                    }
                case Provider.Ldap:
                    switch (topic)
                    {
                        case ProviderHelpTopic.Settings:
                            return "DWCORE_LDAP_SETTING";
                        case ProviderHelpTopic.Provider:
                            return "DWCORE_LDAP_PROVIDER";
                        default:
                            return "DWCORE_LDAP_REGISTER";
                    }
                case Provider.OaFramework:
                    switch (topic)
                    {
                        case ProviderHelpTopic.Settings:
                            return "DWCORE_OA_SETTING";
                        case ProviderHelpTopic.Provider:
                            return "DWCORE_OA_PROVIDER";
                        default:
                            return "DWCORE_OA_REGISTER";
                    }
                case Provider.DorverenBpa:
                    switch (topic)
                    {
                        case ProviderHelpTopic.Settings:
                            return "DWCORE_BPA_SETTING";
                        case ProviderHelpTopic.Provider:
                            return "DWCORE_BPA_PROVIDER";
                        default:
                            return "DWCORE_BPA_REGISTER";
                    }
                case Provider.DorverenFs:
                    switch (topic)
                    {
                        case ProviderHelpTopic.Settings:
                            return "DWCORE_IFS_SETTING";
                        case ProviderHelpTopic.Provider:
                            return "DWCORE_IFS_PROVIDER";
                        default:
                            return "DWCORE_IFS_REGISTER";
                    }
                // DorverenSso reuses the IFS help keys rather than having keys of its own.
                case Provider.DorverenSso:
                    switch (topic)
                    {
                        case ProviderHelpTopic.Settings:
                            return "DWCORE_IFS_SETTING";
                        case ProviderHelpTopic.Provider:
                            return "DWCORE_IFS_PROVIDER";
                        default:
                            return "DWCORE_IFS_REGISTER";
                    }
                default:
                    return null;
            }
        }
        #endregion

        #region Provider Drivers        
        /// <summary>
        /// Name of the subfolder under the install path that holds one folder per provider.
        /// </summary>
        const string ProviderFolder = "Provider";

        /// <summary>
        /// A folder that GetDriverTypes skips along with "_svn", because neither is a provider.
        /// </summary>
        const string LogApiFolder = "LOGAPI";

        /// <summary>
        /// Gets the list of SSO Provider User Interfaces the installation path. 
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static List<string> GetDriverTypes(string path)
        {
            // A null or empty path gives an empty list, and so does a path with no Provider
            // subfolder.
            List<string> drivers = new List<string>();
            if (!string.IsNullOrEmpty(path))
            {
                // Adds a separator only when it is missing, so both "C:\App" and "C:\App\" become
                // "C:\App\Provider".
                if (path[path.Length - 1] != Path.DirectorySeparatorChar)
                {
                    path += Path.DirectorySeparatorChar;
                }
                path += ProviderFolder;
                if (Directory.Exists(path))
                {
                    // Only direct subfolders are listed, in the order Directory.GetDirectories
                    // returns them; nothing here sorts them.
                    string[] dirs = Directory.GetDirectories(path);
                    foreach (string dir in dirs)
                    {
                        string provider = Path.GetFileName(dir);
                        // Path.GetFileName keeps only the last path segment, such as "IFS". The
                        // exclusions are exact, case-sensitive matches.
                        if (provider != LogApiFolder && provider != "_svn")
                        {
                            // GetProviderName(string) returns its input for unknown folders, so
                            // the ?? fallback only matters for a null name. Known folders are
                            // listed by display name, for example "IFS" becomes "Dorveren Federation
                            // Services".
                            string name = GetProviderName(provider) ?? provider;
                            drivers.Add(name);
                        }
                    }
                }
            }
            return drivers;
        }
        #endregion
    }
}
