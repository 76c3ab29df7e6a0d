/*
 * Holds one historical record of a user setting for a project or model, filled from a DataRow and
 * exposed through read-only properties. RefreshMember copies the row's columns into the private
 * fields. Each getter first calls the inherited GetMembers while Loaded is false, so the fields
 * are filled lazily on the first property read.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ModelUserSettingHistory : HistoryBase
    {
        private System.Guid m_ID;
        private System.Guid m_IDProjectOrModel;
        private System.Guid m_IDAuthorizationObject;
        private System.Guid m_IDSetting;        
        private string m_Value;        
               
        internal ModelUserSettingHistory(DataObjectBase Parent) : base(Parent)
        {
        }
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
            // A database null authorization object becomes Guid.Empty, so callers test for
            // Guid.Empty rather than for null.
            if (!(dr["IDAuthorizationObject"] is DBNull))
            {
                m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
            }
            else
            {
                m_IDAuthorizationObject = Guid.Empty;
            }
            m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
            // A database null Value stays a null string, which callers can tell apart from an
            // empty string.
            if (!(dr["Value"] is DBNull))
            {
                m_Value = (String)(dr["Value"]);
            }
            else
            {
                m_Value = null;
            }
        }
        public Guid ID
        {
            get
            {
                // Loading waits until the first property read. The other getters repeat this
                // check, so any of them can trigger it.
                if (Loaded == false)
                    GetMembers();

                return m_ID;
            }
        }
        public Guid IDProjectOrModel
        {
            get
            {
                if (Loaded == false)
                    GetMembers();

                return m_IDProjectOrModel;
            }
        }
        public Guid IDAuthorizationObject
        {
            get
            {
                if (Loaded == false)
                    GetMembers();

                return m_IDAuthorizationObject;
            }
        }
        public Guid IDSetting
        {
            get
            {
                if (Loaded == false)
                    GetMembers();

                return m_IDSetting;
            }
        }
        public string Value
        {
            get
            {
                if (Loaded == false)
                    GetMembers();

                return m_Value;
            }
        }
    }
}
