/*
 * Exposes the five column values of one history row of a user setting as read-only properties.
 * RefreshMember copies them out of a DataRow. Each getter first calls the base GetMembers when
 * Loaded is false, so the row is fetched on the first property read and the fields serve as cached
 * copies after that.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Server;
using AlnoLix.Tools;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree 
{
	/// <summary>
	/// History object for AleaUserSetting.
	/// </summary>
	public class AleaUserSettingHistory : HistoryBase
	{
		
		internal AleaUserSettingHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		#region Member Variables
		private System.Guid	   m_ID;
		private System.Guid	   m_IDProjectOrModel;
		private System.Guid	   m_IDAuthorizationObject;
		private System.Guid	   m_IDSetting;
		private string	   m_Value;
		#endregion

		/// <summary>
		/// Nullable columns map to sentinels: a DBNull IDAuthorizationObject becomes Guid.Empty and
		/// a DBNull Value becomes null. ID, IDProjectOrModel and IDSetting are converted without a
		/// DBNull check.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID	   = DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectOrModel	   = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
			if (!(dr["IDAuthorizationObject"] is System.DBNull))
			{
				m_IDAuthorizationObject	   = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
			}
			else
			{
				m_IDAuthorizationObject	   = System.Guid.Empty;
			}
			m_IDSetting	   = DWConvertion.ToGuid(dr["IDSetting"]);
			if (!(dr["Value"] is System.DBNull))
			{
				m_Value	   = (string)dr["Value"];
			}
			else
			{
				m_Value	   = null;
			}
		}
		#region Properties 

		/// <summary>
		/// Every getter follows this pattern, so reading any one property loads all five fields at
		/// once.
		/// </summary>
		public System.Guid ID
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

		public System.Guid IDProjectOrModel
		{
			get
			{
				if (!Loaded)
				{
				   GetMembers();
				}
				return m_IDProjectOrModel;
			}
		}

		public System.Guid IDAuthorizationObject
		{
			get
			{
				if (!Loaded)
				{
				   GetMembers();
				}
				return m_IDAuthorizationObject;
			}
		}

		public System.Guid IDSetting
		{
			get
			{
				if (!Loaded)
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
				if (!Loaded)
				{
				   GetMembers();
				}
				return m_Value;
			}
		}

		#endregion
	}
}
