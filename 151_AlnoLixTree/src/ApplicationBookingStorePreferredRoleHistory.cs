/*
 * Holds one history snapshot of four Guid values taken from a DataRow. RefreshMember fills them
 * from the ID, IDProjectOrModel, IDAuthorizationObject and IDRole columns through
 * DWConvertion.ToGuid. Each getter first calls GetMembers while Loaded is false, so the first
 * property read can trigger that load.
 */
using System;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ApplicationBookingStorePreferredRoleHistory:HistoryBase
	{
		#region MemberVariables

		Guid m_ID;
		Guid m_IDProjectOrModel;
		Guid m_IDAuthorizationObject;
		Guid m_IDRole;
		#endregion

		internal ApplicationBookingStorePreferredRoleHistory (DataObjectBase Parent):base (Parent)
		{
		}

		#region Refresh And CreateCopy Member
		 
		/// <summary>
		/// The column names must match the row exactly, because indexing a DataRow by a missing
		/// column name throws.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
			m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
		}
		#endregion

		public System.Guid ID
		{
			get { if (!Loaded) {GetMembers();}
				return m_ID;
				
			}
		}
		public System.Guid IDProjectOrModel
		{
			get { if (!Loaded) {GetMembers();}
				return m_IDProjectOrModel;
				
			}
		}
		public System.Guid IDAuthorizationObject
		{
			get { if (!Loaded) {GetMembers();}
				return m_IDAuthorizationObject;
				
			}
		}
		public System.Guid IDRole
		{
			get { if (!Loaded) {GetMembers();}
				return m_IDRole;
				
			}
		}
	}
}
