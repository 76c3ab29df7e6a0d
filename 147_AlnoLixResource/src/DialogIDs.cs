/*
 * Holds string constants that name text entries for dialogs, wizard end pages, tooltips and
 * messages, grouped by a prefix for the screen they belong to, such as Dialog_About_ or
 * Wizard_Endpage_. Every value is spelled exactly like its identifier, so the key a caller passes
 * and the name it writes in code read the same. Because these are const fields, C# copies each
 * value into every assembly that references it at compile time, so a changed value reaches those
 * callers only after they are rebuilt.
 */
using System;

namespace AlnoLix.Resource
{
	/// <summary>
	/// The class has only constants and no instance members, so callers read them as DialogIDs.Name
	/// and never create an instance.
	/// </summary>
	public class DialogIDs
	{
        /// <summary>
        /// When adding or renaming a key, keep the string and the identifier identical; a search
        /// for a text such as Dialog_About_Location then finds both this declaration and any
        /// literal use of the same key.
        /// </summary>
        public const String Dialog_About_SupportInformation = "Dialog_About_SupportInformation";
        public const String Dialog_About_ProductVersion = "Dialog_About_ProductVersion";
        public const String Dialog_About_Environment = "Dialog_About_Environment";
        public const String Dialog_About_OpertatingSystem = "Dialog_About_OpertatingSystem";
        public const String Dialog_About_Location = "Dialog_About_Location";
        public const String Dialog_About_AssemblyLoadError = "Dialog_About_AssemblyLoadError";
        public const String Dialog_About_ProductDescription = "Dialog_About_ProductDescription";
        public const String Dialog_About_SnapinDescription = "Dialog_About_SnapinDescription";
        public const String Dialog_About_Fullname = "Dialog_About_Fullname";
        public const String Dialog_About_Assemblies = "Dialog_About_Assemblies";
        public const String Dialog_About_DotNET_Version = "Dialog_About_DotNET_Version";
        /// <summary>
        /// The NameDescription keys below are kept under their names as declared; a key whose value
        /// differs by even one letter from another entry's text refers to a different entry.
        /// </summary>
        public const String Dialog_NameDescription_Name = "Dialog_NameDescription_Name";
        public const String Dialog_NameDescription_Lable = "Dialog_NameDescription_Lable";
        public const String Dialog_NameDescription_Description = "Dialog_NameDescription_Description";
        public const String Dialog_NameDescription_Description_Lable = "Dialog_NameDescription_Description_Lable";
        public const String Dialog_NameDescription_DisableAccount = "Dialog_NameDescription_DisableAccount";
        public const String Dialog_NameDescription_Ranking_Lable = "Dialog_NameDescription_Ranking_Lable";
        /// <summary>
        /// The NameDescriptionType group follows the same Name, Description and Lable pattern as
        /// the group above, adding a Type entry.
        /// </summary>
        public const String Dialog_NameDescriptionType_Name = "Dialog_NameDescriptionType_Name";
        public const String Dialog_NameDescriptionType_Description = "Dialog_NameDescriptionType_Description";
        public const String Dialog_NameDescriptionType_Type = "Dialog_NameDescriptionType_Type";
        public const String Dialog_NameDescriptionType_Type_Lable = "Dialog_NameDescriptionType_Type_Lable";
        /// <summary>
        /// The ObjectHistory and ObjectExtendedProperty groups use a Column infix, so their keys
        /// read as Dialog_Screen_ColumnName.
        /// </summary>
        public const String Dialog_ObjectHistory_ColumnObjectType = "Dialog_ObjectHistory_ColumnObjectType";
        public const String Dialog_ObjectHistory_ColumnDescription = "Dialog_ObjectHistory_ColumnDescription";
        public const String Dialog_ObjectHistory_ColumnEnabled = "Dialog_ObjectHistory_ColumnEnabled";
        public const String Dialog_ObjectExtendedProperty_ColumnObjectName = "Dialog_ObjectExtendedProperty_ColumnObjectName";
        public const String Dialog_ObjectExtendedProperty_ColumnObjectDescription = "Dialog_ObjectExtendedProperty_ColumnObjectDescription";
        public const String Dialog_ObjectExtendedProperty_ColumnDataType = "Dialog_ObjectExtendedProperty_ColumnDataType";
        public const String Dialog_FilterView_FilterList = "Dialog_FilterView_FilterList";
        public const String Dialog_FilterView_Properties = "Dialog_FilterView_Properties";
        public const String Dialog_Connection_InvalidConnectionString = "Dialog_Connection_InvalidConnectionString";
        /// <summary>
        /// The LogFilter group holds five FilterType keys, one per name suffix: TextFile,
        /// SystemLog, Custom, LogService and DebugOutput.
        /// </summary>
        public const String Dialog_LogFilter_FilterType_TextFile = "Dialog_LogFilter_FilterType_TextFile";
        public const String Dialog_LogFilter_FilterType_SystemLog = "Dialog_LogFilter_FilterType_SystemLog";
        public const String Dialog_LogFilter_FilterType_Custom = "Dialog_LogFilter_FilterType_Custom";
        public const String Dialog_LogFilter_FilterType_LogService = "Dialog_LogFilter_FilterType_LogService";
        public const String Dialog_LogFilter_FilterType_DebugOutput = "Dialog_LogFilter_FilterType_DebugOutput";
        /// <summary>
        /// The Register and Unregister keys differ only in that verb, which is why the verb must
        /// stay in both the name and the value.
        /// </summary>
        public const String Dialog_SsoProperties_Register_OpenFileTitle = "Dialog_SsoProperties_Register_OpenFileTitle";
        public const String Dialog_SsoProperties_Unregister_OpenFileTitle = "Dialog_SsoProperties_Unregister_OpenFileTitle";
        public const String Dialog_ManageProviders_Msg_DisconnectRequiredAfterProvidersChange = "Dialog_ManageProviders_Msg_DisconnectRequiredAfterProvidersChange";
        public const String Dialog_ManageDecisionWareSecurity_WarningSave = "Dialog_ManageDecisionWareSecurity_WarningSave";
        public const String Dialog_ManageDecisionWareSecurity_DisableSecurity = "Dialog_ManageDecisionWareSecurity_DisableSecurity";
        public const String Dialog_ManageMediaFiles_Title = "Dialog_ManageMediaFiles_Title";
        public const String Dialog_ManageMediaFiles_AddResource = "Dialog_ManageMediaFiles_AddResource";
        public const String Dialog_ManageMediaFiles_ExportResource = "Dialog_ManageMediaFiles_ExportResource";
        public const String Dialog_ManageMediaFiles_EditResource = "Dialog_ManageMediaFiles_EditResource";
        public const String Dialog_RadioButton_LogProperties_CustomLog = "Dialog_RadioButton_LogProperties_CustomLog";
        public const String Dialog_RadioButton_LogProperties_NoCustomLog = "Dialog_RadioButton_LogProperties_NoCustomLog";
        /// <summary>
        /// The ExportSharedStrings group pairs Export and Import, three ExportType keys (CSV,
        /// TABSV, ExcelXml), and three NotSet keys, one each for the directory, the language and
        /// the import file.
        /// </summary>
        public const String Dialog_ExportSharedStrings_Export = "Dialog_ExportSharedStrings_Export";
        public const String Dialog_ExportSharedStrings_Import = "Dialog_ExportSharedStrings_Import";
        public const String Dialog_ExportSharedStrings_ExportType_CSV = "Dialog_ExportSharedStrings_ExportType_CSV";
        public const String Dialog_ExportSharedStrings_ExportType_TABSV = "Dialog_ExportSharedStrings_ExportType_TABSV";
        public const String Dialog_ExportSharedStrings_ExportType_ExcelXml = "Dialog_ExportSharedStrings_ExportType_ExcelXml";
        public const String Dialog_ExportSharedStrings_ExportDirectoryNotSet = "Dialog_ExportSharedStrings_ExportDirectoryNotSet";
        public const String Dialog_ExportSharedStrings_ExportLanguageNotSet = "Dialog_ExportSharedStrings_ExportLanguageNotSet";
        public const String Dialog_ExportSharedStrings_ImportFileNotSet = "Dialog_ExportSharedStrings_ImportFileNotSet";
        /// <summary>
        /// These keys start with Wizard_ instead of Dialog_, so code or searches that match on the
        /// Dialog_ prefix do not reach them.
        /// </summary>
        public const String Wizard_Endpage_OracleSchema = "Wizard_Endpage_OracleSchema";
        public const String Wizard_Endpage_SSOProvider = "Wizard_Endpage_SSOProvider";
        public const String Wizard_Endpage_SaveLogin = "Wizard_Endpage_SaveLogin";
        public const String Wizard_Endpage_ServerName = "Wizard_Endpage_ServerName";
        public const String Wizard_Endpage_DatabaseType = "Wizard_Endpage_DatabaseType";
        public const String Wizard_Endpage_Administrator = "Wizard_Endpage_Administrator";
        public const String Wizard_Endpage_DatabaseName = "Wizard_Endpage_DatabaseName";
        public const String Wizard_Endpage_COS_Authentification = "Wizard_Endpage_COS_Authentification";
        public const String Wizard_Endpage_UserName = "Wizard_Endpage_UserName";
        public const String Wizard_Endpage_DatabaseFile = "Wizard_Endpage_DatabaseFile";
        public const String Wizard_Endpage_RegistrationName = "Wizard_Endpage_RegistrationName";
        public const String Wizard_Endpage_WindowsAuth = "Wizard_Endpage_WindowsAuth";
        
        /// <summary>
        /// After the blank line the keys return to the Dialog_ prefix; the order of const
        /// declarations has no effect on their values.
        /// </summary>
        public const String Dialog_RegisterAuthSystem_ToolTip_Add = "Dialog_RegisterAuthSystem_ToolTip_Add";
        public const String Dialog_RegisterAuthSystem_ToolTip_Remove = "Dialog_RegisterAuthSystem_ToolTip_Remove";
        public const String Dialog_SelectAccessLevel_Description = "Dialog_SelectAccessLevel_Description";
        /// <summary>
        /// The UpdateDatabase group keeps a Title key and two path keys that end in _Label.
        /// </summary>
        public const String Dialog_UpdateDatabase_Title = "Dialog_UpdateDatabase_Title";
        public const String Dialog_UpdateDatabase_ScriptPath_Label = "Dialog_UpdateDatabase_ScriptPath_Label";
        public const String Dialog_UpdateDatabase_ProviderPath_Label = "Dialog_UpdateDatabase_ProviderPath_Label";
    }
}
