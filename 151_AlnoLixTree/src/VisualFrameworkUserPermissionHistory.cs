	/*
	 * Holds one history row of a visual framework user permission as four GUIDs; RefreshMember
	 * copies them from a DataRow, and each property calls GetMembers first while Loaded is false,
	 * so values load on first read.
	 */
	using System;
	using System.Data;
	using AlnoLix.Tools;
	using AlnoLix.ServerConnect;
	using API = AlnoLix.ServerAPI;
	using LAPI = AlnoLix.LogAPI;
	using AlnoLix.Resource; //Resx.GetString
	
	namespace AlnoLix.Tree
	{
		/// <summary>History class for VisualFrameworkUserPermission</summary>
		public class VisualFrameworkUserPermissionHistory : HistoryBase
		{
			#region Members
			private System.Guid m_ID;
			private System.Guid m_IDPermission;
			private System.Guid m_IDAuthorizationObject;
			private System.Guid m_IDProjectOrModel;
			#endregion
			
			#region constructors
			internal VisualFrameworkUserPermissionHistory(DataObjectBase Parent) : base(Parent)
			{
			}
			#endregion
			
			#region public methods
			/// <summary>
			/// The row must contain the ID, IDPermission, IDAuthorizationObject and
			/// IDProjectOrModel columns; each value is converted with DWConvertion.ToGuid.
			/// </summary>
			internal override void RefreshMember(DataRow dr)
			{
				m_ID = DWConvertion.ToGuid(dr["ID"]);
				m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
				m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
				m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
			}
			
			public System.Guid ID
			{
				get {if(!Loaded) GetMembers(); return m_ID;}
			}
			public System.Guid IDPermission
			{
				get {if(!Loaded) GetMembers(); return m_IDPermission;}
			}
			public System.Guid IDAuthorizationObject
			{
				get {if(!Loaded) GetMembers(); return m_IDAuthorizationObject;}
			}
			public System.Guid IDProjectOrModel
			{
				get {if(!Loaded) GetMembers(); return m_IDProjectOrModel;}
			}
			#endregion
		}
	}
