/*
 * Maps one report row to an in-memory tree object: RefreshMember copies a DataRow into private
 * fields, the public properties read and change those fields, and UpdateMember writes them back
 * into a column array laid out by a DataTable. Seven large text and binary columns are loaded
 * apart by LoadLazy and tracked with per-member loaded and changed flags, so unmodified ones can
 * be freed and the changed flags cleared after a write. Guid reference fields resolve to objects
 * through the root's cache, falling back to a factory-made collection filtered by ID. Nine child
 * collections are created on first access and then refreshed, unloaded and saved together.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Collections.Specialized;

using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using Database = AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
/// <summary>
/// One instance per report row; it is built by its parent collection through the protected internal
/// constructor, and most public getters call OnAccess before returning a field.
/// </summary>
public class ReportingReport : DataObjectBase
{
	#region Constants
	/// <summary>
	/// CLASSNAME and OBJECT_TYPE hold the same text; ObjectType and ObjectName both return
	/// OBJECT_TYPE.
	/// </summary>
	internal const string CLASSNAME           = "ReportingReport";
	internal const string OBJECT_TYPE         = "ReportingReport";
	/// <summary>
	/// Returned unchanged by IsSsoMember, so this object type always reports false there.
	/// </summary>
	internal const bool   OBJECTGROUP_SSO     = false;
	/// <summary>
	/// Each MEMBER_ constant is a column name used as the key into DataRow and DataTable column
	/// lookups, so renaming one changes which column is read and written.
	/// </summary>
	internal const string MEMBER_ID                             = "ID";
	internal const string MEMBER_NAME                           = "Name";
	internal const string MEMBER_DESCRIPTION                    = "Description";
	internal const string MEMBER_IDREPORTINGPARENTFOLDER        = "IDReportingParentFolder";
	internal const string MEMBER_IDPROJECTNAMESHAREDSTRING      = "IDProjectNameSharedString";
	internal const string MEMBER_IDREPORTINGREPORTTYPE          = "IDReportingReportType";
	internal const string MEMBER_IDPROJECTLANGUAGEDEFAULT       = "IDProjectLanguageDefault";
	internal const string MEMBER_IDPROJECTSHAREDMEDIA           = "IDProjectSharedMedia";
	internal const string MEMBER_IDREPORTINGPOVAREABACKGROUND   = "IDReportingPOVAreaBackground";
	internal const string MEMBER_REPORTSTREAM                   = "ReportStream";
	internal const string MEMBER_CHILDORDER                     = "ChildOrder";
	internal const string MEMBER_KEYSTREAM                      = "KeyStream";
	internal const string MEMBER_FILESTREAM                     = "FileStream";
	internal const string MEMBER_XMLREPORT                      = "XMLReport";
	internal const string MEMBER_IDXMLREPORTDEFINITION          = "IDXMLReportDefinition";
	internal const string MEMBER_XMLOBJECTREF                   = "XMLObjectRef";
	internal const string MEMBER_IDXMLOBJECTDEFINITION          = "IDXMLObjectDefinition";
	internal const string MEMBER_IDLINKEDREPORT                 = "IDLinkedReport";
	internal const string MEMBER_OLDNAME                        = "OldName";
	internal const string MEMBER_IDREPORTTEMPLATE               = "IDReportTemplate";
	internal const string MEMBER_XMLCONTEXT                     = "XMLContext";
	internal const string MEMBER_IDXMLCONTEXTDEFINITION         = "IDXMLContextDefinition";
	internal const string MEMBER_XMLTEMPLATE                    = "XMLTemplate";
	internal const string MEMBER_IDXMLTEMPLATEDEFINITION        = "IDXMLTemplateDefinition";
	internal const string MEMBER_XMLTEMPLATECONTEXT             = "XMLTemplateContext";
	internal const string MEMBER_IDXMLTEMPLATECONTEXTDEF        = "IDXMLTemplateContextDef";
	internal const string MEMBER_IDPROJECTCONTENT               = "IDProjectContent";
	internal const string MEMBER_PROJECTCONTENTSTATE            = "ProjectContentState";
	internal const string MEMBER_IDPROJECTDESCSHAREDSTRING      = "IDProjectDescSharedString";
	#endregion

	#region Properties
	/// <summary>
	/// The static Property_ accessors expose the column names to code outside the assembly, where
	/// the internal constants cannot be reached.
	/// </summary>
	public static string Property_ID  {
		get { return MEMBER_ID; }
	}
	public static string Property_Name  {
		get { return MEMBER_NAME; }
	}
	public static string Property_Description  {
		get { return MEMBER_DESCRIPTION; }
	}
	public static string Property_IDReportingParentFolder  {
		get { return MEMBER_IDREPORTINGPARENTFOLDER; }
	}
	public static string Property_IDProjectNameSharedString  {
		get { return MEMBER_IDPROJECTNAMESHAREDSTRING; }
	}
	public static string Property_IDReportingReportType  {
		get { return MEMBER_IDREPORTINGREPORTTYPE; }
	}
	public static string Property_IDProjectLanguageDefault  {
		get { return MEMBER_IDPROJECTLANGUAGEDEFAULT; }
	}
	public static string Property_IDProjectSharedMedia  {
		get { return MEMBER_IDPROJECTSHAREDMEDIA; }
	}
	public static string Property_IDReportingPOVAreaBackground  {
		get { return MEMBER_IDREPORTINGPOVAREABACKGROUND; }
	}
	public static string Property_ReportStream  {
		get { return MEMBER_REPORTSTREAM; }
	}
	public static string Property_ChildOrder  {
		get { return MEMBER_CHILDORDER; }
	}
	public static string Property_KeyStream  {
		get { return MEMBER_KEYSTREAM; }
	}
	public static string Property_FileStream  {
		get { return MEMBER_FILESTREAM; }
	}
	public static string Property_XMLReport  {
		get { return MEMBER_XMLREPORT; }
	}
	public static string Property_IDXMLReportDefinition  {
		get { return MEMBER_IDXMLREPORTDEFINITION; }
	}
	public static string Property_XMLObjectRef  {
		get { return MEMBER_XMLOBJECTREF; }
	}
	public static string Property_IDXMLObjectDefinition  {
		get { return MEMBER_IDXMLOBJECTDEFINITION; }
	}
	public static string Property_IDLinkedReport  {
		get { return MEMBER_IDLINKEDREPORT; }
	}
	public static string Property_OldName  {
		get { return MEMBER_OLDNAME; }
	}
	public static string Property_IDReportTemplate  {
		get { return MEMBER_IDREPORTTEMPLATE; }
	}
	public static string Property_XMLContext  {
		get { return MEMBER_XMLCONTEXT; }
	}
	public static string Property_IDXMLContextDefinition  {
		get { return MEMBER_IDXMLCONTEXTDEFINITION; }
	}
	public static string Property_XMLTemplate  {
		get { return MEMBER_XMLTEMPLATE; }
	}
	public static string Property_IDXMLTemplateDefinition  {
		get { return MEMBER_IDXMLTEMPLATEDEFINITION; }
	}
	public static string Property_XMLTemplateContext  {
		get { return MEMBER_XMLTEMPLATECONTEXT; }
	}
	public static string Property_IDXMLTemplateContextDef  {
		get { return MEMBER_IDXMLTEMPLATECONTEXTDEF; }
	}
	public static string Property_IDProjectContent  {
		get { return MEMBER_IDPROJECTCONTENT; }
	}
	public static string Property_ProjectContentState  {
		get { return MEMBER_PROJECTCONTENTSTATE; }
	}
	public static string Property_IDProjectDescSharedString  {
		get { return MEMBER_IDPROJECTDESCSHAREDSTRING; }
	}
	#endregion

	#region Members
	/// <summary>
	/// Lists all 29 column names in the same order as the MEMBER_ constants; a column added to
	/// RefreshMember or UpdateMember should also be added here.
	/// </summary>
	internal override StringCollection DataMembers()
	{
		return new StringCollection {
			MEMBER_ID,
			MEMBER_NAME,
			MEMBER_DESCRIPTION,
			MEMBER_IDREPORTINGPARENTFOLDER,
			MEMBER_IDPROJECTNAMESHAREDSTRING,
			MEMBER_IDREPORTINGREPORTTYPE,
			MEMBER_IDPROJECTLANGUAGEDEFAULT,
			MEMBER_IDPROJECTSHAREDMEDIA,
			MEMBER_IDREPORTINGPOVAREABACKGROUND,
			MEMBER_REPORTSTREAM,
			MEMBER_CHILDORDER,
			MEMBER_KEYSTREAM,
			MEMBER_FILESTREAM,
			MEMBER_XMLREPORT,
			MEMBER_IDXMLREPORTDEFINITION,
			MEMBER_XMLOBJECTREF,
			MEMBER_IDXMLOBJECTDEFINITION,
			MEMBER_IDLINKEDREPORT,
			MEMBER_OLDNAME,
			MEMBER_IDREPORTTEMPLATE,
			MEMBER_XMLCONTEXT,
			MEMBER_IDXMLCONTEXTDEFINITION,
			MEMBER_XMLTEMPLATE,
			MEMBER_IDXMLTEMPLATEDEFINITION,
			MEMBER_XMLTEMPLATECONTEXT,
			MEMBER_IDXMLTEMPLATECONTEXTDEF,
			MEMBER_IDPROJECTCONTENT,
			MEMBER_PROJECTCONTENTSTATE,
			MEMBER_IDPROJECTDESCSHAREDSTRING
		};
	}
	#endregion

	#region TreeParent
	/// <summary>
	/// Created on first read of the Properties property and then reused; UpdateProperties does
	/// nothing while it is still null.
	/// </summary>
	Properties m_Properties;

	#endregion

	#region Data Member
	/// <summary>
	/// Primary key of the row; Identification returns it without calling OnAccess, and Clear does
	/// not reset it.
	/// </summary>
	Guid   m_ID;

	string m_Name;

	string m_Description;

	Guid   m_IDReportingParentFolder;

	Guid   m_IDProjectNameSharedString;

	Guid   m_IDReportingReportType;

	Guid   m_IDProjectLanguageDefault;

	Guid   m_IDProjectSharedMedia;

	Guid   m_IDReportingPOVAreaBackground;

	/// <summary>
	/// Loaded eagerly by RefreshMember, unlike KeyStream and FileStream, which go through the lazy
	/// path.
	/// </summary>
	byte[] m_ReportStream;

	double m_ChildOrder;

	/// <summary>
	/// Lazy member: the value is filled by LoadLazy or a setter, not by RefreshMember.
	/// </summary>
	byte[] m_KeyStream;
	/// <summary>
	/// True once the value has been read from a row or set by a setter; while false the getter
	/// triggers LoadLazyProperties.
	/// </summary>
	bool   m_Lazy_KeyStream;
	/// <summary>
	/// True after a setter stores a new value; it keeps FreeUnchangedLazyProperties from discarding
	/// the value, and UpdateMemberFinished clears it after a write.
	/// </summary>
	bool   m_Changed_KeyStream;

	byte[] m_FileStream;
	bool   m_Lazy_FileStream;
	bool   m_Changed_FileStream;

	string m_XMLReport;
	bool   m_Lazy_XMLReport;
	bool   m_Changed_XMLReport;

	Guid   m_IDXMLReportDefinition;

	string m_XMLObjectRef;
	bool   m_Lazy_XMLObjectRef;
	bool   m_Changed_XMLObjectRef;

	Guid   m_IDXMLObjectDefinition;

	Guid   m_IDLinkedReport;

	string m_OldName;

	Guid   m_IDReportTemplate;

	string m_XMLContext;
	bool   m_Lazy_XMLContext;
	bool   m_Changed_XMLContext;

	Guid   m_IDXMLContextDefinition;

	string m_XMLTemplate;
	bool   m_Lazy_XMLTemplate;
	bool   m_Changed_XMLTemplate;

	Guid   m_IDXMLTemplateDefinition;

	string m_XMLTemplateContext;
	bool   m_Lazy_XMLTemplateContext;
	bool   m_Changed_XMLTemplateContext;

	Guid   m_IDXMLTemplateContextDef;

	Guid   m_IDProjectContent;

	/// <summary>
	/// Stored and copied as a plain int; Clear sets it to 0, and UpdateMember never maps it to
	/// DBNull.
	/// </summary>
	int    m_ProjectContentState;

	Guid   m_IDProjectDescSharedString;

	#endregion

	#region Constructor
	/// <summary>
	/// Only passes Parent and ReadOnly to the base; all fields keep their default values until
	/// RefreshMember or the setters fill them.
	/// </summary>
	protected internal ReportingReport(DataCollectionBase Parent,bool ReadOnly)
		: base(Parent,ReadOnly)
	{
	}
	#endregion

	#region Identification
	/// <summary>
	/// Returns the raw field with no OnAccess call, so it stays usable while other members have not
	/// been read yet.
	/// </summary>
	public override System.Guid Identification()
	{
		return m_ID;
	}

	/// <summary>
	/// Replaces the key directly without CanChange or SetChanged.
	/// </summary>
	internal override void Identification(System.Guid ID)
	{
		m_ID = ID;
	}

	internal override string IdentificationColumn()
	{
		return MEMBER_ID;
	}

	internal override bool IsSsoMember()
	{
		return OBJECTGROUP_SSO;
	}

	internal override bool MultipleParentType()
	{
		return true;
	}

	/// <summary>
	/// Unlike Identification, this calls OnAccess first, because the name comes from the loaded
	/// row.
	/// </summary>
	public override string IdentificationName()
	{
		OnAccess();
		return m_Name;
	}

	public override string ObjectType()
	{
		return OBJECT_TYPE;
	}

	/// <summary>
	/// Static form of ObjectType, usable without an instance.
	/// </summary>
	public static string ObjectName()
	{
		return OBJECT_TYPE;
	}
	#endregion

	#region Refresh Collections
	/// <summary>
	/// Forwards to the Properties object only if it has already been created; otherwise there is
	/// nothing to refresh.
	/// </summary>
	protected override void	UpdateProperties()
	{
		if(m_Properties != null)
			m_Properties.Update();
	}
	/// <summary>
	/// A report with an empty ID never has child collections, since every child getter requires a
	/// non-empty Identification, so it returns early; each collection that exists is forced to
	/// reload.
	/// </summary>
	protected override void	RefreshCollections()
	{
		if(ID == Guid.Empty)
			return;

		if(m_ReportingReportVariables != null)
			m_ReportingReportVariables.ForceRefresh();
		if(m_ReportingReportScripts != null)
			m_ReportingReportScripts.ForceRefresh();
		if(m_ReportingBookReports != null)
			m_ReportingBookReports.ForceRefresh();
		if(m_ReportingBookReportActions != null)
			m_ReportingBookReportActions.ForceRefresh();
		if(m_ReportingReportPrints != null)
			m_ReportingReportPrints.ForceRefresh();
		if(m_ReportingReportUserPermissions != null)
			m_ReportingReportUserPermissions.ForceRefresh();
		if(m_ReportingReportUserSettings != null)
			m_ReportingReportUserSettings.ForceRefresh();
		if(m_ReportingReportRolePermissions != null)
			m_ReportingReportRolePermissions.ForceRefresh();
		if(m_ReportingReportRoleSettings != null)
			m_ReportingReportRoleSettings.ForceRefresh();
	}
	#endregion

	#region Make Name unique
	/// <summary>
	/// Returns true unconditionally for this object type.
	/// </summary>
	protected override bool	MakeNameUnique()
	{
		return true;
	}
	#endregion

	#region Clear
	/// <summary>
	/// Resets every row field, lazy flag and child collection reference so the next access rebuilds
	/// them; m_ID, m_ChildOrder and m_Properties are left as they were.
	/// </summary>
	protected internal override void Clear()
	{
		base.Clear();
		m_Name = null;
		m_Description = null;
		m_IDReportingParentFolder = Guid.Empty;
		m_IDProjectNameSharedString = Guid.Empty;
		m_IDReportingReportType = Guid.Empty;
		m_IDProjectLanguageDefault = Guid.Empty;
		m_IDProjectSharedMedia = Guid.Empty;
		m_IDReportingPOVAreaBackground = Guid.Empty;
		m_ReportStream = null;
		m_KeyStream = null;
		m_FileStream = null;
		m_XMLReport = null;
		m_IDXMLReportDefinition = Guid.Empty;
		m_XMLObjectRef = null;
		m_IDXMLObjectDefinition = Guid.Empty;
		m_IDLinkedReport = Guid.Empty;
		m_OldName = null;
		m_IDReportTemplate = Guid.Empty;
		m_XMLContext = null;
		m_IDXMLContextDefinition = Guid.Empty;
		m_XMLTemplate = null;
		m_IDXMLTemplateDefinition = Guid.Empty;
		m_XMLTemplateContext = null;
		m_IDXMLTemplateContextDef = Guid.Empty;
		m_IDProjectContent = Guid.Empty;
		m_ProjectContentState = 0;
		m_IDProjectDescSharedString = Guid.Empty;
		m_Lazy_KeyStream = false;
		m_Changed_KeyStream = false;
		m_Lazy_FileStream = false;
		m_Changed_FileStream = false;
		m_Lazy_XMLReport = false;
		m_Changed_XMLReport = false;
		m_Lazy_XMLObjectRef = false;
		m_Changed_XMLObjectRef = false;
		m_Lazy_XMLContext = false;
		m_Changed_XMLContext = false;
		m_Lazy_XMLTemplate = false;
		m_Changed_XMLTemplate = false;
		m_Lazy_XMLTemplateContext = false;
		m_Changed_XMLTemplateContext = false;
		m_ReportingReportVariables = null;
		m_ReportingReportScripts = null;
		m_ReportingBookReports = null;
		m_ReportingBookReportActions = null;
		m_ReportingReportPrints = null;
		m_ReportingReportUserPermissions = null;
		m_ReportingReportUserSettings = null;
		m_ReportingReportRolePermissions = null;
		m_ReportingReportRoleSettings = null;
	}
	#endregion

	#region Refreshing
	/// <summary>
	/// Returns true, which enables the LoadLazy and FreeUnchangedLazyProperties path for the seven
	/// lazy members.
	/// </summary>
	internal override bool SupportLazyLoading()
	{
		return true;
	}

	/// <summary>
	/// Copies one row into the eager fields; the seven lazy columns are not read here and their
	/// flags are not touched, so LoadLazy handles them separately.
	/// </summary>
	internal override void	RefreshMember(System.Data.DataRow dr)
	{
		// ID, IDReportingParentFolder, IDReportingReportType, IDProjectLanguageDefault, ChildOrder
		// and ProjectContentState are converted without a DBNull check, so the row is expected to
		// carry values in those columns.
		m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());

		// Nullable text columns map DBNull to null; optional Guid columns below map DBNull to
		// Guid.Empty, the same value UpdateMember turns back into DBNull.
		if(!(dr[MEMBER_NAME] is System.DBNull))
			m_Name = (string)dr[MEMBER_NAME];
		else
			m_Name = null;

		if(!(dr[MEMBER_DESCRIPTION] is System.DBNull))
			m_Description = (string)dr[MEMBER_DESCRIPTION];
		else
			m_Description = null;

		m_IDReportingParentFolder = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGPARENTFOLDER].ToString());

		// For example a DBNull in IDProjectNameSharedString gives Guid.Empty here,
		// ProjectNameSharedString then returns null, and UpdateMember writes DBNull again.
		if(!(dr[MEMBER_IDPROJECTNAMESHAREDSTRING] is System.DBNull))
			m_IDProjectNameSharedString = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTNAMESHAREDSTRING].ToString());
		else
			m_IDProjectNameSharedString = Guid.Empty;

		m_IDReportingReportType = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGREPORTTYPE].ToString());

		m_IDProjectLanguageDefault = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTLANGUAGEDEFAULT].ToString());

		if(!(dr[MEMBER_IDPROJECTSHAREDMEDIA] is System.DBNull))
			m_IDProjectSharedMedia = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTSHAREDMEDIA].ToString());
		else
			m_IDProjectSharedMedia = Guid.Empty;

		if(!(dr[MEMBER_IDREPORTINGPOVAREABACKGROUND] is System.DBNull))
			m_IDReportingPOVAreaBackground = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGPOVAREABACKGROUND].ToString());
		else
			m_IDReportingPOVAreaBackground = Guid.Empty;

		// The byte array from the row is stored as is; a DBNull becomes null.
		if(!(dr[MEMBER_REPORTSTREAM] is System.DBNull))
			m_ReportStream = (byte[])dr[MEMBER_REPORTSTREAM];
		else
			m_ReportStream = null;

		m_ChildOrder = Convert.ToDouble(dr[MEMBER_CHILDORDER]);

		if(!(dr[MEMBER_IDXMLREPORTDEFINITION] is System.DBNull))
			m_IDXMLReportDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLREPORTDEFINITION].ToString());
		else
			m_IDXMLReportDefinition = Guid.Empty;

		if(!(dr[MEMBER_IDXMLOBJECTDEFINITION] is System.DBNull))
			m_IDXMLObjectDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLOBJECTDEFINITION].ToString());
		else
			m_IDXMLObjectDefinition = Guid.Empty;

		if(!(dr[MEMBER_IDLINKEDREPORT] is System.DBNull))
			m_IDLinkedReport = DWConvertion.ToGuid(dr[MEMBER_IDLINKEDREPORT].ToString());
		else
			m_IDLinkedReport = Guid.Empty;

		if(!(dr[MEMBER_OLDNAME] is System.DBNull))
			m_OldName = (string)dr[MEMBER_OLDNAME];
		else
			m_OldName = null;

		if(!(dr[MEMBER_IDREPORTTEMPLATE] is System.DBNull))
			m_IDReportTemplate = DWConvertion.ToGuid(dr[MEMBER_IDREPORTTEMPLATE].ToString());
		else
			m_IDReportTemplate = Guid.Empty;

		if(!(dr[MEMBER_IDXMLCONTEXTDEFINITION] is System.DBNull))
			m_IDXMLContextDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLCONTEXTDEFINITION].ToString());
		else
			m_IDXMLContextDefinition = Guid.Empty;

		if(!(dr[MEMBER_IDXMLTEMPLATEDEFINITION] is System.DBNull))
			m_IDXMLTemplateDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLTEMPLATEDEFINITION].ToString());
		else
			m_IDXMLTemplateDefinition = Guid.Empty;

		if(!(dr[MEMBER_IDXMLTEMPLATECONTEXTDEF] is System.DBNull))
			m_IDXMLTemplateContextDef = DWConvertion.ToGuid(dr[MEMBER_IDXMLTEMPLATECONTEXTDEF].ToString());
		else
			m_IDXMLTemplateContextDef = Guid.Empty;

		if(!(dr[MEMBER_IDPROJECTCONTENT] is System.DBNull))
			m_IDProjectContent = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCONTENT].ToString());
		else
			m_IDProjectContent = Guid.Empty;

		// Convert.ToInt32 likewise tolerates a non-int numeric column type for this state value.
		m_ProjectContentState = Convert.ToInt32(dr[MEMBER_PROJECTCONTENTSTATE]);

		if(!(dr[MEMBER_IDPROJECTDESCSHAREDSTRING] is System.DBNull))
			m_IDProjectDescSharedString = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTDESCSHAREDSTRING].ToString());
		else
			m_IDProjectDescSharedString = Guid.Empty;
	}
	#endregion

	#region Update Member
	/// <summary>
	/// Fills arr at the index of each column in dt, so arr must be at least as long as dt has
	/// columns and the columns may come in any order.
	/// </summary>
	protected override void	UpdateMember(System.Data.DataTable dt,ref object [] arr)
	{
		// Lazy members are loaded first so that their slots receive real values; without this the
		// array would get whatever the fields hold, which is null after
		// FreeUnchangedLazyProperties.
		if(!LazyLoaded())
			LoadLazyProperties(true);
		// IndexOf returns -1 for a missing column, so every MEMBER_ column must exist in dt.
		arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
		arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
		arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
		arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGPARENTFOLDER)] = m_IDReportingParentFolder;
		// Optional Guid references go out as DBNull when empty; for example
		// m_IDProjectNameSharedString == Guid.Empty writes DBNull.Value, any other Guid is written
		// as is.
		if(m_IDProjectNameSharedString != Guid.Empty)
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTNAMESHAREDSTRING)] = m_IDProjectNameSharedString;
		else
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTNAMESHAREDSTRING)] = System.DBNull.Value;
		// Required references are written even when Guid.Empty, with no DBNull mapping.
		arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGREPORTTYPE)] = m_IDReportingReportType;
		arr[dt.Columns.IndexOf(MEMBER_IDPROJECTLANGUAGEDEFAULT)] = m_IDProjectLanguageDefault;
		if(m_IDProjectSharedMedia != Guid.Empty)
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDMEDIA)] = m_IDProjectSharedMedia;
		else
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDMEDIA)] = System.DBNull.Value;
		if(m_IDReportingPOVAreaBackground != Guid.Empty)
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGPOVAREABACKGROUND)] = m_IDReportingPOVAreaBackground;
		else
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGPOVAREABACKGROUND)] = System.DBNull.Value;
		// Strings and byte arrays are assigned directly, so a null field puts null rather than
		// DBNull.Value into the array.
		arr[dt.Columns.IndexOf(MEMBER_REPORTSTREAM)] = m_ReportStream;
		arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder;
		// These lazy values are current here because of the LoadLazyProperties call at the top.
		arr[dt.Columns.IndexOf(MEMBER_KEYSTREAM)] = m_KeyStream;
		arr[dt.Columns.IndexOf(MEMBER_FILESTREAM)] = m_FileStream;
		arr[dt.Columns.IndexOf(MEMBER_XMLREPORT)] = m_XMLReport;
		if(m_IDXMLReportDefinition != Guid.Empty)
			arr[dt.Columns.IndexOf(MEMBER_IDXMLREPORTDEFINITION)] = m_IDXMLReportDefinition;
		else
			arr[dt.Columns.IndexOf(MEMBER_IDXMLREPORTDEFINITION)] = System.DBNull.Value;
		arr[dt.Columns.IndexOf(MEMBER_XMLOBJECTREF)] = m_XMLObjectRef;
		if(m_IDXMLObjectDefinition != Guid.Empty)
			arr[dt.Columns.IndexOf(MEMBER_IDXMLOBJECTDEFINITION)] = m_IDXMLObjectDefinition;
		else
			arr[dt.Columns.IndexOf(MEMBER_IDXMLOBJECTDEFINITION)] = System.DBNull.Value;
		if(m_IDLinkedReport != Guid.Empty)
			arr[dt.Columns.IndexOf(MEMBER_IDLINKEDREPORT)] = m_IDLinkedReport;
		else
			arr[dt.Columns.IndexOf(MEMBER_IDLINKEDREPORT)] = System.DBNull.Value;
		arr[dt.Columns.IndexOf(MEMBER_OLDNAME)] = m_OldName;
		if(m_IDReportTemplate != Guid.Empty)
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTTEMPLATE)] = m_IDReportTemplate;
		else
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTTEMPLATE)] = System.DBNull.Value;
		arr[dt.Columns.IndexOf(MEMBER_XMLCONTEXT)] = m_XMLContext;
		if(m_IDXMLContextDefinition != Guid.Empty)
			arr[dt.Columns.IndexOf(MEMBER_IDXMLCONTEXTDEFINITION)] = m_IDXMLContextDefinition;
		else
			arr[dt.Columns.IndexOf(MEMBER_IDXMLCONTEXTDEFINITION)] = System.DBNull.Value;
		arr[dt.Columns.IndexOf(MEMBER_XMLTEMPLATE)] = m_XMLTemplate;
		if(m_IDXMLTemplateDefinition != Guid.Empty)
			arr[dt.Columns.IndexOf(MEMBER_IDXMLTEMPLATEDEFINITION)] = m_IDXMLTemplateDefinition;
		else
			arr[dt.Columns.IndexOf(MEMBER_IDXMLTEMPLATEDEFINITION)] = System.DBNull.Value;
		arr[dt.Columns.IndexOf(MEMBER_XMLTEMPLATECONTEXT)] = m_XMLTemplateContext;
		if(m_IDXMLTemplateContextDef != Guid.Empty)
			arr[dt.Columns.IndexOf(MEMBER_IDXMLTEMPLATECONTEXTDEF)] = m_IDXMLTemplateContextDef;
		else
			arr[dt.Columns.IndexOf(MEMBER_IDXMLTEMPLATECONTEXTDEF)] = System.DBNull.Value;
		if(m_IDProjectContent != Guid.Empty)
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCONTENT)] = m_IDProjectContent;
		else
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCONTENT)] = System.DBNull.Value;
		arr[dt.Columns.IndexOf(MEMBER_PROJECTCONTENTSTATE)] = m_ProjectContentState;
		if(m_IDProjectDescSharedString != Guid.Empty)
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTDESCSHAREDSTRING)] = m_IDProjectDescSharedString;
		else
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTDESCSHAREDSTRING)] = System.DBNull.Value;
	}
	#endregion

	#region Update Member Finished
	/// <summary>
	/// Runs after a write; clearing only the changed flags leaves the lazy flags set, so the values
	/// stay cached but become eligible for FreeUnchangedLazyProperties.
	/// </summary>
	protected override void	UpdateMemberFinished()
	{
		m_Changed_KeyStream = false;
		m_Changed_FileStream = false;
		m_Changed_XMLReport = false;
		m_Changed_XMLObjectRef = false;
		m_Changed_XMLContext = false;
		m_Changed_XMLTemplate = false;
		m_Changed_XMLTemplateContext = false;
	}
	#endregion

	#region Lazy Loading
	/// <summary>
	/// Fills the seven lazy members from a row only while IsValid; each member is read when it has
	/// not been loaded yet, or again when refresh is true.
	/// </summary>
	protected override void	LoadLazy(System.Data.DataRow dr,bool refresh)
	{
		if(IsValid)
		{
			// The condition reduces to not loaded or refresh; with loaded true and refresh false
			// the member is skipped, which keeps a value set but not yet written. With refresh
			// true it is overwritten and its changed flag cleared, even if a setter changed it.
			if(!m_Lazy_KeyStream || (m_Lazy_KeyStream && refresh != false))
			{
				if(!(dr[MEMBER_KEYSTREAM] is System.DBNull))
					m_KeyStream = (byte[])dr[MEMBER_KEYSTREAM];
				else
					m_KeyStream = null;

				// Marks the member as loaded and unchanged so the getter stops calling
				// LoadLazyProperties for it.
				m_Lazy_KeyStream = true;
				m_Changed_KeyStream = false;
			}
			if(!m_Lazy_FileStream || (m_Lazy_FileStream && refresh != false))
			{
				if(!(dr[MEMBER_FILESTREAM] is System.DBNull))
					m_FileStream = (byte[])dr[MEMBER_FILESTREAM];
				else
					m_FileStream = null;

				m_Lazy_FileStream = true;
				m_Changed_FileStream = false;
			}
			if(!m_Lazy_XMLReport || (m_Lazy_XMLReport && refresh != false))
			{
				if(!(dr[MEMBER_XMLREPORT] is System.DBNull))
					m_XMLReport = (string)dr[MEMBER_XMLREPORT];
				else
					m_XMLReport = null;

				m_Lazy_XMLReport = true;
				m_Changed_XMLReport = false;
			}
			if(!m_Lazy_XMLObjectRef || (m_Lazy_XMLObjectRef && refresh != false))
			{
				if(!(dr[MEMBER_XMLOBJECTREF] is System.DBNull))
					m_XMLObjectRef = (string)dr[MEMBER_XMLOBJECTREF];
				else
					m_XMLObjectRef = null;

				m_Lazy_XMLObjectRef = true;
				m_Changed_XMLObjectRef = false;
			}
			if(!m_Lazy_XMLContext || (m_Lazy_XMLContext && refresh != false))
			{
				if(!(dr[MEMBER_XMLCONTEXT] is System.DBNull))
					m_XMLContext = (string)dr[MEMBER_XMLCONTEXT];
				else
					m_XMLContext = null;

				m_Lazy_XMLContext = true;
				m_Changed_XMLContext = false;
			}
			if(!m_Lazy_XMLTemplate || (m_Lazy_XMLTemplate && refresh != false))
			{
				if(!(dr[MEMBER_XMLTEMPLATE] is System.DBNull))
					m_XMLTemplate = (string)dr[MEMBER_XMLTEMPLATE];
				else
					m_XMLTemplate = null;

				m_Lazy_XMLTemplate = true;
				m_Changed_XMLTemplate = false;
			}
			if(!m_Lazy_XMLTemplateContext || (m_Lazy_XMLTemplateContext && refresh != false))
			{
				if(!(dr[MEMBER_XMLTEMPLATECONTEXT] is System.DBNull))
					m_XMLTemplateContext = (string)dr[MEMBER_XMLTEMPLATECONTEXT];
				else
					m_XMLTemplateContext = null;

				m_Lazy_XMLTemplateContext = true;
				m_Changed_XMLTemplateContext = false;
			}
		}
	}

	/// <summary>
	/// Drops only lazy values that are loaded and unchanged, setting their flag back to false so
	/// the next getter reloads them; values changed by a setter are kept until
	/// UpdateMemberFinished.
	/// </summary>
	protected override void FreeUnchangedLazyProperties(bool recursive)
	{
		if(m_Lazy_KeyStream && !m_Changed_KeyStream)
		{
			m_Lazy_KeyStream = false;
			m_KeyStream = null;
		}
		if(m_Lazy_FileStream && !m_Changed_FileStream)
		{
			m_Lazy_FileStream = false;
			m_FileStream = null;
		}
		if(m_Lazy_XMLReport && !m_Changed_XMLReport)
		{
			m_Lazy_XMLReport = false;
			m_XMLReport = null;
		}
		if(m_Lazy_XMLObjectRef && !m_Changed_XMLObjectRef)
		{
			m_Lazy_XMLObjectRef = false;
			m_XMLObjectRef = null;
		}
		if(m_Lazy_XMLContext && !m_Changed_XMLContext)
		{
			m_Lazy_XMLContext = false;
			m_XMLContext = null;
		}
		if(m_Lazy_XMLTemplate && !m_Changed_XMLTemplate)
		{
			m_Lazy_XMLTemplate = false;
			m_XMLTemplate = null;
		}
		if(m_Lazy_XMLTemplateContext && !m_Changed_XMLTemplateContext)
		{
			m_Lazy_XMLTemplateContext = false;
			m_XMLTemplateContext = null;
		}
		// With recursive set, the unload also reaches every child collection that has already been
		// created; collections never accessed stay null and are skipped.
		if(recursive)
		{
			if(m_ReportingReportVariables != null)
				m_ReportingReportVariables.UnloadLazyProperties(recursive);
			if(m_ReportingReportScripts != null)
				m_ReportingReportScripts.UnloadLazyProperties(recursive);
			if(m_ReportingBookReports != null)
				m_ReportingBookReports.UnloadLazyProperties(recursive);
			if(m_ReportingBookReportActions != null)
				m_ReportingBookReportActions.UnloadLazyProperties(recursive);
			if(m_ReportingReportPrints != null)
				m_ReportingReportPrints.UnloadLazyProperties(recursive);
			if(m_ReportingReportUserPermissions != null)
				m_ReportingReportUserPermissions.UnloadLazyProperties(recursive);
			if(m_ReportingReportUserSettings != null)
				m_ReportingReportUserSettings.UnloadLazyProperties(recursive);
			if(m_ReportingReportRolePermissions != null)
				m_ReportingReportRolePermissions.UnloadLazyProperties(recursive);
			if(m_ReportingReportRoleSettings != null)
				m_ReportingReportRoleSettings.UnloadLazyProperties(recursive);

		}
	}
	#endregion

	#region Child collections UpdateWithChildCollections
	/// <summary>
	/// Saves this report and then its child collections, returning false at the first failed step;
	/// an invalid object returns true without writing anything.
	/// </summary>
	internal override bool UpdateWithChildCollections(bool recursive,bool throwException)
	{
		if(IsValid)
		{
			// Only a checked-out or new report is written itself; otherwise the method goes
			// straight to the children.
			if(IsCheckedout || IsNew)
			{
				if(!Update(throwException))
					return false;
			}
			// Variables, Scripts, BookReportActions and BookReports are saved only when recursive
			// is true, while Prints and the four permission and setting collections are saved
			// whenever they exist; the steps run in this order.
			if(recursive && m_ReportingReportVariables != null)
				if(!m_ReportingReportVariables.UpdateChilds(recursive,throwException))
					return false;
			// recursive is passed on, so a non-recursive call still saves this collection but
			// tells it not to descend.
			if(m_ReportingReportPrints != null)
				if(!m_ReportingReportPrints.UpdateChilds(recursive,throwException))
					return false;
			if(recursive && m_ReportingReportScripts != null)
				if(!m_ReportingReportScripts.UpdateChilds(recursive,throwException))
					return false;
			if(m_ReportingReportRolePermissions != null)
				if(!m_ReportingReportRolePermissions.UpdateChilds(recursive,throwException))
					return false;
			if(m_ReportingReportUserPermissions != null)
				if(!m_ReportingReportUserPermissions.UpdateChilds(recursive,throwException))
					return false;
			if(m_ReportingReportRoleSettings != null)
				if(!m_ReportingReportRoleSettings.UpdateChilds(recursive,throwException))
					return false;
			if(m_ReportingReportUserSettings != null)
				if(!m_ReportingReportUserSettings.UpdateChilds(recursive,throwException))
					return false;
			if(recursive && m_ReportingBookReportActions != null)
				if(!m_ReportingBookReportActions.UpdateChilds(recursive,throwException))
					return false;
			if(recursive && m_ReportingBookReports != null)
				if(!m_ReportingBookReports.UpdateChilds(recursive,throwException))
					return false;
		}
		// Reached when every step succeeded or the object was not valid.
		return true;
	}
	#endregion

	#region Properties
	public System.Guid ID
	{
		get { return m_ID; }
	}

	/// <summary>
	/// The stored parent reference is cast to ReportingReports; OnAccess runs first.
	/// </summary>
	public ReportingReports Parent
	{
		get { OnAccess();  return (ReportingReports)m_Parent; }
	}

	/// <summary>
	/// Each read asks the factory for a new history collection for this report; nothing is cached.
	/// </summary>
	public ReportingReportHistories History
	{
		get {
			ReportingReportHistories histories = this.Root().Factory.CreateReportingReportHistories(this.Root(), this);
			return histories;
		}
	}

	/// <summary>
	/// Created on first read from Root() and initialised with this report, then reused on later
	/// reads.
	/// </summary>
	public Properties Properties
	{
		get
		{
			if(m_Properties == null)
			{
				m_Properties = new Properties(Root());
				m_Properties.Init(this);
			}
			return m_Properties;
		}
	}

	/// <summary>
	/// Plain value setters follow one pattern: optionally call OnAccess when the root allows
	/// setters to refresh, then store and mark the object changed only if CanChange(true) agrees;
	/// otherwise the value is dropped.
	/// </summary>
	public string Name
	{
		get  { OnAccess();  return m_Name; }
		set
		{
			// Loading first makes sure a later refresh of the row does not replace the value set
			// below.
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			// When CanChange returns false the assignment and SetChanged are skipped.
			if(CanChange(true)){
				m_Name = value;
				SetChanged();
			}
		}
	}

	public string Description
	{
		get  { OnAccess();  return m_Description; }
		set
		{
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			if(CanChange(true)){
				m_Description = value;
				SetChanged();
			}
		}
	}

	public Guid IDReportingParentFolder
	{
		get  { OnAccess();  return m_IDReportingParentFolder; }
		set
		{
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			if(CanChange(true)){
				m_IDReportingParentFolder = value;
				SetChanged();
			}
		}
	}

	/// <summary>
	/// Reference getters resolve the stored Guid: Guid.Empty gives null, a cached node of the right
	/// type is returned directly, otherwise a collection is built and filtered on that ID.
	/// </summary>
	public ReportingFolder ReportingParentFolder
	{
		get
		{
			OnAccess();
			if(m_IDReportingParentFolder != Guid.Empty)
			{
				// The cache may hold an object of another type under the same Guid; the type test
				// then fails and the lookup falls through to the database query.
				ITreeBase tNode = Root().Cache.GetObject(m_IDReportingParentFolder);
				if(tNode is ReportingFolder)
					return (ReportingFolder)tNode;

				// The collection is created with no parent and this report's read-only flag; the
				// filter compares against the Guid in upper case.
				ReportingFolders cReportingFolders = this.Root().Factory.CreateReportingFolders(null,IsReadOnly);
				cReportingFolders.Init(WC_PREFIX + "ID='"+m_IDReportingParentFolder.ToString().ToUpper() + "'");
				return cReportingFolders[m_IDReportingParentFolder];
			}
			return null;
		}
	}

	/// <summary>
	/// Reads and writes the raw Guid without OnAccess, CanChange or SetChanged, so a change through
	/// the internal setter is not marked for saving.
	/// </summary>
	public Guid ProjectNameSharedStringID
	{
		get { return m_IDProjectNameSharedString; }
		internal set { m_IDProjectNameSharedString = value; }
	}

	/// <summary>
	/// Optional reference: its setter stores Guid.Empty for null and also for an object from a
	/// different root, instead of failing.
	/// </summary>
	public ProjectSharedString ProjectNameSharedString
	{
		get
		{
			OnAccess();
			if(m_IDProjectNameSharedString != Guid.Empty)
			{
				ITreeBase tNode = Root().Cache.GetObject(m_IDProjectNameSharedString);
				if(tNode is ProjectSharedString)
					return (ProjectSharedString)tNode;

				ProjectSharedStrings cProjectSharedStrings = this.Root().Factory.CreateProjectSharedStrings(null,IsReadOnly);
				cProjectSharedStrings.Init(WC_PREFIX + "ID='"+m_IDProjectNameSharedString.ToString().ToUpper() + "'");
				return cProjectSharedStrings[m_IDProjectNameSharedString];
			}
			return null;
		}
		set
		{
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			if(CanChange(true)){
				if(value != null)
				{
					// Root objects are compared by reference, so an equal-looking object loaded
					// under another root is treated as foreign.
					if(this.Root() == value.Root())
						m_IDProjectNameSharedString = value.Identification();
					else
						m_IDProjectNameSharedString = Guid.Empty;
				}
				else
					m_IDProjectNameSharedString = Guid.Empty;
				SetChanged();
			}
		}
	}

	/// <summary>
	/// Maps m_IDReportingReportType to an enum member by scanning the public static fields of
	/// EReportingReportType for an EnumMetaIdentificationAttribute whose ID matches.
	/// </summary>
	public EReportingReportType ReportingReportTypeEnum
	{
		get
		{
			OnAccess();
			Type enumType = typeof(EReportingReportType);
			System.Reflection.FieldInfo[] fieldInfos = enumType.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
			foreach(System.Reflection.FieldInfo fieldInfo in fieldInfos)
			{
				object []	attrs = fieldInfo.GetCustomAttributes(false);
				for(int i=0; i<attrs.Length; i++)
				{
					// The Guid is turned to upper-case text before comparison, so a match requires
					// the attribute ID to be stored in that same upper-case form.
					if(attrs[i].GetType() == typeof(EnumMetaIdentificationAttribute) && m_IDReportingReportType.ToString().ToUpper() == (((EnumMetaIdentificationAttribute)attrs[i]).ID))
						return ((EReportingReportType)(fieldInfo.GetValue(fieldInfo)));
				}
			}
			// Reached when no enum field carries a matching attribute, including when the Guid is
			// empty.
			return EReportingReportType.Unknown;
		}
		// Looks up the field by the enum value's name, so a numeric value that names no member
		// gives a null fieldInfo and nothing is set.
		set
		{
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			Type enumType = value.GetType();
			System.Reflection.FieldInfo fieldInfo = enumType.GetField(value.ToString(), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
			// CanChange is checked only after fieldInfo is found; a read-only report leaves the
			// Guid untouched.
			if(fieldInfo != null && CanChange(true))
			{
				object []	attrs = fieldInfo.GetCustomAttributes(false);
				for(int i=0; i<attrs.Length; i++)
				{
					if(attrs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
					{
						// new Guid parses the attribute text; text that is not a valid Guid throws
						// a FormatException here.
						m_IDReportingReportType = new Guid(((EnumMetaIdentificationAttribute)attrs[i]).ID);
						SetChanged();
					}
				}
			}
		}
	}

	public Guid ReportingReportTypeID
	{
		get { return m_IDReportingReportType; }
		internal set { m_IDReportingReportType = value; }
	}

	/// <summary>
	/// Required reference: the getter throws EmptyMemberPropertyException when the Guid is empty,
	/// and the setter throws for null or a foreign root instead of clearing the Guid.
	/// </summary>
	public ReportingReportType ReportingReportType
	{
		get
		{
			OnAccess();
			if(m_IDReportingReportType != Guid.Empty)
			{
				ITreeBase tNode = Root().Cache.GetObject(m_IDReportingReportType);
				if(tNode is ReportingReportType)
					return (ReportingReportType)tNode;

				ReportingReportTypes cReportingReportTypes = this.Root().Factory.CreateReportingReportTypes(null,IsReadOnly);
				cReportingReportTypes.Init(WC_PREFIX + "ID='"+m_IDReportingReportType.ToString().ToUpper() + "'");
				return cReportingReportTypes[m_IDReportingReportType];
			}
			else
				throw new EmptyMemberPropertyException(ObjectType() ,Identification() ,"ReportingReportType");
		}
		set
		{
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			if(CanChange(true)){
				if(value != null)
				{
					// A value from another root raises InconsistentMemberPropertyException naming
					// both roots' CosID; SetChanged is reached only after a valid assignment.
					if(this.Root() == value.Root())
						m_IDReportingReportType = value.Identification();
					else
						throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType() ,this.Root().CosID ,value.Root().CosID);
				}
				else
					throw new DWCoreEmptyArgumentException("ReportingReportType");
				SetChanged();
			}
		}
	}

	/// <summary>
	/// Raw Guid access, bypassing the checks and change marking of ProjectLanguageDefault.
	/// </summary>
	public Guid ProjectLanguageDefaultID
	{
		get { return m_IDProjectLanguageDefault; }
		internal set { m_IDProjectLanguageDefault = value; }
	}

	/// <summary>
	/// Required like ReportingReportType: an empty Guid in the getter and null or a foreign root in
	/// the setter all throw.
	/// </summary>
	public ProjectLanguage ProjectLanguageDefault
	{
		get
		{
			OnAccess();
			if(m_IDProjectLanguageDefault != Guid.Empty)
			{
				ITreeBase tNode = Root().Cache.GetObject(m_IDProjectLanguageDefault);
				if(tNode is ProjectLanguage)
					return (ProjectLanguage)tNode;

				ProjectLanguages cProjectLanguages = this.Root().Factory.CreateProjectLanguages(null,IsReadOnly);
				cProjectLanguages.Init(WC_PREFIX + "ID='"+m_IDProjectLanguageDefault.ToString().ToUpper() + "'");
				return cProjectLanguages[m_IDProjectLanguageDefault];
			}
			else
				throw new EmptyMemberPropertyException(ObjectType() ,Identification() ,"ProjectLanguageDefault");
		}
		set
		{
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			if(CanChange(true)){
				if(value != null)
				{
					if(this.Root() == value.Root())
						m_IDProjectLanguageDefault = value.Identification();
					else
						throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType() ,this.Root().CosID ,value.Root().CosID);
				}
				else
					throw new DWCoreEmptyArgumentException("ProjectLanguageDefault");
				SetChanged();
			}
		}
	}

	public Guid ProjectSharedMediaID
	{
		get { return m_IDProjectSharedMedia; }
		internal set { m_IDProjectSharedMedia = value; }
	}

	/// <summary>
	/// Optional reference resolved and set the same way as ProjectNameSharedString.
	/// </summary>
	public ProjectSharedMedia ProjectSharedMedia
	{
		get
		{
			OnAccess();
			if(m_IDProjectSharedMedia != Guid.Empty)
			{
				ITreeBase tNode = Root().Cache.GetObject(m_IDProjectSharedMedia);
				if(tNode is ProjectSharedMedia)
					return (ProjectSharedMedia)tNode;

				ProjectSharedMedias cProjectSharedMedias = this.Root().Factory.CreateProjectSharedMedias(null,IsReadOnly);
				cProjectSharedMedias.Init(WC_PREFIX + "ID='"+m_IDProjectSharedMedia.ToString().ToUpper() + "'");
				return cProjectSharedMedias[m_IDProjectSharedMedia];
			}
			return null;
		}
		set
		{
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			if(CanChange(true)){
				if(value != null)
				{
					if(this.Root() == value.Root())
						m_IDProjectSharedMedia = value.Identification();
					else
						m_IDProjectSharedMedia = Guid.Empty;
				}
				else
					m_IDProjectSharedMedia = Guid.Empty;
				SetChanged();
			}
		}
	}

	public Guid ReportingPOVAreaBackgroundID
	{
		get { return m_IDReportingPOVAreaBackground; }
		internal set { m_IDReportingPOVAreaBackground = value; }
	}

	public ReportingPOVAreaBackground ReportingPOVAreaBackground
	{
		get
		{
			OnAccess();
			if(m_IDReportingPOVAreaBackground != Guid.Empty)
			{
				ITreeBase tNode = Root().Cache.GetObject(m_IDReportingPOVAreaBackground);
				if(tNode is ReportingPOVAreaBackground)
					return (ReportingPOVAreaBackground)tNode;

				ReportingPOVAreaBackgrounds cReportingPOVAreaBackgrounds = this.Root().Factory.CreateReportingPOVAreaBackgrounds(null,IsReadOnly);
				cReportingPOVAreaBackgrounds.Init(WC_PREFIX + "ID='"+m_IDReportingPOVAreaBackground.ToString().ToUpper() + "'");
				return cReportingPOVAreaBackgrounds[m_IDReportingPOVAreaBackground];
			}
			return null;
		}
		set
		{
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			if(CanChange(true)){
				if(value != null)
				{
					if(this.Root() == value.Root())
						m_IDReportingPOVAreaBackground = value.Identification();
					else
						m_IDReportingPOVAreaBackground = Guid.Empty;
				}
				else
					m_IDReportingPOVAreaBackground = Guid.Empty;
				SetChanged();
			}
		}
	}

	/// <summary>
	/// Eager byte array: the getter only calls OnAccess, since RefreshMember already copied it.
	/// </summary>
	public byte[] ReportStream
	{
		get { OnAccess(); return m_ReportStream; }
		set
		{
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			if(CanChange(true)){
				m_ReportStream = value;
				SetChanged();
			}
		}
	}

	/// <summary>
	/// Ordering value copied as is; no range is enforced here.
	/// </summary>
	public double ChildOrder
	{
		get  { OnAccess();  return m_ChildOrder; }
		set
		{
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			if(CanChange(true)){
				m_ChildOrder = value;
				SetChanged();
			}
		}
	}

	/// <summary>
	/// Lazy getter: loads all lazy members through LoadLazyProperties only when this member is not
	/// loaded and LazyLoaded() reports false; otherwise the cached field is returned.
	/// </summary>
	public byte[] KeyStream
	{
		get
		{
			OnAccess();
			// Both tests must be false; if LazyLoaded() is already true the field is returned even
			// while m_Lazy_KeyStream is false.
			if(!m_Lazy_KeyStream && !LazyLoaded())
				LoadLazyProperties(true);
			return m_KeyStream;
		}
		set
		{
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			if(CanChange(true)){
				m_KeyStream = value;
				// Setting both flags keeps the new bytes from being overwritten by a non-refresh
				// LoadLazy and from being freed before the next write.
				m_Lazy_KeyStream = true;
				m_Changed_KeyStream = true;
				SetChanged();
			}
		}
	}

	/// <summary>
	/// Opens the KeyStream column of the coReport row whose IDReport equals m_ID through
	/// GetBlobStream; m_KeyStream and its flags are neither read nor changed.
	/// </summary>
	public System.IO.Stream GetKeyStreamAsBlobStream(Database.BlobAccess access)
	{
		string table = "coReport";
		string column = MEMBER_KEYSTREAM;
		string identifier = "IDReport";
		Stream stream = GetBlobStream(table,column,identifier,m_ID, access);
		return stream;
	}


	/// <summary>
	/// Lazy byte array handled exactly like KeyStream.
	/// </summary>
	public byte[] FileStream
	{
		get
		{
			OnAccess();
			if(!m_Lazy_FileStream && !LazyLoaded())
				LoadLazyProperties(true);
			return m_FileStream;
		}
		set
		{
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			if(CanChange(true)){
				m_FileStream = value;
				m_Lazy_FileStream = true;
				m_Changed_FileStream = true;
				SetChanged();
			}
		}
	}

	/// <summary>
	/// Same as GetKeyStreamAsBlobStream but for the FileStream column.
	/// </summary>
	public System.IO.Stream GetFileStreamAsBlobStream(Database.BlobAccess access)
	{
		string table = "coReport";
		string column = MEMBER_FILESTREAM;
		string identifier = "IDReport";
		Stream stream = GetBlobStream(table,column,identifier,m_ID, access);
		return stream;
	}


	/// <summary>
	/// Lazy text member: read through LoadLazyProperties on first access, kept across
	/// FreeUnchangedLazyProperties once a setter changes it.
	/// </summary>
	public string XMLReport
	{
		get
		{
			OnAccess();
			if(!m_Lazy_XMLReport && !LazyLoaded())
				LoadLazyProperties(true);
			return m_XMLReport;
		}
		set
		{
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			if(CanChange(true)){
				m_XMLReport = value;
				m_Lazy_XMLReport = true;
				m_Changed_XMLReport = true;
				SetChanged();
			}
		}
	}

	public Guid XMLReportDefinitionID
	{
		get { return m_IDXMLReportDefinition; }
		internal set { m_IDXMLReportDefinition = value; }
	}

	/// <summary>
	/// Optional XMLType reference; the other three XML definition properties resolve and set their
	/// Guids the same way.
	/// </summary>
	public XMLType XMLReportDefinition
	{
		get
		{
			OnAccess();
			if(m_IDXMLReportDefinition != Guid.Empty)
			{
				ITreeBase tNode = Root().Cache.GetObject(m_IDXMLReportDefinition);
				if(tNode is XMLType)
					return (XMLType)tNode;

				XMLTypes cXMLTypes = this.Root().Factory.CreateXMLTypes(null,IsReadOnly);
				cXMLTypes.Init(WC_PREFIX + "ID='"+m_IDXMLReportDefinition.ToString().ToUpper() + "'");
				return cXMLTypes[m_IDXMLReportDefinition];
			}
			return null;
		}
		set
		{
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			if(CanChange(true)){
				if(value != null)
				{
					if(this.Root() == value.Root())
						m_IDXMLReportDefinition = value.Identification();
					else
						m_IDXMLReportDefinition = Guid.Empty;
				}
				else
					m_IDXMLReportDefinition = Guid.Empty;
				SetChanged();
			}
		}
	}

	/// <summary>
	/// Lazy text member following the KeyStream pattern.
	/// </summary>
	public string XMLObjectRef
	{
		get
		{
			OnAccess();
			if(!m_Lazy_XMLObjectRef && !LazyLoaded())
				LoadLazyProperties(true);
			return m_XMLObjectRef;
		}
		set
		{
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			if(CanChange(true)){
				m_XMLObjectRef = value;
				m_Lazy_XMLObjectRef = true;
				m_Changed_XMLObjectRef = true;
				SetChanged();
			}
		}
	}

	public Guid XMLObjectDefinitionID
	{
		get { return m_IDXMLObjectDefinition; }
		internal set { m_IDXMLObjectDefinition = value; }
	}

	public XMLType XMLObjectDefinition
	{
		get
		{
			OnAccess();
			if(m_IDXMLObjectDefinition != Guid.Empty)
			{
				ITreeBase tNode = Root().Cache.GetObject(m_IDXMLObjectDefinition);
				if(tNode is XMLType)
					return (XMLType)tNode;

				XMLTypes cXMLTypes = this.Root().Factory.CreateXMLTypes(null,IsReadOnly);
				cXMLTypes.Init(WC_PREFIX + "ID='"+m_IDXMLObjectDefinition.ToString().ToUpper() + "'");
				return cXMLTypes[m_IDXMLObjectDefinition];
			}
			return null;
		}
		set
		{
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			if(CanChange(true)){
				if(value != null)
				{
					if(this.Root() == value.Root())
						m_IDXMLObjectDefinition = value.Identification();
					else
						m_IDXMLObjectDefinition = Guid.Empty;
				}
				else
					m_IDXMLObjectDefinition = Guid.Empty;
				SetChanged();
			}
		}
	}

	public Guid LinkedReportID
	{
		get { return m_IDLinkedReport; }
		internal set { m_IDLinkedReport = value; }
	}

	/// <summary>
	/// Resolves another report by Guid; a foreign-root or null value clears the link to Guid.Empty.
	/// </summary>
	public ReportingReport LinkedReport
	{
		get
		{
			OnAccess();
			if(m_IDLinkedReport != Guid.Empty)
			{
				ITreeBase tNode = Root().Cache.GetObject(m_IDLinkedReport);
				if(tNode is ReportingReport)
					return (ReportingReport)tNode;

				ReportingReports cReportingReports = this.Root().Factory.CreateReportingReports(null,IsReadOnly);
				cReportingReports.Init(WC_PREFIX + "ID='"+m_IDLinkedReport.ToString().ToUpper() + "'");
				return cReportingReports[m_IDLinkedReport];
			}
			return null;
		}
		set
		{
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			if(CanChange(true)){
				if(value != null)
				{
					if(this.Root() == value.Root())
						m_IDLinkedReport = value.Identification();
					else
						m_IDLinkedReport = Guid.Empty;
				}
				else
					m_IDLinkedReport = Guid.Empty;
				SetChanged();
			}
		}
	}

	public string OldName
	{
		get  { OnAccess();  return m_OldName; }
		set
		{
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			if(CanChange(true)){
				m_OldName = value;
				SetChanged();
			}
		}
	}

	public Guid ReportTemplateID
	{
		get { return m_IDReportTemplate; }
		internal set { m_IDReportTemplate = value; }
	}

	/// <summary>
	/// Also a ReportingReport reference, stored in its own column and resolved the same way as
	/// LinkedReport.
	/// </summary>
	public ReportingReport ReportTemplate
	{
		get
		{
			OnAccess();
			if(m_IDReportTemplate != Guid.Empty)
			{
				ITreeBase tNode = Root().Cache.GetObject(m_IDReportTemplate);
				if(tNode is ReportingReport)
					return (ReportingReport)tNode;

				ReportingReports cReportingReports = this.Root().Factory.CreateReportingReports(null,IsReadOnly);
				cReportingReports.Init(WC_PREFIX + "ID='"+m_IDReportTemplate.ToString().ToUpper() + "'");
				return cReportingReports[m_IDReportTemplate];
			}
			return null;
		}
		set
		{
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			if(CanChange(true)){
				if(value != null)
				{
					if(this.Root() == value.Root())
						m_IDReportTemplate = value.Identification();
					else
						m_IDReportTemplate = Guid.Empty;
				}
				else
					m_IDReportTemplate = Guid.Empty;
				SetChanged();
			}
		}
	}

	/// <summary>
	/// Lazy text member following the KeyStream pattern.
	/// </summary>
	public string XMLContext
	{
		get
		{
			OnAccess();
			if(!m_Lazy_XMLContext && !LazyLoaded())
				LoadLazyProperties(true);
			return m_XMLContext;
		}
		set
		{
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			if(CanChange(true)){
				m_XMLContext = value;
				m_Lazy_XMLContext = true;
				m_Changed_XMLContext = true;
				SetChanged();
			}
		}
	}

	public Guid XMLContextDefinitionID
	{
		get { return m_IDXMLContextDefinition; }
		internal set { m_IDXMLContextDefinition = value; }
	}

	public XMLType XMLContextDefinition
	{
		get
		{
			OnAccess();
			if(m_IDXMLContextDefinition != Guid.Empty)
			{
				ITreeBase tNode = Root().Cache.GetObject(m_IDXMLContextDefinition);
				if(tNode is XMLType)
					return (XMLType)tNode;

				XMLTypes cXMLTypes = this.Root().Factory.CreateXMLTypes(null,IsReadOnly);
				cXMLTypes.Init(WC_PREFIX + "ID='"+m_IDXMLContextDefinition.ToString().ToUpper() + "'");
				return cXMLTypes[m_IDXMLContextDefinition];
			}
			return null;
		}
		set
		{
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			if(CanChange(true)){
				if(value != null)
				{
					if(this.Root() == value.Root())
						m_IDXMLContextDefinition = value.Identification();
					else
						m_IDXMLContextDefinition = Guid.Empty;
				}
				else
					m_IDXMLContextDefinition = Guid.Empty;
				SetChanged();
			}
		}
	}

	/// <summary>
	/// Lazy text member following the KeyStream pattern.
	/// </summary>
	public string XMLTemplate
	{
		get
		{
			OnAccess();
			if(!m_Lazy_XMLTemplate && !LazyLoaded())
				LoadLazyProperties(true);
			return m_XMLTemplate;
		}
		set
		{
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			if(CanChange(true)){
				m_XMLTemplate = value;
				m_Lazy_XMLTemplate = true;
				m_Changed_XMLTemplate = true;
				SetChanged();
			}
		}
	}

	public Guid XMLTemplateDefinitionID
	{
		get { return m_IDXMLTemplateDefinition; }
		internal set { m_IDXMLTemplateDefinition = value; }
	}

	public XMLType XMLTemplateDefinition
	{
		get
		{
			OnAccess();
			if(m_IDXMLTemplateDefinition != Guid.Empty)
			{
				ITreeBase tNode = Root().Cache.GetObject(m_IDXMLTemplateDefinition);
				if(tNode is XMLType)
					return (XMLType)tNode;

				XMLTypes cXMLTypes = this.Root().Factory.CreateXMLTypes(null,IsReadOnly);
				cXMLTypes.Init(WC_PREFIX + "ID='"+m_IDXMLTemplateDefinition.ToString().ToUpper() + "'");
				return cXMLTypes[m_IDXMLTemplateDefinition];
			}
			return null;
		}
		set
		{
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			if(CanChange(true)){
				if(value != null)
				{
					if(this.Root() == value.Root())
						m_IDXMLTemplateDefinition = value.Identification();
					else
						m_IDXMLTemplateDefinition = Guid.Empty;
				}
				else
					m_IDXMLTemplateDefinition = Guid.Empty;
				SetChanged();
			}
		}
	}

	/// <summary>
	/// Lazy text member following the KeyStream pattern.
	/// </summary>
	public string XMLTemplateContext
	{
		get
		{
			OnAccess();
			if(!m_Lazy_XMLTemplateContext && !LazyLoaded())
				LoadLazyProperties(true);
			return m_XMLTemplateContext;
		}
		set
		{
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			if(CanChange(true)){
				m_XMLTemplateContext = value;
				m_Lazy_XMLTemplateContext = true;
				m_Changed_XMLTemplateContext = true;
				SetChanged();
			}
		}
	}

	public Guid XMLTemplateContextDefID
	{
		get { return m_IDXMLTemplateContextDef; }
		internal set { m_IDXMLTemplateContextDef = value; }
	}

	public XMLType XMLTemplateContextDef
	{
		get
		{
			OnAccess();
			if(m_IDXMLTemplateContextDef != Guid.Empty)
			{
				ITreeBase tNode = Root().Cache.GetObject(m_IDXMLTemplateContextDef);
				if(tNode is XMLType)
					return (XMLType)tNode;

				XMLTypes cXMLTypes = this.Root().Factory.CreateXMLTypes(null,IsReadOnly);
				cXMLTypes.Init(WC_PREFIX + "ID='"+m_IDXMLTemplateContextDef.ToString().ToUpper() + "'");
				return cXMLTypes[m_IDXMLTemplateContextDef];
			}
			return null;
		}
		set
		{
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			if(CanChange(true)){
				if(value != null)
				{
					if(this.Root() == value.Root())
						m_IDXMLTemplateContextDef = value.Identification();
					else
						m_IDXMLTemplateContextDef = Guid.Empty;
				}
				else
					m_IDXMLTemplateContextDef = Guid.Empty;
				SetChanged();
			}
		}
	}

	/// <summary>
	/// Raw Guid access without OnAccess or change marking, as for the other ID properties.
	/// </summary>
	public Guid ProjectContentID
	{
		get { return m_IDProjectContent; }
		internal set { m_IDProjectContent = value; }
	}

	public ProjectContent ProjectContent
	{
		get
		{
			OnAccess();
			if(m_IDProjectContent != Guid.Empty)
			{
				ITreeBase tNode = Root().Cache.GetObject(m_IDProjectContent);
				if(tNode is ProjectContent)
					return (ProjectContent)tNode;

				ProjectContents cProjectContents = this.Root().Factory.CreateProjectContents(null,IsReadOnly);
				cProjectContents.Init(WC_PREFIX + "ID='"+m_IDProjectContent.ToString().ToUpper() + "'");
				return cProjectContents[m_IDProjectContent];
			}
			return null;
		}
		set
		{
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			if(CanChange(true)){
				if(value != null)
				{
					if(this.Root() == value.Root())
						m_IDProjectContent = value.Identification();
					else
						m_IDProjectContent = Guid.Empty;
				}
				else
					m_IDProjectContent = Guid.Empty;
				SetChanged();
			}
		}
	}

	/// <summary>
	/// Eager int value; any int is accepted by the setter.
	/// </summary>
	public int ProjectContentState
	{
		get  { OnAccess();  return m_ProjectContentState; }
		set
		{
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			if(CanChange(true)){
				m_ProjectContentState = value;
				SetChanged();
			}
		}
	}

	public Guid ProjectDescSharedStringID
	{
		get { return m_IDProjectDescSharedString; }
		internal set { m_IDProjectDescSharedString = value; }
	}

	/// <summary>
	/// Optional shared-string reference, resolved and set like ProjectNameSharedString but stored
	/// in its own column.
	/// </summary>
	public ProjectSharedString ProjectDescSharedString
	{
		get
		{
			OnAccess();
			if(m_IDProjectDescSharedString != Guid.Empty)
			{
				ITreeBase tNode = Root().Cache.GetObject(m_IDProjectDescSharedString);
				if(tNode is ProjectSharedString)
					return (ProjectSharedString)tNode;

				ProjectSharedStrings cProjectSharedStrings = this.Root().Factory.CreateProjectSharedStrings(null,IsReadOnly);
				cProjectSharedStrings.Init(WC_PREFIX + "ID='"+m_IDProjectDescSharedString.ToString().ToUpper() + "'");
				return cProjectSharedStrings[m_IDProjectDescSharedString];
			}
			return null;
		}
		set
		{
			if(this.Root().AllowSetterToRefreshMember) 	OnAccess();
			if(CanChange(true)){
				if(value != null)
				{
					if(this.Root() == value.Root())
						m_IDProjectDescSharedString = value.Identification();
					else
						m_IDProjectDescSharedString = Guid.Empty;
				}
				else
					m_IDProjectDescSharedString = Guid.Empty;
				SetChanged();
			}
		}
	}

	#endregion

	#region Child collections

	#region ReportingReportVariables
	/// <summary>
	/// Cached child collection; it stays null until first read with a non-empty ID and is reset by
	/// Clear.
	/// </summary>
	ReportingReportVariables m_ReportingReportVariables;
	public ReportingReportVariables ReportingReportVariables
	{
		get
		{
			// With an empty Identification nothing is created and the getter returns null, so
			// callers must handle null for an unsaved report without an ID.
			if(m_ReportingReportVariables == null && Identification() != Guid.Empty)
			{
				m_ReportingReportVariables = this.Root().Factory.CreateReportingReportVariables(this,IsReadOnly);
				// The second Init argument is !IsNew, so a new report's collection is initialised
				// with false and an existing one with true.
				m_ReportingReportVariables.Init(WC_PREFIX + "IDReportingReport='" + Identification().ToString().ToUpper() + "'",!IsNew);
			}
			return m_ReportingReportVariables;
		}
	}
	#endregion

	#region ReportingReportScripts
	ReportingReportScripts m_ReportingReportScripts;
	public ReportingReportScripts ReportingReportScripts
	{
		get
		{
			if(m_ReportingReportScripts == null && Identification() != Guid.Empty)
			{
				m_ReportingReportScripts = this.Root().Factory.CreateReportingReportScripts(this,IsReadOnly);
				m_ReportingReportScripts.Init(WC_PREFIX + "IDReportingReport='" + Identification().ToString().ToUpper() + "'",!IsNew);
			}
			return m_ReportingReportScripts;
		}
	}
	#endregion

	#region ReportingBookReports
	ReportingBookReports m_ReportingBookReports;
	public ReportingBookReports ReportingBookReports
	{
		get
		{
			if(m_ReportingBookReports == null && Identification() != Guid.Empty)
			{
				m_ReportingBookReports = this.Root().Factory.CreateReportingBookReports(this,IsReadOnly);
				m_ReportingBookReports.Init(WC_PREFIX + "IDReportingReport='" + Identification().ToString().ToUpper() + "'",!IsNew);
			}
			return m_ReportingBookReports;
		}
	}
	#endregion

	#region ReportingBookReportActions
	ReportingBookReportActions m_ReportingBookReportActions;
	public ReportingBookReportActions ReportingBookReportActions
	{
		get
		{
			if(m_ReportingBookReportActions == null && Identification() != Guid.Empty)
			{
				m_ReportingBookReportActions = this.Root().Factory.CreateReportingBookReportActions(this,IsReadOnly);
				m_ReportingBookReportActions.Init(WC_PREFIX + "IDReportingReport='" + Identification().ToString().ToUpper() + "'",!IsNew);
			}
			return m_ReportingBookReportActions;
		}
	}
	#endregion

	#region ReportingReportPrints
	ReportingReportPrints m_ReportingReportPrints;
	public ReportingReportPrints ReportingReportPrints
	{
		get
		{
			if(m_ReportingReportPrints == null && Identification() != Guid.Empty)
			{
				m_ReportingReportPrints = this.Root().Factory.CreateReportingReportPrints(this,IsReadOnly);
				m_ReportingReportPrints.Init(WC_PREFIX + "IDReportingReport='" + Identification().ToString().ToUpper() + "'",!IsNew);
			}
			return m_ReportingReportPrints;
		}
	}
	#endregion

	#region ReportingReportUserPermissions
	/// <summary>
	/// The four permission and setting collections filter on IDFolderReport, while the other five
	/// filter on IDReportingReport.
	/// </summary>
	ReportingReportUserPermissions m_ReportingReportUserPermissions;
	public ReportingReportUserPermissions ReportingReportUserPermissions
	{
		get
		{
			if(m_ReportingReportUserPermissions == null && Identification() != Guid.Empty)
			{
				m_ReportingReportUserPermissions = this.Root().Factory.CreateReportingReportUserPermissions(this,IsReadOnly);
				// Filter shape: WC_PREFIX followed by IDFolderReport='<upper-case ID>'.
				m_ReportingReportUserPermissions.Init(WC_PREFIX + "IDFolderReport='" + Identification().ToString().ToUpper() + "'",!IsNew);
			}
			return m_ReportingReportUserPermissions;
		}
	}
	#endregion

	#region ReportingReportUserSettings
	ReportingReportUserSettings m_ReportingReportUserSettings;
	public ReportingReportUserSettings ReportingReportUserSettings
	{
		get
		{
			if(m_ReportingReportUserSettings == null && Identification() != Guid.Empty)
			{
				m_ReportingReportUserSettings = this.Root().Factory.CreateReportingReportUserSettings(this,IsReadOnly);
				m_ReportingReportUserSettings.Init(WC_PREFIX + "IDFolderReport='" + Identification().ToString().ToUpper() + "'",!IsNew);
			}
			return m_ReportingReportUserSettings;
		}
	}
	#endregion

	#region ReportingReportRolePermissions
	ReportingReportRolePermissions m_ReportingReportRolePermissions;
	public ReportingReportRolePermissions ReportingReportRolePermissions
	{
		get
		{
			if(m_ReportingReportRolePermissions == null && Identification() != Guid.Empty)
			{
				m_ReportingReportRolePermissions = this.Root().Factory.CreateReportingReportRolePermissions(this,IsReadOnly);
				m_ReportingReportRolePermissions.Init(WC_PREFIX + "IDFolderReport='" + Identification().ToString().ToUpper() + "'",!IsNew);
			}
			return m_ReportingReportRolePermissions;
		}
	}
	#endregion

	#region ReportingReportRoleSettings
	ReportingReportRoleSettings m_ReportingReportRoleSettings;
	public ReportingReportRoleSettings ReportingReportRoleSettings
	{
		get
		{
			if(m_ReportingReportRoleSettings == null && Identification() != Guid.Empty)
			{
				m_ReportingReportRoleSettings = this.Root().Factory.CreateReportingReportRoleSettings(this,IsReadOnly);
				m_ReportingReportRoleSettings.Init(WC_PREFIX + "IDFolderReport='" + Identification().ToString().ToUpper() + "'",!IsNew);
			}
			return m_ReportingReportRoleSettings;
		}
	}
	#endregion

	#endregion

	#region Security
	/// <summary>
	/// Returns null for a null UserOrGroup; otherwise builds a read-only Permissions collection
	/// limited to the IDs returned by GetReportPermissions for this report, the object permission
	/// type and that user or group.
	/// </summary>
	public Permissions GetEffectivePermissions(AuthorizationObject UserOrGroup,bool WhatIf)
	{
		// Returning null here differs from the empty-result case below, which yields an empty
		// collection.
		if(UserOrGroup == null)
			return null;

		string filter = string.Empty;

		Permissions cPermissions = this.Root().Factory.CreatePermissions(this,true);

		// All Guids are passed as upper-case strings; WhatIf is handed through unchanged.
		DataTable dt = this.Root().Data.GetReportPermissions(Identification().ToString().ToUpper() ,AlnoLix.Tree.PermissionTypeID.ObjectPermission.ToString().ToUpper(),UserOrGroup.Identification().ToString().ToUpper(),WhatIf);

		try
		{
			StringBuilder filterBuilder = new StringBuilder();
			// Joins one ID clause per row with or; two rows A and B give <prefix>ID='A' or
			// <prefix>ID='B'.
			foreach(DataRow dr in dt.Rows)
			{
				string preFilter = WC_PREFIX + "ID='" + dr[MEMBER_ID].ToString().ToUpper() + "'";
				if(filterBuilder.Length > 0)
					filterBuilder.Append(" or ");
				filterBuilder.Append(preFilter);
			}
			filter = filterBuilder.ToString();
		}
		finally
		{
			// The table is disposed whether or not building the filter threw.
			if(dt != null)
				dt.Dispose();
		}

		// An empty result gives the always-false predicate 0=1, so Init loads no rows instead of
		// being given an empty filter.
		if(filter.Length <= 0)
			filter = "0=1";

		cPermissions.Init(filter);
		return cPermissions;
	}

	/// <summary>
	/// Same as the user or group overload but queries GetReportRolePermissions, with the role ID
	/// passed before the permission type.
	/// </summary>
	public Permissions GetEffectivePermissions(ReportingRole Role,bool WhatIf)
	{
		if(Role == null)
			return null;

		string filter = string.Empty;

		Permissions cPermissions = this.Root().Factory.CreatePermissions(this,true);
		// Argument order differs from GetReportPermissions: report, role, permission type, then
		// WhatIf.
		DataTable dt = this.Root().Data.GetReportRolePermissions(Identification().ToString().ToUpper() ,Role.Identification().ToString().ToUpper(), AlnoLix.Tree.PermissionTypeID.ObjectPermission.ToString().ToUpper(),WhatIf);

		try
		{
			StringBuilder filterBuilder = new StringBuilder();
			foreach(DataRow dr in dt.Rows)
			{
				string preFilter = WC_PREFIX + "ID='" + dr[MEMBER_ID].ToString().ToUpper() + "'";
				if(filterBuilder.Length > 0)
					filterBuilder.Append(" or ");
				filterBuilder.Append(preFilter);
			}
			filter = filterBuilder.ToString();
		}
		finally
		{
			if(dt != null)
				dt.Dispose();
		}

		if(filter.Length <= 0)
			filter = "0=1";

		cPermissions.Init(filter);
		return cPermissions;
	}

	/// <summary>
	/// Builds a new, uncached collection of this report's user permissions for one authorization
	/// object; a null User gives null.
	/// </summary>
	public ReportingReportUserPermissions GetUserPermissions(AuthorizationObject User)
	{
		if(User == null)
			return null;

		ReportingReportUserPermissions cReportPermissions = this.Root().Factory.CreateReportingReportUserPermissions(this,IsReadOnly);

		// For report R and user U the filter is (<prefix>IDFolderReport='R') and
		// (<prefix>IDAuthorizationObject='U'), both in upper case.
		string filter = "(" + WC_PREFIX + "IDFolderReport='" + Identification().ToString().ToUpper() + "') and (" + WC_PREFIX + "IDAuthorizationObject='"+User.Identification().ToString().ToUpper()+"')";

		cReportPermissions.Init(filter);
		return cReportPermissions;
	}

	/// <summary>
	/// A null Source gives null; otherwise the setting value comes from GetReportSetting with both
	/// IDs in upper case.
	/// </summary>
	public string GetInheritedSetting(Setting Source)
	{
		if(Source == null)
			return null;
		else
			return Root().Data.GetReportSetting(this.Identification().ToString().ToUpper(), Source.Identification().ToString().ToUpper());
	}

	/// <summary>
	/// A null Source gives false without querying.
	/// </summary>
	public bool GetInheritedPermission(Permission Source)
	{
		if(Source == null)
			return false;
		else
			return Root().Data.HasReportPermission(this.Identification().ToString().ToUpper(), Source.Identification().ToString().ToUpper());
	}

	/// <summary>
	/// Same query as the Permission overload, taking the Guid directly; Guid.Empty is passed on as
	/// is.
	/// </summary>
	public bool GetInheritedPermission(Guid PermissionID)
	{
		return Root().Data.HasReportPermission(this.Identification().ToString().ToUpper(), PermissionID.ToString().ToUpper());
	}
	#endregion

	#region Dependents
	/// <summary>
	/// The three dependency queries pass this report's Guid and return whatever string array the
	/// data layer produces.
	/// </summary>
	public string[] GetDependentReportIDs()
	{
		return Root().Data.GetDependentReportIDs(this.Identification());
	}
	public string[] GetDependentBookIDs()
	{
		return Root().Data.GetDependentBookIDs(this.Identification());
	}
	public string[] GetDependentScheduleIDs()
	{
		return Root().Data.GetDependentScheduleIDsForReport(this.Identification());
	}
	#endregion

	#region Custom Select Methods for Child Collections
	/// <summary>
	/// Returns this report's variables narrowed by extra filters, or the cached child collection
	/// when no filter is given.
	/// </summary>
	public ReportingReportVariables SelectReportingReportVariables(SelectionFilters filters)
	{
		string filter = string.Empty;
		if(filters != null)
			filter = filters.ToString();
		// Null filters or an empty filter string return the cached property, which is null when
		// Identification is empty.
		if(filter.Length <= 0)
			return ReportingReportVariables;

		// The filtered collection has no parent, is not read-only and is not cached, so each call
		// builds a new one.
		ReportingReportVariables cReportingReportVariables = this.Root().Factory.CreateReportingReportVariables(null,false);
		string fixedFilter = WC_PREFIX + "IDReportingReport='" + Identification().ToString().ToUpper() + "'";
		// For filters F the result is <prefix>IDReportingReport='<upper-case ID>' AND (F); the
		// brackets keep an or inside F from escaping the report restriction.
		cReportingReportVariables.Init(fixedFilter + " AND (" + filter + ")");
		return cReportingReportVariables;
	}
	#endregion
}
}
