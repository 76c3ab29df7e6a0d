/*
 * Holds one history row that links a role permission to a registered application. RefreshMember
 * copies three Guid columns from a DataRow. Each getter calls GetMembers first while Loaded is
 * false, so reading any one property can fill all three fields.
 */
using System;
using System.Data;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class AleaRegisterredRolePermissionHistory : HistoryBase
	{
	private Guid m_ID;	
	private Guid m_IDRolePerm;	
	private Guid m_IDRegisterredApplication;	
	

			//--------------------------------------------------------------------------------
			internal AleaRegisterredRolePermissionHistory(DataObjectBase Parent): base(Parent)
			{ 
			}
			//--------------------------------------------------------------------------------
			internal override void RefreshMember(DataRow dr)
			{
				// The column names are written as literals here, so they must match the history
				// table's column names exactly.
				m_ID = DWConvertion.ToGuid(dr["ID"]);
				m_IDRolePerm = DWConvertion.ToGuid(dr["IDRolePerm"]);
				m_IDRegisterredApplication = DWConvertion.ToGuid(dr["IDRegisterredApplication"]);
			}
 //--------------------------------------------------------------------------------

		public Guid ID
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_ID;
			}
		}

		public Guid IDRolePerm
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_IDRolePerm;
			}
		}

		public Guid IDRegisterredApplication
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_IDRegisterredApplication;
			}
		}
	}
}
