/*
 * Holds one history entry for a role setting: three Guid columns and a nullable string Value, all
 * copied from a DataRow in RefreshMember. Each getter calls the inherited GetMembers whenever
 * Loaded is false, then returns the stored field.
 */
using System;
using System.Data;
using AlnoLix.ServerLibrary ;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
		public class ApplicationBookingStoreRoleSettingHistory : HistoryBase
		{
			
			private Guid m_ID;
			
			private Guid m_IDRole;
			
			private Guid m_IDSetting;
			
			private string m_Value;
			
			internal ApplicationBookingStoreRoleSettingHistory(DataObjectBase Parent):base(Parent)
			{
				
			}
			
			internal override void RefreshMember(DataRow dr)
			{
				m_ID = DWConvertion.ToGuid(dr["ID"]);
				m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
				m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
				// Value may be DBNull in the row. It is turned into null here because casting
				// DBNull straight to string would throw InvalidCastException.
				if (dr["Value"] is System.DBNull == false)
				{
					m_Value = (string)dr["Value"];
				}
				else
				{
					m_Value = null;
				}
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
			
			public System.Guid IDSetting
			{
				get 
				{
					if (Loaded == false)
					{
						GetMembers();
					}
					return m_IDSetting;
				}
			}
			
			public string Value
			{
				get 
				{
					if (Loaded == false)
					{
						GetMembers();
					}
					return m_Value;
				}
			}
		}
}
