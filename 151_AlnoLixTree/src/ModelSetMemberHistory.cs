/*
 * Holds one history record with two Guid values, a name and an ordinal, which RefreshMember copies
 * from a data row. Each getter calls the inherited GetMembers when Loaded is false, then returns
 * its field.
 */
using System;
using System.Data;
using AlnoLix.LogAPI;
using AlnoLix.Resource;
using AlnoLix.Tools;
namespace AlnoLix.Tree
{
    public class ModelSetMemberHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDModelSet;
        private string m_Name;
        private Int32 m_Ordinal;
        internal ModelSetMemberHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = dr["ID"].ToGuid();
            m_IDModelSet = dr["IDModelSet"].ToGuid();
            // The string cast and Convert.ToInt32 both throw InvalidCastException when the column
            // holds DBNull, so Name and Ordinal must not be null in the row.
            m_Name = (string)dr["Name"];
            m_Ordinal = Convert.ToInt32(dr["Ordinal"]);
        }
        public Guid ID
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_ID;
            }
        }
        public Guid IDModelSet
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_IDModelSet;
            }
        }
        public string Name
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_Name;
            }
        }
        public Int32 Ordinal
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_Ordinal;
            }
        }
    }
}
