/*
 * Holds the three GUIDs of one history row for a registered role permission. RefreshMember copies
 * them from a DataRow, and each getter calls GetMembers first whenever Loaded is false.
 */
using System;
using System.Data;
#pragma warning disable 1591

namespace AlnoLix.Tree
{
	/// <summary>
	/// ProjectRegisterredRolePermissionHistory: Datahistory definition
	/// </summary>
	public class ProjectRegisterredRolePermissionHistory : HistoryBase
	{
		private System.Guid m_ID;
		private System.Guid m_IDRolePerm;
		private System.Guid m_IDRegisterredApplication;


		internal ProjectRegisterredRolePermissionHistory(DataObjectBase Parent) : base(Parent) {}

		/// <summary>
		/// Reads the columns by name with no DBNull check, so the row must contain ID, IDRolePerm
		/// and IDRegisterredApplication, and DWConvertion.ToGuid decides how each value becomes a
		/// Guid.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDRolePerm = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRolePerm"]);
			m_IDRegisterredApplication = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRegisterredApplication"]);
		}

		#region public Members properties

		public System.Guid ID
		{
			get
			{ 
				if(!Loaded)
				{
					GetMembers();
				}
				return m_ID; 
			}
		}
		
		public System.Guid IDRolePerm
		{
			get
			{ 
				if(!Loaded)
				{
					GetMembers();
				}
				return m_IDRolePerm; 
			}
		}
		
		public System.Guid IDRegisterredApplication
		{
			get
			{ 
				if(!Loaded)
				{
					GetMembers();
				}
				return m_IDRegisterredApplication; 
			}
		}
		#endregion
	}
}
