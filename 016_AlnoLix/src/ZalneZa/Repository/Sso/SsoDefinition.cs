/*
 * Maps SSO provider kinds between four forms: the Provider enum, a provider type GUID with
 * separate group and user type GUIDs, a display name, and a folder name under the Provider
 * directory. The lookup methods read the public static fields at call time through chained
 * comparisons or switches, so the fields, the enum and every method must be kept in step when a
 * provider is added. GetDriverTypes scans the Provider folder on disk and turns each subfolder
 * into a display name through GetProviderName(string). Providers a method does not list fall back
 * to Custom, Guid.Empty, null or the unchanged input.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ZalneZa.Repository.Sso
{
    #region SsoDefinition - Account  class
    /// <summary>
    /// The fields are static but neither const nor readonly, so any code can reassign a GUID, name
    /// or folder, and every lookup below uses the new value from then on.
    /// </summary>
    public static class SsoDefinition
    {
        // Sso Provider Type
        public enum Provider
        {
            Basic = 0,
            Windows = 1,
            Ldap = 2,
            OaFramework = 3,
            DorverenBpa = 4,
            DorverenFs = 5,
			DorverenSso = 6,
            Custom = 7,
            ActiveDirectoryADSI = 8,
            SAPApi = 9,
            SqlServer = 10,
            User = 11,
            Group = 12,
            /// <summary>
            /// WindowsDomain is an alias with value 1, so it equals Windows and is handled wherever
            /// a switch matches Windows.
            /// </summary>
            WindowsDomain = Windows,
            /// <summary>
            /// None is pinned to 13, so the members after it take 14 to 17 in order; inserting a
            /// member here would shift those values.
            /// </summary>
            None = 13,
            // Named by the admin snap-in (138).
            ClientCertificate,
            LogonTicket,
            SAPLogonTicket,
            SingleSignOnWithSAML
        }

        public enum ProviderHelpTopic
        {
            /// <summary>
            /// Only Provider and Settings get their own key in GetProviderHelpTopic; Register and
            /// every later value fall to the default there.
            /// </summary>
            Provider,
            Settings,
            Register,
            // Named by the admin snap-in (138).
            Changeover,
            Duration,
            SettingsDestination,
            SettingsGeneral,
            SettingsTick,
            SettingsValidity
        }

        // How the Windows provider reads the domain: the default of its Access parameter.
        public enum AccessType
        {
            /// <summary>
            /// The only member, with value 0, so default(AccessType) is ADSDb.
            /// </summary>
            ADSDb
        }

        #region Sso Providers
        //Basic Provider
        public static Guid BasicSsoProviderType = Guid.Empty;
        /// <summary>
        /// The Basic type GUID just above is Guid.Empty, which is why GetProvider maps an empty or
        /// default GUID to Basic.
        /// </summary>
        public static Guid BasicSsoProviderGroupType = new Guid("57E2F1AA-9E96-46B4-9E11-C437711F1A98");
        public static Guid BasicSsoProviderUserType = new Guid("CBDF3849-24F6-4162-A1CF-40820E174BFA");
        public static string BasicSsoProviderDisplayName = "Basic";

        //C# dll file for windows provider
        public static string WindowsSsoProvider = "AlnoLix.WindowsSsoProvider.dll";
        /// <summary>
        /// Each provider has three GUIDs: its type, used by GetProvider and GetProviderId, and its
        /// group and user types, returned by GetProviderGroupId and GetProviderUserId.
        /// </summary>
        public static Guid WindowsSsoProviderType = new Guid("7F59033D-A4BD-4D98-9493-0886580FFE3D");
        public static Guid WindowsSsoProviderGroupType = new Guid("7DDFB027-6931-4CDF-BF87-AE5602C65B57");
        public static Guid WindowsSsoProviderUserType = new Guid("C0248421-1639-405E-A576-314B151BABFD");
        //folder location for windows provider
        public static string WindowsSsoProviderLocation = "Windows";
        /// <summary>
        /// Location is the folder name and DisplayName the readable label; GetProviderName(string)
        /// and GetProviderFolder convert between them, and for Windows both are the same text.
        /// </summary>
        public static string WindowsSsoProviderDisplayName = "Windows";

        //LDAP Provider
        public static string LdapSsoProvider = "AlnoLix.LdapSsoProvider.dll";
        public static Guid LdapSsoProviderType = new Guid("56CB3A60-9062-411e-BF84-CEEE8E663997");
        public static Guid LdapSsoProviderGroupType = new Guid("101EBA56-1D62-439E-9F17-7057249F91C1");
        public static Guid LdapSsoProviderUserType = new Guid("C2B0BFCE-61F2-44E4-8ACD-61BB1090AD60");
        public static string LdapSsoProviderLocation = "LDAP";
        public static string LdapSsoProviderDisplayName = "LDAP";

        //OA Framework Provider
        public static string OaFrameworkSsoProvider = "AlnoLix.OaSsoProvider.dll";
        public static Guid OaFrameworkSsoProviderType = new Guid("E2A3B117-E566-4fa8-B945-A49415D17E33");
        public static Guid OaFrameworkSsoProviderGroupType = new Guid("8DEAB7C5-1559-4883-B19C-8CFC16C48B7A");
        public static Guid OaFrameworkSsoProviderUserType = new Guid("63F45C9F-09D0-40c3-83E0-3A0F8F0E4667");
        /// <summary>
        /// The location and the display name both contain a space; folder names must match exactly,
        /// because the lookups compare strings case-sensitively.
        /// </summary>
        public static string OaFrameworkSsoProviderLocation = "OA Framework";
        public static string OaFrameworkSsoProviderDisplayName = "OA Framework";

        //Dorveren BPA Provider
        public static string DorverenBpaSsoProvider = "AlnoLix.BPAAuthProvider.dll";
        public static Guid DorverenBpaSsoProviderType = new Guid("4E2CDC96-3BD0-4825-ADC1-98995D2E95E3");
        public static Guid DorverenBpaSsoProviderGroupType = new Guid("63041CAF-F9A1-43d7-B443-2EA77C55BE36");
        public static Guid DorverenBpaSsoProviderUserType = new Guid("9135491A-C823-4e54-AE59-39DD85EA247F");
        public static string DorverenBpaSsoProviderLocation = "BPA";
        public static string DorverenBpaSsoProviderDisplayName = "Dorveren CPM Applications";

        //Dorveren IFS Provider
        public static string DorverenFsSsoProvider = "SolviTix.Repository.FsSsoProvider.dll";
        public static Guid DorverenFsSsoProviderType = new Guid("43A11889-6723-4AFB-A448-CF65668D98DA");
        public static Guid DorverenFsSsoProviderGroupType = new Guid("0FA792E3-E58C-49C9-90A2-CA052C5CFB8D");
        public static Guid DorverenFsSsoProviderUserType = new Guid("7832F555-6C37-4200-801A-1974FF7635E6");
        /// <summary>
        /// Here the folder name differs from the display name, so GetProviderName("IFS") returns
        /// DorverenFsSsoProviderDisplayName and GetProviderFolder turns it back into "IFS".
        /// </summary>
        public static string DorverenFsSsoProviderLocation = "IFS";
        public static string DorverenFsSsoProviderDisplayName = "Dorveren Federation Services";

		//Dorveren SSO Provider
		public static string DorverenSsoProvider = "Torvodex.Dorveren.SsoProvider.dll";
		public static Guid DorverenSsoProviderType = new Guid("0BAB2C5B-5054-4686-8B80-84474B7B76E5");
		public static Guid DorverenSsoProviderGroupType = new Guid("5C4A7137-4961-40b3-9303-777E656C8C99");
		public static Guid DorverenSsoProviderUserType = new Guid("78BBB0C2-BA64-4216-B376-BFE466B0E800");
		public static string DorverenSsoProviderLocation = "Dorveren";
		public static string DorverenSsoProviderDisplayName = "Dorveren SSO";

        #endregion

        #region Methods

        #region Provider
        public static Provider GetProvider(Guid providerId)
        {
            // Checks the GUID against each type field in turn, and Guid.Empty matches Basic first.
            // Any unmatched GUID is reported as Custom, so only Basic, the six named providers or
            // Custom come back, never None or the higher values.
            if (providerId == BasicSsoProviderType)
                return Provider.Basic;
            else if (providerId == WindowsSsoProviderType)
                return Provider.Windows;
            else if (providerId == LdapSsoProviderType)
                return Provider.Ldap;
            else if (providerId == OaFrameworkSsoProviderType)
                return Provider.OaFramework;
            else if (providerId == DorverenBpaSsoProviderType)
                return Provider.DorverenBpa;
            else if (providerId == DorverenFsSsoProviderType)
                return Provider.DorverenFs;
			else if (providerId == DorverenSsoProviderType)
				return Provider.DorverenSso;
            //other custom type
            return Provider.Custom;
        }

        public static Guid GetProviderId(Provider provider)
        {
            // Inverse of GetProvider for the seven listed providers. Custom, None and the rest
            // return Guid.Empty, which GetProvider maps to Basic, so a round trip that starts at
            // Custom ends at Basic.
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
            }
            return Guid.Empty;
        }

        public static Guid GetProviderGroupId(Provider provider)
        {
            // Basic and any provider without a case return Guid.Empty.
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
            }
            return Guid.Empty;
        }

        public static Guid GetProviderUserId(Provider provider)
        {
            // Has the same cases as GetProviderGroupId but returns the user type GUID; Basic and
            // unlisted providers give Guid.Empty.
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
            }
            return Guid.Empty;
        }

        //only use for setting and register
        //Users must see it when we define any new provider
        public static string GetProviderName(Provider provider)
        {
            // Basic is returned as a literal rather than read from BasicSsoProviderDisplayName, so
            // reassigning that field does not change this result; providers without a case give
            // null.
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
            }
            return null;
        }

        //only use for setting and register
        //Used for converting folder location to a readable string
        public static string GetProviderName(string folderName)
        {
            // Basic has no folder entry; any unmatched name is returned unchanged, e.g. a custom
            // folder "MyAuth", or "ldap" in lower case.
            if (folderName == WindowsSsoProviderLocation)
                return WindowsSsoProviderDisplayName;
            else if (folderName == LdapSsoProviderLocation)
                return LdapSsoProviderDisplayName;
            else if (folderName == OaFrameworkSsoProviderLocation)
                return OaFrameworkSsoProviderDisplayName;
            else if (folderName == DorverenBpaSsoProviderLocation)
                return DorverenBpaSsoProviderDisplayName;
            else if (folderName == DorverenFsSsoProviderLocation)
                return DorverenFsSsoProviderDisplayName;
			else if (folderName == DorverenSsoProviderLocation)
				return DorverenSsoProviderDisplayName;
            return folderName;
        }

        //only use for setting and register
        //To convert readable string to folder name
        public static string GetProviderFolder(string providerName)
        {
            // Mirror of the method above: display names become folder names, and anything else,
            // the Basic name included, passes through unchanged, so a custom provider's folder and
            // name are the same string.
            if (providerName == WindowsSsoProviderDisplayName)
                return WindowsSsoProviderLocation;
            else if (providerName == LdapSsoProviderDisplayName)
                return LdapSsoProviderLocation;
            else if (providerName == OaFrameworkSsoProviderDisplayName)
                return OaFrameworkSsoProviderLocation;
            else if (providerName == DorverenBpaSsoProviderDisplayName)
                return DorverenBpaSsoProviderLocation;
            else if (providerName == DorverenFsSsoProviderDisplayName)
                return DorverenFsSsoProviderLocation;
			else if (providerName == DorverenSsoProviderDisplayName)
				return DorverenSsoProviderLocation;
            return providerName;
        }

        public static string GetProviderHelpTopic(Provider provider, ProviderHelpTopic topic)
        {
            // Basic, Custom and every other provider without a case reach the final return and get
            // null.
            switch (provider)
            {
                case Provider.Basic:
                    break;
                case Provider.Windows:
                    // In this inner switch, Provider and Settings have their own keys, and every
                    // other topic, such as Changeover or Duration, gets the REGISTER key.
                    switch (topic)
                    {
                        case ProviderHelpTopic.Provider:
                            return "DWCORE_WINDOWS_PROVIDER";
                        case ProviderHelpTopic.Settings:
                            return "DWCORE_WINDOWS_SETTING";
                        default:
                            return "DWCORE_WINDOWS_REGISTER";
                    }
                case Provider.Ldap:
                    switch (topic)
                    {
                        case ProviderHelpTopic.Provider:
                            return "DWCORE_LDAP_PROVIDER";
                        case ProviderHelpTopic.Settings:
                            return "DWCORE_LDAP_SETTING";
                        default:
                            return "DWCORE_LDAP_REGISTER";
                    }
                case Provider.OaFramework:
                    switch (topic)
                    {
                        case ProviderHelpTopic.Provider:
                            return "DWCORE_OA_PROVIDER";
                        case ProviderHelpTopic.Settings:
                            return "DWCORE_OA_SETTING";
                        default:
                            return "DWCORE_OA_REGISTER";
                    }
                case Provider.DorverenBpa:
                    switch (topic)
                    {
                        case ProviderHelpTopic.Provider:
                            return "DWCORE_BPA_PROVIDER";
                        case ProviderHelpTopic.Settings:
                            return "DWCORE_BPA_SETTING";
                        default:
                            return "DWCORE_BPA_REGISTER";
                    }
                case Provider.DorverenFs:
                    switch (topic)
                    {
                        case ProviderHelpTopic.Provider:
                            return "DWCORE_IFS_PROVIDER";
                        case ProviderHelpTopic.Settings:
                            return "DWCORE_IFS_SETTING";
                        default:
                            return "DWCORE_IFS_REGISTER";
                    }
				// DorverenSso shares the IFS help topics with DorverenFs.
				case Provider.DorverenSso:
					switch (topic)
					{
						case ProviderHelpTopic.Provider:
							return "DWCORE_IFS_PROVIDER";
						case ProviderHelpTopic.Settings:
							return "DWCORE_IFS_SETTING";
						default:
							return "DWCORE_IFS_REGISTER";
					}
            }
            return null;
        }

        //get all customer provider type
        public static List<string> GetDriverTypes(string path)
        {
            // Always returns a list: a null or empty path, or a missing Provider folder, gives an
            // empty one.
            List<string> types = new List<string>();
            if (!string.IsNullOrEmpty(path))
            {
                // Adds a separator only when it is missing, so on Windows both "C:\App" and
                // "C:\App\" become "C:\App\Provider".
                if (path[path.Length - 1] != Path.DirectorySeparatorChar)
                    path += Path.DirectorySeparatorChar;

				path += ProviderFolder;
				if (Directory.Exists(path))
				{ 
					// Reads only immediate subfolders, in the order Directory.GetDirectories
					// returns them; this code does not sort them.
					foreach (string subDir in Directory.GetDirectories(path))
					{
						string folderName = Path.GetFileName(subDir);
						// Skips the log API folder and "_svn"; the comparison is case-sensitive,
						// so a folder named "logapi" would be listed.
						if (folderName == LogApiFolder || folderName == "_svn")
							continue;

						// Known folder names become display names, e.g. "LDAP" gives "LDAP" and
						// "IFS" gives the FS display name; unknown folders keep their own name.
						string name = GetProviderName(folderName);
						if (name == null)
							name = folderName;
						types.Add(name);
					}
				}
            }
            return types;
        }

        #endregion
        #endregion

        /// <summary>
        /// The subfolder of the given path that GetDriverTypes scans for provider folders.
        /// </summary>
        private const string ProviderFolder = "Provider";
        private const string LogApiFolder = "LOGAPI";
    }
    #endregion
}
