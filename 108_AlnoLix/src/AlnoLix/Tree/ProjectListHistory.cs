using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using System;
using System.ServiceModel;
using System.Data;

namespace AlnoLix.Tree
{	
	/// <summary>
	/// This object contains a the History of one ProjectList.
	/// </summary>
	public class ProjectListHistory : HistoryBase
	{

		/// <summary>
		/// The fields mirror the ProjectList row at one history stamp and are filled only by
		/// RefreshMember.
		/// </summary>
		System.Guid m_ID;
		System.Guid m_IDProjectListType;
		System.Guid m_IDProject;
		string m_Name;
		string m_Description;
		bool m_IsGlobal;
		byte[] m_Stream;
		string m_XML;
		System.Guid m_IDXMLDefinition;
		string m_XMLObjectRef;
		System.Guid m_IDXMLObjectDefinition;
		string m_OwnerID;
		string m_OldName;
		System.Guid m_IDStringHierarchy;
		System.Guid m_IDProjectContent;
		int m_ProjectContentState;

		internal ProjectListHistory(DataObjectBase Parent) : base(Parent){}

		/// <summary>
		/// The History of the Properties of the Parent ProjectList
		/// </summary>
		public PropertiesHistory Properties
		{
			get
			{
				// The properties history is built fresh on each access, filtered by the parent and
				// by this entry's StampVersion.
				PropertiesHistory objHistories = new PropertiesHistory(this.Root());
				objHistories.Init(this.Parent(), StampVersion);
				return objHistories;
			}
		}


		/// <summary>
		/// The ID, IDProjectListType, IDProject, Name, IsGlobal and ProjectContentState columns are
		/// read without a DBNull check, so a null in any of them throws. Nullable columns become
		/// null for strings and the stream, or Guid.Empty for IDs.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectListType = DWConvertion.ToGuid(dr["IDProjectListType"]);
			m_IDProject = DWConvertion.ToGuid(dr["IDProject"]);
			m_Name = (string)dr["Name"];
			if (!(dr["Description"] is System.DBNull))
				m_Description = (string)dr["Description"];
			else
				m_Description = null;
			m_IsGlobal = DWConvertion.ToBoolean(dr["IsGlobal"]);
			if (!(dr["Stream"] is System.DBNull))
				m_Stream = (byte[])dr["Stream"];
			else
				m_Stream = null;
			if (!(dr["XML"] is System.DBNull))
				m_XML = (string)dr["XML"];
			else
				m_XML = null;
			if (!(dr["IDXMLDefinition"] is System.DBNull))
				m_IDXMLDefinition = DWConvertion.ToGuid(dr["IDXMLDefinition"]);
			else
				m_IDXMLDefinition = Guid.Empty;
			if (!(dr["XMLObjectRef"] is System.DBNull))
				m_XMLObjectRef = (string)dr["XMLObjectRef"];
			else
				m_XMLObjectRef = null;
			if (!(dr["IDXMLObjectDefinition"] is System.DBNull))
				m_IDXMLObjectDefinition = DWConvertion.ToGuid(dr["IDXMLObjectDefinition"]);
			else
				m_IDXMLObjectDefinition = Guid.Empty;
			if (!(dr["OwnerID"] is System.DBNull))
				m_OwnerID = (string)dr["OwnerID"];
			else
				m_OwnerID = null;
			if (!(dr["OldName"] is System.DBNull))
				m_OldName = (string)dr["OldName"];
			else
				m_OldName = null;
			if (!(dr["IDStringHierarchy"] is System.DBNull))
				m_IDStringHierarchy = DWConvertion.ToGuid(dr["IDStringHierarchy"]);
			else
				m_IDStringHierarchy = Guid.Empty;
			if (!(dr["IDProjectContent"] is System.DBNull))
				m_IDProjectContent = DWConvertion.ToGuid(dr["IDProjectContent"]);
			else
				m_IDProjectContent = Guid.Empty;
			// Convert.ToInt32 throws on DBNull, so the column must always hold a value.
			m_ProjectContentState = Convert.ToInt32(dr["ProjectContentState"]);
		}

		/// <summary>
		/// Unique Identification of the ProjectList
		/// </summary>
		public System.Guid ID
		{
			get
			{
				// Every getter loads the members on first use, so reading any single property
				// fills all of them.
				if(!Loaded) GetMembers();
				return m_ID;
			}
		}
		/// <summary>
		/// Identification of the type of the ProjectList
		/// </summary>
		public System.Guid IDProjectListType
		{
			get
			{
				if(!Loaded) GetMembers();
				return m_IDProjectListType;
			}
		}
		/// <summary>
		/// Identification of the Project of the ProjectList
		/// </summary>
		public System.Guid IDProject
		{
			get
			{
				if(!Loaded) GetMembers();
				return m_IDProject;
			}
		}
		/// <summary>
		/// Name of the ProjectList
		/// </summary>
		public string Name
		{
			get
			{
				if(!Loaded) GetMembers();
				return m_Name;
			}
		}
		/// <summary>
		/// Description of the ProjectList
		/// </summary>
		public string Description
		{
			get
			{
				if(!Loaded) GetMembers();
				return m_Description;
			}
		}
		/// <summary>
		/// Global flag of the ProjectList
		/// </summary>
		public bool IsGlobal
		{
			get
			{
				if(!Loaded) GetMembers();
				return m_IsGlobal;
			}
		}
		/// <summary>
		/// Stream of the ProjectList
		/// </summary>
		public byte[] Stream
		{
			get
			{
				if(!Loaded) GetMembers();
				return m_Stream;
			}
		}
		/// <summary>
		/// XML of the ProjectList
		/// </summary>
		public string XML
		{
			get
			{
				if(!Loaded) GetMembers();
				return m_XML;
			}
		}
		/// <summary>
		/// Identification of the XML definition of the ProjectList
		/// </summary>
		public System.Guid IDXMLDefinition
		{
			get
			{
				if(!Loaded) GetMembers();
				return m_IDXMLDefinition;
			}
		}
		/// <summary>
		/// XML object reference of the ProjectList
		/// </summary>
		public string XMLObjectRef
		{
			get
			{
				if(!Loaded) GetMembers();
				return m_XMLObjectRef;
			}
		}
		/// <summary>
		/// Identification of the XML object definition of the ProjectList
		/// </summary>
		public System.Guid IDXMLObjectDefinition
		{
			get
			{
				if(!Loaded) GetMembers();
				return m_IDXMLObjectDefinition;
			}
		}
		/// <summary>
		/// Owner of the ProjectList
		/// </summary>
		public string OwnerID
		{
			get
			{
				if(!Loaded) GetMembers();
				return m_OwnerID;
			}
		}
		/// <summary>
		/// Old name of the ProjectList
		/// </summary>
		public string OldName
		{
			get
			{
				if(!Loaded) GetMembers();
				return m_OldName;
			}
		}
		/// <summary>
		/// Identification of the string hierarchy of the ProjectList
		/// </summary>
		public System.Guid IDStringHierarchy
		{
			get
			{
				if(!Loaded) GetMembers();
				return m_IDStringHierarchy;
			}
		}
		/// <summary>
		/// Identification of the project content of the ProjectList
		/// </summary>
		public System.Guid IDProjectContent
		{
			get
			{
				if(!Loaded) GetMembers();
				return m_IDProjectContent;
			}
		}
		/// <summary>
		/// Member Variable of the ProjectList
		/// </summary>
		public int ProjectContentState
		{
			get
			{
				if(!Loaded) GetMembers();
				return m_ProjectContentState;
			}
		}
	}
}
