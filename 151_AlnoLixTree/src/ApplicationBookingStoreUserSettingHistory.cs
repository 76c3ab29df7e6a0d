/*
 * A read-only record of four Guid values and one string, copied from a DataRow through the
 * RefreshMember override that HistoryBase calls. Unlike the other columns, IDAuthorizationObject
 * and Value accept DBNull and map it to a default. Each getter calls base.GetMembers when
 * base.Loaded is false before returning its field, so the first read of any property can trigger a
 * load.
 */
namespace AlnoLix.Tree
{
    using AlnoLix.Tools;
    using System;
    using System.Data;

    public class ApplicationBookingStoreUserSettingHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDProjectOrModel;
        private Guid m_IDAuthorizationObject;
        private Guid m_IDSetting;
        private string m_Value;

        internal ApplicationBookingStoreUserSettingHistory(DataObjectBase Parent) : base(Parent)
        {
        }

        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
            // A DBNull here becomes Guid.Empty, so callers cannot tell a null column from a stored
            // empty Guid.
            if (!(dr["IDAuthorizationObject"] is DBNull))
            {
                this.m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
            }
            else
            {
                this.m_IDAuthorizationObject = Guid.Empty;
            }
            this.m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
            // The direct cast expects a string column: any other non-null value throws
            // InvalidCastException, while DBNull becomes null.
            if (!(dr["Value"] is DBNull))
            {
                this.m_Value = (string) dr["Value"];
            }
            else
            {
                this.m_Value = null;
            }
        }

        public Guid ID
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_ID;
            }
        }

        public Guid IDProjectOrModel
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_IDProjectOrModel;
            }
        }

        public Guid IDAuthorizationObject
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_IDAuthorizationObject;
            }
        }

        public Guid IDSetting
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_IDSetting;
            }
        }

        /// <summary>
        /// Returns null either when the column held DBNull or when no row has been copied in yet.
        /// </summary>
        public string Value
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_Value;
            }
        }
    }
}
