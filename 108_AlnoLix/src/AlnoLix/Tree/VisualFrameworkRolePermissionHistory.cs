/*
 * Holds one history snapshot of a role-to-permission link. RefreshMember fills three Guids from a
 * DataRow, and each getter calls GetMembers when Loaded is false before returning its field.
 */
using System;
using AlnoLix.Tree;
using AlnoLix.Collection;
using AlnoLix.Data;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class VisualFrameworkRolePermissionHistory : HistoryBase
	{
		
		internal VisualFrameworkRolePermissionHistory(DataObjectBase Parent):base(Parent)
        {
		}
		
		private System.Guid m_ID;
		
		private System.Guid m_IDRole;
		
		private System.Guid m_IDPermission;
		
		
		
		/// <summary>
		/// All three columns are converted without a DBNull check, so each must hold a value in the
		/// history row.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
			m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
		}
		
		
		
		#region "Database Queries"
		#endregion
		
		#region "Properties"
		
		#region "Lazy Loaded-Properties"
		#endregion
		
		#region "Loaded-Properties"
		
		public System.Guid ID
		{
			get
			{
				if (Loaded == false)
				{
					GetMembers();
				}
				return m_ID;
			}
		}
		
		public System.Guid IDRole
		{
			get
			{
				if (Loaded == false)
				{
					GetMembers();
				}
				return m_IDRole;
			}
		}
		
		public System.Guid IDPermission
		{
			get
			{
				if (Loaded == false)
				{
					GetMembers();
				}
				return m_IDPermission;
			}
		}
		#endregion
		#endregion
	}
}
