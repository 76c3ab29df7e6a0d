/*
 * Holds one history row that links a manual user to a manual group as three Guids. RefreshMember
 * fills them from a DataRow. Each getter calls GetMembers first while Loaded is false, so the
 * values are read on first access rather than at construction.
 */
using System;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class SsoManualUserManualGroupHistory : HistoryBase
	{
		internal SsoManualUserManualGroupHistory(DataObjectBase Parent) : base(Parent)
		{

		}
		
		#region Member variables
		private Guid		m_ID;
		private Guid		m_IDManualUser;
		private Guid		m_IDManualGroup;

		internal override void RefreshMember(System.Data.DataRow dr) 
		{
			// DWConvertion.ToGuid turns each raw column value into a Guid, and the column names
			// must match the row's table.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDManualUser = DWConvertion.ToGuid(dr["IDManualUser"]);
			m_IDManualGroup = DWConvertion.ToGuid(dr["IDManualGroup"]);
		}
		#endregion
		#region Properties
		public Guid ID 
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
		public Guid IDManualUser 
		{
			get 
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDManualUser;
			}
		}
		public Guid IDManualGroup 
		{
			get 
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDManualGroup;
			}
		}
		#endregion
	}
}
