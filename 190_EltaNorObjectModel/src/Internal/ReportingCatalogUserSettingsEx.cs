using AlnoLix.Tree;
using EltaNor.Common;

namespace EltaNor.ObjectModel.Internal
{
    /// <summary>
    /// This object must be used to change the predefined properties of 
    /// the Reporting application in the Project.
    /// </summary>
    /// <remarks>
    /// Example code:
    /// <code>
    /// _project = new Project("MyProjectName");
    /// _project.Login("user", "password");
    /// 
    /// _localization = (Common.ICommonSubSystem)_project.UserSubSystems[SubSystemType.Common];
    /// _localization.Language = _localization.Languages["EN-US"];
    /// 
    /// ((Reporting)_project.UserSubSystems[(SubSystemType.Reporting)]).ReportCatalogSettings.UseCache = false;
    /// 
    /// _project.Logout();
    /// 
    /// _project.Close();
    /// </code>
    /// </remarks>
    internal sealed class ReportingCatalogUserSettingsEx : IReportCatalogUserSettings
    {
        /// <summary>
        /// Each setting below stays null until its property is first read or written, so nothing is
        /// loaded from the catalog for settings that are never touched.
        /// </summary>
        private ReportingEx catalog;
        private ReportCatalogSetting olapPaneShowSets = null;
        private ReportCatalogSetting olapPaneShowLevels = null;
        private ReportCatalogSetting olapPaneShowCalculations = null;
        private ReportCatalogSetting olapPaneShowBisParameters = null;
        private ReportCatalogSetting olapPaneShowBisColumns = null;
        private ReportCatalogSetting cacheSize = null;
        private ReportCatalogSetting writebackMode = null;

        /// <summary>
        /// Initializes a new instance of the ReportingCatalogUserSettingsEx class.
        /// </summary>
        public ReportingCatalogUserSettingsEx(ReportingEx reporting)
        {
            this.catalog = reporting;
        }

        #region --- Properties---

        /// <summary>
        /// Get or set whether the Sets should be shown in the OlapPane.
        /// </summary>
        public bool ShowSetsInOlapPane
        {
            get
            {
                // The same lazy creation appears in both getter and setter, so a write before any
                // read still binds to the stored setting rather than failing on null.
                if (null == this.olapPaneShowSets)
                {
                    // The last argument is true here but false for the cache size setting; keep it
                    // matched to the setting ID when adding properties.
                    this.olapPaneShowSets = new ReportCatalogSetting(catalog, SettingID.Reporting.Reporting_OlapPane_ShowSets, true);
                }
                return this.olapPaneShowSets.BoolValue;

            }
            set
            {
                if (null == this.olapPaneShowSets)
                {
                    this.olapPaneShowSets = new ReportCatalogSetting(catalog, SettingID.Reporting.Reporting_OlapPane_ShowSets, true);
                }
                this.olapPaneShowSets.BoolValue = value;
            }
        }

        /// <summary>
        /// Get or set whether the Levels should be shown in the OlapPane.
        /// </summary>
        public bool ShowLevelsInOlapPane
        {
            get
            {
                if (null == this.olapPaneShowLevels)
                {
                    this.olapPaneShowLevels = new ReportCatalogSetting(catalog, SettingID.Reporting.Reporting_OlapPane_ShowLevels, true);
                }
                return this.olapPaneShowLevels.BoolValue;

            }
            set
            {
                if (null == this.olapPaneShowLevels)
                {
                    this.olapPaneShowLevels = new ReportCatalogSetting(catalog, SettingID.Reporting.Reporting_OlapPane_ShowLevels, true);
                }
                this.olapPaneShowLevels.BoolValue = value;
            }
        }

        /// <summary>
        /// Get or set whether the Calculations should be shown in the OlapPane.
        /// </summary>
        public bool ShowCalculationsInOlapPane
        {
            get
            {
                if (null == this.olapPaneShowCalculations)
                {
                    this.olapPaneShowCalculations = new ReportCatalogSetting(catalog, SettingID.Reporting.Reporting_OlapPane_ShowCalculations, true);
                }
                return this.olapPaneShowCalculations.BoolValue;

            }
            set
            {
                if (null == this.olapPaneShowCalculations)
                {
                    this.olapPaneShowCalculations = new ReportCatalogSetting(catalog, SettingID.Reporting.Reporting_OlapPane_ShowCalculations, true);
                }
                this.olapPaneShowCalculations.BoolValue = value;
            }
        }

        /// <summary>
        /// Get or set whether the Reporting Application should use cache or not.
        /// </summary>
        public bool UseCache
        {
            get
            {
                // Any positive cache size counts as enabled, so a stored size of 50 reads back as
                // true and a size of 0 reads back as false.
                return (this.CacheSize > 0);
            }
            set
            {
                // Setting true stores a cache size of 1 and discards any larger size that was
                // configured; setting false stores 0.
                this.CacheSize = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Get or set whether the BIS PArametere should be shown in the OlapPane.
        /// </summary>
        public bool ShowBisParametersInOlapPane
        {
            get
            {
                if (null == this.olapPaneShowBisParameters)
                {
                    this.olapPaneShowBisParameters = new ReportCatalogSetting(catalog, SettingID.Reporting.Reporting_OlapPane_ShowBisParameters, true);
                }
                return this.olapPaneShowBisParameters.BoolValue;

            }
            set
            {
                if (null == this.olapPaneShowBisParameters)
                {
                    this.olapPaneShowBisParameters = new ReportCatalogSetting(catalog, SettingID.Reporting.Reporting_OlapPane_ShowBisParameters, true);
                }
                this.olapPaneShowBisParameters.BoolValue = value;
            }
        }

        /// <summary>
        /// Get or set whether the Bis Colums should be shown in the OlapPane.
        /// </summary>
        public bool ShowBisColumnsInOlapPane
        {
            get
            {
                if (null == this.olapPaneShowBisColumns)
                {
                    this.olapPaneShowBisColumns = new ReportCatalogSetting(catalog, SettingID.Reporting.Reporting_OlapPane_ShowBisColumns, true);
                }
                return this.olapPaneShowBisColumns.BoolValue;

            }
            set
            {
                if (null == this.olapPaneShowBisColumns)
                {
                    this.olapPaneShowBisColumns = new ReportCatalogSetting(catalog, SettingID.Reporting.Reporting_OlapPane_ShowBisColumns, true);
                }
                this.olapPaneShowBisColumns.BoolValue = value;
            }
        }

        /// <summary>
        /// Get or set the size of the Reporting cache.
        /// </summary>
        public int CacheSize
        {
            get
            {
                if (null == this.cacheSize)
                {
                    // This is the only setting created with false as its last argument.
                    this.cacheSize = new ReportCatalogSetting(catalog, SettingID.Reporting.Reporting_General_CacheSize, false);
                }
                return this.cacheSize.IntValue;
            }
            set
            {
                if (null == this.cacheSize)
                {
                    this.cacheSize = new ReportCatalogSetting(catalog, SettingID.Reporting.Reporting_General_CacheSize, false);
                }
                this.cacheSize.IntValue = value;
            }
        }

        /// <summary>
        /// Get or set the Writeback Mode.
        /// </summary>
        public WritebackMode WritebackMode
        {
            get
            {
                if (null == this.writebackMode)
                {
                    this.writebackMode = new ReportCatalogSetting(catalog, SettingID.Reporting.Reporting_General_Writeback, true);
                }
                // The stored integer is cast directly to the enum, so a value with no matching
                // member comes back as an unnamed WritebackMode rather than raising an error.
                return (WritebackMode)(this.writebackMode.IntValue);
            }
            set
            {
                if (null == this.writebackMode)
                {
                    this.writebackMode = new ReportCatalogSetting(catalog, SettingID.Reporting.Reporting_General_Writeback, true);
                }
                // Stored as the enum's underlying integer, so renumbering WritebackMode members
                // changes the meaning of values already saved.
                this.writebackMode.IntValue = (int)value;
            }
        }
        #endregion
    }
}
