/*
 * Holds one historical snapshot of a role-setting record: the record ID, the role and setting IDs
 * and the stored value, taken from a data row. Each getter first checks the base class's Loaded
 * flag and calls GetMembers when it is false, so loading waits until a property is first read.
 * RefreshMember copies a row's columns into the fields.
 */
namespace AlnoLix.Tree
{
    using AlnoLix.Tools;
    using System;
    using System.Data;

    public class AleaRoleSettingHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDRole;
        private Guid m_IDSetting;
        private string m_Value;

        internal AleaRoleSettingHistory(DataObjectBase Parent) : base(Parent)
        {
        }

        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
            this.m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
            // A database null in Value becomes a C# null rather than failing the string cast,
            // whereas the three Guid columns go through DWConvertion.ToGuid with no null check
            // here.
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

        public Guid IDRole
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_IDRole;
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
