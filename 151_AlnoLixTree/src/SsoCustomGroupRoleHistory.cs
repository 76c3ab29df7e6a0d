/*
 * Holds one history entry with three GUID fields (ID, IDCombAuthObj, IDRole) that RefreshMember
 * fills from a DataRow. Each getter calls GetMembers while the base reports Loaded as false, so
 * the fields are filled on first read rather than at construction.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;

using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.LogAPI;
using QuateTo.Tools;

namespace AlnoLix.Tree
{
	#region History Object
	
	public class SsoCustomGroupRoleHistory : HistoryBase
	{
		#region Attributes
		
		private System.Guid m_ID;
		private System.Guid m_IDCombAuthObj;
		private System.Guid m_IDRole;
		
		
		#endregion
		#region Constructor
		
		internal SsoCustomGroupRoleHistory(DataObjectBase Parent): base(Parent)
		{
		}
		
		internal override void RefreshMember(DataRow dr)
		{
			// DWConvertion.ToGuid receives the raw column value here, not its string form.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDCombAuthObj = DWConvertion.ToGuid(dr["IDCombAuthObj"]);
			m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
		}

		#endregion
		#region Non-Static Properties
		
		
		public System.Guid ID 
		{
			get { 
				if (! Loaded)
				{
					GetMembers ();
				}

				return m_ID;

			}
		
		}
		public System.Guid IDCombAuthObj 
		{
			get { 
				if (! Loaded)
				{
					GetMembers ();
				}

				return m_IDCombAuthObj;

			}
		
		}
		public System.Guid IDRole 
		{
			get { 
				if (! Loaded)
				{
					GetMembers ();
				}

				return m_IDRole;

			}
		
		}
		
		#endregion
	}
	
	#endregion 
}
