/*
 * Holds the fixed catalog of single sign-on provider kinds. For each kind it keeps an assembly
 * file name, type GUIDs for the provider, its groups and its users, an install folder name and a
 * display name. The lookup methods translate between the Provider enum and these values: GUID to
 * kind with Custom as the fallback, and kind to GUIDs, name or help topic key. They also map
 * folder names to display names and back, passing unknown strings through. GetDriverTypes scans
 * the Provider subfolder of an install path and reports each provider folder by display name.
 * Every value is a public static field, not a constant, so each lookup reads whatever the field
 * holds at call time.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ZalneZa.Repository.Sso
{
    public static class SsoDefinition
    {
        /// <summary>
        /// Subfolder that GetDriverTypes appends to the install path; each directory inside it is
        /// one provider.
        /// </summary>
        private const string ProviderFolder = "Provider";
        /// <summary>
        /// Folder name that GetDriverTypes skips, along with "_svn". The test is exact and
        /// case-sensitive.
        /// </summary>
        private const string LogApiFolder = "LOGAPI";

        /// <summary>
        /// Basic has no assembly or folder field. GetDriverTypes therefore never reports it by
        /// folder, and GetProviderFolder("Basic") returns "Basic" unchanged.
        /// </summary>
        public static Guid BasicSsoProviderType = Guid.Empty;
        /// <summary>
        /// GetProviderGroupId and GetProviderUserId return Guid.Empty for Basic, not these two
        /// values. These values are reached only by reading the fields directly.
        /// </summary>
        public static Guid BasicSsoProviderGroupType = new Guid("57E2F1AA-9E96-46B4-9E11-C437711F1A98");
        public static Guid BasicSsoProviderUserType = new Guid("CBDF3849-24F6-4162-A1CF-40820E174BFA");
        /// <summary>
        /// GetProviderName(Provider.Basic) returns the literal "Basic", not this field, so changing
        /// this field does not change that method's result.
        /// </summary>
        public static string BasicSsoProviderDisplayName = "Basic";

        /// <summary>
        /// Each provider block lists, in order: the assembly file name, the provider type GUID
        /// checked by GetProvider, the group and user type GUIDs, the folder name under Provider,
        /// and the display name.
        /// </summary>
        public static string WindowsSsoProvider = "AlnoLix.WindowsSsoProvider.dll";
        public static Guid WindowsSsoProviderType = new Guid("7F59033D-A4BD-4D98-9493-0886580FFE3D");
        public static Guid WindowsSsoProviderGroupType = new Guid("7DDFB027-6931-4CDF-BF87-AE5602C65B57");
        public static Guid WindowsSsoProviderUserType = new Guid("C0248421-1639-405E-A576-314B151BABFD");
        /// <summary>
        /// Here the folder and display names are equal, so both name mappings return "Windows" for
        /// "Windows". The same holds for LDAP and OA Framework.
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
        /// <summary>
        /// The folder "BPA" maps to the display name "Dorveren CPM Applications", and that name
        /// maps back to "BPA".
        /// </summary>
        public static string DorverenBpaSsoProviderLocation = "BPA";
        public static string DorverenBpaSsoProviderDisplayName = "Dorveren CPM Applications";

        /// <summary>
        /// DorverenFs and DorverenSso keep separate GUIDs and names but share the IFS help topics.
        /// </summary>
        public static string DorverenFsSsoProvider = "SolviTix.Repository.FsSsoProvider.dll";
        public static Guid DorverenFsSsoProviderType = new Guid("43A11889-6723-4AFB-A448-CF65668D98DA");
        public static Guid DorverenFsSsoProviderGroupType = new Guid("0FA792E3-E58C-49C9-90A2-CA052C5CFB8D");
        public static Guid DorverenFsSsoProviderUserType = new Guid("7832F555-6C37-4200-801A-1974FF7635E6");
        public static string DorverenFsSsoProviderLocation = "IFS";
        public static string DorverenFsSsoProviderDisplayName = "Dorveren Federation Services";

        public static string DorverenSsoProvider = "Torvodex.Dorveren.SsoProvider.dll";
        public static Guid DorverenSsoProviderType = new Guid("0BAB2C5B-5054-4686-8B80-84474B7B76E5");
        public static Guid DorverenSsoProviderGroupType = new Guid("5C4A7137-4961-40b3-9303-777E656C8C99");
        public static Guid DorverenSsoProviderUserType = new Guid("78BBB0C2-BA64-4216-B376-BFE466B0E800");
        public static string DorverenSsoProviderLocation = "Dorveren";
        public static string DorverenSsoProviderDisplayName = "Dorveren SSO";

        /// <summary>
        /// Custom stands for any provider GUID not listed here. It has no GUIDs, name or topic of
        /// its own, so the lookups return Guid.Empty or null for it.
        /// </summary>
        public enum Provider
        {
            Basic,
            Windows,
            Ldap,
            OaFramework,
            DorverenBpa,
            DorverenFs,
            DorverenSso,
            Custom
        }

        /// <summary>
        /// Selects which of a provider's three help topic keys GetProviderHelpTopic returns.
        /// </summary>
        public enum ProviderHelpTopic
        {
            Provider,
            Settings,
            Register
        }

        /// <summary>
        /// Compares the GUID against each type field in turn and returns the first match. For
        /// example, WindowsSsoProviderType gives Windows, while any GUID not listed here gives
        /// Custom.
        /// </summary>
        public static Provider GetProvider(Guid providerId)
        {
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
        /// Inverse of GetProvider for the seven listed kinds. Custom and any undefined enum value
        /// give Guid.Empty.
        /// </summary>
        public static Guid GetProviderId(Provider provider)
        {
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
        /// Basic, Custom and undefined values have no group type here and give Guid.Empty.
        /// </summary>
        public static Guid GetProviderGroupId(Provider provider)
        {
            switch (provider)
            {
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
        /// Same mapping as GetProviderGroupId, but for user types; Basic, Custom and undefined
        /// values again give Guid.Empty.
        /// </summary>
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
        /// Returns null for Custom and undefined values, so callers that show the result must
        /// handle null. Unlike the string overload, it never echoes its input.
        /// </summary>
        public static string GetProviderName(Provider provider)
        {
            switch (provider)
            {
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
        /// Maps an install folder to its display name; for example "IFS" gives "Dorveren Federation
        /// Services". Basic has no folder. An unmatched name, such as a custom provider's folder,
        /// is returned unchanged, so the result is null only when the input is.
        /// </summary>
        public static string GetProviderName(string folderName)
        {
            // The comparisons are ordinal and case-sensitive, so "ldap" matches nothing and comes
            // back unchanged.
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
        /// Inverse of the folder-to-name mapping; for example "Dorveren SSO" gives "Dorveren". Unknown
        /// names pass through unchanged. A custom folder whose name equals a known display name
        /// would be mapped to that provider's folder.
        /// </summary>
        public static string GetProviderFolder(string providerName)
        {
            // Also case-sensitive: "windows" is returned as it is, not mapped to "Windows".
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
        /// DorverenFs and DorverenSso share the IFS topics. Any topic other than Settings or Provider
        /// yields the Register topic. Basic, Custom and undefined kinds give null.
        /// </summary>
        public static string GetProviderHelpTopic(Provider provider, ProviderHelpTopic topic)
        {
            // For each kind, Settings is checked first, then Provider, and anything else falls to
            // that kind's Register key. For example, (Ldap, Settings) gives "DWCORE_LDAP_SETTING".
            switch (provider)
            {
                case Provider.Windows:
                    if (topic == ProviderHelpTopic.Settings)
                    {
                        return "DWCORE_WINDOWS_SETTING";
                    }
                    if (topic == ProviderHelpTopic.Provider)
                    {
                        return "DWCORE_WINDOWS_PROVIDER";
                    }
                    return "DWCORE_WINDOWS_REGISTER";
                case Provider.Ldap:
                    if (topic == ProviderHelpTopic.Settings)
                    {
                        return "DWCORE_LDAP_SETTING";
                    }
                    if (topic == ProviderHelpTopic.Provider)
                    {
                        return "DWCORE_LDAP_PROVIDER";
                    }
                    return "DWCORE_LDAP_REGISTER";
                case Provider.OaFramework:
                    if (topic == ProviderHelpTopic.Settings)
                    {
                        return "DWCORE_OA_SETTING";
                    }
                    if (topic == ProviderHelpTopic.Provider)
                    {
                        return "DWCORE_OA_PROVIDER";
                    }
                    return "DWCORE_OA_REGISTER";
                case Provider.DorverenBpa:
                    if (topic == ProviderHelpTopic.Settings)
                    {
                        return "DWCORE_BPA_SETTING";
                    }
                    if (topic == ProviderHelpTopic.Provider)
                    {
                        return "DWCORE_BPA_PROVIDER";
                    }
                    return "DWCORE_BPA_REGISTER";
                case Provider.DorverenFs:
                case Provider.DorverenSso:
                    if (topic == ProviderHelpTopic.Settings)
                    {
                        return "DWCORE_IFS_SETTING";
                    }
                    if (topic == ProviderHelpTopic.Provider)
                    {
                        return "DWCORE_IFS_PROVIDER";
                    }
                    return "DWCORE_IFS_REGISTER";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the display names of the provider folders under path plus Provider. For example,
        /// "C:\App" with subfolders "IFS", "LOGAPI" and "MyAuth" gives "Dorveren Federation
        /// Services" and "MyAuth". A null or empty path, or a missing Provider folder, yields an
        /// empty list, never null. The order follows Directory.GetDirectories, which does not sort.
        /// </summary>
        public static List<string> GetDriverTypes(string path)
        {
            List<string> driverTypes = new List<string>();
            if (!string.IsNullOrEmpty(path))
            {
                // Adds a separator only when one is missing, so "C:\App" and "C:\App\" both become
                // "C:\App\Provider". Reading the last character relies on the non-empty check
                // above.
                if (path[path.Length - 1] != Path.DirectorySeparatorChar)
                {
                    path += Path.DirectorySeparatorChar;
                }
                path += ProviderFolder;
                if (Directory.Exists(path))
                {
                    foreach (string directory in Directory.GetDirectories(path))
                    {
                        // GetFileName on a directory path returns its last segment, for example
                        // "IFS" from "C:\App\Provider\IFS".
                        string folderName = Path.GetFileName(directory);
                        if (folderName != LogApiFolder && folderName != "_svn")
                        {
                            // Known folders become display names; any other folder name is listed
                            // as it is.
                            string providerName = GetProviderName(folderName) ?? folderName;
                            driverTypes.Add(providerName);
                        }
                    }
                }
            }
            return driverTypes;
        }
    }
}
