/*
 * Three sibling classes supply per-view display options for a report catalog, each overriding
 * GetSettingID so the same Setting value resolves to a view-specific setting Guid.
 * ReportViewSettings and QuickViewSettings also expose extra options, each backed by a
 * ReportCatalogSetting built from the catalog's DWRoot and a fixed Guid. These backing objects are
 * created lazily and then reused, so get and set may be called in any order.
 * DefinitionViewSettings adds nothing beyond its own Guid mapping.
 */
using System;
using AlnoLix.ServerAPI;
using AlnoLix.Tree;

namespace EltaNor.ObjectModel.bridaLor
{
    #region ReportViewSettings
    /// <summary>
    /// Report-view options: the nine shared Setting values map to Reporting_ReportView_* Guids,
    /// plus sheet protection and calculation-error display.
    /// </summary>
    class ReportViewSettings : ViewSettings, IReportViewSettings
    {
        /// <summary>
        /// Both stay null until their property is first read or written, which then builds and
        /// keeps a ReportCatalogSetting for the matching Guid.
        /// </summary>
        ReportCatalogSetting protectSheet = null;
        ReportCatalogSetting calcErrors = null;

        public ReportViewSettings(ReportCatalog _catalog)
            : base(_catalog)
        {
        }

        public bool ProtectSheet
        {
            get
            {
                // The getter and setter build the same object, so whichever runs first creates it
                // and the other reuses it; a set followed by a get goes through one instance.
                if (protectSheet == null)
                {
                    protectSheet = new ReportCatalogSetting(catalog.DWRoot, SettingID.Reporting.Reporting_ReportView_ProtectSheet, true);
                }
                return protectSheet.BoolValue;
            }
            set
            {
                if (protectSheet == null)
                {
                    protectSheet = new ReportCatalogSetting(catalog.DWRoot, SettingID.Reporting.Reporting_ReportView_ProtectSheet, true);
                }
                protectSheet.BoolValue = value;
            }
        }

        public bool ShowCalculationErrors
        {
            get
            {
                if (calcErrors == null)
                {
                    // The backing Guid for this property is
                    // Reporting_ReportView_ShowHyperblockCalcError.
                    calcErrors = new ReportCatalogSetting(catalog.DWRoot, SettingID.Reporting.Reporting_ReportView_ShowHyperblockCalcError, true);
                }
                return calcErrors.BoolValue;
            }
            set
            {
                if (calcErrors == null)
                {
                    calcErrors = new ReportCatalogSetting(catalog.DWRoot, SettingID.Reporting.Reporting_ReportView_ShowHyperblockCalcError, true);
                }
                calcErrors.BoolValue = value;
            }
        }

        /// <summary>
        /// Maps the view-neutral Setting to this view's Guid; for example Setting.Grid yields
        /// Reporting_ReportView_Grid here, while QuickViewSettings yields Reporting_QuickView_Grid
        /// for the same input.
        /// </summary>
        protected override Guid GetSettingID(Setting setting)
        {
            switch (setting)
            {
                case Setting.RowHeader:
                    return SettingID.Reporting.Reporting_ReportView_RowHeader;
                case Setting.ColumnHeader:
                    return SettingID.Reporting.Reporting_ReportView_ColumnHeader;
                case Setting.HScrollbar:
                    return SettingID.Reporting.Reporting_ReportView_HorzScroll;
                case Setting.VScrollbar:
                    return SettingID.Reporting.Reporting_ReportView_VertScroll;
                case Setting.Grid:
                    return SettingID.Reporting.Reporting_ReportView_Grid;
                case Setting.DrawingObjects:
                    return SettingID.Reporting.Reporting_ReportView_DrawingObjects;
                case Setting.Formulas:
                    return SettingID.Reporting.Reporting_ReportView_Formula;
                case Setting.ZeroValues:
                    return SettingID.Reporting.Reporting_ReportView_Zeroes;
                case Setting.Notes:
                    return SettingID.Reporting.Reporting_ReportView_Notes;
            }

            // Any Setting not listed above falls through to Guid.Empty rather than throwing.
            return Guid.Empty;
        }
    }
    #endregion ReportViewSettings

    #region QuickViewSettings
    /// <summary>
    /// Quick-view options: the same nine Setting cases map to Reporting_QuickView_* Guids, plus
    /// three list and filter options.
    /// </summary>
    class QuickViewSettings : ViewSettings, IQuickViewSettings
    {
        /// <summary>
        /// Each field is filled on first access by its property and kept for the life of the
        /// instance.
        /// </summary>
        ReportCatalogSetting restrictElementSize = null;
        ReportCatalogSetting restrictedElementSize = null;
        ReportCatalogSetting ignoreDataFilters = null;
        
        public QuickViewSettings(ReportCatalog _catalog)
            : base(_catalog)
        {
        }

        public bool RestrictElementSize
        {
            get
            {
                if (restrictElementSize == null)
                {
                    // The flag comes from Reporting_QuickView_UseMaxNumListElems, while the limit
                    // itself comes from Reporting_QuickView_MaxNumListElems in
                    // RestrictedElementSize.
                    restrictElementSize = new ReportCatalogSetting(catalog.DWRoot, SettingID.Reporting.Reporting_QuickView_UseMaxNumListElems, true);
                }
                return restrictElementSize.BoolValue;
            }
            set
            {
                if (restrictElementSize == null)
                {
                    restrictElementSize = new ReportCatalogSetting(catalog.DWRoot, SettingID.Reporting.Reporting_QuickView_UseMaxNumListElems, true);
                }
                restrictElementSize.BoolValue = value;
            }
        }

        /// <summary>
        /// Reads and writes IntValue of its backing setting instead of BoolValue; the limit is a
        /// separate setting from the RestrictElementSize flag.
        /// </summary>
        public int RestrictedElementSize
        {
            get
            {
                if (restrictedElementSize == null)
                {
                    restrictedElementSize = new ReportCatalogSetting(catalog.DWRoot, SettingID.Reporting.Reporting_QuickView_MaxNumListElems, true);
                }
                return restrictedElementSize.IntValue;
            }
            set
            {
                if (restrictedElementSize == null)
                {
                    restrictedElementSize = new ReportCatalogSetting(catalog.DWRoot, SettingID.Reporting.Reporting_QuickView_MaxNumListElems, true);
                }
                restrictedElementSize.IntValue = value;
            }
        }

        /// <summary>
        /// Lazily backed by Reporting_QuickView_IgnoreDataFilters, in the same pattern as the other
        /// quick-view properties.
        /// </summary>
        public bool IgnoreDataFilers
        {
            get
            {
                if (ignoreDataFilters == null)
                {
                    ignoreDataFilters = new ReportCatalogSetting(catalog.DWRoot, SettingID.Reporting.Reporting_QuickView_IgnoreDataFilters, true);
                }
                return ignoreDataFilters.BoolValue;
            }
            set
            {
                if (ignoreDataFilters == null)
                {
                    ignoreDataFilters = new ReportCatalogSetting(catalog.DWRoot, SettingID.Reporting.Reporting_QuickView_IgnoreDataFilters, true);
                }
                ignoreDataFilters.BoolValue = value;
            }
        }

        /// <summary>
        /// Each case returns the Reporting_QuickView_* counterpart of the Guid ReportViewSettings
        /// returns; for example Setting.Notes becomes Reporting_QuickView_Notes.
        /// </summary>
        protected override Guid GetSettingID(Setting setting)
        {
            switch (setting)
            {
                case Setting.RowHeader:
                    return SettingID.Reporting.Reporting_QuickView_RowHeader;
                case Setting.ColumnHeader:
                    return SettingID.Reporting.Reporting_QuickView_ColumnHeader;
                case Setting.HScrollbar:
                    return SettingID.Reporting.Reporting_QuickView_HorzScroll;
                case Setting.VScrollbar:
                    return SettingID.Reporting.Reporting_QuickView_VertScroll;
                case Setting.Grid:
                    return SettingID.Reporting.Reporting_QuickView_Grid;
                case Setting.DrawingObjects:
                    return SettingID.Reporting.Reporting_QuickView_DrawingObjects;
                case Setting.Formulas:
                    return SettingID.Reporting.Reporting_QuickView_Formula;
                case Setting.ZeroValues:
                    return SettingID.Reporting.Reporting_QuickView_Zeroes;
                case Setting.Notes:
                    return SettingID.Reporting.Reporting_QuickView_Notes;
            }

            // Any Setting value without a case here yields Guid.Empty.
            return Guid.Empty;
        }
    }
    #endregion QuickViewSettings

    #region DefinitionViewSettings
    /// <summary>
    /// Definition-view options add no properties of their own; they only supply the
    /// Reporting_DefView_* Guid mapping.
    /// </summary>
    class DefinitionViewSettings : ViewSettings
    {
        public DefinitionViewSettings(ReportCatalog _catalog)
            : base(_catalog)
        {
        }

        /// <summary>
        /// Same case list as the other two classes, resolving to Reporting_DefView_* Guids; for
        /// example Setting.ZeroValues becomes Reporting_DefView_Zeroes.
        /// </summary>
        protected override Guid GetSettingID(Setting setting)
        {
            switch (setting)
            {
                case Setting.RowHeader:
                    return SettingID.Reporting.Reporting_DefView_RowHeader;
                case Setting.ColumnHeader:
                    return SettingID.Reporting.Reporting_DefView_ColumnHeader;
                case Setting.HScrollbar:
                    return SettingID.Reporting.Reporting_DefView_HorzScroll;
                case Setting.VScrollbar:
                    return SettingID.Reporting.Reporting_DefView_VertScroll;
                case Setting.Grid:
                    return SettingID.Reporting.Reporting_DefView_Grid;
                case Setting.DrawingObjects:
                    return SettingID.Reporting.Reporting_DefView_DrawingObjects;
                case Setting.Formulas:
                    return SettingID.Reporting.Reporting_DefView_Formula;
                case Setting.ZeroValues:
                    return SettingID.Reporting.Reporting_DefView_Zeroes;
                case Setting.Notes:
                    return SettingID.Reporting.Reporting_DefView_Notes;
            }

            // Any Setting value without a case here yields Guid.Empty, as in the other two
            // classes.
            return Guid.Empty;
        }
    } 
    #endregion DefinitionViewSettings
}
