/*
 * Stores string settings for the current user under HKEY_CURRENT_USER. The key path depends on the
 * application type and on whether the control is in dialog mode. The indexer is the only entry
 * point, and each read or write opens the key again and disposes it afterwards.
 */
using System;
using Microsoft.Win32;
using EltaNor.Common;

namespace QuaneRa.Designers.Bis
{
    /// <summary>
    /// Stores parameter settings per user in the registry.
    /// The settings path depends on the hosting application and on the dialog mode.
    /// </summary>
    public class ParametersRegistrySettings
    {
        #region Fields

        private readonly IApplicationInfo _applicationInfo;
        private readonly bool _dialogMode;
        
        #endregion

        #region Constructor
        

        public ParametersRegistrySettings(IApplicationInfo applicationInfo,bool dialogMode)
        {
            _applicationInfo = applicationInfo;
            _dialogMode = dialogMode;
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Save/restore information about parameters in/from register starts here.
        /// </summary>
        public string this[string name]
        {
            get
            {
                // OpenSubKey returns null when the key is missing, so the getter returns null; a
                // value that is not a string also returns null.
                using (RegistryKey reg = Registry.CurrentUser.OpenSubKey(GetSettingsRegistryPath()))
                {
                    if (reg != null)
                    {
                        return reg.GetValue(name) as string;
                    }
                }
                return null;
            }
            set
            {
                // CreateSubKey creates any missing part of the path, so the first write succeeds.
                using (RegistryKey reg = Registry.CurrentUser.CreateSubKey(GetSettingsRegistryPath()))
                {
                    reg.SetValue(name, value);
                }
            }
        }

        #endregion

        #region Private methods

        private string GetSettingsRegistryPath()
        {
            // For example, dialog mode appends "\BisParametersUserControl\DialogMode" to the base
            // path.
            return GetRegistryBasePath() + @"\BisParametersUserControl\" + (_dialogMode ? "DialogMode" : "ControlMode");
        }

        private string GetRegistryBasePath()
        {
            switch (_applicationInfo.Type)
            {
                case ApplicationType.DocumentDesigner:
                    return @"Software\TORVODEX AG\OlapStudio\Settings";
                case ApplicationType.AxlcClient:
                    // Combines the application's registry root and its short version.
                    return _applicationInfo.RegistryRoot + _applicationInfo.ShortVersion + @"\axlc\General";
            }

            // Other application types have no base path; string concatenation treats this null as
            // empty.
            return null;
        }
        
        #endregion
    }
}
