using System;
using System.Collections.Generic;
using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using EltaNor.CommonObjectModel;
using Tree = AlnoLix.Tree;

namespace EltaNor.ObjectModel.bridaLor
{
	/// <summary>
	/// Hold the reporting catalog settings
	/// </summary>
	internal class ReportCatalogSettings : IReportCatalogSettings
	{
		#region Private
		/// <summary>
		/// The parent catalog for the setting
		/// </summary>
		private ReportCatalog _catalog;
		/// <summary>
		/// Storage for cached report catalog settings
		/// </summary>
		private Dictionary<Guid, ReportCatalogSetting> _settings;
		/// <summary>
		/// Storage for settings wich are responsible for the current login
		/// </summary>
		private List<Guid> _userDependentSettings;

		// storage for settings
		private ReportViewSettings _settingsRepView;
		/// <summary>
		/// Left null until the matching property is first read.
		/// </summary>
		private QuickViewSettings _settingQuickView;
		private DefinitionViewSettings _settingsDefView;
		private WebServicesSettings _settingsWeb;
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="catalog">Report catalog</param>
		public ReportCatalogSettings(ReportCatalog catalog)
		{
			_catalog = catalog;
			// Settings are added on first use and are never removed, so each setting ID keeps one
			// cached object for the life of this instance.
			_settings = new Dictionary<Guid, ReportCatalogSetting>();
			//
			// Prepare the list of user dependent settings
			_userDependentSettings = new List<Guid>();
			// Every ID in this list is passed as user dependent when its setting is first built in
			// GetSetting. Settings not listed are read as catalog wide.
			_userDependentSettings.Add(Tree.SettingID.Reporting.Reporting_Suppress_CheckIn);
			_userDependentSettings.Add(Tree.SettingID.Reporting.Reporting_Suppress_CheckOut);
			_userDependentSettings.Add(Tree.SettingID.Reporting.Reporting_Suppress_UndoCheckOut);
			_userDependentSettings.Add(Tree.SettingID.Reporting.ReportingSaveListsWithoutAsking);
			_userDependentSettings.Add(Tree.SettingID.Reporting.ReportingSaveWithoutAsking);
			_userDependentSettings.Add(Tree.SettingID.Reporting.Reporting_Views_StartupMode);
			_userDependentSettings.Add(Tree.SettingID.Reporting.ReportingStartReport);
			_userDependentSettings.Add(Tree.SettingID.Reporting.Reporting_General_DefaultStyle);
			_userDependentSettings.Add(Tree.SettingID.Reporting.Reporting_General_WritebackBehavior);
			_userDependentSettings.Add(Tree.SettingID.Reporting.Reporting_ReportPane_SelectionMode);
			_userDependentSettings.Add(Tree.SettingID.Reporting.ReportingCalcManually);
			_userDependentSettings.Add(Tree.SettingID.Reporting.ReportingZ1S1Mode);
		}
		#endregion

		#region IReportCatalogSettings Members

		/// <summary>
		/// Group variable for data access
		/// </summary>
		public IVariable GroupVariable
		{
			get		
			{ 
				// Returns null when no variable is set for the group.
				return ResolveVariableSetting(Tree.SettingID.Reporting.Reporting_GroupVariable); 
			}
		}

		/// <summary>
		/// Role variable for data access
		/// </summary>
		public IVariable RoleVariable
		{
			get		
			{ 
				return ResolveVariableSetting(Tree.SettingID.Reporting.Reporting_RoleVariable); 
			}
		}

		/// <summary>
		/// Variable for user name
		/// </summary>
		public IVariable UserVariable
		{
			get		
			{ 
				return ResolveVariableSetting(Tree.SettingID.Reporting.Reporting_UserVariable); 
			}
		}

        /// <summary>
        /// Variable for system user name
        /// </summary>
        public IVariable SystemUserVariable
        {
            get
            {
                return ResolveVariableSetting(Tree.SettingID.Reporting.Reporting_SystemUserVariable);
            }
        }

		/// <summary>
		/// Variable for language
		/// </summary>
		public IVariable LanguageVariable	
		{	
			get		
			{ 
				return ResolveVariableSetting(Tree.SettingID.Reporting.Reporting_LanguageVariable); 
			}		
		}

		/// <summary>
		/// ANSI code page for Arabic and other non roman languages
		/// </summary>
		public int ConversionCodePage
		{
			get	
			{ 
				// The value is passed through as it is stored, with no check that it is a valid
				// code page.
				return GetSetting(Tree.SettingID.Reporting.ReportingANSIConversionCodePage).IntValue; 
			}
			set 
			{ 
				GetSetting(Tree.SettingID.Reporting.ReportingANSIConversionCodePage).IntValue = value; 
			}
		}
		/// <summary>
		/// When to restrict a list size
		/// </summary>
		public bool RestrictListSize
		{
			get		{ return GetSetting(Tree.SettingID.Reporting.Reporting_SAP_RestrictListSize).BoolValue; }
		}
		/// <summary>
		/// When to restrict a list size, the number is stored here
		/// </summary>
		public int RestrictedListSize
		{
			// This is the size to use when RestrictListSize is true.
			get		{ return GetSetting(Tree.SettingID.Reporting.Reporting_SAP_RestrictListSizeNumber).IntValue; }
		}

		/// <summary>
		/// List separator for selected lists
		/// </summary>
		public string ListSeparator
		{
			get		{ return GetSetting(Tree.SettingID.Reporting.Reporting_General_ListSeparator).StringValue; }
		}

		/// <summary>
		/// Use client side cache or not
		/// </summary>
		public bool UseClientListCache
		{
			get		{ return GetSetting(Tree.SettingID.Reporting.Reporting_General_ClientCache).BoolValue; }
			set		{ GetSetting(Tree.SettingID.Reporting.Reporting_General_ClientCache).BoolValue = value; }
		}

		/// <summary>
		/// Use versioning history and trace information or not
		/// </summary>
		public bool UseVersionHistory
		{
			get		{ return GetSetting(Tree.SettingID.Reporting.Reporting_General_VersionHistory).BoolValue; }
			set		{ GetSetting(Tree.SettingID.Reporting.Reporting_General_VersionHistory).BoolValue = value; }
		}

		/// <summary>
		/// User can choose to get a dialog if a report can be checked in
		/// </summary>
		public bool AskForCheckIn
		{
			// The stored setting has the opposite sense: true means the dialog is suppressed. Both
			// get and set invert it, so true here means the dialog is shown.
			get		{ return !GetSetting(Tree.SettingID.Reporting.Reporting_Suppress_CheckIn).BoolValue; }
			set		{ GetSetting(Tree.SettingID.Reporting.Reporting_Suppress_CheckIn).BoolValue = !value; }
		}
		/// <summary>
		/// User can choose to get a dialog if a report can be checked out
		/// </summary>
		public bool AskForCheckOut
		{
			get		{ return !GetSetting(Tree.SettingID.Reporting.Reporting_Suppress_CheckOut).BoolValue; }
			set		{ GetSetting(Tree.SettingID.Reporting.Reporting_Suppress_CheckOut).BoolValue = !value; }
		}
		/// <summary>
		/// User can choose to get a dialog if a report checkout is undone
		/// </summary>
		public bool AskForUndoCheckOut
		{
			get		{ return !GetSetting(Tree.SettingID.Reporting.Reporting_Suppress_UndoCheckOut).BoolValue; }
			set		{ GetSetting(Tree.SettingID.Reporting.Reporting_Suppress_UndoCheckOut).BoolValue = !value; }
		}
		/// <summary>
		/// Automatically save changed lists
		/// </summary>
		public bool SaveListsAutomatically
		{
			get		{ return GetSetting(Tree.SettingID.Reporting.ReportingSaveListsWithoutAsking).BoolValue; }
			set		{ GetSetting(Tree.SettingID.Reporting.ReportingSaveListsWithoutAsking).BoolValue = value; }
		}
		/// <summary>
		/// Automatically save changed reports
		/// </summary>
		public bool SaveReportsAutomatically
		{
			get		{ return GetSetting(Tree.SettingID.Reporting.ReportingSaveWithoutAsking).BoolValue; }
			set		{ GetSetting(Tree.SettingID.Reporting.ReportingSaveWithoutAsking).BoolValue = value; }
		}

		/// <summary>
		/// Enable the nice splasher at application startup
		/// </summary>
		public bool EnableSplashing
		{
			get		{ return GetSetting(Tree.SettingID.Reporting.ReportingSplasher).BoolValue; }
			set		{ GetSetting(Tree.SettingID.Reporting.ReportingSplasher).BoolValue = value; }
		}

		/// <summary>
		/// Start reporting in which mode OLAP or any of the read only views (Quick, Definition, Structure, Preview, Start)
		/// </summary>
		public StartupMode StartupMode
		{
            // The stored int is cast straight to the enum without a range check, so a stored
            // number with no matching StartupMode member still comes back as that number.
            get { return (StartupMode)GetSetting(Tree.SettingID.Reporting.Reporting_Views_StartupMode).IntValue; }
            set { GetSetting(Tree.SettingID.Reporting.Reporting_Views_StartupMode).IntValue = (int)value; }
		}
		/// <summary>
		/// Report to start with: A report document envelope or a style sheet in standalone mode. Blank if not defined
		/// </summary>
		public string StartReportUName
		{
			get	{ return GetSetting(Tree.SettingID.Reporting.ReportingStartReport).StringValue; }
			set	{ GetSetting(Tree.SettingID.Reporting.ReportingStartReport).StringValue = value; }
		}

		/// <summary>
		/// Default style for new reports
		/// </summary>
		public string DefaultStyleUName
		{
			get	{ return GetSetting(Tree.SettingID.Reporting.Reporting_General_DefaultStyle).StringValue; }
			set	{ GetSetting(Tree.SettingID.Reporting.Reporting_General_DefaultStyle).StringValue = value; }
		}
        /// <summary>
        /// Report selection mode
        /// </summary>
        public ContentOpenMode ReportPaneSelectionMode
        {
            // The stored int is cast straight to the enum, with no check that it matches a
            // ContentOpenMode member.
            get { return (ContentOpenMode)GetSetting(Tree.SettingID.Reporting.Reporting_ReportPane_SelectionMode).IntValue; }
            set { GetSetting(Tree.SettingID.Reporting.Reporting_ReportPane_SelectionMode).IntValue = (int)value; }
        }

		/// <summary>
		/// Show print ranges dialog in view mode for the active report if the envelope consists of only one report
		/// </summary>
		public bool ShowPrintRangesForSingleReport
		{
		    get { return GetSetting(Tree.SettingID.Reporting.Reporting_PrintRangesForSingleReport).BoolValue; }
		    set { GetSetting(Tree.SettingID.Reporting.Reporting_PrintRangesForSingleReport).BoolValue = value; }
		}
        /// <summary>
        /// PDF Compression quality
        /// </summary>
        public string PDFImageCompression
        {
            get { return GetSetting(Tree.SettingID.Reporting.Reporting_WS_PDF_ImageCompression).StringValue; }
            set { GetSetting(Tree.SettingID.Reporting.Reporting_WS_PDF_ImageCompression).StringValue = value; }
        }
        /// <summary>
        /// Embed fonts into the reporting pdf export
        /// </summary>
        public bool EmbedFontsIntoPDF
        {
            get { return GetSetting(Tree.SettingID.Reporting.Reporting_WS_PDF_EmbedFonts).BoolValue; }
            set { GetSetting(Tree.SettingID.Reporting.Reporting_WS_PDF_EmbedFonts).BoolValue = value; }
        }
        /// <summary>
        /// Determine whether the pdf export of reporting should have multilingual support or not.
        /// </summary>
        public bool MultilingualSupportForPDF
        {
            get { return GetSetting(Tree.SettingID.Reporting.Reporting_WS_PDF_MultilingualSupport).BoolValue; }
            set { GetSetting(Tree.SettingID.Reporting.Reporting_WS_PDF_MultilingualSupport).BoolValue = value; }
        }
        /// <summary>
        /// Use old CUXComboBox defaults on control initialization and not the defaults of KeyCombobox. This should be set
        /// by CMXWizardUI setup for all wizards by default
        /// </summary>
        public bool SimulateOldComboboxes
        {
            get { return GetSetting(Tree.SettingID.Reporting.Reporting_SimulateOldComboboxInitBehavior).BoolValue; }
            set { GetSetting(Tree.SettingID.Reporting.Reporting_SimulateOldComboboxInitBehavior).BoolValue = value; }
        }

		/// <summary>
		/// Move direction after entering a cell formula in definition view
		/// </summary>
		public string CellCursorMoveDirection
		{
			get { return GetSetting(Tree.SettingID.Reporting.Reporting_General_DefView_MoveCellCursor).StringValue; }
			set { GetSetting(Tree.SettingID.Reporting.Reporting_General_DefView_MoveCellCursor).StringValue = value; }
		}

		/// <summary>
		/// Control drop of hyperlock elements via drap and drop
		/// </summary>
		public bool SetHyperblockElement
		{
			get { return GetSetting(Tree.SettingID.Reporting.Reporting_General_DefView_SetHyperblockElement).BoolValue; }
			set { GetSetting(Tree.SettingID.Reporting.Reporting_General_DefView_SetHyperblockElement).BoolValue = value; }
		}

		/// <summary>
		/// Sets calculation of ROC formulas using drag and drop
		/// </summary>
		public bool CalculateROCFormulas
		{
			get { return GetSetting(Tree.SettingID.Reporting.Reporting_General_DefView_CalculateROCFormulas).BoolValue; }
			set { GetSetting(Tree.SettingID.Reporting.Reporting_General_DefView_CalculateROCFormulas).BoolValue = value; }
		}
		/// <summary>
		/// Calculation mode manual or automatic
		/// </summary>
		public CalculationMode CalculationMode
		{
			// Stored as a bool where true means manual. Any CalculationMode other than Manual is
			// written as false and reads back as Automatic.
			get { return ( GetSetting(Tree.SettingID.Reporting.ReportingCalcManually).BoolValue ? CalculationMode.Manual : CalculationMode.Automatic ); }
			set { GetSetting(Tree.SettingID.Reporting.ReportingCalcManually).BoolValue = ( value == CalculationMode.Manual ); }
		}

		/// <summary>
		/// Cell referencing mode: A1R1C1 or R1C1
		/// </summary>
		public CellReferenceMode CellReferenceMode
		{
			// Stored as a bool where true means R1C1. Any other CellReferenceMode is written as
			// false and reads back as A1.
			get { return ( GetSetting(Tree.SettingID.Reporting.ReportingZ1S1Mode).BoolValue ? CellReferenceMode.R1C1 : CellReferenceMode.A1 ); }
			set { GetSetting(Tree.SettingID.Reporting.ReportingZ1S1Mode).BoolValue = ( value == CellReferenceMode.R1C1 ); }
		}
		/// <summary>
		/// Default report export type. 0 - HTML, 1 - PDF, 2 - MS Excel
		/// </summary>
		public int DefaultReportExportType
		{
			get { return GetSetting(Tree.SettingID.Reporting.Reporting_General_ReportExportType).IntValue; }
			set { GetSetting(Tree.SettingID.Reporting.Reporting_General_ReportExportType).IntValue = value; }
		}
		/// <summary>
		/// Draw fixed splitters or not.
		/// </summary>
		public bool DrawFixedSplitters
		{
			get { return GetSetting(Tree.SettingID.Reporting.Reporting_General_DrawSplitterLine).BoolValue; }
			set { GetSetting(Tree.SettingID.Reporting.Reporting_General_DrawSplitterLine).BoolValue = value; }
		}

		/// <summary>
		/// Writeback behavior of OLAP cells.
		/// </summary>
		public EltaNor.ObjectModel.bridaLor.WritebackBehavior WritebackBehavior
		{
			// The stored int is cast straight to the enum, with no check that it matches a
			// WritebackBehavior member.
			get { return (WritebackBehavior)GetSetting(Tree.SettingID.Reporting.Reporting_General_WritebackBehavior).IntValue; }
			set { GetSetting(Tree.SettingID.Reporting.Reporting_General_WritebackBehavior).IntValue = (int) value; }
		}

		#region EmptyCellInDataRHView

		#region Representation of empty cells in data region reports

		#region ODBO specific (pre 7.x) - obsolete, use RelationalEmptyCellValue
		/// <summary>
		/// Empty data cells are represented as...
		/// False in Display control panel = EmptyCellValue.Undefined
		/// True in Display control panel = EmptyCellValue.Blank
		/// </summary>
		public EmptyCellValue ODBOEmptyDataCellValue
		{
			get
			{
				// The stored text goes through ConvertCellValue, so unknown text reads back as
				// Undefined.
				return ConvertCellValue(GetSetting(Tree.SettingID.Reporting.Reporting_AS_EmptySliceData).StringValue);
			}
			set
			{
				// Writing Undefined stores "0", so it reads back later as Zero.
				GetSetting(Tree.SettingID.Reporting.Reporting_AS_EmptySliceData).StringValue = ConvertCellValue(value); 
			}
		}

		/// <summary>
		/// Empty String data cells are represented as...
		/// False in Display control panel = EmptyCellValue.Empty
		/// True in Display control panel = EmptyCellValue.NA
		/// </summary>
		public EmptyCellValue ODBOEmptyStringCellValue
		{
			get
			{
				// This property has no storage of its own. It returns the data cell value, and its
				// setter does nothing.
				return ODBOEmptyDataCellValue;
			}
			set
			{
			}
		}
		#endregion

		#region Alea specific
		/// <summary>
		/// Empty data cells are represented as...
		/// False in Display control panel = EmptyCellValue.Undefined
		/// True in Display control panel = EmptyCellValue.Blank
		/// </summary>
		public EmptyCellValue AleaEmptyDataCellValue // Alea, pre-Alea
		{
			get
			{
				return ConvertCellValue(GetSetting(Tree.SettingID.Reporting.Reporting_Alea_EmptySliceData).StringValue);
			}
			set
			{
				GetSetting(Tree.SettingID.Reporting.Reporting_Alea_EmptySliceData).StringValue = ConvertCellValue(value); 
			}
		}

		/// <summary>
		/// Empty String data cells are represented as...
		/// False in Display control panel = EmptyCellValue.Empty
		/// True in Display control panel = EmptyCellValue.NA
		/// </summary>
		public EmptyCellValue AleaEmptyStringCellValue
		{
			get
			{
				return ConvertCellValue(GetSetting(Tree.SettingID.Reporting.Reporting_Alea_EmptySliceDataString).StringValue);
			}
			set
			{
				GetSetting(Tree.SettingID.Reporting.Reporting_Alea_EmptySliceDataString).StringValue = ConvertCellValue(value); 
			}
		}
		#endregion

		#region Relational OLAP and Fusionsource specific
		/// <summary>
		/// Empty cells are represented as...
		/// False in Display control panel = EmptyCellValue.Undefined
		/// True in Display control panel = EmptyCellValue.Blank
		/// </summary>
		public EmptyCellValue RelationalEmptyCellValue
		{
			get
			{
				return ConvertCellValue(GetSetting(Tree.SettingID.Reporting.Reporting_RepresentationOfEmptyCells).StringValue);
			}
			set
			{
				GetSetting(Tree.SettingID.Reporting.Reporting_RepresentationOfEmptyCells).StringValue = ConvertCellValue(value); 
			}
		}
		#endregion

		#region SAP specific
		/// <summary>
		/// Empty data cells are represented as...
		/// False in Display control panel = EmptyCellValue.Undefined
		/// True in Display control panel = EmptyCellValue.Blank
		/// </summary>
		public EmptyCellValue SAPEmptyDataCellValue // SAP, SAP Political
		{
			get
			{
				return ConvertCellValue(GetSetting(Tree.SettingID.Reporting.Reporting_SAP_EmptySliceData).StringValue);
			}
			set
			{
				GetSetting(Tree.SettingID.Reporting.Reporting_SAP_EmptySliceData).StringValue = ConvertCellValue(value); 
			}
		}

		/// <summary>
		/// Empty String data cells are represented as...
		/// False in Display control panel = EmptyCellValue.Empty
		/// True in Display control panel = EmptyCellValue.NA
		/// </summary>
		public EmptyCellValue SAPEmptyStringCellValue // SAP, SAP Political
		{
			get
			{
				// This property has no storage of its own. It returns SAPEmptyDataCellValue, and
				// its setter does nothing.
				return SAPEmptyDataCellValue;
			}
			set
			{
			}
		}
		#endregion
		#endregion // Representation of empty cells in data region reports

		#region SAP
		public bool UseHashElementForSAP
		{
			get { return GetSetting(Tree.SettingID.Reporting.Reporting_SAP_UseHashElement).BoolValue; }
			set { GetSetting(Tree.SettingID.Reporting.Reporting_SAP_UseHashElement).BoolValue = value; }
		}
		#endregion SAP

		#region Alea
		/// <summary>
		/// Alea decision -- when to splash zero values
		/// </summary>
		public string AleaZeroValueSplashMode
		{
			get { return GetSetting(Tree.SettingID.Reporting.Reporting_Alea_SplashingZeroValues).StringValue; }
			set { GetSetting(Tree.SettingID.Reporting.Reporting_Alea_SplashingZeroValues).StringValue = value; }
		}
		#endregion Alea

		#endregion  // EmptyCellInDataRHView

		#region SchedulerTask Specific Settings
		/// <summary>
		/// Enable the scheduled tasks protocol or not
		/// </summary>
		public bool EnableScheduledTaskProtocol
		{
			get		{ return GetSetting(Tree.SettingID.Reporting.Reporting_Scheduler_Protocol).BoolValue; }
			set		{ GetSetting(Tree.SettingID.Reporting.Reporting_Scheduler_Protocol).BoolValue = value; }
		}
		/// <summary>
		/// The protocol level
		/// </summary>
		public ScheduledTaskProtocolLevel ScheduledTaskProtocolLevel
		{
            // The stored int is cast straight to the enum, with no check that it matches a
            // ScheduledTaskProtocolLevel member.
            get { return (ScheduledTaskProtocolLevel)GetSetting(Tree.SettingID.Reporting.Reporting_Scheduler_ProtocolLevel).IntValue; }
            set { GetSetting(Tree.SettingID.Reporting.Reporting_Scheduler_ProtocolLevel).IntValue = (int)value; }
		}
		/// <summary>
		/// The protocol limit
		/// </summary>
		public int ScheduledTaskProtocolLimit
		{
			get { return GetSetting(Tree.SettingID.Reporting.Reporting_Scheduler_ProtocolLimit).IntValue; }
			set { GetSetting(Tree.SettingID.Reporting.Reporting_Scheduler_ProtocolLimit).IntValue = value; }
		}
		/// <summary>
		/// Smpt server
		/// </summary>
		public string SchedulerSmtpServer
		{
			get		{ return GetSetting(Tree.SettingID.Reporting.Reporting_Scheduler_SmtpServer).StringValue; }
			set		{ GetSetting(Tree.SettingID.Reporting.Reporting_Scheduler_SmtpServer).StringValue = value; }
		}
		/// <summary>
		/// Smpt port
		/// </summary>
		public int SchedulerSmtpPort
		{
			// The value is passed through as it is stored, with no range check.
			get		{ return GetSetting(Tree.SettingID.Reporting.Reporting_Scheduler_SmtpPort).IntValue; }
			set		{ GetSetting(Tree.SettingID.Reporting.Reporting_Scheduler_SmtpPort).IntValue = value; }
		}
		/// <summary>
		/// Smpt user
		/// </summary>
		public string SchedulerSmtpUser
		{
			get		{ return GetSetting(Tree.SettingID.Reporting.Reporting_Scheduler_SmtpUser).StringValue; }
			set		{ GetSetting(Tree.SettingID.Reporting.Reporting_Scheduler_SmtpUser).StringValue = value; }
		}
		/// <summary>
		/// Smpt password
		/// </summary>
		public string SchedulerSmtpPassword
		{
			// This is stored and returned as plain text, through the same setting object as the
			// other options.
			get		{ return GetSetting(Tree.SettingID.Reporting.Reporting_Scheduler_SmtpPassword).StringValue; }
			set		{ GetSetting(Tree.SettingID.Reporting.Reporting_Scheduler_SmtpPassword).StringValue = value; }
		}
		/// <summary>
		/// Smpt E-Mail Sender Address
		/// </summary>
		public string SchedulerSmtpFrom
		{
			get		{ return GetSetting(Tree.SettingID.Reporting.Reporting_Scheduler_SmtpFrom).StringValue; }
			set		{ GetSetting(Tree.SettingID.Reporting.Reporting_Scheduler_SmtpFrom).StringValue = value; }
		}
		/// <summary>
		/// Root folder for schedulet tasks
		/// </summary>
		public string SchedulerRootFolder
		{
			get
			{
				return GetSetting(Tree.SettingID.Reporting.Reporting_Scheduler_RootFolder).StringValue;
			}
			set
			{
				GetSetting(Tree.SettingID.Reporting.Reporting_Scheduler_RootFolder).StringValue = value;
			}
		}
		/// <summary>
		/// Root folder display name
		/// </summary>
		public string SchedulerRootFolderDisplayName
		{
			get
			{
				return GetSetting(Tree.SettingID.Reporting.Reporting_Scheduler_RootFolderDisplayName).StringValue;
			}
			set
			{
				GetSetting(Tree.SettingID.Reporting.Reporting_Scheduler_RootFolderDisplayName).StringValue = value;
			}
		}
		#endregion // SchedulerTask Specific Settings

		#region Settings Beans

		/// <summary>
		/// Report view settings
		/// </summary>
		public IReportViewSettings ReportView
		{
			// Built on first use and reused after that. It is given the catalog, not this settings
			// object, so it does not share this object's cache.
			get { return _settingsRepView ?? (_settingsRepView = new ReportViewSettings(_catalog)); }
		}
		/// <summary>
		/// Quick view settings
		/// </summary>
		public IQuickViewSettings QuickView
		{
			// Built on first use and reused after that.
			get { return _settingQuickView ?? (_settingQuickView = new QuickViewSettings(_catalog)); }
		}
		/// <summary>
		/// Definiton view settings
		/// </summary>
		public IViewSettings DefinitionView
		{
            // Built on first use and reused after that.
            get { return _settingsDefView ?? (_settingsDefView = new DefinitionViewSettings(_catalog)); }
        }
        /// <summary>
        /// Settings for web services
        /// </summary>
        public IWebServicesSettings WebServices
        {
            // Built on first use and reused after that.
            get { return _settingsWeb ?? ( _settingsWeb = new WebServicesSettings( _catalog ) ); }
        }

		#endregion

		#endregion

		#region Private Dox
		/// <summary>
		/// Read the setting (the locale msi file contains mappings of the settings to the actual
		/// names use to read the setting from the configuration file
		/// </summary>
		/// <param name="id">Setting file key</param>
		/// <returns>Setting</returns>
		private ReportCatalogSetting GetSetting(Guid id)
		{
			ReportCatalogSetting setting;
			// Each ID is looked up and its setting object is built only once per catalog; all
			// later reads and writes go through the same object.
			if (_settings.TryGetValue(id, out setting) == false)
			{
				// Whether a setting is read and written per login is decided once, when it is
				// first used. Adding an ID to the user dependent list has no effect on a setting
				// already in the cache.
				setting = new ReportCatalogSetting(_catalog.DWRoot, id, _userDependentSettings.Contains(id));
				_settings.Add(id, setting);
			}

			return setting;
		}

		/// <summary>
		/// Resolve a variable setting
		/// </summary>
		/// <param name="id">Setting ID</param>
		/// <returns>Variable for group</returns>
        private IVariable ResolveVariableSetting(Guid id)
		{
			var setting	= GetSetting(id);
			// An empty or missing value means no variable is set, so null is returned before any
			// Guid is parsed.
			if (string.IsNullOrEmpty(setting.StringValue))
				return null;
            // The "as" cast gives null if the Common subsystem is not an ICommonSubSystem, and the
            // next line would then fail with a NullReferenceException.
            var common = _catalog.Parent.SubSystems[SubSystemType.Common] as ICommonSubSystem;
            // The stored text must be in Guid format, or the Guid constructor throws a
            // FormatException. The result is whatever the common subsystem's Variables lookup
            // gives for that ID.
            var variable = common.Variables[new Guid(setting.StringValue)];

			return variable;
		}

		private EmptyCellValue ConvertCellValue(string value)
		{
			// Compares ignore case, so "blank" or "BLANK" also map to Blank. Any text not listed
			// here, including null or an empty string, gives Undefined rather than an error.
			if (string.Compare(value, "Blank", true) == 0)
				return EmptyCellValue.Blank;
			else if (string.Compare(value, "NA", true) == 0)
				return EmptyCellValue.NA;
			else if (string.Compare(value, "Space", true) == 0)
				return EmptyCellValue.Space;
			else if (string.Compare(value, "Emptycell", true) == 0)
				return EmptyCellValue.Empty;
			else if (string.Compare(value, "0", true) == 0)
				return EmptyCellValue.Zero;
			else 
				return EmptyCellValue.Undefined;
		}

		/// <summary>
		/// Undefined has no text of its own and is written as "0", the same as Zero. A value stored
		/// as Undefined is therefore read back as Zero, not as Undefined.
		/// </summary>
		private string ConvertCellValue(EmptyCellValue value)
		{
			// The texts here must stay in line with the ones read by the other ConvertCellValue
			// overload, or a written value will not read back as the same EmptyCellValue.
			switch(value)
			{
				case EmptyCellValue.Blank: 
					return "Blank";
				case EmptyCellValue.Empty: 
					return "Emptycell";
				case EmptyCellValue.NA: 
					return "NA";
				case EmptyCellValue.Space: 
					return "Space";
				case EmptyCellValue.Zero: 
					return "0";
				default: 
					return "0";
			}
		}
		#endregion
	}
}
