/*
 * Read-only snapshot of a reporting folder at one history version. RefreshMember copies a
 * DataRow's columns into private fields, and each property getter calls GetMembers while Loaded is
 * false before returning its field. Nullable ID columns come back as Guid.Empty and nullable text
 * as null. Properties builds a new PropertiesHistory for the parent object at this record's
 * StampVersion each time it is read.
 */
namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using ZalneZa.Common.Application;
	using AlnoLix.Framework;
	using AlnoLix.Security;
	using AlnoLix.Tools;

	/// <summary>
	/// There are no setters; the fields change only through RefreshMember.
	/// </summary>
	public class ReportingFolderHistory : HistoryBase
	{
		#region Private Members
			private Guid			m_ID;
			private Guid			m_IDReportingParentFolder;
			private string			m_Name;
			private Guid			m_IDProjectLanguage;
			private string			m_Description;
			private Guid			m_IDProjectNameSharedString;
			private Guid			m_IDReporting;
			private double			m_ChildOrder;
			private Guid			m_IDReportingPOVAreaBackground;
			private bool			m_IsAdhoc;
			private bool			m_IsListDependent;
			private bool			m_IsPrivate;
			private bool			m_IsTemplate;
			private Guid			m_IDReportingFolderType;
			private Guid			m_IDProjectContent;
			private int				m_ProjectContentState;
			private Guid			m_IDProjectDescSharedString;
		#endregion // Private Members
		#region Lifecyle
		
		internal ReportingFolderHistory(DataObjectBase Parent):base(Parent)
		{

		}
		#endregion // Lifecycle
		#region Public/Protected/Internal/Private Methods
		/// <summary>Return the 'Properties' link to the object.</summary>
		public PropertiesHistory Properties { get { PropertiesHistory t = new PropertiesHistory(this.Root()); t.Init(Parent(), StampVersion); return t; } }
		#region RefreshMember
		internal override void RefreshMember(DataRow dr)
		{
			m_ID	= DWConvertion.ToGuid(dr["ID"]);
			if(!(dr["IDReportingParentFolder"] is System.DBNull))
			{
				m_IDReportingParentFolder	= DWConvertion.ToGuid(dr["IDReportingParentFolder"]);
			}
			else
			{
				m_IDReportingParentFolder = Guid.Empty;
			}
			if(!(dr["Name"] is System.DBNull))
			{
				m_Name	= (String)dr["Name"];
			}
			else
			{
				m_Name = null;
			}
			m_IDProjectLanguage	= DWConvertion.ToGuid(dr["IDProjectLanguage"]);
			if(!(dr["Description"] is System.DBNull))
			{
				m_Description	= (String)dr["Description"];
			}
			else
			{
				m_Description = null;
			}
			if(!(dr["IDProjectNameSharedString"] is System.DBNull))
			{
				m_IDProjectNameSharedString	= DWConvertion.ToGuid(dr["IDProjectNameSharedString"]);
			}
			else
			{
				m_IDProjectNameSharedString = Guid.Empty;
			}
			if(!(dr["IDReporting"] is System.DBNull))
			{
				m_IDReporting	= DWConvertion.ToGuid(dr["IDReporting"]);
			}
			else
			{
				m_IDReporting = Guid.Empty;
			}
			m_ChildOrder	= Convert.ToDouble(dr["ChildOrder"]);
			if(!(dr["IDReportingPOVAreaBackground"] is System.DBNull))
			{
				m_IDReportingPOVAreaBackground	= DWConvertion.ToGuid(dr["IDReportingPOVAreaBackground"]);
			}
			else
			{
				m_IDReportingPOVAreaBackground = Guid.Empty;
			}
			m_IsAdhoc	= DWConvertion.ToBoolean(dr["IsAdhoc"]);
			m_IsListDependent	= DWConvertion.ToBoolean(dr["IsListDependent"]);
			m_IsPrivate	= DWConvertion.ToBoolean(dr["IsPrivate"]);
			m_IsTemplate	= DWConvertion.ToBoolean(dr["IsTemplate"]);
			m_IDReportingFolderType	= DWConvertion.ToGuid(dr["IDReportingFolderType"]);
			if(!(dr["IDProjectContent"] is System.DBNull))
			{
				m_IDProjectContent	= DWConvertion.ToGuid(dr["IDProjectContent"]);
			}
			else
			{
				m_IDProjectContent = Guid.Empty;
			}
			// ProjectContentState has no DBNull branch, unlike IDProjectContent just above it.
			m_ProjectContentState	= Convert.ToInt32(dr["ProjectContentState"]);
			if(!(dr["IDProjectDescSharedString"] is System.DBNull))
			{
				m_IDProjectDescSharedString	= DWConvertion.ToGuid(dr["IDProjectDescSharedString"]);
			}
			else
			{
				m_IDProjectDescSharedString = Guid.Empty;
			}
		}
		#endregion // RefreshMember
		#endregion // Public/Protected/Internal/Private Methods
		#region Public Properties
		
		/// <summary>Return History ID value of version ID.</summary>
		public Guid ID			{ get { if (!Loaded) GetMembers(); return m_ID; } }
		
		/// <summary>Return the ReportingParentFolder ID value.</summary>
		public Guid IDReportingParentFolder	{ get { if (!Loaded) GetMembers(); return m_IDReportingParentFolder; } }
		
		/// <summary>Return the Name value.</summary>
		public string Name	{ get { if (!Loaded) GetMembers(); return m_Name; } }
		
		/// <summary>Return the ProjectLanguage ID value.</summary>
		public Guid IDProjectLanguage	{ get { if (!Loaded) GetMembers(); return m_IDProjectLanguage; } }
		
		/// <summary>Return the Description value.</summary>
		public string Description	{ get { if (!Loaded) GetMembers(); return m_Description; } }
		
		/// <summary>Return the ProjectNameSharedString ID value.</summary>
		public Guid IDProjectNameSharedString	{ get { if (!Loaded) GetMembers(); return m_IDProjectNameSharedString; } }
		
		/// <summary>Return the Reporting ID value.</summary>
		public Guid IDReporting	{ get { if (!Loaded) GetMembers(); return m_IDReporting; } }
		
		/// <summary>Return the ChildOrder value.</summary>
		public double ChildOrder	{ get { if (!Loaded) GetMembers(); return m_ChildOrder; } }
		
		/// <summary>Return the ReportingPOVAreaBackground ID value.</summary>
		public Guid IDReportingPOVAreaBackground	{ get { if (!Loaded) GetMembers(); return m_IDReportingPOVAreaBackground; } }
		
		/// <summary>Return the IsAdhoc value.</summary>
		public bool IsAdhoc	{ get { if (!Loaded) GetMembers(); return m_IsAdhoc; } }
		
		/// <summary>Return the IsListDependent value.</summary>
		public bool IsListDependent	{ get { if (!Loaded) GetMembers(); return m_IsListDependent; } }
		
		/// <summary>Return the IsPrivate value.</summary>
		public bool IsPrivate	{ get { if (!Loaded) GetMembers(); return m_IsPrivate; } }
		
		/// <summary>Return the IsTemplate value.</summary>
		public bool IsTemplate	{ get { if (!Loaded) GetMembers(); return m_IsTemplate; } }
		
		/// <summary>Return the ReportingFolderType ID value.</summary>
		public Guid IDReportingFolderType	{ get { if (!Loaded) GetMembers(); return m_IDReportingFolderType; } }
		
		/// <summary>Return the ProjectContent ID value.</summary>
		public Guid IDProjectContent	{ get { if (!Loaded) GetMembers(); return m_IDProjectContent; } }
		
		/// <summary>Return the ProjectContentState value.</summary>
		public int ProjectContentState	{ get { if (!Loaded) GetMembers(); return m_ProjectContentState; } }
		
		/// <summary>Return the ProjectDescSharedString ID value.</summary>
		public Guid IDProjectDescSharedString	{ get { if (!Loaded) GetMembers(); return m_IDProjectDescSharedString; } }
		#endregion // Public Properties

	}
}
