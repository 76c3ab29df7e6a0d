/*
 * Read-only snapshot of one ApplicationBookingStoreRoleSetting history row with the columns ID,
 * IDRole, IDSetting and Value. RefreshMember copies a row into the fields. Each property first
 * calls GetMembers while Loaded is false, so reading any property fills the whole record once
 * before returning its field.
 */
using System;
using System.Data;

using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// History of Generated class ApplicationBookingStoreRoleSetting
	/// </summary>
	public class ApplicationBookingStoreRoleSettingHistory : HistoryBase
    {
		#region Members

        private Guid m_ID;
        private Guid m_IDRole;
        private Guid m_IDSetting;
        private String m_Value;
        
		#endregion
        #region Constructor/Lifecycle

        internal ApplicationBookingStoreRoleSettingHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }
		#endregion

		#region Sql-Access

        /// <summary>
        /// ID, IDRole and IDSetting go through DWConvertion.ToGuid on the raw cell. Value becomes
        /// null for DBNull and is otherwise cast to String, so that column must hold text.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
			this.m_ID = DWConvertion.ToGuid(dr["ID"]);
			this.m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
			this.m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
			if (!(dr["Value"] is DBNull))
				this.m_Value = (String)dr["Value"];
			else
				this.m_Value = null;
        }
		#endregion

		#region Member Access

        public Guid ID
        {
            get
            {
                // The first read of any property loads all four fields, and later reads return the
                // stored values directly.
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_ID;
            }
        }

        public Guid IDRole
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IDRole;
            }
        }

        public Guid IDSetting
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IDSetting;
            }
        }

        public String Value
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_Value;
            }
        }
        #endregion
	}
}
