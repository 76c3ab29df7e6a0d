/*
 * Holds one history record of a user setting for a project or model, read from a DataRow whose ID,
 * IDProjectOrModel, IDAuthorizationObject, IDSetting and Value columns map to private fields.
 * RefreshMember is the only code here that writes those fields; each read-only property first
 * calls GetMembers from the base class while Loaded is false, then returns its stored field.
 */
using System;
using System.Data;
using AlnoLix.Resource;
using AlnoLix.LogAPI;
using AlnoLix.Tools;
using AlnoLix.ServerLibrary;
using AlnoLix.Tree;

namespace AlnoLix.Tree
{
    public class ProjectUserSettingHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDProjectOrModel;
        private Guid m_IDAuthorizationObject;
        private Guid m_IDSetting;
        private string m_Value;

        internal ProjectUserSettingHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }
        internal override void RefreshMember(DataRow dr)
        {
            // ID, IDProjectOrModel and IDSetting go straight to DWConvertion.ToGuid with no DBNull
            // check, unlike the two nullable columns handled below.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);

            // A DBNull authorization object is stored as Guid.Empty, so callers test for
            // Guid.Empty rather than null.
            if (!(dr["IDAuthorizationObject"] is System.DBNull))
                m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
            else
                m_IDAuthorizationObject = Guid.Empty;

            m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);

            // A non-null Value is cast directly, so the column must hold a string or the cast
            // throws InvalidCastException; DBNull becomes null.
            if (!(dr["Value"] is System.DBNull))
                m_Value = (string)dr["Value"];
            else
                m_Value = null; ;

        }

        #region Properties
        public Guid ID
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_ID;
            }
        }
        public Guid IDProjectOrModel
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDProjectOrModel;
            }
        }
        public Guid IDAuthorizationObject
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDAuthorizationObject;
            }
        }
        public Guid IDSetting
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDSetting;
            }
        }
        public string Value
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_Value;
            }
        }
        #endregion
    }
}
