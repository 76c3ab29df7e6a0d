/*
 * Represents a single history record that links a role to an authorization object. RefreshMember
 * copies three Guid columns from a DataRow, and each getter calls the inherited GetMembers before
 * returning its field whenever Loaded is false.
 */
using System;
using System.Data;
using AlnoLix.ServerLibrary ;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
		public class ApplicationPlanningRoleAuthorizationObjectHistory : HistoryBase
		{
			
			private Guid m_ID;
			
			private Guid m_IDRole;
			
			private Guid m_IDAuthorizationObject;
			
			internal ApplicationPlanningRoleAuthorizationObjectHistory(DataObjectBase Parent):base(Parent)
			{
				
			}
			
			/// <summary>
			/// All three columns go through DWConvertion.ToGuid, which decides how a null or DBNull
			/// column becomes a Guid.
			/// </summary>
			internal override void RefreshMember(DataRow dr)
			{
				m_ID = DWConvertion.ToGuid(dr["ID"]);
				m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
				m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
			}
			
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
			
			public System.Guid IDAuthorizationObject
			{
				get 
				{
					if (Loaded == false)
					{
						GetMembers();
					}
					return m_IDAuthorizationObject;
				}
			}
		}
}
