/*
 * Holds one history record of a role–permission link as three Guids read from a DataRow. Each
 * property first calls the inherited GetMembers when Loaded is false, so the values are filled
 * lazily.
 */
using System;
using System.Data;

namespace AlnoLix.Tree
{
	public class ModelRolePermissionHistory : HistoryBase
	{
		#region Member Variables
		private System.Guid	m_ID;
		private System.Guid	m_IDRole;
		private System.Guid	m_IDPermission;
			
		#endregion
		internal ModelRolePermissionHistory(DataObjectBase Parent) : base(Parent)
		{
		}
		#region Internal Functions
	
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			
				// The row must contain the ID, IDRole and IDPermission columns, or the DataRow
				// indexer throws.
				m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
				m_IDRole = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRole"]);
				m_IDPermission = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDPermission"]);
			
			
		}
		#endregion
		#region Properties

		public System.Guid ID
		{
			get
			{
				if (!Loaded)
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
				if (!Loaded)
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
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDPermission;
			}
		}
			
		#endregion
	}
}
