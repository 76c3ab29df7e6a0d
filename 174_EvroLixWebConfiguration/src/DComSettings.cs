/*
 * Reads and edits the DCOM registration of one COM server under HKEY_CLASSES_ROOT, found through
 * the fixed ProgID, and reports each setting as a WSPropertyInfo built from localized strings.
 * Most properties first resolve ApplicationId from the ProgID's CLSID key and then open CLSID\{id}
 * or APPID\{id}. Nothing is cached, so every read goes back to the registry. Each raw setting has
 * a paired Info property that turns it into a label plus either a flag or the Info value type. The
 * permission Info properties check security descriptors against the IIS application passed to the
 * constructor. Configure writes the full set in a fixed order, and a static flag chosen when the
 * type loads decides which rights the permission checks demand.
 */
namespace EvroLix.WebConfiguration
{
	using System;
	using System.IO;
	using AlnoLix.Tools;
	using EltaNor.WindowsSecurity;
	using Microsoft.Win32;
	using System.ServiceModel;
	using System.ServiceModel.Description;

	/// <summary>
	/// Exposes properties and methods for dealing with the management of dcom settings
	/// </summary>
	public sealed class DComSettings
	{
        public const string c_sAppName = "TORDANO Document";
        /// <summary>
        /// ApplicationId is looked up from this ProgID, and through it every CLSID\{id} and
        /// APPID\{id} path used below.
        /// </summary>
        public const string c_sProgId = "MISOVWEB.Document";
        /// <summary>
        /// Set once by the static constructor from the OS version. When true, LaunchPermissionsInfo
        /// asks for Remote plus Execute and AccessPermissionsInfo asks for Local plus Remote,
        /// instead of Execute alone.
        /// </summary>
        private static bool sm_bExtSecurity;
        /// <summary>
        /// Static, so setting ReportRights affects every instance; while it is true, the permission
        /// Info properties append the account's effective rights in hex to their label.
        /// </summary>
        private static bool sm_bReportRights;
        /// <summary>
        /// Supplies the account name, the anonymous-authentication flag and the identity lookup
        /// used by the permission Info properties; the constructor stores it as given.
        /// </summary>
        private IISApplication m_IISApp = null;

        /// <summary>
        /// Decides sm_bExtSecurity from the OS version and service pack number. It is true for any
        /// major version above 5, for 5.x with minor above 2, for 5.2 with service pack 1 or later,
        /// and for 5.1 with service pack 2 or later. For example, 5.1 with service pack 1 reaches
        /// the inner else and stays false, while 5.2 with service pack 1 sets it true.
        /// </summary>
        static DComSettings()
        {
            int major = Environment.OSVersion.Version.Major;
            int minor = Environment.OSVersion.Version.Minor;
            int build = Environment.OSVersion.Version.Build;
            int servicePackMinor = OSInfo.GetServicePackNumber();
            // A major version of 5 with minor 0 fails this test, so sm_bExtSecurity keeps its
            // default of false there.
            if (major > 5 || (major == 5 && minor >= 1)) // XP
            {
                if (major > 5 || (major == 5 && minor > 2)) // Vista
                  sm_bExtSecurity = true;
                else // XP or eqv
                {
                    if (minor == 1 && servicePackMinor >= 2)
                        sm_bExtSecurity = true;
                    else if (minor == 2 && servicePackMinor >= 1)
                        sm_bExtSecurity = true;
                    else
                        sm_bExtSecurity = false;
                }
            }
        }
    
        /// <summary>
        /// Only stores the IIS application; no registry access happens until a property is read.
        /// </summary>
        public DComSettings(IISApplication app)
        {
            m_IISApp = app;
        }

        /// <summary>
        /// Static switch read by LaunchPermissionsInfo, AccessPermissionsInfo and
        /// ConfigurationPermissionsInfo to decide whether to add the raw rights mask to their
        /// labels.
        /// </summary>
        public static bool ReportRights
        {
            get { return sm_bReportRights; }
            set { sm_bReportRights = value; }
        }

        /// <summary>
        /// True only when LocalPath names an existing file. Trimming '(', ')' and '"' from both
        /// ends removes the parentheses LocalPath adds for a disabled server and any quotes around
        /// the stored path, so ("C:\app\srv.exe") is tested as C:\app\srv.exe. A server switched
        /// off through ActivateAtThisComputer therefore still counts as registered.
        /// </summary>
        public bool IsRegistered
        {
            get
            {
                string filePath = LocalPath;
                if (string.IsNullOrEmpty(filePath))
                    return false;
                filePath = filePath.Trim(new char[] {'(', ')', '"'});
                return File.Exists(filePath);
            }
        }

        /// <summary>
        /// Uses the bool overload, passing the registration state as the flag alongside the
        /// localized true or false text.
        /// </summary>
        public WSPropertyInfo IsRegisteredInfo
        {
            get
            {
                string key = Strings.Singleton.GetStringByID("DCOM_IsAppRegistered");
                bool state = IsRegistered;
                string value = state ? Strings.Singleton.GetStringByID("Const_True") :
                    Strings.Singleton.GetStringByID("Const_False");
                return new WSPropertyInfo(key, value, state);
            }
        }

        public string ApplicationName
        {
            get
            {
                return c_sAppName;
            }
        }

        /// <summary>
        /// Uses the Info value type overload rather than a flag, as do ApplicationIdInfo,
        /// ApplicationTypeInfo and LocalPathInfo.
        /// </summary>
        public WSPropertyInfo ApplicationNameInfo
        {
            get
            {
                string key = Strings.Singleton.GetStringByID("DCOM_ApplicationName");
                string value = ApplicationName;
                WSPropertyInfoValueType type = WSPropertyInfoValueType.Info;

                return new WSPropertyInfo(key, value, type);
            }
        }

        /// <summary>
        /// Reads the default value of the ProgID's CLSID key and lowercases it, so the same CLSID
        /// always produces the same key names below. It returns null when the key or the value is
        /// missing, or when the value is not a string: the cast then throws and the empty catch
        /// falls through to the final return.
        /// </summary>
        public string ApplicationId
        {
            get
            {
                string keyName = @"" + c_sProgId + @"\CLSID";
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(keyName))
                {
                    if (key != null)
                    {
                        object value = key.GetValue(null);
                        if (value != null)
                        {
                            try
                            {
                                string result = ((string)value).ToLower();
                                return result;
                            }
                            catch (Exception)
                            {
                                // wrong type ...
                            }
                        }
                    }
                }
                
                return null;
            }
        }

        public WSPropertyInfo ApplicationIdInfo
        {
            get
            {
                string key = Strings.Singleton.GetStringByID("DCOM_ApplicationId");
                string value = ApplicationId;
                WSPropertyInfoValueType type = WSPropertyInfoValueType.Info;

                return new WSPropertyInfo(key, value, type);
            }
        }

        /// <summary>
        /// A fixed localized label with no registry read.
        /// </summary>
        public string ApplicationType
        {
            get
            {
                string sAppType = Strings.Singleton.GetStringByID("DCOM_AppType_LocalServer");
                return sAppType;
            }
        }

        public WSPropertyInfo ApplicationTypeInfo
        {
            get
            {
                string key = Strings.Singleton.GetStringByID("DCOM_ApplicationType");
                string value = ApplicationType;
                WSPropertyInfoValueType type = WSPropertyInfoValueType.Info;

                return new WSPropertyInfo(key, value, type);
            }
        }

        /// <summary>
        /// Stored as the AuthenticationLevel value under APPID\{id}. The getter unboxes the stored
        /// value straight to the enum, and a missing key or value reads as Default. The setter
        /// writes the enum's integer and does nothing when the key cannot be opened for writing.
        /// </summary>
        public AuthenticationLevel AuthenticationLevel
        {
            get
            {
                string keyName = @"APPID\" + ApplicationId;
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(keyName))
                {
                    if (key != null)
                    {
                        object value = key.GetValue("AuthenticationLevel");
                        if (value != null)
                        {
                            AuthenticationLevel res = (EvroLix.WebConfiguration.AuthenticationLevel)value;
                            return res;
                        }
                    }
                }
                return EvroLix.WebConfiguration.AuthenticationLevel.Default;
            }
            set
            {
                string keyName = @"APPID\" + ApplicationId;
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(keyName, true))
                {
                    if (key != null)
                    {
                        key.SetValue("AuthenticationLevel", (int)value);
                    }
                }
            }
        }

        /// <summary>
        /// Maps the level to a localized label. The flag is true only for Default and for Connect,
        /// which is the level Configure writes. A level the switch does not name leaves the label
        /// empty and the flag false.
        /// </summary>
        public WSPropertyInfo AuthenticationLevelInfo
        {
            get
            {
                string key = Strings.Singleton.GetStringByID("DCOM_AuthenticationLevel");
                string val = "";
                AuthenticationLevel level = AuthenticationLevel;
                bool state = false;
                switch (level)
                {
                    case EvroLix.WebConfiguration.AuthenticationLevel.Default:
                        val = Strings.Singleton.GetStringByID("DCOM_AuthLvl_Default");
                        state = true;
                        break;
                    case EvroLix.WebConfiguration.AuthenticationLevel.None:
                        val = Strings.Singleton.GetStringByID("DCOM_AuthLvl_None");
                        break;
                    case EvroLix.WebConfiguration.AuthenticationLevel.Connect:
                        val = Strings.Singleton.GetStringByID("DCOM_AuthLvl_Connect");
                        state = true;
                        break;
                    case EvroLix.WebConfiguration.AuthenticationLevel.Call:
                        val = Strings.Singleton.GetStringByID("DCOM_AuthLvl_Call");
                        break;
                    case EvroLix.WebConfiguration.AuthenticationLevel.Packet:
                        val = Strings.Singleton.GetStringByID("DCOM_AuthLvl_Packet");
                        break;
                    case EvroLix.WebConfiguration.AuthenticationLevel.PacketIntegrity:
                        val = Strings.Singleton.GetStringByID("DCOM_AuthLvl_PacketIntegrity");
                        break;
                    case EvroLix.WebConfiguration.AuthenticationLevel.PacketPrivacy:
                        val = Strings.Singleton.GetStringByID("DCOM_AuthLvl_PacketPrivacy");
                        break;
                }

                return new WSPropertyInfo(key, val, state);
            }
        }

        /// <summary>
        /// Returns the default value of CLSID\{id}\LocalServer32. When that subkey is absent, it
        /// falls back to _LocalServer32, the name ActivateAtThisComputer gives a disabled server,
        /// and wraps the path in parentheses, so C:\srv.exe becomes (C:\srv.exe). If LocalServer32
        /// exists but has no default value, the fallback is not tried and the result is empty. An
        /// empty ApplicationId also gives an empty result.
        /// </summary>
        public string LocalPath
        {
            get
            {
                string appId = ApplicationId;
                if (string.IsNullOrEmpty(appId))
                    return string.Empty;
                string keyName = string.Format(@"CLSID\{0}\LocalServer32", appId);
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(keyName))
                {
                    if (key != null)
                    {
                        object value = key.GetValue(null);
                        if (value != null)
                        {
                            string path = (string)value;
                            return path;
                        }
                    }
                    else
                    {
                        // Reached only when the LocalServer32 subkey itself does not exist.
                        keyName = string.Format(@"CLSID\{0}\_LocalServer32", appId);
                        using (RegistryKey _key = Registry.ClassesRoot.OpenSubKey(keyName))
                        {
                            if (_key != null)
                            {
                                object value = _key.GetValue(null);
                                if (value != null)
                                {
                                    string path = (string)value;
                                    return "(" + path + ")" ; // disabled
                                }
                            }
                        }
                    }
                }
                return string.Empty;
            }
        }

        public WSPropertyInfo LocalPathInfo
        {
            get
            {
                string key = Strings.Singleton.GetStringByID("DCOM_LocalPath");
                string value = LocalPath;
                WSPropertyInfoValueType type = WSPropertyInfoValueType.Info;

                return new WSPropertyInfo(key, value, type);
            }
        }

        /// <summary>
        /// True only when the APPID ActivateAtStorage value is a string equal to Y in either case.
        /// A missing value, any other text, or a non-string value (whose cast throws inside the
        /// try) all read as false.
        /// </summary>
        public bool ActivateAtStorage
        {
            get
            {
                string keyName = @"APPID\" + ApplicationId;
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(keyName))
                {
                    // A missing APPID key reads as false.
                    if (key == null)
                        return false;
                    object value = key.GetValue("ActivateAtStorage");
                    if (value != null)
                    {
                        try
                        {
                            string state = ((string)value).ToLower();
                            if (state == "y")
                                return true;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                return false;
            }
            // Writes the string Y or N. With no writable APPID key, it returns without changing
            // anything.
            set
            {
                string keyName = @"APPID\" + ApplicationId;
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(keyName, true))
                {
                    if (key == null)
                        return;
                    if (value)
                        key.SetValue("ActivateAtStorage", "Y");
                    else
                        key.SetValue("ActivateAtStorage", "N"); // don't use DeleteValue here
                }
            }
        }

        /// <summary>
        /// Returns the RemoteServerName string from APPID\{id}, or null when the value is absent or
        /// is not a string.
        /// </summary>
        public string RemoteServerName
        {
            get
            {
                string keyName = @"APPID\" + ApplicationId;
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(keyName))
                {
                    object value = key.GetValue("RemoteServerName");
                    if (value != null)
                    {
                        try
                        {
                            string server = (string)value;
                            return server;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    return null;
                }
            }
            // A null or empty name removes the value. The false argument keeps DeleteValue from
            // throwing when the value is already absent, which lets Configure clear it
            // unconditionally.
            set
            {
                string keyName = @"APPID\" + ApplicationId;
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(keyName, true))
                {
                    if (key == null)
                        return;
                    if (value == null || value.Length == 0)
                        key.DeleteValue("RemoteServerName", false); // set it to NULL
                    else
                        key.SetValue("RemoteServerName", value);
                }
            }
        }

        /// <summary>
        /// The flag is inverted here: it is true when activation at storage is off, which matches
        /// what Configure sets.
        /// </summary>
        public WSPropertyInfo ActivateAtStorageInfo
        {
            get
            {
                string key = Strings.Singleton.GetStringByID("DCOM_LocationData");
                bool state = ActivateAtStorage;
                string value = state ? Strings.Singleton.GetStringByID("Const_True") : 
                    Strings.Singleton.GetStringByID("Const_False");
                bool foreground = !state;
                return new WSPropertyInfo(key, value, foreground);
            }
        }

        /// <summary>
        /// The getter treats the server as enabled when the LocalServer32 subkey exists, whatever
        /// its value holds. The setter switches state by renaming that subkey between LocalServer32
        /// and _LocalServer32.
        /// </summary>
        public bool ActivateAtThisComputer
        {
            get
            {
                string keyName = string.Format(@"CLSID\{0}\LocalServer32", ApplicationId);
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(keyName))
                {
                    if (key != null)
                        return true;
                    else
                        return false;
                }
            }
            set
            {
                string keyName = string.Format(@"CLSID\{0}", ApplicationId);
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(keyName, true))
                {
                    // Each branch first returns early when the target subkey already exists. It
                    // then reads the default value from the source subkey, deletes the source and
                    // creates the target with that value. Only the default value is carried over;
                    // other values under the source subkey are not copied.
                    object localServerPath = null;
                    if (value) // disabled => enabled
                    {
                        // already enabled, don't edit
                        using (RegistryKey checkKey = Registry.ClassesRoot.OpenSubKey(keyName + @"\LocalServer32"))
                        {
                            if (checkKey != null)
                                return;
                        }
                        using (RegistryKey _key = Registry.ClassesRoot.OpenSubKey(keyName + @"\_LocalServer32", true))
                        {
                            localServerPath = _key.GetValue(null);
                        }
                        // The path was read just above, because after this delete the newly
                        // created subkey holds the only copy.
                        key.DeleteSubKey(@"_LocalServer32", false);
                        using (RegistryKey newKey = key.CreateSubKey(@"LocalServer32"))
                            newKey.SetValue(null, localServerPath);
                    }
                    else
                    {
                        // already disabled, don't edit
                        using (RegistryKey checkKey = Registry.ClassesRoot.OpenSubKey(keyName + @"\_LocalServer32"))
                        {
                            if (checkKey != null)
                                return;
                        }
                        using (RegistryKey _key = Registry.ClassesRoot.OpenSubKey(keyName + @"\LocalServer32", true))
                        {
                            localServerPath = _key.GetValue(null);
                        }
                        key.DeleteSubKey(@"LocalServer32", false);
                        using (RegistryKey newKey = key.CreateSubKey(@"_LocalServer32"))
                            newKey.SetValue(null, localServerPath);
                    }
                }
            }
        }

        /// <summary>
        /// The flag follows the state directly, so it is true when local activation is enabled.
        /// </summary>
        public WSPropertyInfo ActivateAtThisComputerInfo
        {
            get
            {
                string key = Strings.Singleton.GetStringByID("DCOM_LocationLocal");
                bool state = ActivateAtThisComputer;
                string value = state ? Strings.Singleton.GetStringByID("Const_True") : 
                    Strings.Singleton.GetStringByID("Const_False");
                bool foreground = state;
                return new WSPropertyInfo(key, value, foreground);
            }
        }
        
        /// <summary>
        /// Returns one of three results: null when the APPID key or the RemoteServerName value is
        /// missing, an empty string when the value is not a string, and otherwise the server name.
        /// ActivateAtRemoteServerInfo distinguishes all three.
        /// </summary>
        public string ActivateAtRemoteServer
        {
            get
            {
                string keyName = @"APPID\" + ApplicationId;
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(keyName))
                {
                    if (key == null)
                        return null;
                    object value = key.GetValue("RemoteServerName");
                    if (value != null)
                    {
                        try
                        {
                            string server = (string)value;
                            return server;
                        }
                        catch (Exception)
                        {
                            return string.Empty;
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// A null name gives the false label. Any other result gives the true label, followed by
        /// the name in parentheses unless the name is empty; for example, srv01 yields the true
        /// text plus " (srv01)". The flag is true only when no remote server is set.
        /// </summary>
        public WSPropertyInfo ActivateAtRemoteServerInfo
        {
            get
            {
                string key = Strings.Singleton.GetStringByID("DCOM_LocationHost");
                string name = ActivateAtRemoteServer;
                string value = null;
                if (name == null)
                    value = Strings.Singleton.GetStringByID("Const_False");
                else
                {
                    value = Strings.Singleton.GetStringByID("Const_True");
                    if (name != string.Empty)
                        value = value + " (" + name +")";
                }
                bool foreground = name == null;
                return new WSPropertyInfo(key, value, foreground);
            }
        }

        /// <summary>
        /// The app's own LaunchPermission descriptor from APPID\{id}. LaunchPermissionsInfo and
        /// Configure fall back to DefaultLaunchPermissions when this is null.
        /// </summary>
        [CLSCompliant(false)]
        public SecurityDescriptor LaunchPermissions
        { 
            get
            {
                string keyName = @"APPID\" + ApplicationId;
                return SecurityDescriptor.GetFromRegistryValue(Registry.ClassesRoot, keyName, "LaunchPermission");
            }
        }

        /// <summary>
        /// Machine-wide fallback read from HKEY_LOCAL_MACHINE\Software\Microsoft\Ole.
        /// </summary>
        [CLSCompliant(false)]
        public SecurityDescriptor DefaultLaunchPermissions
        { 
            get
            {
                string keyName = @"Software\Microsoft\Ole";
                return SecurityDescriptor.GetFromRegistryValue(Registry.LocalMachine, keyName, "DefaultLaunchPermission");
            }
        }

        /// <summary>
        /// Starts its label with a use-default or custom text, depending on whether the app has its
        /// own descriptor. It then checks the IIS account's effective rights against the desired
        /// set and, if needed, the group members. A pass is re-checked against the non-impersonated
        /// code identity. The flag is true only if every applicable check passes. Any exception
        /// returns the Info value type instead, with the reason appended to the label.
        /// </summary>
        public WSPropertyInfo LaunchPermissionsInfo
        {
            get
            {
                string key = Strings.Singleton.GetStringByID("DCOM_SecurityLaunchPermissions");
                string value = "";
                bool foreground = false;

                SecurityDescriptor sd = LaunchPermissions;
                if (sd == null)
                {
                    sd = DefaultLaunchPermissions;
                    value = Strings.Singleton.GetStringByID("DCOM_SecurityUseDefault");
                }
                else
                    value = Strings.Singleton.GetStringByID("DCOM_SecurityCustom");
                try
                {
                    // When both the app descriptor and the default are missing, this throws an
                    // ApplicationException so that the general catch below puts the localized
                    // reason into the label.
                    if (sd == null)
                        throw new ApplicationException( Strings.Singleton.GetStringByID("DCOM_Security_UnableToDetermineSettings") );

                    string identity = m_IISApp.AccountName;
                    // With extended security, the account must hold Remote as well as Execute;
                    // otherwise Execute alone is required.
                    ComExecuteRights desiredRights = sm_bExtSecurity ? (ComExecuteRights.Remote | ComExecuteRights.Execute) : ComExecuteRights.Execute;
                    ComExecuteRights matchingRights = (ComExecuteRights)sd.GetEffectiveRightsFromAcl(identity);
                    foreground = SecurityHelper.checkPermissions((uint)matchingRights, (uint)desiredRights);
                    // For example, effective rights of 11 append " ( 0xb )", because the hex
                    // digits come out in lowercase.
                    if (ReportRights)
                        value += " ( 0x" + Convert.ToString((uint)matchingRights, 16) + " )";
                    // The group-member test runs only when the direct check failed and anonymous
                    // authentication is off, and it uses the same desired rights.
                    if (!foreground && !m_IISApp.DirectorySecurity_AnonymousAuthentication)
                    {
                        // and now verify members of the group
                        foreground = SecurityHelper.areAllGroupMembersValid(sd, identity, (uint)desiredRights);
                    }
                    if (foreground)
                    {
                        // Even after the IIS account passes, the identity that SecurityHelper
                        // reports as running the code without impersonation must also hold the
                        // rights. Its account name is appended to the label when it does not.
                        Sid unimpIdentity = SecurityHelper.getIISNotImpersonatedCodeIdentity( m_IISApp );

                        matchingRights = (ComExecuteRights)sd.GetEffectiveRightsFromAcl(unimpIdentity);
                        foreground = SecurityHelper.checkPermissions((uint)matchingRights, (uint)desiredRights);
                        if (!foreground)
                            value += ", " + unimpIdentity.AccountName;
                    }
                }
                catch (System.Runtime.InteropServices.COMException exc)
                {
                    // COM failures from the rights lookup land here. The label keeps the text
                    // built so far and gains either the localized invalid-account text or the
                    // exception message.
                    foreground = false;
                    if (exc.ErrorCode == unchecked((int)0x80070534)) // account is invalid
                    {
                        string append = Strings.Singleton.GetStringByID("DCOM_Security_InvalidAccount");
                        value += " ( " + append + " )";
                    }
                    else
                        value += " ( " + exc.Message + " )";
                    // The error paths return the Info type.
                    return new WSPropertyInfo(key, value, WSPropertyInfoValueType.Info);
                }
                catch (Exception exc)
                {
                    // Any other failure, including the missing-descriptor case, appends the
                    // exception message.
                    foreground = false;
                    value += " ( " + exc.Message + " )";
                    return new WSPropertyInfo(key, value, WSPropertyInfoValueType.Info);
                }
                return new WSPropertyInfo(key, value, foreground);
            }
        }

        [CLSCompliant(false)]
        public SecurityDescriptor AccessPermissions
        { 
            get
            {
                string keyName = @"APPID\" + ApplicationId;
                return SecurityDescriptor.GetFromRegistryValue(Registry.ClassesRoot, keyName, "AccessPermission");
            }
        }

        [CLSCompliant(false)]
        public SecurityDescriptor DefaultAccessPermissions
        { 
            get
            {
                string keyName = @"Software\Microsoft\Ole";
                return SecurityDescriptor.GetFromRegistryValue(Registry.LocalMachine, keyName, "DefaultAccessPermission");
            }
        }

        /// <summary>
        /// Follows the same steps as LaunchPermissionsInfo, but uses the AccessPermission
        /// descriptor and its own machine default.
        /// </summary>
        public WSPropertyInfo AccessPermissionsInfo
        {
            get
            {
                string key = Strings.Singleton.GetStringByID("DCOM_SecurityAccessPermissions");
                string value = "";
                bool foreground = false;

                SecurityDescriptor sd = AccessPermissions;
                if (sd == null)
                {
                    sd = DefaultAccessPermissions;
                    value = Strings.Singleton.GetStringByID("DCOM_SecurityUseDefault");
                }
                else
                    value = Strings.Singleton.GetStringByID("DCOM_SecurityCustom");
                try
                {
                    if (sd == null)
                        throw new ApplicationException( Strings.Singleton.GetStringByID("DCOM_Security_UnableToDetermineSettings") );
                    
                    string identity = m_IISApp.AccountName;
                    // With extended security, Local and Remote are required; otherwise
                    // ComAccessRights.Execute alone is required.
                    ComAccessRights desiredRights = sm_bExtSecurity ? (ComAccessRights.Local | ComAccessRights.Remote) : ComAccessRights.Execute;
                    ComAccessRights matchingRights = (ComAccessRights)sd.GetEffectiveRightsFromAcl(identity);
                    foreground = SecurityHelper.checkPermissions((uint)matchingRights, (uint)desiredRights);
                    if (ReportRights)
                        value += " ( 0x" + Convert.ToString((uint)matchingRights, 16) + " )";
                    if (!foreground && !m_IISApp.DirectorySecurity_AnonymousAuthentication)
                    {
                        // and now verify members of the group
                        foreground = SecurityHelper.areAllGroupMembersValid(sd, identity, (uint)desiredRights);
                    }
                    if (foreground)
                    {
                        desiredRights = sm_bExtSecurity ? (ComAccessRights.Local | ComAccessRights.Remote) : ComAccessRights.Execute;
                        Sid unimpIdentity = SecurityHelper.getIISNotImpersonatedCodeIdentity( m_IISApp );

                        matchingRights = (ComAccessRights)sd.GetEffectiveRightsFromAcl(unimpIdentity);
                        foreground = SecurityHelper.checkPermissions((uint)matchingRights, (uint)desiredRights);
                        if (!foreground)
                            value += ", " + unimpIdentity.AccountName;
                    }

                }
                catch (System.Runtime.InteropServices.COMException exc)
                {
                    foreground = false;
                    if (exc.ErrorCode == unchecked((int)0x80070534)) // account is invalid
                    {
                        string append = Strings.Singleton.GetStringByID("DCOM_Security_InvalidAccount");
                        value += " ( " + append + " )";
                    }
                    else
                        value += " ( " + exc.Message + " )";
                    return new WSPropertyInfo(key, value, WSPropertyInfoValueType.Info);
                }
                catch (Exception exc)
                {
                    foreground = false;
                    value += " ( " + exc.Message + " )";
                    return new WSPropertyInfo(key, value, WSPropertyInfoValueType.Info);
                }
                return new WSPropertyInfo(key, value, foreground);
            }
        }

        /// <summary>
        /// Unlike the launch and access descriptors, this is the security of the APPID\{id}
        /// registry key itself, read through the native root key constant rather than from a stored
        /// value.
        /// </summary>
        [CLSCompliant(false)]
        public SecurityDescriptor ConfigurationPermissions
        { 
            get
            {
                string keyName = @"APPID\" + ApplicationId;
                return SecurityDescriptor.GetRegistryKeySecurity(Win32Consts.HKEY_CLASSES_ROOT, keyName);
            }
        }

        /// <summary>
        /// Runs the direct and group-member checks with no desired rights. There is no default
        /// fallback and no non-impersonated identity check. The result is built with the Info value
        /// type on every path, and the label still starts with the use-default text when no
        /// descriptor is found.
        /// </summary>
        public WSPropertyInfo ConfigurationPermissionsInfo
        {
            get
            {
                string key = Strings.Singleton.GetStringByID("DCOM_SecurityConfigPermissions");
                string value = "";
                bool foreground = false;

                SecurityDescriptor sd = ConfigurationPermissions;
                if (sd == null)
                    value = Strings.Singleton.GetStringByID("DCOM_SecurityUseDefault");
                else
                    value = Strings.Singleton.GetStringByID("DCOM_SecurityCustom");
                try
                {
                    if (sd == null)
                        throw new ApplicationException(Strings.Singleton.GetStringByID("DCOM_Security_UnableToDetermineSettings"));

                    string identity = m_IISApp.AccountName;
                    ComAccessRights desiredRights = 0;
                    ComAccessRights matchingRights = (ComAccessRights)sd.GetEffectiveRightsFromAcl(identity);
                    foreground = SecurityHelper.checkPermissions((uint)matchingRights, (uint)desiredRights);
                    if (ReportRights)
                        value += " ( 0x" + Convert.ToString((uint)matchingRights, 16) + " )";
                    if (!foreground && !m_IISApp.DirectorySecurity_AnonymousAuthentication)
                    {
                        // and now verify members of the group
                        foreground = SecurityHelper.areAllGroupMembersValid(sd, identity, (uint)desiredRights);
                    }
                }
                catch (System.Runtime.InteropServices.COMException exc)
                {
                    foreground = false;
                    if (exc.ErrorCode == unchecked((int)0x80070534)) // account is invalid
                    {
                        string append = Strings.Singleton.GetStringByID("DCOM_Security_InvalidAccount");
                        value += " ( " + append + " )";
                    }
                    else
                        value += " ( " + exc.Message + " )";
                    return new WSPropertyInfo(key, value, WSPropertyInfoValueType.Info);
                }
                catch(Exception exc)
                {
                    foreground = false;
                    value += " ( " + exc.Message + " )";
                    return new WSPropertyInfo(key, value, WSPropertyInfoValueType.Info);
                }
                return new WSPropertyInfo(key, value, WSPropertyInfoValueType.Info);
            }
        }

        /// <summary>
        /// Reads the RunAs string from APPID\{id}, returning null when the key or the value is
        /// missing. The setter deletes RunAs for null, which is what Configure does, and writes any
        /// other string, including an empty one, as given.
        /// </summary>
        public string Identity
        {
            get
            {
                string keyName = @"APPID\" + ApplicationId;
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(keyName))
                {
                    if (key == null)
                        return null;
                    object value = key.GetValue("RunAs");
                    if (value != null)
                    {
                        string identity = (string)value;
                        return identity;
                    }
                }
                return null; // we assume that null value means that 'the launching user' is actually set, 
            }
            set
            {
                string keyName = @"APPID\" + ApplicationId;
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(keyName, true))
                {
                    if (key == null)
                        return;
                    if (value == null)
                        key.DeleteValue("RunAs", false);
                    else
                        key.SetValue("RunAs", value);
                }
            }
        }

        /// <summary>
        /// Handles three cases. Null gives the launching-user label with the flag set. The exact
        /// text Interactive User, compared case-sensitively, gives the interactive label. Any other
        /// account is substituted into the DCOM_IdentityAccount string. Only the launching-user
        /// case sets the flag.
        /// </summary>
        public WSPropertyInfo IdentityInfo
        {
            get
            {
                string content = Identity;
                string key = Strings.Singleton.GetStringByID("DCOM_Identity");
                string val = string.Empty;
                bool foreground = false;
                if (content == null) // null means 'launching user'
                {
                    val = Strings.Singleton.GetStringByID("DCOM_IdentityLaunching");
                    foreground = true;
                }
                else if (content == "Interactive User")
                {
                    val = Strings.Singleton.GetStringByID("DCOM_IdentityInteractive");
                }
                else
                    val = Strings.Singleton.GetStringWithReplace("DCOM_IdentityAccount", content);
                return new WSPropertyInfo(key, val, foreground);
            }
        }

        /// <summary>
        /// Applies a fixed configuration through the property setters and then adds allow entries
        /// for each account to the launch and access descriptors. It returns false only when the
        /// server is not registered. A missing descriptor pair skips its step without failing the
        /// call.
        /// </summary>
        public bool Configure(string[] accounts)
        {
            // An unregistered server returns false before any registry write.
            if (!IsRegistered)
                return false;

            // enable the DComAuthenticationConnect authentication
            AuthenticationLevel = EvroLix.WebConfiguration.AuthenticationLevel.Connect;
            // don't activate at storage
            ActivateAtStorage = false;
            // activate at this computer
            ActivateAtThisComputer = true;
            // don't activate at a remote server, reset when not available
            RemoteServerName = null;

            string appIdKeyName = @"APPID\" + ApplicationId;
            SecurityDescriptor sd = null;
            Dacl dacl = null;
            // Launch entries get Local, Remote and Execute; the access entries below get only
            // Local and Remote.
            AccessType accessType = AccessType.Local | AccessType.Remote | AccessType.Execute;
            // launch permissions
            sd = LaunchPermissions; // it should be set
            // When the app has no LaunchPermission, the machine default is extended and then
            // stored as the app's own value, so LaunchPermission no longer reads as null
            // afterwards. With an empty accounts array, the descriptor is still written back,
            // unchanged.
            if (sd == null)
                sd = DefaultLaunchPermissions;
            if (sd != null)
            {
                dacl = sd.Dacl;
                // Adds one allow entry per account, in array order, each built from a Sid made
                // from the account name.
                foreach(string account in accounts)
                {
                    Sid sid = new Sid(account);
                    AceAccessAllowed ace = new AceAccessAllowed(sid, accessType);
                    dacl.AddAce(ace);
                }
                sd.Dacl = dacl;
                sd.StoreAsRegistryValue(Registry.ClassesRoot, appIdKeyName, "LaunchPermission");
            }
            // access permissions
            accessType = AccessType.Local | AccessType.Remote;
            // The same fallback and write-back as the launch step, applied to AccessPermission.
            sd = AccessPermissions;
            if (sd == null)
                sd = DefaultAccessPermissions;
            if (sd != null)
            {
                dacl = sd.Dacl;
                foreach(string account in accounts)
                {
                    Sid sid = new Sid(account);
                    AceAccessAllowed ace = new AceAccessAllowed(sid, accessType);
                    dacl.AddAce(ace);
                }
                sd.Dacl = dacl;
                sd.StoreAsRegistryValue(Registry.ClassesRoot, appIdKeyName, "AccessPermission");
            }
            // explicitly set 'launch using launching user'
            Identity = null;
            // This returns true after successful configuration.
            return true;
        }
    }
}
