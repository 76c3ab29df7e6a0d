/*
 * Holds one history snapshot of the ID, IDRolePerm and IDRegisterredApplication Guid columns,
 * which RefreshMember reads from a DataRow through DWConvertion.ToGuid. Each getter calls
 * GetMembers first while Loaded is false.
 */
using System;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ApplicationPlanningRegisterredRolePermissionHistory:HistoryBase
	{
		#region MemberVariables

		Guid m_ID;
		Guid m_IDRolePerm;
		Guid m_IDRegisterredApplication;
		#endregion

		internal ApplicationPlanningRegisterredRolePermissionHistory (DataObjectBase Parent):base (Parent)
		{
		}

		#region Refresh And CreateCopy Member
		 
		/// <summary>
		/// Until this runs with a row, the three fields keep their default value, Guid.Empty.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDRolePerm = DWConvertion.ToGuid(dr["IDRolePerm"]);
			m_IDRegisterredApplication = DWConvertion.ToGuid(dr["IDRegisterredApplication"]);
		}
		#endregion

		public System.Guid ID
		{
			get { if (!Loaded) {GetMembers();}
				return m_ID;
				
			}
		}
		public System.Guid IDRolePerm
		{
			get { if (!Loaded) {GetMembers();}
				return m_IDRolePerm;
				
			}
		}
		public System.Guid IDRegisterredApplication
		{
			get { if (!Loaded) {GetMembers();}
				return m_IDRegisterredApplication;
				
			}
		}
	}
}
