/*
 * Value sets for repository metadata: account and booking kinds, object and database states,
 * project, reporting, setting, SSO and user-interface element kinds, and image formats. Most sets
 * start with Unknown = 0, so a zeroed or unassigned field reads as Unknown. EReasonType,
 * ObjectStatus, ObjectDatabaseStatus, WebServicesRepositoryMode and ESubSystem instead default to
 * their first named member. Members without an explicit value number on from the one before, so
 * inserting or reordering members shifts every later value.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

using Contracts = ZalneZa.Repository.Contracts;

using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Common;
using ZalneZa.Common.Security;

namespace ZalneZa.Repository.Metadata.Objects
{
	public enum EApplicationAccountProperty
	{
		Unknown = 0,
		Assets,
		Liabilities,
		Expenses,
		Revenue,
	}

	public enum EApplicationBookingType
	{
		Unknown = 0,
		Company,
		Group,
		Segment,
		Template,
		CompanySegment,
		GroupSegment,
		CarryForward,
		TemplateGroup,
		TemplateCompany,
		RecurringCompany,
		RecurringGroup,
	}

	public enum EReasonType
	{
		Normal = 0,
		Deleted,
		Checkedout,
		Inserted,
	}

	/// <summary>
	/// Each member takes its value from the matching EReasonType, so Normal, Deleted, Checkedout
	/// and Inserted are 0 to 3 in both enums and a cast between them keeps the meaning. Changing an
	/// EReasonType value also changes the value this data contract carries.
	/// </summary>
	[System.Runtime.Serialization.DataContract]
	public enum ObjectStatus
	{
		[System.Runtime.Serialization.EnumMember]
		Normal = EReasonType.Normal,
		[System.Runtime.Serialization.EnumMember]
		Deleted = EReasonType.Deleted,
		[System.Runtime.Serialization.EnumMember]
		Checkedout = EReasonType.Checkedout,
		[System.Runtime.Serialization.EnumMember]
		Inserted = EReasonType.Inserted,
		/// <summary>
		/// Invalid is a literal 4, right after Inserted. It has no EReasonType counterpart, so
		/// casting it to EReasonType gives a value with no name.
		/// </summary>
		[System.Runtime.Serialization.EnumMember]
		Invalid = 4,
	}

	/// <summary>
	/// Values follow declaration order. The database states are 0 to 7, LocalNew is 8, LocalDeleted
	/// 9 and Invalid 10, so a default value is DatabaseNormal.
	/// </summary>
	public enum ObjectDatabaseStatus
	{
		DatabaseNormal,
		DatabaseCheckedoutByCurrentUser,
		DatabaseCheckedoutByOtherUser,
		DatabaseMarkedDeletedByCurrentUser,
		DatabaseMarkedDeletedByOtherUser,
		DatabaseNewByCurrentUser,
		DatabaseNewByOtherUser,
		DatabaseUnknown,

		LocalNew,
		LocalDeleted,

		Invalid,
	}

	public enum ProjectContentState
	{
		Unknown = 0,
		Original,
		Modified,
	}

	/// <summary>
	/// All is 0, so an unset mode reads as All rather than Selected or Single.
	/// </summary>
	public enum WebServicesRepositoryMode
	{
		All = 0,
		Selected,
		Single,
	}

	public enum EDashboardCollapsingDirectionType
	{
		Unknown = 0,
		None,
		Top,
		Left,
		Bottom,
		Right,
	}

	public enum EDatabaseAuthenticationType
	{
		Unknown = 0,
		Basic,
		Existingconnection,
		Windows,
		Kerberos,
		HTTP,
		DorverenSSO,
		DorverenFederationServices,
	}

	public enum EMetaDataType
	{
		Unknown = 0,
		Datetime,
		Float,
		Integer,
		String,
	}

	public enum EMetaTableType
	{
		Unknown = 0,
		Combined,
		Map,
		Object,
		Schema,
		SchemaMap,
		Second,
		Test,
		Type,
		ChildObject,
		Store,
	}

	/// <summary>
	/// Values skip 5 and 9. AleaPermission is pinned to 6 and DashboardPermission to 10, so
	/// VisualFrameworkPermission is 7, ApplicationDataPermission 8, ModelingServicePermission 11
	/// and DataLinkPermission 12.
	/// </summary>
	public enum EPermissionType
	{
		Unknown = 0,
		RepositoryPermission,
		ReportCatalogPermission,
		ObjectPermission,
		ProjectPermission,
		AleaPermission = 6,
		VisualFrameworkPermission,
		ApplicationDataPermission,
		DashboardPermission = 10,
		ModelingServicePermission,
		DataLinkPermission,
	}

	public enum EProjectCacheType
	{
		Unknown = 0,
		All,
		Group,
		Role,
		User,
	}

	public enum EProjectListType
	{
		Unknown = 0,
		onVisionClientList,
		OLAPList,
		MDXList,
		SQLList,
		StringHierarchyList,
		SerductList,
		RelationalList,
		BISList,
		LogicBloxNativeList,
		CustomList,
		SliceList,
	}

	public enum EProjectMediaType
	{
		Unknown = 0,
		Animation,
		Icon,
		Movie,
		Picture,
		Sound,
	}

	/// <summary>
	/// Values follow declaration order, from Reportname at 1 to DashboardWidgetTemplateName at 41.
	/// A kind appended at the end keeps every existing value, while one inserted earlier shifts all
	/// that follow.
	/// </summary>
	public enum EProjectSharedStringType
	{
		Unknown = 0,
		Reportname,
		Foldername,
		POVname,
		VisualFrameworkString,
		BookFolderName,
		BookName,
		ScheduleName,
		ObjectDescription,
		DashboardFolderName,
		DashboardName,
		DashboardThemeName,
		DashboardWidgetName,
		ContentConnectionName,
		ApplicationProcessName,
		StringHierarchyMember,
		ModelName,
		CubeName,
		DimensionName,
		DimensionAttributeName,
		HierarchyViewName,
		PropertyListName,
		PropertyListValue,
		HierarchyName,
		HierarchyDescription,
		DimensionDescription,
		DimensionAttributeDescription,
		CubeDescription,
		ReportDescription,
		FolderDescription,
		BookDescription,
		BookFolderDescription,
		ScheduleDescription,
		DashboardDescription,
		DashboardFolderDescription,
		ContentConnectionDescription,
		DashboardThemeDescription,
		DashboardWidgetDescription,
		ApplicationProcessDescription,
		DashboardWidgetTemplateDescription,
		DashboardWidgetNetworkName,
		DashboardWidgetTemplateName,
	}

	public enum EProjectStatusType
	{
		Unknown = 0,
		Normal,
		Offline,
		NotConfigured,
		PartiallyConfigured,
		Corrupted,
		Importing,
		NotSoaCompliant,
	}

	/// <summary>
	/// IStorage reports its Type with this enum, and Repository, at 1, is the only named kind
	/// besides Unknown.
	/// </summary>
	public enum EProjectStorageType
	{
		Unknown = 0,
		Repository,
	}

	public enum EReportingBookFolderType
	{
		Unknown = 0,
		Standard,
		ScheduleBound,
	}

	public enum EReportingBookReportType
	{
		Unknown = 0,
		Standard,
		Cover,
		Commentary,
		Toc,
		BurstControl,
	}

	public enum EReportingBookType
	{
		Unknown = 0,
		Standard,
		ScheduleBound,
		SingleReportBound,
	}

	public enum EReportingFolderType
	{
		Unknown = 0,
		StandardFolder,
		StyleReportFolder,
		TemplateFolder,
		PlainLinkedFolder,
		PlainLocalFolder,
	}

	public enum EReportingReportType
	{
		Unknown = 0,
		onVisionReport,
		AdHocReport,
		ReportLink,
		onVisionAdHocReport,
		ExcelReport,
		ExcelReportTemplate,
		TemplateReport,
		StyleReport,
		AleaViewReport,
		RelationalAdHocReport,
		ReportSnapshot,
		DatalinkAdHocReport,
	}

	public enum EReportingScheduleDeliveryType
	{
		Unknown = 0,
		Email,
		Print,
		FileSystem,
	}

	public enum EReportingScheduleFormatType
	{
		Unknown = 0,
		Html,
		Pdf,
		Xls,
		XlsValue,
		Xls2007,
		Xls2007Value,
		PowerPoint,
		Image,
	}

	public enum EReportingScheduleResultType
	{
		Unknown = 0,
		Success,
		Failed,
		Terminated,
	}

	public enum EReportingScriptEvent
	{
		Unknown = 0,
		OpenReporting,
		CloseReporting,
		NamedScript,
		OpenReportView,
		OpenReportDesign,
	}

	public enum EReportingScriptLanguage
	{
		Unknown = 0,
		jScript,
		vbScript,
	}

	public enum EReportingType
	{
		Unknown = 0,
		ApplicationStudio,
		OfficePlus,
	}

	public enum ESettingAuthenticationLevel
	{
		Unknown = 0,
		Independent,
		All,
		User,
		EveryLevel,
	}

	public enum ESettingDataType
	{
		Unknown = 0,
		String,
		Int,
		Boolean,
		Directory,
	}

	public enum ESettingType
	{
		Unknown = 0,
		Global,
		Reporting,
		ReportingReport,
		Project,
		Application,
		VisualFramework,
		GlobalSecurity,
		/// <summary>
		/// ReportingFolder is pinned to 9 after GlobalSecurity at 7, leaving 8 unnamed. Dashboard
		/// follows at 10.
		/// </summary>
		ReportingFolder = 9,
		Dashboard,
	}

	public enum ESsoPropertyDataType
	{
		Unknown = 0,
		String,
		Xml,
		Binary,
	}

	/// <summary>
	/// There is no Unknown member. Reporting is 0, so a default ESubSystem reads as Reporting, and
	/// the last member, List, is 19.
	/// </summary>
	public enum ESubSystem
	{
		Reporting = 0,
		ModelingService,
		StringHierarchy,
		Project,
		SharedMedia,
		Internal,
		ALEA,
		DashboardFramework,
		Variable,
		VisualFramework,
		SSO,
		DatabaseSource,
		Security,
		Global,
		ReportingBook,
		ApplicationData,
		SharedString,
		DataLink,
		Storage,
		List,
	}

	public enum EVisualFrameworkStatusBarItemType
	{
		Unknown = 0,
		Date,
		Time,
		Text,
		Progress,
	}

	public enum EVisualFrameworkToolBarItemType
	{
		Unknown = 0,
		Button,
	}

	#region Image Types
	/// <summary>
	/// Unknown is 0, and the six formats run from Bitmap at 1 to Svg at 6.
	/// </summary>
	public enum ProjectSharedMediaImageType
	{
		Unknown = 0,
		Bitmap, 
		Gif,
		Icon, 
		Jpeg,
		Png,
		Svg
	}
	#endregion

}
