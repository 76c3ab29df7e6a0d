using Microsoft.Win32;
using System;
using System.ServiceProcess;
using EvroLix.WebConfiguration.Resources;

namespace EvroLix.WebConfiguration
{
    /// <summary>
    /// This class provides information about the onVision viewer license
    /// needs GUI related information
    /// </summary>
    class License
    {
        #region Constants

        /// <summary>
        /// Name of the license server
        /// </summary>
        public const string Const_License_LicenseServerName = "Sentinel LM 8.0";
        /// <summary>
        /// Name of the environment variable LS_FORCE_HOST
        /// </summary>
        public const string Const_LSFORCEHOST = "LSFORCEHOST";
        /// <summary>
        /// Name of the environment variable LS_HOST
        /// </summary>
        public const string Const_LSHOST = "LSHOST";
        /// <summary>
        /// Registry key path for the onVision license location
        /// </summary>
        public const string Const_Registry_onVisionLicenseLocationKeyPath = @"SOFTWARE\Torvodex AG\OlapStudio\Licensing";
        /// <summary>
        /// Registry value name of the onVision license location
        /// </summary>
        public const string Const_Registry_onVisionLicenseLocationValueName = "LocationMode";
        public const string Const_Registry_onVisionViewerKeyName = "oV_View";

        #endregion

        /// <summary>
        /// Private constructor; method members are all static; this class should not be instantiated
        /// </summary>
        private License()
        { }

        #region Properties

        /// <summary>
        /// Holds the value of the onVision license location mode.
        /// This property searches the local registry for an onVision registry key.
        /// If a onVision registry key was found, this key contains information about the actual license location.
        /// The location information was saved by onVision when the datawarehouse was connected the last time.
        /// </summary>
        public static LicenseLocations LicenseLocation
        {
            get
            {
                // The key handle is never disposed; each read of this property opens a new handle.
                RegistryKey lxMainKey = Registry.LocalMachine.OpenSubKey(Const_Registry_onVisionLicenseLocationKeyPath);

                // If registry key does not exist, return Local
                if (lxMainKey == null)
                    return LicenseLocations.Local;

                object tmpLicenseLocation = lxMainKey.GetValue(Const_Registry_onVisionLicenseLocationValueName);

                // If value does not exist, return Local
                if (tmpLicenseLocation == null)
                    return LicenseLocations.Local;
                
                int locationMode = 0;

                // Try Convert
                try
                {
                    // Convert.ToInt32 accepts a DWORD or a numeric string such as "3"; a
                    // non-numeric string or a binary value throws and maps to Local below.
                    locationMode = Convert.ToInt32(tmpLicenseLocation);
                }
                catch (Exception)
                {
                    return LicenseLocations.Local;
                }

                // If convert successful
                // Check whether value lies within accepted range, if otherwise, return Local
                if (locationMode >= 0 && locationMode <= 3)
                {
                    if (locationMode == 2)
                    {
                        // Registry mode 2 does not map straight to an enum value: the final
                        // location is read from the separate oV_View value, so mode 2 can end up
                        // as Local, ServerWithBroadcast, ServerWitoutBroadcast or Ignore.
                        return MixedLicenseType;
                    }
                    else
                    {
                        // Values 0, 1 and 3 are cast directly, so the LicenseLocations members
                        // must keep those numeric values.
                        return (LicenseLocations)locationMode;
                    }
                }
                else
                    return LicenseLocations.Local;
            }
        }
        public static LicenseLocations MixedLicenseType
        {
            get
            {
                RegistryKey lxMainKey = Registry.LocalMachine.OpenSubKey(Const_Registry_onVisionLicenseLocationKeyPath);

                // If registry key does not exist, return Local
                if (lxMainKey == null)
                    return LicenseLocations.Local;

                // The oV_View value lives under the same Licensing key as LocationMode and uses
                // the same 0..3 numbering; anything outside that range, missing or not convertible
                // falls back to Local.
                object tmpLicenseLocation = lxMainKey.GetValue(Const_Registry_onVisionViewerKeyName);

                // If value does not exist, return Local
                if (tmpLicenseLocation == null)
                    return LicenseLocations.Local;

                int locationMode = 0;

                // Try Convert
                try
                {
                    locationMode = Convert.ToInt32(tmpLicenseLocation);
                }
                catch (Exception)
                {
                    return LicenseLocations.Local;
                }

                if (locationMode == 0)
                {
                    return LicenseLocations.Local;
                }
                else if (locationMode == 1)
                {
                    return LicenseLocations.ServerWithBroadcast;
                }
                else if(locationMode == 2)
                {
                    return LicenseLocations.ServerWitoutBroadcast;
                }
                else if (locationMode == 3)
                {
                    return LicenseLocations.Ignore;
                }
                else
                    return LicenseLocations.Local;

            }
        }

        /// <summary>
        /// The value of this property refers to the ValueType LicenseLocation
        /// and which contains infos about the license location of the onVision viewer
        /// </summary>
        public static WSPropertyInfo LicenseLocationPropertyInfo
        {
            get
            {
                string propertyName = EvroLix.WebConfiguration.Resources.Strings.License_LicenseLocation;
                
                string propertyValue = "";

                try
                {
                    // Every read of LicenseLocation opens the registry again; the tree builder
                    // reads it several times, so a registry change during a build can give
                    // inconsistent branches.
                    switch (LicenseLocation)
                    {
                        case LicenseLocations.Local: propertyValue = EvroLix.WebConfiguration.Resources.Strings.License_LocationMode_Local; break;
                        case LicenseLocations.ServerWithBroadcast: propertyValue = EvroLix.WebConfiguration.Resources.Strings.License_LocationMode_Server; break;
                        case LicenseLocations.ServerWitoutBroadcast: propertyValue = EvroLix.WebConfiguration.Resources.Strings.License_LocationMode_ServerNoBroadcast; break;
                        case LicenseLocations.Ignore: propertyValue = EvroLix.WebConfiguration.Resources.Strings.License_Mixed_Ignore; break;
                    }

                    // If LicenseLocation ever returned a value not covered by the switch, the
                    // property would be shown with an empty value.
                    return new WSPropertyInfo(propertyName, propertyValue, WSPropertyInfoValueType.Info, null);
                }
                catch (Exception ex)
                {
                    return new WSPropertyInfo(propertyName, string.Format(EvroLix.WebConfiguration.Resources.Strings.Msg_FailedToEvaluateProperty, ex.Message), false);
                }
            }
        }

        /// <summary>
        /// Tries to find out whether the license server is running (on the local machine)
        /// by evaluating relevant information from the operating system.
        /// </summary>
        /// <param name="licenseHost">Name of the machine on which the license server should run</param>
        /// <returns>True if license server is running; otherwise false</returns>
        public static bool IsLicenseServerRunning(string licenseHost)
        {
            // The machine name is passed through unchanged; IsLicenseServerRunningPropertyInfo and
            // the tree builder only call this with a host already trimmed and checked to be
            // non-empty.
            using (ServiceController service = new ServiceController(License.Const_License_LicenseServerName, licenseHost))
            {
                // Call the DisplayName property just to check whether the service exists
                try
                {
                    // The read operation is required since in some cases in x86 environment
                    // when the service names is lower case it does not get read.
                    string temp = service.DisplayName;
                }
                catch (Exception)
                {
                    // A failing DisplayName read means the service is missing or cannot be queried
                    // on that host, and that counts as "not running".
                    return false;
                }

                // Reading Status can still throw, for example when the host cannot be reached;
                // callers catch that and report the service as not running or as an evaluation
                // failure.
                return (service.Status == System.ServiceProcess.ServiceControllerStatus.Running);
            }
        }

        /// <summary>
        /// Returns a property info that represents whether the license server is running on the local machine
        /// </summary>
        /// <param name="variable">Specified the system environment variable corresponding to the licenseHost</param>
        /// <param name="hostName">Name of the machine were the license should be running</param>
        /// <param name="propertyType">WSPropertyInfoType.Info or WSPropertyInfoType.TrueFalseValue</param>
        /// <returns>The information whether the license server is running on the local machine</returns>
        public static WSPropertyInfo IsLicenseServerRunningPropertyInfo(SystemEnvironmentVariables variable, string hostName, WSPropertyInfoValueType propertyType)
        {
            string propertyName;
            // Any value other than LsHost is labelled as LSFORCEHOST.
            if(variable == SystemEnvironmentVariables.LsHost)
                propertyName = string.Format(EvroLix.WebConfiguration.Resources.Strings.License_LicenseServerStatus, Const_LSHOST);
            else
                propertyName = string.Format(EvroLix.WebConfiguration.Resources.Strings.License_LicenseServerStatus, Const_LSFORCEHOST);

            string propertyValue = "";

            bool propertInfoValue = false;

            try
            {
                if (IsLicenseServerRunning(hostName))
                {
                    propertyValue = EvroLix.WebConfiguration.Resources.Strings.License_LicenseServerStatusRunning;
                    propertInfoValue = true;
                }
                else
                {
                    propertyValue = EvroLix.WebConfiguration.Resources.Strings.License_LicenseServerStatusNotRunning;
                    propertInfoValue = false;
                }

                // Info shows the status as plain information; any other requested type produces a
                // true/false entry, so "not running" is flagged as a failure only when the caller
                // asks for that.
                if (propertyType == WSPropertyInfoValueType.Info)
                {
                    return new WSPropertyInfo(propertyName, propertyValue, WSPropertyInfoValueType.Info, null);
                }
                else
                {
                    return new WSPropertyInfo(propertyName, propertyValue, propertInfoValue);
                }


            }
            catch (Exception ex)
            {
                return new WSPropertyInfo(propertyName, string.Format(EvroLix.WebConfiguration.Resources.Strings.Msg_FailedToEvaluateProperty, ex.Message), false);
            }
        }


        /// <summary>
        /// Returns whether the environmant variable LSHOST exists
        /// </summary>
        public static bool DoesLsHostExist
        {
            get
            {
                System.Collections.IDictionary environmentVariables = Environment.GetEnvironmentVariables(EnvironmentVariableTarget.Machine);

                System.Collections.IDictionaryEnumerator myEnumerator = environmentVariables.GetEnumerator();

                while (myEnumerator.MoveNext())
                {
                    string temp = myEnumerator.Key.ToString();
                    // Windows environment variable names are case-insensitive, so the key is
                    // compared ignoring case; "lshost" also counts as present.
                    if (String.Compare(temp, Const_LSHOST, true) == 0)
                    {
                        return true;
                    }
                }

                return false;
            }

        }

        /// <summary>
        /// Gets the value of the environment variable LSHOST.
        /// The value should indicate the server onto which the comnis.licensing.server may have been installed.
        /// </summary>
        public static string LSHOST
        {
            get
            {
                // GetEnvironmentVariable returns null when the machine variable is missing, and
                // Trim then throws NullReferenceException; check DoesLsHostExist first. Only
                // machine-level variables are read, not user or process ones.
                return Environment.GetEnvironmentVariable(Const_LSHOST, EnvironmentVariableTarget.Machine).Trim();
            }
        }

        /// <summary>
        /// Returns a property info holding information about the environment variable LSHOST
        /// </summary>
        public static WSPropertyInfo LSHOSTPropertyInfo
        {
            get
            {
                string propertyName = EvroLix.WebConfiguration.Resources.Strings.License_LsHostVariable;

                string propertyValue = "";

                try
                {
                    // A missing variable makes LSHOST throw, which is turned into the "failed to
                    // evaluate" entry below.
                    propertyValue = LSHOST.Trim();

                    // A variable that exists but holds only whitespace trims to "" and is reported
                    // as a warning rather than an info value.
                    if (propertyValue != "")
                        return new WSPropertyInfo(propertyName, propertyValue, WSPropertyInfoValueType.Info, null);
                    else
                        return new WSPropertyInfo(propertyName, propertyValue, WSPropertyInfoValueType.Warning, null);
                }
                catch (Exception ex)
                {
                    return new WSPropertyInfo(propertyName, string.Format(EvroLix.WebConfiguration.Resources.Strings.Msg_FailedToEvaluateProperty, ex.Message), false);
                }
            }
        }

        /// <summary>
        /// Returns whether the environmant variable LSFORCEHOST exists
        /// </summary>
        public static bool DoesLsForceHostExist
        {
            get
            {
                System.Collections.IDictionary environmentVariables = Environment.GetEnvironmentVariables(EnvironmentVariableTarget.Machine);

                System.Collections.IDictionaryEnumerator myEnumerator = environmentVariables.GetEnumerator();

                while (myEnumerator.MoveNext())
                {
                    string temp = myEnumerator.Key.ToString();
                    if (String.Compare(temp, Const_LSFORCEHOST, true) == 0)
                    {
                        return true;
                    }
                }

                return false;
            }

        }

        /// <summary>
        /// Gets the value of the environment variable LSFORCEHOST.
        /// </summary>
        public static string LSFORCEHOST
        {
            get
            {
                // Same rule as LSHOST: throws when LSFORCEHOST is not defined at machine level, so
                // callers gate on DoesLsForceHostExist.
                return Environment.GetEnvironmentVariable(Const_LSFORCEHOST, EnvironmentVariableTarget.Machine).Trim();
            }
        }

        /// <summary>
        /// Returns a property info holding information about the environment variable LSFORCEHOST
        /// </summary>
        public static WSPropertyInfo LSFORCEHOSTPropertyInfo
        {
            get
            {
                string propertyName = EvroLix.WebConfiguration.Resources.Strings.License_LsForceHostVariable;

                string propertyValue = "";

                try
                {
                    propertyValue = LSFORCEHOST.Trim();

                    if (propertyValue != "")
                        return new WSPropertyInfo(propertyName, propertyValue, WSPropertyInfoValueType.Info, null);
                    else
                        return new WSPropertyInfo(propertyName, propertyValue, WSPropertyInfoValueType.Warning, null);
                }
                catch (Exception ex)
                {
                    return new WSPropertyInfo(propertyName, string.Format(EvroLix.WebConfiguration.Resources.Strings.Msg_FailedToEvaluateProperty, ex.Message), false);
                }
            }
        }

        /// <summary>
        /// The root property info (build as a property info tree) to display all license related information
        /// </summary>
        public static WSPropertyInfo GetLicensePropertyInfoRoot
        {
            get
            {
                WSPropertyInfo licenseRootPropertyInfo = new WSPropertyInfo(EvroLix.WebConfiguration.Resources.Strings.License_License, null);

                try
                {
                    WSPropertyInfo helpPropertyInfo = null;
                    // The location entry is always the first child, even in Local mode, where the
                    // tree ends right after it.
                    helpPropertyInfo = LicenseLocationPropertyInfo;
                    licenseRootPropertyInfo.Children.Add(helpPropertyInfo);
                    // Parent is set by hand after each Add; every child added to the tree needs
                    // both steps so navigation upward works.
                    helpPropertyInfo.Parent = licenseRootPropertyInfo;

                    // If license mode is local, we can finish the evaluation, since no further information is required
                    if (LicenseLocation == LicenseLocations.Local)
                        return licenseRootPropertyInfo;

                    // Output a warning if both environment variables (LSHOST and LSFORCEHOST) do not exist
                    if (!DoesLsHostExist && !DoesLsForceHostExist)
                    {
                        // Without broadcast a host variable is mandatory, so the missing-variables
                        // entry is a false (error) value; in the other server modes it is only a
                        // warning.
                        if (LicenseLocation == LicenseLocations.ServerWitoutBroadcast)
                        {
                            helpPropertyInfo = new WSPropertyInfo(
                                EvroLix.WebConfiguration.Resources.Strings.License_SystemEnvironmentVariables,
                                EvroLix.WebConfiguration.Resources.Strings.License_Msg_BothEnvironmentVariablesDontExist,
                                false);
                        }
                        else
                        {
                            helpPropertyInfo = new WSPropertyInfo(
                            EvroLix.WebConfiguration.Resources.Strings.License_SystemEnvironmentVariables,
                            EvroLix.WebConfiguration.Resources.Strings.License_Msg_BothEnvironmentVariablesDontExist,
                            WSPropertyInfoValueType.Warning,
                            null);
                        }
                        

                        licenseRootPropertyInfo.Children.Add(helpPropertyInfo);
                        helpPropertyInfo.Parent = licenseRootPropertyInfo;
                    }
                    else
                    {
                        // Independet from whether license mode is "Broadcast" or "NoBroadcast"
                        // evalute LSHOST
                        if (DoesLsHostExist)
                        {
                            helpPropertyInfo = LSHOSTPropertyInfo;
                            licenseRootPropertyInfo.Children.Add(helpPropertyInfo);
                            helpPropertyInfo.Parent = licenseRootPropertyInfo;
                        }

                        if (DoesLsForceHostExist)
                        {
                            helpPropertyInfo = LSFORCEHOSTPropertyInfo;
                            licenseRootPropertyInfo.Children.Add(helpPropertyInfo);
                            helpPropertyInfo.Parent = licenseRootPropertyInfo;
                        }
                    }

                    // Output warning if license mode equals NoBroadcast and both LSHOST and LSFORCEHOST are empty
                    if (DoesLsHostExist && DoesLsForceHostExist && LSHOST == "" && LSFORCEHOST == "" && LicenseLocation == LicenseLocations.ServerWitoutBroadcast)
                    {
                        helpPropertyInfo = new WSPropertyInfo(
                            EvroLix.WebConfiguration.Resources.Strings.License_SystemEnvironmentVariables,
                            EvroLix.WebConfiguration.Resources.Strings.License_Msg_BothEnvironmentVariablesEmpty,
                            false);
                        licenseRootPropertyInfo.Children.Add(helpPropertyInfo);
                        helpPropertyInfo.Parent = licenseRootPropertyInfo;
                    }

                    // Evaluate whether license server is running
                    bool isRunningLsHost = false;
                    bool isRunningLsForceHost = false;

                    // LSHOST
                    if (DoesLsHostExist && LSHOST != "")
                    {
                        // Exceptions here are swallowed so that an unreachable host simply counts
                        // as not running; the entries below query the host again and show the
                        // error text there.
                        try
                        {
                            isRunningLsHost = IsLicenseServerRunning(LSHOST);
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // LSFORCEHOST
                    if (DoesLsForceHostExist && LSFORCEHOST != "")
                    {
                        try
                        {
                            isRunningLsForceHost = IsLicenseServerRunning(LSFORCEHOST);
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // Output result depending on whether the license server is running or not

                    // If both license servers (based on LSHOST and LSFORCEHOST) are not running and license mode = NoBroadcast
                    // output a TrueFalseValue (even if the license service name doesn't exist)
                    if (!isRunningLsHost && !isRunningLsForceHost && LicenseLocation == LicenseLocations.ServerWitoutBroadcast)
                    {
                        // LSHOST
                        if (DoesLsHostExist && LSHOST != "")
                        {
                            helpPropertyInfo = License.IsLicenseServerRunningPropertyInfo(
                                SystemEnvironmentVariables.LsHost,
                                LSHOST,
                                WSPropertyInfoValueType.TrueFalseValue);
                            licenseRootPropertyInfo.Children.Add(helpPropertyInfo);
                            helpPropertyInfo.Parent = licenseRootPropertyInfo;
                        }

                        // LSFORCEHOST
                        if (DoesLsForceHostExist && LSFORCEHOST != "")
                        {
                            helpPropertyInfo = License.IsLicenseServerRunningPropertyInfo(
                                SystemEnvironmentVariables.LsForceHost,
                                LSFORCEHOST,
                                WSPropertyInfoValueType.TrueFalseValue);
                            licenseRootPropertyInfo.Children.Add(helpPropertyInfo);
                            helpPropertyInfo.Parent = licenseRootPropertyInfo;
                        }
                    }
                    else
                    {
                        // LSHOST
                        if (DoesLsHostExist && LSHOST != "")
                        {
                            // Each status entry makes a second service query per host, so the
                            // displayed status can differ from the running flags computed above if
                            // the service changes state in between.
                            helpPropertyInfo = License.IsLicenseServerRunningPropertyInfo(
                                SystemEnvironmentVariables.LsHost,
                                LSHOST,
                                WSPropertyInfoValueType.Info);
                            licenseRootPropertyInfo.Children.Add(helpPropertyInfo);
                            helpPropertyInfo.Parent = licenseRootPropertyInfo;
                        }

                        // LSFORCEHOST
                        if (DoesLsForceHostExist && LSFORCEHOST != "")
                        {
                            helpPropertyInfo = License.IsLicenseServerRunningPropertyInfo(
                                SystemEnvironmentVariables.LsForceHost,
                                LSFORCEHOST,
                                WSPropertyInfoValueType.Info);
                            licenseRootPropertyInfo.Children.Add(helpPropertyInfo);
                            helpPropertyInfo.Parent = licenseRootPropertyInfo;
                        }
                    }

                    return licenseRootPropertyInfo;
                }
                catch (Exception ex)
                {
                    // Any exception escaping the steps above lands here; the children added before
                    // the failure stay in the tree and the error node is appended after them.
                    var helpPropertyInfo = new WSPropertyInfo(EvroLix.WebConfiguration.Resources.Strings.License_ErrorMessage, ex.Message, false);
                    licenseRootPropertyInfo.Children.Add(helpPropertyInfo);
                    helpPropertyInfo.Parent = licenseRootPropertyInfo;
                    return licenseRootPropertyInfo;
                }
            }
        }

        #endregion

    }

}
