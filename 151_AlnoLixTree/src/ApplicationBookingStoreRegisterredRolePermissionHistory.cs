/*
 * Holds one history record linking a role permission to a registered application, filled from a
 * data row by RefreshMember. Each property calls the inherited GetMembers while Loaded is false
 * before returning its field.
 */
using System;
using System.Data;
namespace AlnoLix.Tree
{
	//{begin} User can add attribute here
	//{end} User can add attribute here
	public  class ApplicationBookingStoreRegisterredRolePermissionHistory : HistoryBase
	{
		#region Attributes of this class
		private Guid m_ID;
		private Guid m_IDRolePerm;
		private Guid m_IDRegisterredApplication;
		#endregion
		internal ApplicationBookingStoreRegisterredRolePermissionHistory(DataObjectBase Parent) : base (Parent)
		{
		}
		/// <summary>
		/// All three columns go through DWConvertion.ToGuid; none is treated as optional here.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDRolePerm = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRolePerm"]);
			m_IDRegisterredApplication = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRegisterredApplication"]);
		}
		#region Properties of this class
		public Guid ID 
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
		public Guid IDRolePerm 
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
		public Guid IDRegisterredApplication 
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
