/*
 * Keeps the user's pane, toolbar, link-mode and last-report preferences as one process-wide
 * instance, saved under HKEY_CURRENT_USER. The constructor reads every value once when Init is
 * called, using a default for any value that is missing. After that, each property setter writes
 * its value back only when the value changes. Booleans are stored as DWORD 0/1, sizes as DWORDs
 * scaled by DecimalSettingPrecision, the link mode as its integer value, and the last report as a
 * string. Instance stays null until Init runs and becomes null again after Dispose.
 */
using System.Windows.Forms;
using EvroLix.Panes.Resources;
using EltaNor.Common;
using EltaNor.Panes;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.Forms;
using EvroLix.Forms;
using EvroLix.Utilities;
using EltaNor.OlapObjectModel;
using System;
using Microsoft.Win32;

namespace EvroLix.Panes
{
    public class Settings
    {
        /// <summary>
        /// Scale for storing float sizes as integer DWORDs, which keeps four decimal places. For
        /// example 40.5 is stored as 405000 and read back as 40.5.
        /// </summary>
        private const int DecimalSettingPrecision = 10000; 

        // Setting names
        private const string ShowFormatToolbarSetting = "ShowFormatBar";
        private const string ShowObjectToolbarSetting = "ShowObjectBar";
        private const string ShowDrawingToolbarSetting = "ShowDrawingBar";
        private const string LinkModeSetting = "ReportLinkMode";
        private const string ShowPovsSetting = "ShowPovWindow";
        private const string ReportPaneSizeSetting = "ReportPaneSize";
        private const string DatabasePaneSizeSetting = "DatabasePaneSize";
        private const string UtilityPaneSizeSetting = "UtilityPaneSize";
        private const string ReportPaneExpandedSetting = "ReportPaneExpanded";
        private const string DatabasePaneExpandedSetting = "DatabasePaneExpanded";
        private const string UtilityPaneExpandedSetting = "UtilityPaneExpanded";
        private const string PanesAutoCollapseSetting = "AutocollapsePanes";
        private const string ShutdownStatusSetting = "ShutdownStatus";
        private const string StartupContentMode = "StartupContentMode";
        private const string LastUsedReportSetting = "LastUsedReport";

        // Members
        private static Settings instance;
        /// <summary>
        /// The shown code uses this only in the constructor, to find the registry root.
        /// </summary>
        private IApplicationConnection connection;
        /// <summary>
        /// Subkey path relative to HKEY_CURRENT_USER, passed as the key argument to every read and
        /// write helper.
        /// </summary>
        private string settingsRootPath;
        private bool showFormatToolbar;
        private bool showObjectToolbar;
        private bool showDrawingToolbar;
        private LinkMode linkMode;
        private bool showPovs;
        private bool panesAutoCollapse;
        private bool reportPaneExpanded;
        private bool databasePaneExpanded;
        private bool utilityPaneExpanded;
        private float reportPaneSize;
        private float databasePaneSize;
        private float utilityPaneSize;
        private bool shutdownStatus;
        private string lastUsedReport;


        /// <summary>
        /// Initializes a new instance of Settings.
        /// </summary>
        private Settings(IApplicationConnection appConnection)
        {
            connection = appConnection;
            settingsRootPath = connection.Parent.ApplicationInfo.RegistryRoot + "\\Settings";

            showFormatToolbar = ReadBoolSetting(settingsRootPath, ShowFormatToolbarSetting, true);
            showObjectToolbar = ReadBoolSetting(settingsRootPath, ShowObjectToolbarSetting, true);
            showDrawingToolbar = ReadBoolSetting(settingsRootPath, ShowDrawingToolbarSetting, true);
            // Hover is used when the value is missing or cannot be read as an integer.
            linkMode = ReadEnumSetting(settingsRootPath, LinkModeSetting, EvroLix.Panes.LinkMode.Hover);
            showPovs = ReadBoolSetting(settingsRootPath, ShowPovsSetting, true);
            panesAutoCollapse = ReadBoolSetting(settingsRootPath, PanesAutoCollapseSetting, true);
            reportPaneExpanded = ReadBoolSetting(settingsRootPath, ReportPaneExpandedSetting, true);
            // The report pane defaults to expanded, while the database and utility panes default
            // to collapsed.
            databasePaneExpanded = ReadBoolSetting(settingsRootPath, DatabasePaneExpandedSetting, false);
            utilityPaneExpanded = ReadBoolSetting(settingsRootPath, UtilityPaneExpandedSetting, false);
            // Default sizes are 40, 30 and 30. A stored DWORD is divided by 10000, so 300000 gives
            // 30.
            reportPaneSize = ReadDecimalSetting(settingsRootPath, ReportPaneSizeSetting, 40);
            databasePaneSize = ReadDecimalSetting(settingsRootPath, DatabasePaneSizeSetting, 30);
            utilityPaneSize = ReadDecimalSetting(settingsRootPath, UtilityPaneSizeSetting, 30);
            // Must run before the next read. ReadBoolSetting casts the raw value to int, so a
            // ShutdownStatus value of another kind, such as a string, would throw. Deleting it
            // lets the read fall back to true.
            RemoveRegistrySettingIfIncompatible(settingsRootPath, ShutdownStatusSetting, RegistryValueKind.DWord);
            shutdownStatus = ReadBoolSetting(settingsRootPath, ShutdownStatusSetting, true);
            // An empty string stands for "no last report" when the value is missing.
            lastUsedReport = ReadStringSetting(settingsRootPath, LastUsedReportSetting, string.Empty);
        }

        /// <summary>
        /// Initializes the singleton instance of the Settings class.
        /// </summary>
        public static void Init(IApplicationConnection appConnection)
        {
            // Calling Init again replaces the instance, so every value is read from the registry
            // again.
            instance = new Settings(appConnection);
        }

        /// <summary>
        /// Disposes the singleton instance of the Settings class.
        /// </summary>
        public static void Dispose()
        {
            // After this, Instance returns null until Init is called again.
            instance = null;
        }

        /// <summary>
        /// Gets the singleton instance of the Settings class.
        /// </summary>
        public static Settings Instance
        {
            get { return instance; }
        }

        /// <summary>Gets or sets the value for ShutDown status.</summary>
        public bool ShutDownStatus
        {
            get
            {
                return shutdownStatus;
            }
            set
            {
                // Writing only on a real change avoids registry access when the same value is
                // assigned again. Every setter below follows the same pattern.
                if (shutdownStatus != value)
                {
                    shutdownStatus = value;
                    WriteBoolSetting(settingsRootPath, ShutdownStatusSetting, shutdownStatus);
                }
            }
        }

        /// <summary>Gets or sets the value for Last used Report.</summary>
        public string LastUsedReport
        {
            get
            {
                return lastUsedReport;
            }
            set
            {
                if (lastUsedReport != value)
                {
                    // Null is stored as an empty string. When the current value is empty and null
                    // is assigned, the two differ, so the empty string is written again.
                    lastUsedReport = (value == null ? string.Empty : value);
                    WriteStringSetting(settingsRootPath, LastUsedReportSetting, lastUsedReport);
                }
            }
        }
        
        /// <summary>Gets or sets a value indicating whether the reporting panes should be automatically collapsed when inactive and expanded when the mouse hovers over them.</summary>
        public bool AutoCollapseReportingPanes
        {
            get
            {
                return panesAutoCollapse;
            }
            set
            {
                if (panesAutoCollapse != value)
                {
                    panesAutoCollapse = value;
                    WriteBoolSetting(settingsRootPath, PanesAutoCollapseSetting, panesAutoCollapse);
                }
            }
        }

        /// <summary>Gets or sets a value indicating whether the report pane is expanded or collapsed when auto collapse is changed from disabled to enabled.</summary>
        public bool ReportPaneExpanded
        {
            get
            {
                return reportPaneExpanded;
            }
            set
            {
                if (reportPaneExpanded != value)
                {
                    reportPaneExpanded = value;
                    WriteBoolSetting(settingsRootPath, ReportPaneExpandedSetting, reportPaneExpanded);
                }
            }
        }

        /// <summary>Gets or sets a value indicating whether the database pane is expanded or collapsed when auto collapse is changed from disabled to enabled.</summary>
        public bool DatabasePaneExpanded
        {
            get
            {
                return databasePaneExpanded;
            }
            set
            {
                if (databasePaneExpanded != value)
                {
                    databasePaneExpanded = value;
                    WriteBoolSetting(settingsRootPath, DatabasePaneExpandedSetting, databasePaneExpanded);
                }
            }
        }

        /// <summary>Gets or sets a value indicating whether the utility pane is expanded or collapsed when auto collapse is changed from disabled to enabled.</summary>
        public bool UtilityPaneExpanded
        {
            get
            {
                return utilityPaneExpanded;
            }
            set
            {
                if (utilityPaneExpanded != value)
                {
                    utilityPaneExpanded = value;
                    WriteBoolSetting(settingsRootPath, UtilityPaneExpandedSetting, utilityPaneExpanded);
                }
            }
        }

        /// <summary>Gets or sets the size of the report pane when expanded.</summary>
        public float ReportPaneSize
        {
            get
            {
                return reportPaneSize;
            }
            set
            {
                // The field keeps the exact float, but the registry holds it truncated to four
                // decimals. For example 33.33339 is written as 333333, so after the next Init it
                // reads back as 33.3333.
                if (reportPaneSize != value)
                {
                    reportPaneSize = value;
                    WriteDecimalSetting(settingsRootPath, ReportPaneSizeSetting, reportPaneSize);
                }
            }
        }

        /// <summary>Gets or sets the size of the database pane when expanded.</summary>
        public float DatabasePaneSize
        {
            get
            {
                return databasePaneSize;
            }
            set
            {
                if (databasePaneSize != value)
                {
                    databasePaneSize = value;
                    WriteDecimalSetting(settingsRootPath, DatabasePaneSizeSetting, databasePaneSize);
                }
            }
        }

        /// <summary>Gets or sets the size of the utility pane when expanded.</summary>
        public float UtilityPaneSize
        {
            get
            {
                return utilityPaneSize;
            }
            set
            {
                if (utilityPaneSize != value)
                {
                    utilityPaneSize = value;
                    WriteDecimalSetting(settingsRootPath, UtilityPaneSizeSetting, utilityPaneSize);
                }
            }
        }

        /// <summary>Gets or sets a value indicating whether to show the format bar when editing reports.</summary>
        public bool FormatToolbarVisible
        {
            get
            {
                return showFormatToolbar;
            }
            set
            {
                if (showFormatToolbar != value)
                {
                    showFormatToolbar = value;
                    WriteBoolSetting(settingsRootPath, ShowFormatToolbarSetting, showFormatToolbar);
                }
            }
        }

        /// <summary>Gets or sets a value indicating whether to show the object bar when editing reports.</summary>
        public bool ObjectToolbarVisible
        {
            get
            {
                return showObjectToolbar;
            }
            set
            {
                if (showObjectToolbar != value)
                {
                    showObjectToolbar = value;
                    WriteBoolSetting(settingsRootPath, ShowObjectToolbarSetting, showObjectToolbar);
                }
            }
        }

        /// <summary>Gets or sets a value indicating whether to show the drawing bar when editing reports.</summary>
        public bool DrawingToolbarVisible
        {
            get
            {
                return showDrawingToolbar;
            }
            set
            {
                if (showDrawingToolbar != value)
                {
                    showDrawingToolbar = value;
                    WriteBoolSetting(settingsRootPath, ShowDrawingToolbarSetting, showDrawingToolbar);
                }
            }
        }

        /// <summary>Gets or sets the style of hyperlinks in reports and utility texts.</summary>
        public LinkMode ReportLinkMode
        {
            get
            {
                return linkMode;
            }
            set
            {
                if (linkMode != value)
                {
                    linkMode = value;
                    // Stored as the enum's integer value, which ReadEnumSetting turns back through
                    // Enum.ToObject.
                    WriteEnumSetting(settingsRootPath, LinkModeSetting, (int)linkMode);
                }
            }
        }

        /// <summary>Gets or sets a value indicating whether to show the point of views panel when running reports.</summary>
        public bool PovsVisible
        {
            get
            {
                return showPovs;
            }
            set
            {
                if (showPovs != value)
                {
                    showPovs = value;
                    WriteBoolSetting(settingsRootPath, ShowPovsSetting, showPovs);
                }
            }
        }

        private string ReadStringSetting(string key, string setting, string defaultValue)
        {
            object value = ReadRegistrySetting(key, setting);

            if (value != null)
            {
                // The stored value must be a string value; the cast throws for any other kind.
                return (string)value;
            }
            else
            {
                return defaultValue;
            }
        }

        private void WriteStringSetting(string key, string setting, string value)
        {
            WriteRegistrySetting(key, setting, value, RegistryValueKind.String);
        }

        private bool ReadBoolSetting(string key, string setting, bool defaultValue)
        {
            object value = ReadRegistrySetting(key, setting);

            if (value != null)
            {
                // Only exactly 1 counts as true, so a stored 2 reads as false. The value must be a
                // DWORD, because the cast to int throws for other kinds.
                return ((int)value == 1);
            }
            else
            {
                return defaultValue;
            }
        }

        private void WriteBoolSetting(string key, string setting, bool value)
        {
            // Written as DWORD 1 for true and 0 for false, which matches the check in
            // ReadBoolSetting.
            WriteRegistrySetting(key, setting, (value ? 1 : 0), RegistryValueKind.DWord);
        }

        private float ReadDecimalSetting(string key, string setting, float defaultValue)
        {
            object value = ReadRegistrySetting(key, setting);

            if (value != null)
            {
                // The raw integer is divided by 10000, so 400000 gives 40.0.
                return ((int)value / (float)DecimalSettingPrecision);
            }
            else
            {
                return defaultValue;
            }
        }

        private void WriteDecimalSetting(string key, string setting, float value)
        {
            // The cast to int truncates toward zero after scaling. For example 33.5 becomes 335000
            // and 12.34567 becomes 123456.
            WriteRegistrySetting(key, setting, (int)(value * DecimalSettingPrecision), RegistryValueKind.DWord);
        }

        private T ReadEnumSetting<T>(string key, string setting, T defaultValue) where T : struct
        {
            object value = ReadRegistrySetting(key, setting);

            if (value != null)
            {
                try
                {
                    // Enum.ToObject accepts any integer, even one with no named member, so an
                    // undefined number comes back as-is. The catch mainly covers a stored value
                    // that is not an int, and then the default is returned.
                    return (T)Enum.ToObject(typeof(T), (int)value);
                }
                catch { }
            }

            return defaultValue;
        }

        private void WriteEnumSetting(string key, string setting, int value)
        {
            WriteRegistrySetting(key, setting, value, RegistryValueKind.DWord);
        }

        private object ReadRegistrySetting(string keyName, string setting)
        {
            // The key is opened read-only. If the key is missing, the result is null, which each
            // reader turns into its default.
            RegistryKey key = Registry.CurrentUser.OpenSubKey(keyName);

            if (key != null)
            {
                return key.GetValue(setting);
            }

            return null;
        }

        private void WriteRegistrySetting(string keyName, string setting, object value, RegistryValueKind type)
        {
            try
            {
                // The key is opened writable and created if it does not exist, so the first write
                // of a fresh profile builds the Settings key.
                RegistryKey key = Registry.CurrentUser.OpenSubKey(keyName, true);

                if (key == null)
                {
                    key = Registry.CurrentUser.CreateSubKey(keyName);
                }

                if (key != null)
                {
                    // The value kind is given explicitly, so booleans, sizes and the enum are
                    // saved as DWORD and the last report as a string.
                    key.SetValue(setting, value, type);
                }
            }
            catch (System.Security.SecurityException)
            {
                // Just ignore things we can't write.
            }
        }

        private void RemoveRegistrySettingIfIncompatible(string keyName, string setting, RegistryValueKind requiredType)
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(keyName, true);

                if (key != null)
                {
                    // The existence check comes first because GetValueKind throws for a value that
                    // does not exist. Only a present value of the wrong kind is deleted.
                    if ((key.GetValue(setting) != null) && (key.GetValueKind(setting) != requiredType))
                    {
                        key.DeleteValue(setting);
                    }
                }
            }
            catch (System.Security.SecurityException)
            {
                // Just ignore things we can't write.
            }
        }
    }
}
