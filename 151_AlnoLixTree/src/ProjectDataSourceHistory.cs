/*
 * Holds a read-only snapshot of one project data source record. RefreshMember copies each column
 * of a DataRow into a private field, and the public properties only read those fields. Each getter
 * first calls GetMembers from HistoryBase while Loaded is false, so reading any property can
 * trigger loading before the value is returned. Nullable text columns become null, nullable
 * identifier columns become Guid.Empty, and nullable integer columns are kept in IntValue holders
 * that are either set or nulled. The remaining columns are converted without a null check. There
 * are no setters, so within this class the fields change only through RefreshMember.
 */
using System;

namespace AlnoLix.Tree
{
	public class ProjectDataSourceHistory : HistoryBase
	{
		
		private Guid m_ID;
		private Guid m_IDProject;
		private Guid m_IDDatabaseProvider ;
		private string m_Name;
		private string m_Description ;
		private string m_ConnectionString ;
		/// <summary>
		/// The four IntValue fields are created up front so RefreshMember can assign Value or call
		/// SetNull on them rather than replace them.
		/// </summary>
		private IntValue m_ConnectionTimeout = new IntValue(IntValue.DefaultValue,false);
		private string m_DatabasePath ;
		/// <summary>
		/// ClusteringSlag, WebLocalTrans, WinLocalTrans and ProjectContentState are plain ints
		/// because their columns are read without a DBNull check.
		/// </summary>
		private int m_ClusteringSlag;
		private IntValue m_SchemaTSRequest= new IntValue(IntValue.DefaultValue,false);
		private bool m_UseLanguageOfUser;
		private int m_WebLocalTrans;
		private int m_WinLocalTrans ;
		private IntValue m_PlatoPlaceHolder= new IntValue(IntValue.DefaultValue,false);
		private IntValue m_PlatoUIDGeneration = new IntValue(IntValue.DefaultValue,false);
		private string m_XML;
		/// <summary>
		/// Guid.Empty is written into these identifier fields when the column holds DBNull.
		/// </summary>
		private Guid m_IDXMLDefinition ;
		private Guid m_IDDatabaseAuthenticationType ;
		private Guid m_IDDatabaseProviderType;
		private Guid m_IDProjectContent;
		private int m_ProjectContentState;

		internal ProjectDataSourceHistory(DataObjectBase Parent)
			:base(Parent)
		{
		}

		/// <summary>
		/// The row must contain every column named below, because indexing a DataRow by an unknown
		/// column name throws. Name, ClusteringSlag, WebLocalTrans, WinLocalTrans and
		/// ProjectContentState have no DBNull branch, and a string cast or Convert.ToInt32 of
		/// DBNull throws InvalidCastException.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid( dr["ID"]);
			m_IDProject = AlnoLix.Tools.DWConvertion.ToGuid( dr["IDProject"]);
			m_IDDatabaseProvider = AlnoLix.Tools.DWConvertion.ToGuid( dr["IDDatabaseProvider"]);
			m_Name = (string)dr["Name"];
			if (!(dr["Description"] is System.DBNull)) m_Description = (string)dr["Description"]; else m_Description = null;
			if (!(dr["ConnectionString"] is System.DBNull)) m_ConnectionString = (string)dr["ConnectionString"]; else m_ConnectionString = null;
			// A ConnectionTimeout of 30 sets the holder's Value to 30, while DBNull calls SetNull,
			// so a number from an earlier refresh does not survive.
			if (!(dr["ConnectionTimeout"] is System.DBNull)) m_ConnectionTimeout.Value = System.Convert.ToInt32(dr["ConnectionTimeout"]); else m_ConnectionTimeout.SetNull();
			if (!(dr["DatabasePath"] is System.DBNull)) m_DatabasePath = (string)dr["DatabasePath"]; else m_DatabasePath = null;
			m_ClusteringSlag = System.Convert.ToInt32(dr["ClusteringSlag"]);
			if (!(dr["SchemaTSRequest"] is System.DBNull)) m_SchemaTSRequest.Value = System.Convert.ToInt32(dr["SchemaTSRequest"]); else m_SchemaTSRequest.SetNull();
			m_UseLanguageOfUser = AlnoLix.Tools.DWConvertion.ToBoolean(dr["UseLanguageOfUser"]);
			m_WebLocalTrans = System.Convert.ToInt32(dr["WebLocalTrans"]);
			m_WinLocalTrans = System.Convert.ToInt32(dr["WinLocalTrans"]);
			if (!(dr["PlatoPlaceHolder"] is System.DBNull)) m_PlatoPlaceHolder.Value = System.Convert.ToInt32(dr["PlatoPlaceHolder"]); else m_PlatoPlaceHolder.SetNull();
			if (!(dr["PlatoUIDGeneration"] is System.DBNull)) m_PlatoUIDGeneration.Value = System.Convert.ToInt32(dr["PlatoUIDGeneration"]); else m_PlatoUIDGeneration.SetNull();
			if (!(dr["XML"] is System.DBNull)) m_XML = (string)dr["XML"]; else m_XML = null;
			// A DBNull identifier is never passed to ToGuid; the field gets Guid.Empty instead.
			if (!(dr["IDXMLDefinition"] is System.DBNull)) m_IDXMLDefinition = AlnoLix.Tools.DWConvertion.ToGuid( dr["IDXMLDefinition"]); else m_IDXMLDefinition = System.Guid.Empty;
			if (!(dr["IDDatabaseAuthenticationType"] is System.DBNull)) m_IDDatabaseAuthenticationType = AlnoLix.Tools.DWConvertion.ToGuid( dr["IDDatabaseAuthenticationType"]); else m_IDDatabaseAuthenticationType = System.Guid.Empty;
			if (!(dr["IDDatabaseProviderType"] is System.DBNull)) m_IDDatabaseProviderType = AlnoLix.Tools.DWConvertion.ToGuid( dr["IDDatabaseProviderType"]); else m_IDDatabaseProviderType = System.Guid.Empty;
			if (!(dr["IDProjectContent"] is System.DBNull)) m_IDProjectContent = AlnoLix.Tools.DWConvertion.ToGuid( dr["IDProjectContent"]); else m_IDProjectContent = System.Guid.Empty;
			m_ProjectContentState = System.Convert.ToInt32(dr["ProjectContentState"]);
		}

		#region Properties
		public Guid ID
		{
			// Like every getter below, it calls GetMembers only while Loaded is false and then
			// returns the cached field.
			get
			{
				if (!Loaded) GetMembers();
				return m_ID;
			}
		}

		public Guid IDProject
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_IDProject;
			}
		}

		public Guid IDDatabaseProvider
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_IDDatabaseProvider;
			}
		}

		public string Name
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_Name;
			}
		}

		public string Description
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_Description;
			}
		}

		public string ConnectionString
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_ConnectionString;
			}
		}

		/// <summary>
		/// Returns the IntValue holder rather than an int, so a null column stays distinguishable
		/// from a number.
		/// </summary>
		public IntValue ConnectionTimeout
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_ConnectionTimeout;
			}
		}

		public string DatabasePath
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_DatabasePath;
			}
		}

		public int ClusteringSlag
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_ClusteringSlag;
			}
		}

		public IntValue SchemaTSRequest
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_SchemaTSRequest;
			}
		}

		public bool UseLanguageOfUser
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_UseLanguageOfUser;
			}
		}

		public int WebLocalTrans
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_WebLocalTrans;
			}
		}

		public int WinLocalTrans
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_WinLocalTrans;
			}
		}

		public IntValue PlatoPlaceHolder
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_PlatoPlaceHolder;
			}
		}

		public IntValue PlatoUIDGeneration
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_PlatoUIDGeneration;
			}
		}

		public string XML
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_XML;
			}
		}

		public Guid IDXMLDefinition
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_IDXMLDefinition;
			}
		}

		public Guid IDDatabaseAuthenticationType
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_IDDatabaseAuthenticationType;
			}
		}

		public Guid IDDatabaseProviderType
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_IDDatabaseProviderType;
			}
		}

		public Guid IDProjectContent
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_IDProjectContent;
			}
		}

		/// <summary>
		/// ProjectContentState is the last column RefreshMember reads, and it is never nulled
		/// because it has no DBNull branch.
		/// </summary>
		public int ProjectContentState
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_ProjectContentState;
			}
		}
		#endregion

	}
}
