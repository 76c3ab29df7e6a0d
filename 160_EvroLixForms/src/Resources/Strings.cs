/*
 * Strongly typed access to the assembly's "EvroLix.Forms.Resources.Strings" string resources. A
 * ResourceManager is created on first use and reused, and each property looks up its text on every
 * read, passing the key spelled like its own name and the shared Culture. Setting Culture changes
 * every later lookup for all callers; leaving it null makes lookups use the thread's current UI
 * culture.
 */
namespace EvroLix.Forms.Resources
{
    /// <summary>
    /// The texts of EvroLix.Forms.Resources.Strings (its .resx is absent), read from Strings.restext.
    /// </summary>
    internal class Strings
    {
        /// <summary>
        /// Created lazily by ResourceManager and reused for every later lookup.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// Null by default, which makes GetString fall back to the current thread's UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// The base name must match the embedded resource's name; lookups by key depend on it.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Created on first read; later reads return the same manager.
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("EvroLix.Forms.Resources.Strings", typeof(Strings).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Process-wide: setting it affects every property of this class and every caller at once.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        /// Every property below does the same lookup with its own name as the key; a key missing
        /// from the resources makes GetString return null, so callers get null rather than an
        /// exception.
        /// </summary>
        internal static string CalculationSettingsItem { get { return ResourceManager.GetString("CalculationSettingsItem", resourceCulture); } }
        internal static string CheckOperation_CheckIn { get { return ResourceManager.GetString("CheckOperation_CheckIn", resourceCulture); } }
        internal static string CheckOperation_CheckOut { get { return ResourceManager.GetString("CheckOperation_CheckOut", resourceCulture); } }
        internal static string CheckOperation_UndoCheckOut { get { return ResourceManager.GetString("CheckOperation_UndoCheckOut", resourceCulture); } }
        internal static string ClientCacheRemovedObjectsInfo { get { return ResourceManager.GetString("ClientCacheRemovedObjectsInfo", resourceCulture); } }
        internal static string ClientLD_AliasNotConnected { get { return ResourceManager.GetString("ClientLD_AliasNotConnected", resourceCulture); } }
        internal static string ClientLD_AliasNotExist { get { return ResourceManager.GetString("ClientLD_AliasNotExist", resourceCulture); } }
        internal static string ClientLD_CubeNotExist { get { return ResourceManager.GetString("ClientLD_CubeNotExist", resourceCulture); } }
        internal static string ClientLD_DimensionNotExist { get { return ResourceManager.GetString("ClientLD_DimensionNotExist", resourceCulture); } }
        internal static string ClientLD_EditFormulaCaption { get { return ResourceManager.GetString("ClientLD_EditFormulaCaption", resourceCulture); } }
        internal static string ClientLD_ErrorListDef { get { return ResourceManager.GetString("ClientLD_ErrorListDef", resourceCulture); } }
        internal static string ClientLD_Error_FormulaEvaluationFailed { get { return ResourceManager.GetString("ClientLD_Error_FormulaEvaluationFailed", resourceCulture); } }
        internal static string ClientLD_Error_FormulaYieldsInvalidResult { get { return ResourceManager.GetString("ClientLD_Error_FormulaYieldsInvalidResult", resourceCulture); } }
        internal static string ClientLD_Error_InvalidFormula { get { return ResourceManager.GetString("ClientLD_Error_InvalidFormula", resourceCulture); } }
        internal static string ClientLD_HierarchyNotExist { get { return ResourceManager.GetString("ClientLD_HierarchyNotExist", resourceCulture); } }
        internal static string ClientLD_InvalidFormulaResult { get { return ResourceManager.GetString("ClientLD_InvalidFormulaResult", resourceCulture); } }
        internal static string ClientLD_SelectElemsCaption { get { return ResourceManager.GetString("ClientLD_SelectElemsCaption", resourceCulture); } }
        /// <summary>
        /// Read by RepositoryGraphicsPage as its caption.
        /// </summary>
        internal static string ContentPackageWizard_Caption { get { return ResourceManager.GetString("ContentPackageWizard_Caption", resourceCulture); } }
        internal static string ContentPackageWizard_ContentPackage_Desc { get { return ResourceManager.GetString("ContentPackageWizard_ContentPackage_Desc", resourceCulture); } }
        internal static string ContentPackageWizard_DatabaseAliases_Desc { get { return ResourceManager.GetString("ContentPackageWizard_DatabaseAliases_Desc", resourceCulture); } }
        internal static string ContentPackageWizard_DatabaseAliases_Description { get { return ResourceManager.GetString("ContentPackageWizard_DatabaseAliases_Description", resourceCulture); } }
        internal static string ContentPackageWizard_DatabaseAliases_Name { get { return ResourceManager.GetString("ContentPackageWizard_DatabaseAliases_Name", resourceCulture); } }
        internal static string ContentPackageWizard_DeSelectAll { get { return ResourceManager.GetString("ContentPackageWizard_DeSelectAll", resourceCulture); } }
        internal static string ContentPackageWizard_NoContentPackageName { get { return ResourceManager.GetString("ContentPackageWizard_NoContentPackageName", resourceCulture); } }
        internal static string ContentPackageWizard_NoExportDataSelected { get { return ResourceManager.GetString("ContentPackageWizard_NoExportDataSelected", resourceCulture); } }
        internal static string ContentPackageWizard_NoExportReportOrFolder { get { return ResourceManager.GetString("ContentPackageWizard_NoExportReportOrFolder", resourceCulture); } }
        internal static string ContentPackageWizard_NoUniqueName { get { return ResourceManager.GetString("ContentPackageWizard_NoUniqueName", resourceCulture); } }
        internal static string ContentPackageWizard_NotAllowedWhiteSpaceContentPackageName { get { return ResourceManager.GetString("ContentPackageWizard_NotAllowedWhiteSpaceContentPackageName", resourceCulture); } }
        internal static string ContentPackageWizard_Reports_Desc { get { return ResourceManager.GetString("ContentPackageWizard_Reports_Desc", resourceCulture); } }
        internal static string ContentPackageWizard_Reports_Descrip { get { return ResourceManager.GetString("ContentPackageWizard_Reports_Descrip", resourceCulture); } }
        internal static string ContentPackageWizard_SelectAll { get { return ResourceManager.GetString("ContentPackageWizard_SelectAll", resourceCulture); } }
        internal static string ContentPackageWizard_Styles_Desc { get { return ResourceManager.GetString("ContentPackageWizard_Styles_Desc", resourceCulture); } }
        internal static string ContentPackageWizard_Styles_Descrip { get { return ResourceManager.GetString("ContentPackageWizard_Styles_Descrip", resourceCulture); } }
        internal static string ContentPackageWizard_Templates_Desc { get { return ResourceManager.GetString("ContentPackageWizard_Templates_Desc", resourceCulture); } }
        internal static string ContentPackageWizard_Templates_Descrip { get { return ResourceManager.GetString("ContentPackageWizard_Templates_Descrip", resourceCulture); } }
        internal static string ContentPackageWizard_UnIsNotValid { get { return ResourceManager.GetString("ContentPackageWizard_UnIsNotValid", resourceCulture); } }
        internal static string ContentPackageWizard_UniqueNameToLong { get { return ResourceManager.GetString("ContentPackageWizard_UniqueNameToLong", resourceCulture); } }
        internal static string ContentPackageWizard_Variables_Desc { get { return ResourceManager.GetString("ContentPackageWizard_Variables_Desc", resourceCulture); } }
        internal static string DatabasePaneSettingsItem { get { return ResourceManager.GetString("DatabasePaneSettingsItem", resourceCulture); } }
        internal static string DesignViewSettingsItem { get { return ResourceManager.GetString("DesignViewSettingsItem", resourceCulture); } }
        internal static string Duplex_Default { get { return ResourceManager.GetString("Duplex_Default", resourceCulture); } }
        internal static string Duplex_Horizontal { get { return ResourceManager.GetString("Duplex_Horizontal", resourceCulture); } }
        internal static string Duplex_Simplex { get { return ResourceManager.GetString("Duplex_Simplex", resourceCulture); } }
        internal static string Duplex_Vertical { get { return ResourceManager.GetString("Duplex_Vertical", resourceCulture); } }
        internal static string EDA_Settings_DbTypeAddNew { get { return ResourceManager.GetString("EDA_Settings_DbTypeAddNew", resourceCulture); } }
        internal static string EDA_Settings_DbTypeIndeferent { get { return ResourceManager.GetString("EDA_Settings_DbTypeIndeferent", resourceCulture); } }
        internal static string EDA_Settings_QueryNull { get { return ResourceManager.GetString("EDA_Settings_QueryNull", resourceCulture); } }
        /// <summary>
        /// Keys starting with Error_ are grouped here in alphabetical order, like the rest of the
        /// list.
        /// </summary>
        internal static string Error_CannotEditObject { get { return ResourceManager.GetString("Error_CannotEditObject", resourceCulture); } }
        internal static string Error_ClientListDefinition { get { return ResourceManager.GetString("Error_ClientListDefinition", resourceCulture); } }
        internal static string Error_ContentPackageDepVersion { get { return ResourceManager.GetString("Error_ContentPackageDepVersion", resourceCulture); } }
        internal static string Error_ContentPackageVersion { get { return ResourceManager.GetString("Error_ContentPackageVersion", resourceCulture); } }
        internal static string Error_Export_ReportPackage_InconsistentVersion { get { return ResourceManager.GetString("Error_Export_ReportPackage_InconsistentVersion", resourceCulture); } }
        internal static string Error_Export_ReportPackage_NotAllProperties { get { return ResourceManager.GetString("Error_Export_ReportPackage_NotAllProperties", resourceCulture); } }
        internal static string Error_Export_ReportPackage_Standard { get { return ResourceManager.GetString("Error_Export_ReportPackage_Standard", resourceCulture); } }
        internal static string Error_Export_ReportPackage_Style { get { return ResourceManager.GetString("Error_Export_ReportPackage_Style", resourceCulture); } }
        internal static string Error_Export_ReportPackage_Template { get { return ResourceManager.GetString("Error_Export_ReportPackage_Template", resourceCulture); } }
        internal static string Error_Import_InvalidAliasPackage { get { return ResourceManager.GetString("Error_Import_InvalidAliasPackage", resourceCulture); } }
        internal static string Error_Import_InvalidContentPackage { get { return ResourceManager.GetString("Error_Import_InvalidContentPackage", resourceCulture); } }
        internal static string Error_Import_InvalidContentVersion { get { return ResourceManager.GetString("Error_Import_InvalidContentVersion", resourceCulture); } }
        internal static string Error_Import_InvalidManifest { get { return ResourceManager.GetString("Error_Import_InvalidManifest", resourceCulture); } }
        internal static string Error_Import_InvalidMedia { get { return ResourceManager.GetString("Error_Import_InvalidMedia", resourceCulture); } }
        internal static string Error_Import_InvalidPackages { get { return ResourceManager.GetString("Error_Import_InvalidPackages", resourceCulture); } }
        internal static string Error_Import_PackageNotFound { get { return ResourceManager.GetString("Error_Import_PackageNotFound", resourceCulture); } }
        internal static string Error_NoDefaultStyleSheetSelected { get { return ResourceManager.GetString("Error_NoDefaultStyleSheetSelected", resourceCulture); } }
        internal static string Error_POV_Alias { get { return ResourceManager.GetString("Error_POV_Alias", resourceCulture); } }
        internal static string Error_POV_NoList { get { return ResourceManager.GetString("Error_POV_NoList", resourceCulture); } }
        internal static string Error_ReportBook_EmptyDefaultName { get { return ResourceManager.GetString("Error_ReportBook_EmptyDefaultName", resourceCulture); } }
        internal static string Error_ReportBook_EmptyUniqueName { get { return ResourceManager.GetString("Error_ReportBook_EmptyUniqueName", resourceCulture); } }
        internal static string Error_ScheduledTask_EmptyDefaultName { get { return ResourceManager.GetString("Error_ScheduledTask_EmptyDefaultName", resourceCulture); } }
        internal static string Error_ScheduledTask_EmptyFileName { get { return ResourceManager.GetString("Error_ScheduledTask_EmptyFileName", resourceCulture); } }
        internal static string Error_ScheduledTask_EmptyUserName { get { return ResourceManager.GetString("Error_ScheduledTask_EmptyUserName", resourceCulture); } }
        internal static string Error_ScheduledTask_InvalidBookSelected { get { return ResourceManager.GetString("Error_ScheduledTask_InvalidBookSelected", resourceCulture); } }
        internal static string Error_ScheduledTask_NoBookOrReportSelected { get { return ResourceManager.GetString("Error_ScheduledTask_NoBookOrReportSelected", resourceCulture); } }
        internal static string Error_ScheduledTask_NoBookSelected { get { return ResourceManager.GetString("Error_ScheduledTask_NoBookSelected", resourceCulture); } }
        internal static string Error_ScheduledTask_NoEmail { get { return ResourceManager.GetString("Error_ScheduledTask_NoEmail", resourceCulture); } }
        internal static string Error_ScheduledTask_NoReportSelected { get { return ResourceManager.GetString("Error_ScheduledTask_NoReportSelected", resourceCulture); } }
        internal static string Error_ScheduledTask_NoSubject { get { return ResourceManager.GetString("Error_ScheduledTask_NoSubject", resourceCulture); } }
        internal static string Error_SelectObject_NoBook { get { return ResourceManager.GetString("Error_SelectObject_NoBook", resourceCulture); } }
        internal static string Error_TooLongCheckInComment { get { return ResourceManager.GetString("Error_TooLongCheckInComment", resourceCulture); } }
        internal static string Error_TooLongContentPackageDescription { get { return ResourceManager.GetString("Error_TooLongContentPackageDescription", resourceCulture); } }
        internal static string Error_TooLongContentPackageName { get { return ResourceManager.GetString("Error_TooLongContentPackageName", resourceCulture); } }
        internal static string Error_TooLongReportDescription { get { return ResourceManager.GetString("Error_TooLongReportDescription", resourceCulture); } }
        internal static string Error_TooLongReportName { get { return ResourceManager.GetString("Error_TooLongReportName", resourceCulture); } }
        internal static string ExportSettings_Error_OutputPath { get { return ResourceManager.GetString("ExportSettings_Error_OutputPath", resourceCulture); } }
        internal static string ExportSettings_Error_OutputPathFolder { get { return ResourceManager.GetString("ExportSettings_Error_OutputPathFolder", resourceCulture); } }
        internal static string ExportSettings_FolderBrowserDescription { get { return ResourceManager.GetString("ExportSettings_FolderBrowserDescription", resourceCulture); } }
        internal static string ExportWizard_Caption { get { return ResourceManager.GetString("ExportWizard_Caption", resourceCulture); } }
        internal static string ExportWizard_CaptionSingleReport { get { return ResourceManager.GetString("ExportWizard_CaptionSingleReport", resourceCulture); } }
        internal static string ExportWizard_Title { get { return ResourceManager.GetString("ExportWizard_Title", resourceCulture); } }
        internal static string ExportWizard_TitleSingleReport { get { return ResourceManager.GetString("ExportWizard_TitleSingleReport", resourceCulture); } }
        internal static string FileFilter_AllFiles { get { return ResourceManager.GetString("FileFilter_AllFiles", resourceCulture); } }
        internal static string FileFilter_PdfFiles { get { return ResourceManager.GetString("FileFilter_PdfFiles", resourceCulture); } }
        internal static string FileFilter_PrinterFiles { get { return ResourceManager.GetString("FileFilter_PrinterFiles", resourceCulture); } }
        internal static string FullReportViewSettingsItem { get { return ResourceManager.GetString("FullReportViewSettingsItem", resourceCulture); } }
        internal static string GeneralSettingsItem { get { return ResourceManager.GetString("GeneralSettingsItem", resourceCulture); } }
        internal static string Info_UILanguage_Changed { get { return ResourceManager.GetString("Info_UILanguage_Changed", resourceCulture); } }
        internal static string InvalidValueMsg { get { return ResourceManager.GetString("InvalidValueMsg", resourceCulture); } }
        internal static string LocalBookSelection { get { return ResourceManager.GetString("LocalBookSelection", resourceCulture); } }
        internal static string LocalTimeOffset { get { return ResourceManager.GetString("LocalTimeOffset", resourceCulture); } }
        /// <summary>
        /// These keys keep upper-case names; the key passed to GetString matches that spelling
        /// exactly.
        /// </summary>
        internal static string MEMBERS_SELECTION_CHILDREN_OF { get { return ResourceManager.GetString("MEMBERS_SELECTION_CHILDREN_OF", resourceCulture); } }
        internal static string MEMBERS_SELECTION_DESCENDANTS_OF { get { return ResourceManager.GetString("MEMBERS_SELECTION_DESCENDANTS_OF", resourceCulture); } }
        internal static string MEMBERS_SELECTION_INVALID_LEVEL { get { return ResourceManager.GetString("MEMBERS_SELECTION_INVALID_LEVEL", resourceCulture); } }
        internal static string MEMBERS_SELECTION_INVALID_MEMBER { get { return ResourceManager.GetString("MEMBERS_SELECTION_INVALID_MEMBER", resourceCulture); } }
        internal static string MEMBERS_SELECTION_LEVEL { get { return ResourceManager.GetString("MEMBERS_SELECTION_LEVEL", resourceCulture); } }
        internal static string MEMBERS_SELECTION_RANGE_FROM_TO { get { return ResourceManager.GetString("MEMBERS_SELECTION_RANGE_FROM_TO", resourceCulture); } }
        internal static string MEMBERS_SELECTION_RANGE_OVER_LEVELS_FROM_TO { get { return ResourceManager.GetString("MEMBERS_SELECTION_RANGE_OVER_LEVELS_FROM_TO", resourceCulture); } }
        internal static string NameGenerationModeDoNotCreateSubFolders { get { return ResourceManager.GetString("NameGenerationModeDoNotCreateSubFolders", resourceCulture); } }
        /// <summary>
        /// The POV_ group follows, sorted with the other keys.
        /// </summary>
        internal static string POV_AddPov { get { return ResourceManager.GetString("POV_AddPov", resourceCulture); } }
        internal static string POV_Name { get { return ResourceManager.GetString("POV_Name", resourceCulture); } }
        internal static string POV_Tooltip_Delete { get { return ResourceManager.GetString("POV_Tooltip_Delete", resourceCulture); } }
        internal static string POV_Tooltip_MoveDown { get { return ResourceManager.GetString("POV_Tooltip_MoveDown", resourceCulture); } }
        internal static string POV_Tooltip_MoveUp { get { return ResourceManager.GetString("POV_Tooltip_MoveUp", resourceCulture); } }
        internal static string POV_Tooltip_New { get { return ResourceManager.GetString("POV_Tooltip_New", resourceCulture); } }
        internal static string POV_Tooltip_Settings { get { return ResourceManager.GetString("POV_Tooltip_Settings", resourceCulture); } }
        internal static string POV_UniqueName { get { return ResourceManager.GetString("POV_UniqueName", resourceCulture); } }
        internal static string POV_Value { get { return ResourceManager.GetString("POV_Value", resourceCulture); } }
        internal static string POV_Visible { get { return ResourceManager.GetString("POV_Visible", resourceCulture); } }
        internal static string PageBookSelection_Description_Export { get { return ResourceManager.GetString("PageBookSelection_Description_Export", resourceCulture); } }
        internal static string PageBookSelection_Description_Print { get { return ResourceManager.GetString("PageBookSelection_Description_Print", resourceCulture); } }
        internal static string PageBookSelection_Export { get { return ResourceManager.GetString("PageBookSelection_Export", resourceCulture); } }
        internal static string PageBookSelection_Print { get { return ResourceManager.GetString("PageBookSelection_Print", resourceCulture); } }
        internal static string PageBookSelection_Title { get { return ResourceManager.GetString("PageBookSelection_Title", resourceCulture); } }
        internal static string PageExportSettings_Desc { get { return ResourceManager.GetString("PageExportSettings_Desc", resourceCulture); } }
        internal static string PageExportSettings_Title { get { return ResourceManager.GetString("PageExportSettings_Title", resourceCulture); } }
        internal static string PageExtras_InvalidArea { get { return ResourceManager.GetString("PageExtras_InvalidArea", resourceCulture); } }
        internal static string PageGeneral_Caption { get { return ResourceManager.GetString("PageGeneral_Caption", resourceCulture); } }
        internal static string PageHeaderFooter_Caption { get { return ResourceManager.GetString("PageHeaderFooter_Caption", resourceCulture); } }
        internal static string PageHeaderFooter_Desc { get { return ResourceManager.GetString("PageHeaderFooter_Desc", resourceCulture); } }
        internal static string PageHeaderFooter_Title { get { return ResourceManager.GetString("PageHeaderFooter_Title", resourceCulture); } }
        internal static string PagePageSetup_Caption { get { return ResourceManager.GetString("PagePageSetup_Caption", resourceCulture); } }
        internal static string PagePageSetup_Desc { get { return ResourceManager.GetString("PagePageSetup_Desc", resourceCulture); } }
        internal static string PagePageSetup_Title { get { return ResourceManager.GetString("PagePageSetup_Title", resourceCulture); } }
        internal static string PeriodDays { get { return ResourceManager.GetString("PeriodDays", resourceCulture); } }
        internal static string PeriodMonths { get { return ResourceManager.GetString("PeriodMonths", resourceCulture); } }
        internal static string PeriodWeeks { get { return ResourceManager.GetString("PeriodWeeks", resourceCulture); } }
        internal static string PrintLayout_Menu_Date { get { return ResourceManager.GetString("PrintLayout_Menu_Date", resourceCulture); } }
        internal static string PrintLayout_Menu_Date2 { get { return ResourceManager.GetString("PrintLayout_Menu_Date2", resourceCulture); } }
        internal static string PrintLayout_Menu_Name { get { return ResourceManager.GetString("PrintLayout_Menu_Name", resourceCulture); } }
        internal static string PrintLayout_Menu_Page { get { return ResourceManager.GetString("PrintLayout_Menu_Page", resourceCulture); } }
        internal static string PrintLayout_Menu_PageCount { get { return ResourceManager.GetString("PrintLayout_Menu_PageCount", resourceCulture); } }
        internal static string PrintLayout_Menu_Time { get { return ResourceManager.GetString("PrintLayout_Menu_Time", resourceCulture); } }
        internal static string PrintLayout_Toolbar_Item { get { return ResourceManager.GetString("PrintLayout_Toolbar_Item", resourceCulture); } }
        internal static string PrintWizard_Caption { get { return ResourceManager.GetString("PrintWizard_Caption", resourceCulture); } }
        internal static string PrintWizard_CaptionSingleReport { get { return ResourceManager.GetString("PrintWizard_CaptionSingleReport", resourceCulture); } }
        internal static string PrintWizard_Title { get { return ResourceManager.GetString("PrintWizard_Title", resourceCulture); } }
        internal static string PrintWizard_TitleSingleReport { get { return ResourceManager.GetString("PrintWizard_TitleSingleReport", resourceCulture); } }
        internal static string PrinterSettings_AllPages { get { return ResourceManager.GetString("PrinterSettings_AllPages", resourceCulture); } }
        internal static string PrinterSettings_Caption { get { return ResourceManager.GetString("PrinterSettings_Caption", resourceCulture); } }
        internal static string PrinterSettings_Desc { get { return ResourceManager.GetString("PrinterSettings_Desc", resourceCulture); } }
        internal static string PrinterSettings_Error_AccessDenied { get { return ResourceManager.GetString("PrinterSettings_Error_AccessDenied", resourceCulture); } }
        internal static string PrinterSettings_Error_InvalidPrintFileName { get { return ResourceManager.GetString("PrinterSettings_Error_InvalidPrintFileName", resourceCulture); } }
        internal static string PrinterSettings_Error_NoPrintFileName { get { return ResourceManager.GetString("PrinterSettings_Error_NoPrintFileName", resourceCulture); } }
        internal static string PrinterSettings_EvenPages { get { return ResourceManager.GetString("PrinterSettings_EvenPages", resourceCulture); } }
        internal static string PrinterSettings_OddPages { get { return ResourceManager.GetString("PrinterSettings_OddPages", resourceCulture); } }
        internal static string PrinterSettings_Title { get { return ResourceManager.GetString("PrinterSettings_Title", resourceCulture); } }
        internal static string Question_ContentPackageReplaceExistingFile { get { return ResourceManager.GetString("Question_ContentPackageReplaceExistingFile", resourceCulture); } }
        internal static string Question_DeletePOV { get { return ResourceManager.GetString("Question_DeletePOV", resourceCulture); } }
        internal static string Question_ReplaceExistingFile { get { return ResourceManager.GetString("Question_ReplaceExistingFile", resourceCulture); } }
        /// <summary>
        /// The RP_ keys sort after Question_ and before RelationalDesigner_, following ordinal
        /// order.
        /// </summary>
        internal static string RP_Error_ElementNotParentedProperly { get { return ResourceManager.GetString("RP_Error_ElementNotParentedProperly", resourceCulture); } }
        internal static string RP_Error_ParametersNotCompleted { get { return ResourceManager.GetString("RP_Error_ParametersNotCompleted", resourceCulture); } }
        internal static string RP_Error_UserDescTooLong { get { return ResourceManager.GetString("RP_Error_UserDescTooLong", resourceCulture); } }
        internal static string RP_Header_Default { get { return ResourceManager.GetString("RP_Header_Default", resourceCulture); } }
        internal static string RP_Header_Description { get { return ResourceManager.GetString("RP_Header_Description", resourceCulture); } }
        internal static string RP_Header_Fixed { get { return ResourceManager.GetString("RP_Header_Fixed", resourceCulture); } }
        internal static string RP_Header_Lookup { get { return ResourceManager.GetString("RP_Header_Lookup", resourceCulture); } }
        internal static string RP_Header_ParameterName { get { return ResourceManager.GetString("RP_Header_ParameterName", resourceCulture); } }
        internal static string RP_Header_Type { get { return ResourceManager.GetString("RP_Header_Type", resourceCulture); } }
        internal static string RP_Header_Variable { get { return ResourceManager.GetString("RP_Header_Variable", resourceCulture); } }
        internal static string RP_Info_Automatic { get { return ResourceManager.GetString("RP_Info_Automatic", resourceCulture); } }
        internal static string RP_Name_ReportParametersOf { get { return ResourceManager.GetString("RP_Name_ReportParametersOf", resourceCulture); } }
        internal static string RP_Question_DiscardParameters { get { return ResourceManager.GetString("RP_Question_DiscardParameters", resourceCulture); } }
        internal static string RP_Tooltip_AddReportParameter { get { return ResourceManager.GetString("RP_Tooltip_AddReportParameter", resourceCulture); } }
        internal static string RP_Tooltip_DeleteReportParameter { get { return ResourceManager.GetString("RP_Tooltip_DeleteReportParameter", resourceCulture); } }
        internal static string RP_Tooltip_RepParamAutoFill { get { return ResourceManager.GetString("RP_Tooltip_RepParamAutoFill", resourceCulture); } }
        internal static string RP_Tooltip_RepParamMoveDown { get { return ResourceManager.GetString("RP_Tooltip_RepParamMoveDown", resourceCulture); } }
        internal static string RP_Tooltip_RepParamMoveLeft { get { return ResourceManager.GetString("RP_Tooltip_RepParamMoveLeft", resourceCulture); } }
        internal static string RP_Tooltip_RepParamMoveRight { get { return ResourceManager.GetString("RP_Tooltip_RepParamMoveRight", resourceCulture); } }
        internal static string RP_Tooltip_RepParamMoveUp { get { return ResourceManager.GetString("RP_Tooltip_RepParamMoveUp", resourceCulture); } }
        internal static string RP_Type_Alias { get { return ResourceManager.GetString("RP_Type_Alias", resourceCulture); } }
        internal static string RP_Type_Boolean { get { return ResourceManager.GetString("RP_Type_Boolean", resourceCulture); } }
        internal static string RP_Type_Cube { get { return ResourceManager.GetString("RP_Type_Cube", resourceCulture); } }
        internal static string RP_Type_Dimension { get { return ResourceManager.GetString("RP_Type_Dimension", resourceCulture); } }
        internal static string RP_Type_ExportService { get { return ResourceManager.GetString("RP_Type_ExportService", resourceCulture); } }
        internal static string RP_Type_Hierarchy { get { return ResourceManager.GetString("RP_Type_Hierarchy", resourceCulture); } }
        internal static string RP_Type_Level { get { return ResourceManager.GetString("RP_Type_Level", resourceCulture); } }
        internal static string RP_Type_MeasureDimension { get { return ResourceManager.GetString("RP_Type_MeasureDimension", resourceCulture); } }
        internal static string RP_Type_Member { get { return ResourceManager.GetString("RP_Type_Member", resourceCulture); } }
        internal static string RP_Type_None { get { return ResourceManager.GetString("RP_Type_None", resourceCulture); } }
        internal static string RP_Type_Numeric { get { return ResourceManager.GetString("RP_Type_Numeric", resourceCulture); } }
        internal static string RP_Type_Operator { get { return ResourceManager.GetString("RP_Type_Operator", resourceCulture); } }
        internal static string RP_Type_Set { get { return ResourceManager.GetString("RP_Type_Set", resourceCulture); } }
        internal static string RP_Type_Text { get { return ResourceManager.GetString("RP_Type_Text", resourceCulture); } }
        internal static string RP_Warning_FixedWithEmptyDefaultValue { get { return ResourceManager.GetString("RP_Warning_FixedWithEmptyDefaultValue", resourceCulture); } }
        internal static string RelationalDesigner_Error_FormulaQuery { get { return ResourceManager.GetString("RelationalDesigner_Error_FormulaQuery", resourceCulture); } }
        internal static string ReportLayoutEditor_Caption { get { return ResourceManager.GetString("ReportLayoutEditor_Caption", resourceCulture); } }
        internal static string ReportObjectsRanges_Column_DeliverBy { get { return ResourceManager.GetString("ReportObjectsRanges_Column_DeliverBy", resourceCulture); } }
        internal static string ReportObjectsRanges_Column_Editable { get { return ResourceManager.GetString("ReportObjectsRanges_Column_Editable", resourceCulture); } }
        internal static string ReportObjectsRanges_Column_Elements { get { return ResourceManager.GetString("ReportObjectsRanges_Column_Elements", resourceCulture); } }
        internal static string ReportObjectsRanges_Column_Name { get { return ResourceManager.GetString("ReportObjectsRanges_Column_Name", resourceCulture); } }
        internal static string ReportObjectsRanges_Column_Show { get { return ResourceManager.GetString("ReportObjectsRanges_Column_Show", resourceCulture); } }
        internal static string ReportObjectsRanges_Column_SplitBy { get { return ResourceManager.GetString("ReportObjectsRanges_Column_SplitBy", resourceCulture); } }
        internal static string ReportObjectsRanges_ParameterNotExist { get { return ResourceManager.GetString("ReportObjectsRanges_ParameterNotExist", resourceCulture); } }
        internal static string ReportObjectsRanges_Selection_All { get { return ResourceManager.GetString("ReportObjectsRanges_Selection_All", resourceCulture); } }
        internal static string ReportObjectsRanges_Selection_CurrentSelection { get { return ResourceManager.GetString("ReportObjectsRanges_Selection_CurrentSelection", resourceCulture); } }
        internal static string ReportObjectsRanges_Selection_Custom { get { return ResourceManager.GetString("ReportObjectsRanges_Selection_Custom", resourceCulture); } }
        internal static string ReportObjectsRanges_Tooltip_Delete { get { return ResourceManager.GetString("ReportObjectsRanges_Tooltip_Delete", resourceCulture); } }
        internal static string ReportObjectsRanges_Tooltip_Refresh { get { return ResourceManager.GetString("ReportObjectsRanges_Tooltip_Refresh", resourceCulture); } }
        internal static string ReportPaneSettingsItem { get { return ResourceManager.GetString("ReportPaneSettingsItem", resourceCulture); } }
        internal static string ReportSelection_ReportParameters_Caption { get { return ResourceManager.GetString("ReportSelection_ReportParameters_Caption", resourceCulture); } }
        internal static string ReportSelection_Tooltip_Down { get { return ResourceManager.GetString("ReportSelection_Tooltip_Down", resourceCulture); } }
        internal static string ReportSelection_Tooltip_Up { get { return ResourceManager.GetString("ReportSelection_Tooltip_Up", resourceCulture); } }
        internal static string ReportViewSettingsItem { get { return ResourceManager.GetString("ReportViewSettingsItem", resourceCulture); } }
        internal static string ReportWizard_BtnCaptionNewFolder { get { return ResourceManager.GetString("ReportWizard_BtnCaptionNewFolder", resourceCulture); } }
        /// <summary>
        /// Read by SelectReportTemplatePage as its caption.
        /// </summary>
        internal static string ReportWizard_Caption { get { return ResourceManager.GetString("ReportWizard_Caption", resourceCulture); } }
        internal static string ReportWizard_EditVariableValue { get { return ResourceManager.GetString("ReportWizard_EditVariableValue", resourceCulture); } }
        internal static string ReportWizard_MissingParameterVariable { get { return ResourceManager.GetString("ReportWizard_MissingParameterVariable", resourceCulture); } }
        internal static string ReportWizard_NoPermissionToModifyFolder { get { return ResourceManager.GetString("ReportWizard_NoPermissionToModifyFolder", resourceCulture); } }
        internal static string ReportWizard_NoReportName { get { return ResourceManager.GetString("ReportWizard_NoReportName", resourceCulture); } }
        internal static string ReportWizard_NoTargetFolderSelected { get { return ResourceManager.GetString("ReportWizard_NoTargetFolderSelected", resourceCulture); } }
        /// <summary>
        /// SelectReportTemplatePage sets this as its error text when moving forward without a
        /// selected template.
        /// </summary>
        internal static string ReportWizard_ObjectDoesNotExist { get { return ResourceManager.GetString("ReportWizard_ObjectDoesNotExist", resourceCulture); } }
        internal static string ReportWizard_ObjectNotParent { get { return ResourceManager.GetString("ReportWizard_ObjectNotParent", resourceCulture); } }
        internal static string ReportWizard_ParameterSettings_DescCreate { get { return ResourceManager.GetString("ReportWizard_ParameterSettings_DescCreate", resourceCulture); } }
        internal static string ReportWizard_ParameterSettings_DescEdit { get { return ResourceManager.GetString("ReportWizard_ParameterSettings_DescEdit", resourceCulture); } }
        internal static string ReportWizard_QuestionNotCompleteSet { get { return ResourceManager.GetString("ReportWizard_QuestionNotCompleteSet", resourceCulture); } }
        internal static string ReportWizard_ReportParameter { get { return ResourceManager.GetString("ReportWizard_ReportParameter", resourceCulture); } }
        internal static string ReportWizard_ReportSettings_DescEdit { get { return ResourceManager.GetString("ReportWizard_ReportSettings_DescEdit", resourceCulture); } }
        internal static string ReportWizard_ReportSettings_DescSave { get { return ResourceManager.GetString("ReportWizard_ReportSettings_DescSave", resourceCulture); } }
        internal static string ReportWizard_ReportSettings_SelectStyle { get { return ResourceManager.GetString("ReportWizard_ReportSettings_SelectStyle", resourceCulture); } }
        internal static string ReportWizard_Value { get { return ResourceManager.GetString("ReportWizard_Value", resourceCulture); } }
        internal static string ScheduleTypeExport { get { return ResourceManager.GetString("ScheduleTypeExport", resourceCulture); } }
        internal static string ScheduleTypePrint { get { return ResourceManager.GetString("ScheduleTypePrint", resourceCulture); } }
        internal static string ScheduledTaskProperties_FileSettings { get { return ResourceManager.GetString("ScheduledTaskProperties_FileSettings", resourceCulture); } }
        internal static string ScheduledTaskProperties_GeneralPage { get { return ResourceManager.GetString("ScheduledTaskProperties_GeneralPage", resourceCulture); } }
        internal static string ScheduledTaskProperties_Mail { get { return ResourceManager.GetString("ScheduledTaskProperties_Mail", resourceCulture); } }
        internal static string ScheduledTaskProperties_NotificationPage { get { return ResourceManager.GetString("ScheduledTaskProperties_NotificationPage", resourceCulture); } }
        internal static string ScheduledTaskProperties_TimePage { get { return ResourceManager.GetString("ScheduledTaskProperties_TimePage", resourceCulture); } }
        internal static string ViewsSettingsItem { get { return ResourceManager.GetString("ViewsSettingsItem", resourceCulture); } }
        /// <summary>
        /// Last of the keys; a new text needs both a property here and an entry under the same key
        /// in the resources.
        /// </summary>
        internal static string WarningNotUniqueNameEmpty { get { return ResourceManager.GetString("WarningNotUniqueNameEmpty", resourceCulture); } }
    }
}
