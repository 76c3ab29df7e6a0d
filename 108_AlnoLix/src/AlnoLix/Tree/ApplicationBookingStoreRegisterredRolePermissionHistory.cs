/*
 * Holds one history row of three Guids: the row ID, a role permission ID and a registered
 * application ID. RefreshMember copies them from a DataRow by column name, and the fields have no
 * setters. Each getter calls GetMembers while Loaded is false before returning its field, so
 * values are available on first read.
 */
using System;
using System.Data;

namespace AlnoLix.Tree
{
	/// <remarks >
	/// Table Name: DW_MODELREGROLE_PERMISSIONHIST<br />
	/// All primary key members<br />
	/// </remarks>
	public class ApplicationBookingStoreRegisterredRolePermissionHistory : HistoryBase
	{
		#region Class member variables
		private System.Guid m_ID;
		private System.Guid m_IDRolePerm;
		private System.Guid m_IDRegisterredApplication;
		#endregion // Class member variables

		#region CosTreeBase overrides
		internal ApplicationBookingStoreRegisterredRolePermissionHistory (DataObjectBase Parent) : base(Parent)
		{}
		
		/// <summary>
		/// Column names must match the history row exactly; an absent name makes the DataRow
		/// indexer throw.
		/// </summary>
		internal override void RefreshMember(DataRow dr) 
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDRolePerm = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRolePerm"]);
			m_IDRegisterredApplication = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRegisterredApplication"]);
		}
		#endregion // CosTreeBase overrides

		#region Public Members
		/// <summary>
		/// ID
		/// </summary>
		public System.Guid ID
		{
			get
			{
				// Without this load, a fresh instance would return Guid.Empty for every member.
				if(!Loaded)
				{
					GetMembers();
				}
				return m_ID;
			}
		}
		/// <summary>
		/// IDRolePerm
		/// </summary>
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
		/// <summary>
		/// IDRegisterredApplication
		/// </summary>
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
		#endregion // Public Members
	}
}
