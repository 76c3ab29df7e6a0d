/*
 * Holds one historical version of a project cube attribute record, read from a DataRow.
 * RefreshMember copies each column into a private field. Every public getter first calls the
 * inherited GetMembers while Loaded is false, then returns that field.
 */
using System;
using System.Data;
using AlnoLix.Tools;


namespace AlnoLix.Tree
{
	#region ProjectCubeAttributeHistory
	public class ProjectCubeAttributeHistory : HistoryBase
	{
		private System.Guid m_ID ;
		private System.Guid m_IDProjectAlias ;
		private System.Guid m_IDCube ;
		private string m_CubeName ;
		private System.DateTime m_LastAccess ;
		private int m_DisplayLevel;
		private bool m_IsListResultCache ;
		private System.Guid m_IDProjectCacheType ;
		private string m_RefreshDefinition ;
		private string m_XMLDefaultView ;
		private bool m_IsAttributeCache ;

		internal ProjectCubeAttributeHistory(DataObjectBase Parent) : base(Parent)
		{
		}
		

		/// <summary>
		/// IDCube, CubeName and XMLDefaultView are checked for DBNull and become Guid.Empty or
		/// null. LastAccess, DisplayLevel and RefreshDefinition are cast or converted without that
		/// check, so a DBNull in any of them throws InvalidCastException.
		/// </summary>
		internal override  void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectAlias = DWConvertion.ToGuid(dr["IDProjectAlias"]);
			if(!(dr["IDCube"] is System.DBNull)) 
				m_IDCube = DWConvertion.ToGuid(dr["IDCube"]);
			else
				m_IDCube = System.Guid.Empty;
			if(!(dr["CubeName"] is System.DBNull)) 
				m_CubeName = (string)dr["CubeName"];
			else
				m_CubeName = null;
			m_LastAccess = (System.DateTime)dr["LastAccess"];
			// Convert.ToInt32 accepts any numeric column type, so a short 3 or a decimal 3 both
			// give 3. A fractional value is rounded to the nearest even integer, e.g. 2.5 gives 2.
			m_DisplayLevel = Convert.ToInt32(dr["DisplayLevel"]);
			m_IsListResultCache = DWConvertion.ToBoolean(dr["IsListResultCache"]);
			m_IDProjectCacheType = DWConvertion.ToGuid(dr["IDProjectCacheType"]);
			m_RefreshDefinition = (string)dr["RefreshDefinition"];
			if(!(dr["XMLDefaultView"] is System.DBNull)) 
				m_XMLDefaultView = (string)dr["XMLDefaultView"];
			else
				m_XMLDefaultView = null;
			m_IsAttributeCache = DWConvertion.ToBoolean(dr["IsAttributeCache"]);
		}

		public System.Guid ID
		{
			get
			{
				// Every getter repeats this check, so whichever property is read first on a fresh
				// instance triggers the load.
				if (!Loaded) GetMembers();
				return m_ID;
			}
		}
		public System.Guid IDProjectAlias
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_IDProjectAlias;
			}
		}
		public System.Guid IDCube
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_IDCube;
			}
		}
		public string CubeName
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_CubeName;
			}
		}
		public System.DateTime LastAccess
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_LastAccess;
			}
		}
		public int DisplayLevel
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_DisplayLevel;
			}
		}
		public bool IsListResultCache
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_IsListResultCache;
			}
		}
		public System.Guid IDProjectCacheType
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_IDProjectCacheType;
			}
		}
		public string RefreshDefinition
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_RefreshDefinition;
			}
		}
		public string XMLDefaultView
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_XMLDefaultView;
			}
		}
		public bool IsAttributeCache
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_IsAttributeCache;
			}
		}

	}
	#endregion
}
