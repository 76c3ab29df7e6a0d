/*
 * Holds three Guid columns of one history row, copied from a DataRow by RefreshMember. Each
 * property calls the inherited GetMembers when Loaded is false, then returns its field.
 */
using System.Data ;
using AlnoLix.ServerAPI ;
using AlnoLix.Tools ;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for ReportingRegisterredRolePermissionHistory.
	/// </summary>
	public class ReportingRegisterredRolePermissionHistory : HistoryBase
	{
		private System.Guid				m_ID;

		private System.Guid				m_IDRolePerm;

		private System.Guid				m_IDRegisterredApplication;

		internal ReportingRegisterredRolePermissionHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		/// <summary>
		/// All three columns go through DWConvertion.ToGuid with no DBNull check.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr) 
		{
			m_ID  = DWConvertion.ToGuid(dr["ID"]);
			m_IDRolePerm  = DWConvertion.ToGuid(dr["IDRolePerm"]);
			m_IDRegisterredApplication  = DWConvertion.ToGuid(dr["IDRegisterredApplication"]);
		}

		public System.Guid ID
		{
			get 
			{
				if (!Loaded) 
				{
					this.GetMembers(); 
				}
				return this.m_ID;
			}
		}

		public System.Guid IDRolePerm
		{
			get 
			{
				if (!Loaded) 
				{
					this.GetMembers(); 
				}
				return this.m_IDRolePerm;
			}
		}

		public System.Guid IDRegisterredApplication
		{
			get 
			{
				if (!Loaded) 
				{
					this.GetMembers(); 
				}
				return this.m_IDRegisterredApplication;
			}
		}
	}
}
