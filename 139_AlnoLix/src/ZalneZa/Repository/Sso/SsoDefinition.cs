/*
 * Central table of the known SSO providers. Each provider has a Guid for itself, one for its
 * groups and one for its users, plus a DLL file name, a folder name under the Provider directory
 * and a display name. The static methods translate between the Provider enum, these Guids, folder
 * names, display names and help topic keys, each by fixed comparisons against the public static
 * fields, so those fields drive every mapping. GetDriverTypes uses the folder-to-name mapping to
 * list the providers installed beneath a given root directory.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ZalneZa.Repository.Sso
{
    /// <summary>
    /// Class Name: SsoDefinition
    /// Description: SSO provider IDs and definitions
    /// </summary>
    public static class SsoDefinition
    {
        /// <summary>
        /// Providers
        /// </summary>
        public enum Provider
        {
            /// <summary>
            /// Explicit values keep the numbers stable; Custom stands for any provider Guid not
            /// listed here rather than for one specific provider.
            /// </summary>
            Basic = 0
          , Windows = 1
          , Ldap = 2
          , OaFramework = 3
          , DorverenBpa = 4
          , DorverenFs = 5
          , DorverenSso = 6
          , Custom = 7
        }

        /// <summary>
        /// Tests the known Guids in order and returns Custom when none matches. Since
        /// BasicSsoProviderType is Guid.Empty, an empty Guid yields Basic, not Custom.
        /// </summary>
        public static Provider GetProvider(Guid providerId)
        {
            if (providerId == BasicSsoProviderType)
            {
                return SsoDefinition.Provider.Basic;
            }

            if (providerId == WindowsSsoProviderType)
            {
                return SsoDefinition.Provider.Windows;
            }

            if (providerId == LdapSsoProviderType)
            {
                return SsoDefinition.Provider.Ldap;
            }

            if (providerId == OaFrameworkSsoProviderType)
            {
                return SsoDefinition.Provider.OaFramework;
            }

            if (providerId == DorverenBpaSsoProviderType)
            {
                return SsoDefinition.Provider.DorverenBpa;
            }

            if (providerId == DorverenFsSsoProviderType)
            {
                return SsoDefinition.Provider.DorverenFs;
            }

            if (providerId == DorverenSsoProviderType)
            {
                return SsoDefinition.Provider.DorverenSso;
            }

            return SsoDefinition.Provider.Custom;
        }

        /// <summary>
        /// Custom, and any int cast to Provider outside the listed values, fall out of the switch
        /// to Guid.Empty, the same value as Basic; so GetProvider(GetProviderId(Custom)) gives
        /// Basic.
        /// </summary>
        public static Guid GetProviderId(Provider provider)
        {
            switch (provider)
            {
                case SsoDefinition.Provider.Basic:
                    return BasicSsoProviderType;

                case SsoDefinition.Provider.Windows:
                    return WindowsSsoProviderType;

                case SsoDefinition.Provider.Ldap:
                    return LdapSsoProviderType;

                case SsoDefinition.Provider.OaFramework:
                    return OaFrameworkSsoProviderType;

                case SsoDefinition.Provider.DorverenBpa:
                    return DorverenBpaSsoProviderType;

                // IFS- access gate
                case SsoDefinition.Provider.DorverenFs:
                    return DorverenFsSsoProviderType;

                // IFS- access gate
                case SsoDefinition.Provider.DorverenSso:
                    return DorverenSsoProviderType;
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Basic returns Guid.Empty here rather than BasicSsoProviderGroupType, and so do Custom
        /// and unlisted values, so the result alone cannot tell them apart.
        /// </summary>
        public static Guid GetProviderGroupId(Provider provider)
        {
            switch (provider)
            {
                case SsoDefinition.Provider.Basic:
                    return Guid.Empty;

                case SsoDefinition.Provider.Windows:
                    return WindowsSsoProviderGroupType;

                case SsoDefinition.Provider.Ldap:
                    return LdapSsoProviderGroupType;

                case SsoDefinition.Provider.OaFramework:
                    return OaFrameworkSsoProviderGroupType;

                case SsoDefinition.Provider.DorverenBpa:
                    return DorverenBpaSsoProviderGroupType;

                // IFS - access gate
                case SsoDefinition.Provider.DorverenFs:
                    return DorverenFsSsoProviderGroupType;

                // IFS - access gate
                case SsoDefinition.Provider.DorverenSso:
                    return DorverenSsoProviderGroupType;
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Same shape as GetProviderGroupId: Basic, Custom and unlisted values all give Guid.Empty,
        /// and BasicSsoProviderUserType is never returned.
        /// </summary>
        public static Guid GetProviderUserId(Provider provider)
        {
            switch (provider)
            {
                case SsoDefinition.Provider.Basic:
                    return Guid.Empty;
                case SsoDefinition.Provider.Windows:
                    return WindowsSsoProviderUserType;
                case SsoDefinition.Provider.Ldap:
                    return LdapSsoProviderUserType;
                case SsoDefinition.Provider.OaFramework:
                    return OaFrameworkSsoProviderUserType;
                case SsoDefinition.Provider.DorverenBpa:
                    return DorverenBpaSsoProviderUserType;
                // IFS - access gate
                case SsoDefinition.Provider.DorverenFs:
                    return DorverenFsSsoProviderUserType;
                // IFS - access gate
                case SsoDefinition.Provider.DorverenSso:
                    return DorverenSsoProviderUserType;
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Basic uses a literal equal to the initial value of BasicSsoProviderDisplayName, so
        /// reassigning that field does not change this result; Custom and unlisted values give
        /// null.
        /// </summary>
        public static string GetProviderName(SsoDefinition.Provider provider)
        {
            switch (provider)
            {
                case SsoDefinition.Provider.Basic:
                    return "Basic";

                case SsoDefinition.Provider.Windows:
                    return WindowsSsoProviderDisplayName;

                case SsoDefinition.Provider.Ldap:
                    return LdapSsoProviderDisplayName;

                case SsoDefinition.Provider.OaFramework:
                    return OaFrameworkSsoProviderDisplayName;

                case SsoDefinition.Provider.DorverenBpa:
                    return DorverenBpaSsoProviderDisplayName;

                // IFS - access gate
                case SsoDefinition.Provider.DorverenFs:
                    return DorverenFsSsoProviderDisplayName;

                // IFS - access gate
                case SsoDefinition.Provider.DorverenSso:
                    return DorverenSsoProviderDisplayName;
            }

            return null;
        }

        /// <summary>
        /// Turns a folder name under the Provider directory into a display name. Matching is exact
        /// and case-sensitive, so "ldap" does not match "LDAP". Unknown folders come back unchanged
        /// and never null: "BPA" gives "Dorveren CPM Applications", while "MyAuth" stays "MyAuth".
        /// </summary>
        public static string GetProviderName(string folderName)
        {
            // Basic has no folder entry, so a folder named "Basic" passes through as its own name.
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

            // IFS - access gate
            if (folderName == DorverenFsSsoProviderLocation)
            {
                return DorverenFsSsoProviderDisplayName;
            }
            
            // IFS - access gate
            if (folderName == DorverenSsoProviderLocation)
            {
                return DorverenSsoProviderDisplayName;
            }

            // A null folderName also falls through and comes back as null.
            return folderName;
        }
        
        /// <summary>
        /// Subfolder appended to the root path in GetDriverTypes.
        /// </summary>
        private const string ProviderFolder = "Provider";
        
        /// <summary>
        /// Subfolder under Provider that GetDriverTypes skips; the comparison is case-sensitive, so
        /// a folder named "LogApi" would still be listed.
        /// </summary>
        private const string LogApiFolder = "LOGAPI";

        /// <summary>
        /// Inverse of GetProviderName(string) for the known providers, e.g. "Dorveren Federation
        /// Services" gives "IFS". For Windows, LDAP and OA Framework the folder and display name
        /// are the same string. Unknown names pass through unchanged.
        /// </summary>
        public static string GetProviderFolder(string providerName)
        {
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

            // IFS - access gate
            if (providerName == DorverenFsSsoProviderDisplayName)
            {
                return DorverenFsSsoProviderLocation;
            }
            
            // IFS - access gate
            if (providerName == DorverenSsoProviderDisplayName)
            {
                return DorverenSsoProviderLocation;
            }
            // A display name that is not one of the six checked above, including "Basic", is
            // returned as is.
            return providerName;
        }

        public enum ProviderHelpTopic
        {
            /// <summary>
            /// Register has no explicit case in GetProviderHelpTopic; it reaches the REGISTER key
            /// like any other unmatched topic.
            /// </summary>
            Provider = 0
          , Settings = 1
          , Register = 2
        }

        /// <summary>
        /// Returns the help topic key for a provider's page. DorverenFs and DorverenSso share the IFS
        /// keys. Within each provider only Settings and Provider are matched explicitly; Register
        /// and any other value fall to the REGISTER key. Basic, Custom and values outside the enum
        /// return null.
        /// </summary>
        public static string GetProviderHelpTopic(SsoDefinition.Provider provider, SsoDefinition.ProviderHelpTopic topic)
        {
            // The outer switch picks the provider. Each inner switch returns only for Settings and
            // Provider, and otherwise control reaches the REGISTER return below it.
            switch (provider)
            {
                case SsoDefinition.Provider.Windows:
                    switch (topic)
                    {
                        case SsoDefinition.ProviderHelpTopic.Settings:
                            return "DWCORE_WINDOWS_SETTING";
                            
                        case SsoDefinition.ProviderHelpTopic.Provider:
                            return "DWCORE_WINDOWS_PROVIDER";
                    }

                    // Reached for Register and for any topic value outside the enum.
                    return "DWCORE_WINDOWS_REGISTER";

                case SsoDefinition.Provider.Ldap:
                    switch (topic)
                    {
                        case SsoDefinition.ProviderHelpTopic.Settings:
                            return "DWCORE_LDAP_SETTING";
                            
                        case SsoDefinition.ProviderHelpTopic.Provider:
                            return "DWCORE_LDAP_PROVIDER";
                    }

                    return "DWCORE_LDAP_REGISTER";

                case SsoDefinition.Provider.OaFramework:
                    switch (topic)
                    {
                        case SsoDefinition.ProviderHelpTopic.Settings:
                            return "DWCORE_OA_SETTING";
                            
                        case SsoDefinition.ProviderHelpTopic.Provider:
                            return "DWCORE_OA_PROVIDER";
                    }

                    return "DWCORE_OA_REGISTER";

                case SsoDefinition.Provider.DorverenBpa:
                    switch (topic)
                    {
                        case SsoDefinition.ProviderHelpTopic.Settings:
                            return "DWCORE_BPA_SETTING";
                            
                        case SsoDefinition.ProviderHelpTopic.Provider:
                            return "DWCORE_BPA_PROVIDER";
                    }

                    return "DWCORE_BPA_REGISTER";

                // IFS - access gate
                case SsoDefinition.Provider.DorverenFs:
                    switch (topic)
                    {
                        case SsoDefinition.ProviderHelpTopic.Settings:
                            return "DWCORE_IFS_SETTING";
                            
                        case SsoDefinition.ProviderHelpTopic.Provider:
                            return "DWCORE_IFS_PROVIDER";
                    }

                    return "DWCORE_IFS_REGISTER";

                // IFS - access gate
                case SsoDefinition.Provider.DorverenSso:
                    // Returns exactly the same keys as the DorverenFs case.
                    switch (topic)
                    {
                        case SsoDefinition.ProviderHelpTopic.Settings:
                            return "DWCORE_IFS_SETTING";

                        case SsoDefinition.ProviderHelpTopic.Provider:
                            return "DWCORE_IFS_PROVIDER";
                    }

                    return "DWCORE_IFS_REGISTER";
            }

            return null;
        }

        /// <summary>
        /// Returns display names of the provider folders under path plus Provider; on Windows, root
        /// "C:\App" becomes "C:\App\Provider", a folder "LDAP" adds "LDAP", and "BPA" adds
        /// DorverenBpaSsoProviderDisplayName. A null or empty path, or a missing Provider folder,
        /// yields an empty list, never null.
        /// </summary>
        public static List<string> GetDriverTypes(string path)
        {
            var providerNames = new List<string>();
            if (!string.IsNullOrEmpty(path))
            {
                // Adds a separator only when one is absent, so "C:\App\" and "C:\App" both lead to
                // the same Provider path.
                if (path[path.Length - 1] != Path.DirectorySeparatorChar)
                {
                    path += Path.DirectorySeparatorChar;
                }

                path += ProviderFolder;

                if (Directory.Exists(path))
                {
                    // Only the immediate subdirectories are read, in the order the framework
                    // returns them; no sorting happens here.
                    var providers = Directory.GetDirectories(path);
                    foreach (var provider in providers)
                    {
                        // GetFileName on a full directory path yields its last segment, so
                        // "C:\App\Provider\LDAP" gives "LDAP".
                        var directory = Path.GetFileName(provider);
                        // Skips the log API folder and the folder named _svn, both by exact,
                        // case-sensitive name.
                        if (directory == LogApiFolder || directory == "_svn")
                        {
                            continue;
                        }

                        // Unknown folders keep their own name, so a custom provider folder shows
                        // up under its folder name.
                        var providerName = GetProviderName(directory) ?? directory;
                        providerNames.Add(providerName);
                    }
                }
            }

            return providerNames;
        }
        
        /// <summary>
        /// Provider identifier for the Basic
        /// </summary>
        public static Guid BasicSsoProviderType = Guid.Empty;

        /// <summary>
        /// Not returned by GetProviderGroupId, which gives Guid.Empty for Basic. Like the other
        /// fields here it is not readonly, so any code may reassign it, and every mapping then
        /// follows the new value.
        /// </summary>
        public static Guid BasicSsoProviderGroupType = new Guid("57E2F1AA-9E96-46B4-9E11-C437711F1A98");

        /// <summary>
        /// Likewise never returned by GetProviderUserId, which gives Guid.Empty for Basic.
        /// </summary>
        public static Guid BasicSsoProviderUserType = new Guid("CBDF3849-24F6-4162-A1CF-40820E174BFA");

        /// <summary>
        /// Not read by GetProviderName(Provider), which returns its own "Basic" literal.
        /// </summary>
        public static string BasicSsoProviderDisplayName = "Basic";

        /// <summary>
        /// Provider identifier for windows
        /// </summary>
        public static string WindowsSsoProvider = "AlnoLix.WindowsSsoProvider.dll";

        /// <summary>
        /// The provider Guid is what GetProvider matches against; the separate group and user Guids
        /// are returned by GetProviderGroupId and GetProviderUserId.
        /// </summary>
        public static Guid WindowsSsoProviderType = new Guid("7F59033D-A4BD-4D98-9493-0886580FFE3D");
        public static Guid WindowsSsoProviderGroupType = new Guid("7DDFB027-6931-4CDF-BF87-AE5602C65B57");
        public static Guid WindowsSsoProviderUserType = new Guid("C0248421-1639-405E-A576-314B151BABFD");
        /// <summary>
        /// Location is the folder name under Provider, matched exactly by GetProviderName(string),
        /// and DisplayName is what GetProviderFolder maps back. Changing one without the other
        /// breaks that round trip for this provider.
        /// </summary>
        public static string WindowsSsoProviderLocation = "Windows";
        public static string WindowsSsoProviderDisplayName = "Windows";

        /// <summary>
        /// Provider identifier for LDAP
        /// </summary>
        public static string LdapSsoProvider = "AlnoLix.LdapSsoProvider.dll";

        /// <summary>
        /// Some Guids here use lowercase hex digits; Guid parsing ignores case, so comparisons are
        /// unaffected.
        /// </summary>
        public static Guid LdapSsoProviderType = new Guid("56CB3A60-9062-411e-BF84-CEEE8E663997");
        public static Guid LdapSsoProviderGroupType = new Guid("101EBA56-1D62-439E-9F17-7057249F91C1");
        public static Guid LdapSsoProviderUserType = new Guid("C2B0BFCE-61F2-44E4-8ACD-61BB1090AD60");
        public static string LdapSsoProviderLocation = "LDAP";
        public static string LdapSsoProviderDisplayName = "LDAP";

        /// <summary>
        /// Provider identifier for OA Framework
        /// </summary>
        public static string OaFrameworkSsoProvider = "AlnoLix.OaSsoProvider.dll";

        public static Guid OaFrameworkSsoProviderType = new Guid("E2A3B117-E566-4fa8-B945-A49415D17E33");
        public static Guid OaFrameworkSsoProviderGroupType = new Guid("8DEAB7C5-1559-4883-B19C-8CFC16C48B7A");
        public static Guid OaFrameworkSsoProviderUserType = new Guid("63F45C9F-09D0-40c3-83E0-3A0F8F0E4667");
        /// <summary>
        /// This folder name contains a space, so the Provider subdirectory must be named exactly
        /// "OA Framework" to be recognised.
        /// </summary>
        public static string OaFrameworkSsoProviderLocation = "OA Framework";
        public static string OaFrameworkSsoProviderDisplayName = "OA Framework";

        /// <summary>
        /// Provider identifier for Dorveren CPM Applications
        /// </summary>
        public static string DorverenBpaSsoProvider = "AlnoLix.BPAAuthProvider.dll";
        /// <summary>
        /// These three Guids are what BPAAuthProviderUI reports as its ProviderType,
        /// ProviderGroupType and ProviderUserType.
        /// </summary>
        public static Guid DorverenBpaSsoProviderType = new Guid("4E2CDC96-3BD0-4825-ADC1-98995D2E95E3");
        public static Guid DorverenBpaSsoProviderGroupType = new Guid("63041CAF-F9A1-43d7-B443-2EA77C55BE36");
        public static Guid DorverenBpaSsoProviderUserType = new Guid("9135491A-C823-4e54-AE59-39DD85EA247F");
        /// <summary>
        /// Folder "BPA" differs from its display name; BPA, IFS and Dorveren are the three
        /// providers whose folder and display name are not the same string.
        /// </summary>
        public static string DorverenBpaSsoProviderLocation = "BPA";
        public static string DorverenBpaSsoProviderDisplayName = "Dorveren CPM Applications";

        /// <summary>
        /// Provider identifier for IFS
        /// </summary>
        public static string DorverenFsSsoProvider = "SolviTix.Repository.FsSsoProvider.dll";
        public static Guid DorverenFsSsoProviderType = new Guid("43A11889-6723-4AFB-A448-CF65668D98DA");
        public static Guid DorverenFsSsoProviderGroupType = new Guid("0FA792E3-E58C-49C9-90A2-CA052C5CFB8D");
        public static Guid DorverenFsSsoProviderUserType = new Guid("7832F555-6C37-4200-801A-1974FF7635E6");
        /// <summary>
        /// DorverenFs and DorverenSso share the IFS help keys, but each has its own Guids, folder
        /// and display name.
        /// </summary>
        public static string DorverenFsSsoProviderLocation = "IFS";
        public static string DorverenFsSsoProviderDisplayName = "Dorveren Federation Services";

        /// <summary>
        /// Provider identifier for Dorveren SSO
        /// </summary>
        public static string DorverenSsoProvider = "Torvodex.Dorveren.SsoProvider.dll";
        public static Guid DorverenSsoProviderType = new Guid("0BAB2C5B-5054-4686-8B80-84474B7B76E5");
        public static Guid DorverenSsoProviderGroupType = new Guid("5C4A7137-4961-40b3-9303-777E656C8C99");
        public static Guid DorverenSsoProviderUserType = new Guid("78BBB0C2-BA64-4216-B376-BFE466B0E800");
        /// <summary>
        /// Because folder and display name differ here, passing the display name to
        /// GetProviderName(string) returns it unchanged, while GetProviderFolder maps it back to
        /// "Dorveren".
        /// </summary>
        public static string DorverenSsoProviderLocation = "Dorveren";
        public static string DorverenSsoProviderDisplayName = "Dorveren SSO";
    }
}
