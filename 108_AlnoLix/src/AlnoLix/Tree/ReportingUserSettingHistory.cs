/*
 * Holds one history row of a reporting user setting: project-or-model, authorization object and
 * setting IDs plus a string value, copied from a DataRow by RefreshMember. Each getter calls
 * GetMembers while Loaded is false, so the fields are filled on first read.
 */
using System;


using System.Data;

using ZalneZa.Common.Application;

using AlnoLix;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;


namespace AlnoLix.Tree
{
    public class ReportingUserSettingHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDProjectOrModel;
        private Guid m_IDAuthorizationObject;
        private Guid m_IDSetting;
        private string m_Value;


        // Konstruktor
        internal ReportingUserSettingHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }


        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
            // IDAuthorizationObject and Value are treated as nullable: DBNull becomes Guid.Empty
            // and null respectively. The other ID columns are converted without any check.
            if (!(dr["IDAuthorizationObject"] is System.DBNull)) m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]); else m_IDAuthorizationObject = Guid.Empty;
            m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
            if (!(dr["Value"] is System.DBNull)) m_Value = (string)dr["Value"]; else m_Value = null;
        }



        // Members

        

        public Guid ID { get { if (!Loaded) GetMembers(); return m_ID; } }

        public Guid IDProjectOrModel { get { if (!Loaded) GetMembers(); return m_IDProjectOrModel; } }

        public Guid IDAuthorizationObject { get { if (!Loaded) GetMembers(); return m_IDAuthorizationObject; } }

        public Guid IDSetting { get { if (!Loaded) GetMembers(); return m_IDSetting; } }

        public string Value { get { if (!Loaded) GetMembers(); return m_Value; } }
    }
}
