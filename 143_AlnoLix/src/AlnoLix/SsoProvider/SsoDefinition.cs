/*
 * Holds fixed lookup data for the single sign-on providers the program knows. Each named provider
 * has a Provider enum member, an assembly file name, a folder name, a display name and three
 * GUIDs: one for the provider, one for its groups and one for its users. GetProvider turns a
 * provider GUID into the enum. GetProviderId, GetProviderGroupId, GetProviderUserId and
 * GetProviderName turn the enum back into GUIDs or a display name, and the two string methods
 * convert between folder and display names. Nothing is cached, and a provider missing from a chain
 * gets that chain's fallback: Custom, Guid.Empty, null, or the input string unchanged.
 */
using System;

namespace AlnoLix.SsoProvider
{
    /// <summary>
    /// A class containing predefined data for SSO providers
    /// </summary>
    public static class SsoDefinition
    {
        /// <summary>
        /// Members take the implicit values 0 through 7, so default(Provider) is Basic; Custom is
        /// the result GetProvider gives for any GUID it does not list.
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
        /// Provider has the value 0, so default(ProviderHelpTopic) asks GetProviderHelpTopic for
        /// the provider key, not the register key.
        /// </summary>
        public enum ProviderHelpTopic
        {
            Provider,
            Settings,
            Register,
        }

        /// <summary>
        /// Basic uses the empty GUID as its provider type, so GetProvider maps Guid.Empty to Basic
        /// rather than Custom; Basic also has no group or user GUID, and those lookups return
        /// Guid.Empty for it.
        /// </summary>
        public static Guid BasicSsoProviderType = Guid.Empty;

        //**************************************************************************
        // Windows SSO
        //**************************************************************************
        public const string WindowsSsoProvider = "AlnoLix.WindowsSsoProvider.dll";
        /// <summary>
        /// The folder name is matched exactly and case-sensitively by GetProviderName(string). For
        /// Windows, LDAP and OA Framework it equals the display name, but for the Dorveren providers
        /// it does not.
        /// </summary>
        public const string WindowsSsoProviderLocation = "Windows";
        /// <summary>
        /// GetProviderName(Provider.Windows) returns this text, and GetProviderFolder turns this
        /// same text back into the folder name.
        /// </summary>
        public const string WindowsSsoProviderDisplayName = "Windows";

        /// <summary>
        /// GetProvider compares incoming ids against this provider GUID, while GetProviderGroupId
        /// and GetProviderUserId hand out the group and user GUIDs below it.
        /// </summary>
        public static Guid WindowsSsoProviderType = new Guid("7F59033D-A4BD-4D98-9493-0886580FFE3D");
        public static Guid WindowsSsoProviderGroupType = new Guid("7DDFB027-6931-4CDF-BF87-AE5602C65B57");
        public static Guid WindowsSsoProviderUserType = new Guid("C0248421-1639-405E-A576-314B151BABFD");

        //**************************************************************************
        // LDAP SSO
        //**************************************************************************
        public const string LdapSsoProvider = "AlnoLix.LdapSsoProvider.dll";
        /// <summary>
        /// Folder and display name are identical, so GetProviderName("LDAP") and
        /// GetProviderFolder("LDAP") both return "LDAP".
        /// </summary>
        public const string LdapSsoProviderLocation = "LDAP";
        public const string LdapSsoProviderDisplayName = "LDAP";

        /// <summary>
        /// Only an exact value match with this GUID makes GetProvider return Provider.Ldap; a GUID
        /// that differs in any digit falls to Custom.
        /// </summary>
        public static Guid LdapSsoProviderType = new Guid("56CB3A60-9062-411e-BF84-CEEE8E663997");
        public static Guid LdapSsoProviderGroupType = new Guid("101EBA56-1D62-439E-9F17-7057249F91C1");
        public static Guid LdapSsoProviderUserType = new Guid("C2B0BFCE-61F2-44E4-8ACD-61BB1090AD60");

        //**************************************************************************
        // OA Framework SSO
        //**************************************************************************
        public const string OaFrameworkSsoProvider = "AlnoLix.OaSsoProvider.dll";
        /// <summary>
        /// The text contains a space and is compared as a whole with ordinal equality, so "OA
        /// Framework" is mapped while "OAFramework" or "oa framework" come back unchanged from both
        /// string lookups.
        /// </summary>
        public const string OaFrameworkSsoProviderLocation = "OA Framework";
        public const string OaFrameworkSsoProviderDisplayName = "OA Framework";

        /// <summary>
        /// GetProviderGroupId and GetProviderUserId return the two GUIDs below for
        /// Provider.OaFramework, and GetProvider recognises only this first one.
        /// </summary>
        public static Guid OaFrameworkSsoProviderType = new Guid("E2A3B117-E566-4fa8-B945-A49415D17E33");
        public static Guid OaFrameworkSsoProviderGroupType = new Guid("8DEAB7C5-1559-4883-B19C-8CFC16C48B7A");
        public static Guid OaFrameworkSsoProviderUserType = new Guid("63F45C9F-09D0-40c3-83E0-3A0F8F0E4667");

        //**************************************************************************
        // Dorveren BPA Applications
        //**************************************************************************
        public const string DorverenBpaSsoProvider = "AlnoLix.BPAAuthProvider.dll";
        /// <summary>
        /// The folder name differs from the display name below, so GetProviderName("BPA") returns
        /// DorverenBpaSsoProviderDisplayName and GetProviderFolder turns that display name back
        /// into "BPA".
        /// </summary>
        public const string DorverenBpaSsoProviderLocation = "BPA";
        public const string DorverenBpaSsoProviderDisplayName = "Dorveren PM Applications";

        /// <summary>
        /// The ids used for Dorveren BPA providers, groups and users.
        /// </summary>
        public static Guid DorverenBpaSsoProviderType = new Guid("4E2CDC96-3BD0-4825-ADC1-98995D2E95E3");
        public static Guid DorverenBpaSsoProviderGroupType = new Guid("63041CAF-F9A1-43d7-B443-2EA77C55BE36");
        public static Guid DorverenBpaSsoProviderUserType = new Guid("9135491A-C823-4e54-AE59-39DD85EA247F");

        //**************************************************************************
        // Dorveren IFS
        //**************************************************************************
        public const string DorverenFsSsoProvider = "SolviTix.Repository.FsSsoProvider.dll";
        /// <summary>
        /// Folder "IFS" maps to the display name "Dorveren Federation Services", and back again
        /// through GetProviderFolder.
        /// </summary>
        public const string DorverenFsSsoProviderLocation = "IFS";
        /// <summary>
        /// GetProviderName(Provider.DorverenFs) returns this same text, matching what
        /// GetProviderName("IFS") gives.
        /// </summary>
        public const string DorverenFsSsoProviderDisplayName = "Dorveren Federation Services";

        /// <summary>
        /// The ids used for Dorveren Federation Services providers, groups and users.
        /// </summary>
        public static Guid DorverenFsSsoProviderType = new Guid("43A11889-6723-4AFB-A448-CF65668D98DA");
        public static Guid DorverenFsSsoProviderGroupType = new Guid("0FA792E3-E58C-49C9-90A2-CA052C5CFB8D");
        public static Guid DorverenFsSsoProviderUserType = new Guid("7832F555-6C37-4200-801A-1974FF7635E6");

        //**************************************************************************
        // Dorveren SSO
        //**************************************************************************
        public const string DorverenSsoProvider = "Torvodex.Dorveren.SsoProvider.dll";
        /// <summary>
        /// Folder "Dorveren" maps to the display name "Dorveren SSO". Both strings must stay distinct
        /// from every other provider's strings, or the first match in the if-chains wins.
        /// </summary>
        public const string DorverenSsoProviderLocation = "Dorveren";
        /// <summary>
        /// GetProviderName(Provider.DorverenSso) and GetProviderName("Dorveren") both return this
        /// text.
        /// </summary>
        public const string DorverenSsoProviderDisplayName = "Dorveren SSO";

        /// <summary>
        /// The ids used for Dorveren SSO providers, groups and users.
        /// </summary>
        public static Guid DorverenSsoProviderType = new Guid("0BAB2C5B-5054-4686-8B80-84474B7B76E5");
        public static Guid DorverenSsoProviderGroupType = new Guid("5C4A7137-4961-40b3-9303-777E656C8C99");
        public static Guid DorverenSsoProviderUserType = new Guid("78BBB0C2-BA64-4216-B376-BFE466B0E800");

        /// <summary>
        /// Compares the id against each known provider type in turn using GUID value equality, and
        /// the first match wins. Example: Guid.Empty equals BasicSsoProviderType and gives Basic. A
        /// GUID that matches none of the seven gives Custom.
        /// </summary>
        public static Provider GetProvider(Guid providerId)
        {
            if (providerId == BasicSsoProviderType)
            {
                return Provider.Basic;
            }
            else if (providerId == WindowsSsoProviderType)
            {
                return Provider.Windows;
            }
            else if (providerId == LdapSsoProviderType)
            {
                return Provider.Ldap;
            }
            else if (providerId == OaFrameworkSsoProviderType)
            {
                return Provider.OaFramework;
            }
            else if (providerId == DorverenBpaSsoProviderType)
            {
                return Provider.DorverenBpa;
            }
            else if (providerId == DorverenFsSsoProviderType)
            {
                return Provider.DorverenFs;
            }
            else if (providerId == DorverenSsoProviderType)
            {
                return Provider.DorverenSso;
            }
            else
            {
                // The enum value carries no GUID, so the caller's id is the only record of which
                // custom provider this was.
                return Provider.Custom;
            }
        }

        /// <summary>
        /// Maps each of the seven named providers to the GUID GetProvider recognises. Custom, and
        /// any integer cast to Provider outside the named members, returns Guid.Empty. GetProvider
        /// maps that value to Basic, so Custom does not come back as Custom after a round trip.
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
        /// Returns the GUID used for this provider's groups; Basic has no group type and returns
        /// Guid.Empty, the same value as the default case.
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
        /// Uses the same layout as GetProviderGroupId, with the user GUIDs; Basic and Custom both
        /// give Guid.Empty, so an empty result cannot tell them apart.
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
        /// Returns the display name for the enum. Basic has no constant and returns the literal
        /// "Basic", while Custom and out-of-range values return null, so callers must handle a null
        /// result.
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
        /// Maps a folder name to its display name with ordinal, case-sensitive string equality,
        /// checking the providers in the order listed. A null input is unequal to every constant,
        /// so it comes back as null. Example: "IFS" gives DorverenFsSsoProviderDisplayName, while
        /// "ifs" is returned as "ifs".
        /// </summary>
        public static string GetProviderName(string folderName)
        {
            if (folderName == WindowsSsoProviderLocation) // "Windows"
            {
                return WindowsSsoProviderDisplayName;
            }
            else if (folderName == LdapSsoProviderLocation) // LDAP
            {
                return LdapSsoProviderDisplayName;
            }
            else if (folderName == OaFrameworkSsoProviderLocation) // OA Framework
            {
                return OaFrameworkSsoProviderDisplayName;
            }
            else if (folderName == DorverenBpaSsoProviderLocation) // BPA
            {
                return DorverenBpaSsoProviderDisplayName;
            }
            else if (folderName == DorverenFsSsoProviderLocation) // IFS
            {
                return DorverenFsSsoProviderDisplayName;
            }
            else if (folderName == DorverenSsoProviderLocation) // Dorveren
            {
                return DorverenSsoProviderDisplayName;
            }
            else
            {
                // A folder with no entry, such as a custom provider's, is shown under its own
                // folder name.
                return folderName;
            }
        }

        /// <summary>
        /// Reverses GetProviderName(string), turning a display name into a folder name with the
        /// same ordinal comparison and pass-through rule. Windows, LDAP and OA Framework come back
        /// unchanged because their two strings are equal. "Basic" has no folder entry and is also
        /// returned as given.
        /// </summary>
        public static string GetProviderFolder(string providerName)
        {
            if (providerName == WindowsSsoProviderDisplayName) // "Windows"
            {
                return WindowsSsoProviderLocation;
            }
            else if (providerName == LdapSsoProviderDisplayName) // LDAP
            {
                return LdapSsoProviderLocation;
            }
            else if (providerName == OaFrameworkSsoProviderDisplayName) // OA Framework
            {
                return OaFrameworkSsoProviderLocation;
            }
            else if (providerName == DorverenBpaSsoProviderDisplayName) // BPA
            {
                return DorverenBpaSsoProviderLocation;
            }
            else if (providerName == DorverenFsSsoProviderDisplayName) // IFS
            {
                return DorverenFsSsoProviderLocation;
            }
            else if (providerName == DorverenSsoProviderDisplayName) // Dorveren
            {
                return DorverenSsoProviderLocation;
            }
            else
            {
                // Unknown display names, null included, are returned as given, so a custom
                // provider's folder equals its display name.
                return providerName;
            }
        }

        /// <summary>
        /// Chooses a help topic key string for a provider and topic pair; only the six named
        /// non-Basic providers have keys. Inside each provider, Settings and Provider each get
        /// their own key.
        /// </summary>
        public static string GetProviderHelpTopic(Provider provider, ProviderHelpTopic topic)
        {
            switch (provider)
            {
                case Provider.Windows:
                    switch (topic)
                    {
                        case ProviderHelpTopic.Settings:
                            return "DWCORE_WINDOWS_SETTING";
                        case ProviderHelpTopic.Provider:
                            return "DWCORE_WINDOWS_PROVIDER";
                        case ProviderHelpTopic.Register:
                        // The default label shares this return, so a topic value outside the three
                        // named members still gets the register key.
                        default:
                            return "DWCORE_WINDOWS_REGISTER";
                    }
                case Provider.Ldap:
                    switch (topic)
                    {
                        case ProviderHelpTopic.Settings:
                            return "DWCORE_LDAP_SETTING";
                        case ProviderHelpTopic.Provider:
                            return "DWCORE_LDAP_PROVIDER";
                        case ProviderHelpTopic.Register:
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
                        case ProviderHelpTopic.Register:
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
                        case ProviderHelpTopic.Register:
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
                        case ProviderHelpTopic.Register:
                        default:
                            return "DWCORE_IFS_REGISTER";
                    }
                // Returns the same topic keys as the DorverenFs case above.
                case Provider.DorverenSso:
                     // Because this block repeats those keys, DorverenSso and DorverenFs open the
                     // same help entries, and editing one block leaves the other unchanged.
                     switch (topic)
                    {
                        case ProviderHelpTopic.Settings:
                            return "DWCORE_IFS_SETTING";
                        case ProviderHelpTopic.Provider:
                            return "DWCORE_IFS_PROVIDER";
                        case ProviderHelpTopic.Register:
                        default:
                            return "DWCORE_IFS_REGISTER";
                    }
            }
            // Reached for Basic, Custom and any out-of-range provider value, because none of them
            // has a case in the outer switch.
            return null;
        }
    }
}
