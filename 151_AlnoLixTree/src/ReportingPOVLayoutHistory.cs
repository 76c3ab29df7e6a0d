/*
 * Holds one saved version of a POV layout: ID, Name, an optional Description, IDReporting and the
 * Stream bytes. RefreshMember copies these from a history row. Each getter calls the base
 * GetMembers first while Loaded is false, so the values appear on first read. Unlike
 * ReportingPOVLayout, the stream is read together with the other columns rather than lazily.
 */
using System;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ReportingPOVLayoutHistory : HistoryBase
    {
        Guid m_ID;
        string m_Name;
        string m_Description;
        Guid m_IDReporting;
        Byte[] m_Stream;

        internal ReportingPOVLayoutHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_Name = (string)dr["Name"];
            // Only Description is tested for DBNull, which becomes null.
            if (!(dr["Description"] is DBNull)) 
                m_Description = (string)dr["Description"];
            else 
                m_Description = null;

            m_IDReporting = DWConvertion.ToGuid(dr["IDReporting"]);
            m_Stream = (Byte[])dr["Stream"];
        }

        // get as properties
        public Guid ID
        {
            get
            {
                if (!base.Loaded) 
                    GetMembers();

                return m_ID;
            }
        }
    
        public string Name
        {
            get
            {
                if (!base.Loaded) 
                    GetMembers();

                return m_Name;
            }
        }
    
        public string Description
        {
            get
            {
                if (!base.Loaded) 
                    GetMembers();

                return m_Description;
            }
        }
    
        public Guid IDReporting
        {
            get
            {
                if (!base.Loaded) 
                    GetMembers();

                return m_IDReporting;
            }
        }
    
        public Byte[] Stream
        {
            get
            {
                if (!base.Loaded) 
                    GetMembers();

                return m_Stream;
            }
        }
    }
}
