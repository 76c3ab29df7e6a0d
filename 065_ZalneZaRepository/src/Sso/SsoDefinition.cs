/*
 * Maps each built-in single sign-on provider among four forms: its type GUID, the Provider enum
 * value, its display name and the name of its folder on disk. It also supplies group and user type
 * ids and help-topic keys for each provider. The GUID and string comparisons and the enum switches
 * all read the same public static fields, so changing a field changes every lookup that uses it.
 * GetDriverTypes scans a Provider subfolder under a given path and turns each provider folder into
 * a display name through GetProviderName(String). Depending on the method, anything not recognised
 * gives Provider.Custom, Guid.Empty, null or the unchanged input.
 */
using System;
using System.IO;
using System.Collections.Generic;

using QuateTo.Tools.Xml;
using AlnoLix;

namespace ZalneZa.Repository.Sso
{
    public static class SsoDefinition
    {
        #region Constants

        /// <summary>
        /// Subfolder appended to the path given to GetDriverTypes; provider folders sit directly
        /// beneath it.
        /// </summary>
        private const String ProviderFolder = "Provider";
        /// <summary>
        /// Folder name skipped by GetDriverTypes, matched case-sensitively.
        /// </summary>
        private const String LogApiFolder = "LOGAPI";

        #endregion

        #region SSO authentication

        /// <summary>
        /// The basic provider's type is Guid.Empty, so GetProvider maps Guid.Empty to Basic rather
        /// than Custom. GetProviderId(Custom) also gives Guid.Empty, which GetProvider maps back to
        /// Basic.
        /// </summary>
        public static Guid BasicSsoProviderType = Guid.Empty;
        public static Guid BasicSsoProviderGroupType = new Guid("57E2F1AA-9E96-46B4-9E11-C437711F1A98");
        public static Guid BasicSsoProviderUserType = new Guid("CBDF3849-24F6-4162-A1CF-40820E174BFA");
        public static String BasicSsoProviderDisplayName = "Basic";

        /// <summary>
        /// Each other provider has an assembly file name, a type id, group and user type ids, a
        /// folder name and a display name; Basic has no assembly or folder entry.
        /// </summary>
        public static String WindowsSsoProvider = "AlnoLix.WindowsSsoProvider.dll";
        public static Guid WindowsSsoProviderType = new Guid("7F59033D-A4BD-4D98-9493-0886580FFE3D");
        public static Guid WindowsSsoProviderGroupType = new Guid("7DDFB027-6931-4CDF-BF87-AE5602C65B57");
        public static Guid WindowsSsoProviderUserType = new Guid("C0248421-1639-405E-A576-314B151BABFD");
        /// <summary>
        /// Folder and display names are the strings that GetProviderName(String) and
        /// GetProviderFolder translate between.
        /// </summary>
        public static String WindowsSsoProviderLocation = "Windows";
        public static String WindowsSsoProviderDisplayName = "Windows";

        public static String LdapSsoProvider = "AlnoLix.LdapSsoProvider.dll";
        public static Guid LdapSsoProviderType = new Guid("56CB3A60-9062-411e-BF84-CEEE8E663997");
        public static Guid LdapSsoProviderGroupType = new Guid("101EBA56-1D62-439E-9F17-7057249F91C1");
        public static Guid LdapSsoProviderUserType = new Guid("C2B0BFCE-61F2-44E4-8ACD-61BB1090AD60");
        public static String LdapSsoProviderLocation = "LDAP";
        public static String LdapSsoProviderDisplayName = "LDAP";

        public static String OaFrameworkSsoProvider = "AlnoLix.OaSsoProvider.dll";
        public static Guid OaFrameworkSsoProviderType = new Guid("E2A3B117-E566-4fa8-B945-A49415D17E33");
        public static Guid OaFrameworkSsoProviderGroupType = new Guid("8DEAB7C5-1559-4883-B19C-8CFC16C48B7A");
        public static Guid OaFrameworkSsoProviderUserType = new Guid("63F45C9F-09D0-40c3-83E0-3A0F8F0E4667");
        public static String OaFrameworkSsoProviderLocation = "OA Framework";
        public static String OaFrameworkSsoProviderDisplayName = "OA Framework";

        public static String DorverenBpaSsoProvider = "AlnoLix.BPAAuthProvider.dll";
        public static Guid DorverenBpaSsoProviderType = new Guid("4E2CDC96-3BD0-4825-ADC1-98995D2E95E3");
        public static Guid DorverenBpaSsoProviderGroupType = new Guid("63041CAF-F9A1-43d7-B443-2EA77C55BE36");
        public static Guid DorverenBpaSsoProviderUserType = new Guid("9135491A-C823-4e54-AE59-39DD85EA247F");
        public static String DorverenBpaSsoProviderLocation = "BPA";
        public static String DorverenBpaSsoProviderDisplayName = "Dorveren CPM Applications";

        public static String DorverenFsSsoProvider = "SolviTix.Repository.FsSsoProvider.dll";
        public static Guid DorverenFsSsoProviderType = new Guid("43A11889-6723-4AFB-A448-CF65668D98DA");
        public static Guid DorverenFsSsoProviderGroupType = new Guid("0FA792E3-E58C-49C9-90A2-CA052C5CFB8D");
        public static Guid DorverenFsSsoProviderUserType = new Guid("7832F555-6C37-4200-801A-1974FF7635E6");
        public static String DorverenFsSsoProviderLocation = "IFS";
        public static String DorverenFsSsoProviderDisplayName = "Dorveren Federation Services";

        public static String DorverenSsoProvider = "Torvodex.Dorveren.SsoProvider.dll";
        public static Guid DorverenSsoProviderType = new Guid("0BAB2C5B-5054-4686-8B80-84474B7B76E5");
        public static Guid DorverenSsoProviderGroupType = new Guid("5C4A7137-4961-40b3-9303-777E656C8C99");
        public static Guid DorverenSsoProviderUserType = new Guid("78BBB0C2-BA64-4216-B376-BFE466B0E800");
        public static String DorverenSsoProviderLocation = "Dorveren";
        public static String DorverenSsoProviderDisplayName = "Dorveren SSO";

        /// <summary>
        /// Custom stands for every provider id that GetProvider does not recognise; it has no id of
        /// its own.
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
        /// Selects which of the three help keys GetProviderHelpTopic returns.
        /// </summary>
        public enum ProviderHelpTopic
        {
            Provider,
            Settings,
            Register
        }

        /// <summary>
        /// Compares the id with each known type id in turn, and the first match wins. Any other id,
        /// such as that of a custom provider, gives Custom.
        /// </summary>
        public static Provider GetProvider(Guid providerId)
        {
            if (providerId == BasicSsoProviderType)
                return Provider.Basic;
            if (providerId == WindowsSsoProviderType)
                return Provider.Windows;
            if (providerId == LdapSsoProviderType)
                return Provider.Ldap;
            if (providerId == OaFrameworkSsoProviderType)
                return Provider.OaFramework;
            if (providerId == DorverenBpaSsoProviderType)
                return Provider.DorverenBpa;
            if (providerId == DorverenFsSsoProviderType)
                return Provider.DorverenFs;
            if (providerId == DorverenSsoProviderType)
                return Provider.DorverenSso;
            return Provider.Custom;
        }

        /// <summary>
        /// Reverse of GetProvider for the built-in providers; Custom has no id and gives
        /// Guid.Empty.
        /// </summary>
        public static Guid GetProviderId(Provider provider)
        {
            switch (provider)
            {
                case Provider.Basic: return BasicSsoProviderType;
                case Provider.Windows: return WindowsSsoProviderType;
                case Provider.Ldap: return LdapSsoProviderType;
                case Provider.OaFramework: return OaFrameworkSsoProviderType;
                case Provider.DorverenBpa: return DorverenBpaSsoProviderType;
                case Provider.DorverenFs: return DorverenFsSsoProviderType;
                case Provider.DorverenSso: return DorverenSsoProviderType;
                default: return Guid.Empty;
            }
        }

        /// <summary>
        /// Basic and Custom both give Guid.Empty; every other provider gets its own group type id.
        /// </summary>
        public static Guid GetProviderGroupId(Provider provider)
        {
            switch (provider)
            {
                case Provider.Basic: return Guid.Empty;
                case Provider.Windows: return WindowsSsoProviderGroupType;
                case Provider.Ldap: return LdapSsoProviderGroupType;
                case Provider.OaFramework: return OaFrameworkSsoProviderGroupType;
                case Provider.DorverenBpa: return DorverenBpaSsoProviderGroupType;
                case Provider.DorverenFs: return DorverenFsSsoProviderGroupType;
                case Provider.DorverenSso: return DorverenSsoProviderGroupType;
                default: return Guid.Empty;
            }
        }

        /// <summary>
        /// Follows the same pattern as GetProviderGroupId but returns user type ids, with Basic and
        /// Custom giving Guid.Empty.
        /// </summary>
        public static Guid GetProviderUserId(Provider provider)
        {
            switch (provider)
            {
                case Provider.Basic: return Guid.Empty;
                case Provider.Windows: return WindowsSsoProviderUserType;
                case Provider.Ldap: return LdapSsoProviderUserType;
                case Provider.OaFramework: return OaFrameworkSsoProviderUserType;
                case Provider.DorverenBpa: return DorverenBpaSsoProviderUserType;
                case Provider.DorverenFs: return DorverenFsSsoProviderUserType;
                case Provider.DorverenSso: return DorverenSsoProviderUserType;
                default: return Guid.Empty;
            }
        }

        /// <summary>
        /// Returns a display name for each built-in provider and null for Custom.
        /// </summary>
        public static String GetProviderName(Provider provider)
        {
            switch (provider)
            {
                // The literal equals the initial value of BasicSsoProviderDisplayName but does not
                // follow later assignments to that field.
                case Provider.Basic: return "Basic";
                case Provider.Windows: return WindowsSsoProviderDisplayName;
                case Provider.Ldap: return LdapSsoProviderDisplayName;
                case Provider.OaFramework: return OaFrameworkSsoProviderDisplayName;
                case Provider.DorverenBpa: return DorverenBpaSsoProviderDisplayName;
                case Provider.DorverenFs: return DorverenFsSsoProviderDisplayName;
                case Provider.DorverenSso: return DorverenSsoProviderDisplayName;
                default: return null;
            }
        }

        /// <summary>
        /// Translates a folder name into a display name using exact, case-sensitive comparison. For
        /// example, "LDAP" gives "LDAP", while "ldap" or a custom folder name comes back unchanged.
        /// Basic has no folder, so it is never matched here.
        /// </summary>
        public static String GetProviderName(String folderName)
        {
            if (folderName == WindowsSsoProviderLocation)
                return WindowsSsoProviderDisplayName;
            if (folderName == LdapSsoProviderLocation)
                return LdapSsoProviderDisplayName;
            if (folderName == OaFrameworkSsoProviderLocation)
                return OaFrameworkSsoProviderDisplayName;
            if (folderName == DorverenBpaSsoProviderLocation)
                return DorverenBpaSsoProviderDisplayName;
            if (folderName == DorverenFsSsoProviderLocation)
                return DorverenFsSsoProviderDisplayName;
            if (folderName == DorverenSsoProviderLocation)
                return DorverenSsoProviderDisplayName;
            return folderName;
        }

        /// <summary>
        /// The inverse of GetProviderName(String): "Dorveren CPM Applications" gives "BPA", and an
        /// unknown name comes back unchanged.
        /// </summary>
        public static String GetProviderFolder(String providerName)
        {
            if (providerName == WindowsSsoProviderDisplayName)
                return WindowsSsoProviderLocation;
            if (providerName == LdapSsoProviderDisplayName)
                return LdapSsoProviderLocation;
            if (providerName == OaFrameworkSsoProviderDisplayName)
                return OaFrameworkSsoProviderLocation;
            if (providerName == DorverenBpaSsoProviderDisplayName)
                return DorverenBpaSsoProviderLocation;
            if (providerName == DorverenFsSsoProviderDisplayName)
                return DorverenFsSsoProviderLocation;
            if (providerName == DorverenSsoProviderDisplayName)
                return DorverenSsoProviderLocation;
            return providerName;
        }

        /// <summary>
        /// Returns a help key for the provider and topic. Register is reached through each inner
        /// default, and Basic and Custom get null. Example: Windows with Settings gives
        /// DWCORE_WINDOWS_SETTING.
        /// </summary>
        public static String GetProviderHelpTopic(Provider provider, ProviderHelpTopic topic)
        {
            switch (provider)
            {
                case Provider.Windows:
                    switch (topic)
                    {
                        case ProviderHelpTopic.Settings: return "DWCORE_WINDOWS_SETTING";
                        case ProviderHelpTopic.Provider: return "DWCORE_WINDOWS_PROVIDER";
                        default: return "DWCORE_WINDOWS_REGISTER";
                    }
                case Provider.Ldap:
                    switch (topic)
                    {
                        case ProviderHelpTopic.Settings: return "DWCORE_LDAP_SETTING";
                        case ProviderHelpTopic.Provider: return "DWCORE_LDAP_PROVIDER";
                        default: return "DWCORE_LDAP_REGISTER";
                    }
                case Provider.OaFramework:
                    switch (topic)
                    {
                        case ProviderHelpTopic.Settings: return "DWCORE_OA_SETTING";
                        case ProviderHelpTopic.Provider: return "DWCORE_OA_PROVIDER";
                        default: return "DWCORE_OA_REGISTER";
                    }
                case Provider.DorverenBpa:
                    switch (topic)
                    {
                        case ProviderHelpTopic.Settings: return "DWCORE_BPA_SETTING";
                        case ProviderHelpTopic.Provider: return "DWCORE_BPA_PROVIDER";
                        default: return "DWCORE_BPA_REGISTER";
                    }
                case Provider.DorverenFs:
                    switch (topic)
                    {
                        case ProviderHelpTopic.Settings: return "DWCORE_IFS_SETTING";
                        case ProviderHelpTopic.Provider: return "DWCORE_IFS_PROVIDER";
                        default: return "DWCORE_IFS_REGISTER";
                    }
                // DorverenSso returns the same IFS help keys as DorverenFs.
                case Provider.DorverenSso:
                    switch (topic)
                    {
                        case ProviderHelpTopic.Settings: return "DWCORE_IFS_SETTING";
                        case ProviderHelpTopic.Provider: return "DWCORE_IFS_PROVIDER";
                        default: return "DWCORE_IFS_REGISTER";
                    }
                default:
                    return null;
            }
        }

        /// <summary>
        /// Lists display names for the provider folders under the Provider subfolder of path. A
        /// null or empty path, or a missing Provider folder, yields an empty list rather than null.
        /// </summary>
        public static List<String> GetDriverTypes(String path)
        {
            List<String> drivers = new List<String>();
            if (!String.IsNullOrEmpty(path))
            {
                // Adds the platform separator only when it is missing, so both "root" and "root"
                // followed by a separator become "root" + separator + "Provider".
                if (path[path.Length - 1] != Path.DirectorySeparatorChar)
                    path = path + Path.DirectorySeparatorChar;
                path = path + ProviderFolder;
                if (Directory.Exists(path))
                {
                    // Only immediate subfolders are examined, in the order GetDirectories returns
                    // them; this code does not sort them.
                    foreach (String dir in Directory.GetDirectories(path))
                    {
                        // GetFileName on a directory path without a trailing separator returns its
                        // last segment, which is the folder name.
                        String folderName = Path.GetFileName(dir);
                        // The LOGAPI folder and a folder named _svn are skipped by exact,
                        // case-sensitive name.
                        if (folderName != LogApiFolder && folderName != "_svn")
                        {
                            // Known folder names become display names, and other names pass
                            // through unchanged, so a custom provider is listed under its folder
                            // name.
                            String name = GetProviderName(folderName);
                            if (name == null)
                                name = folderName;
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
