/*
 * Holds one consolidation history record read from a data row. RefreshMember copies the row's
 * columns into the fields and maps DBNull in the optional columns to Guid.Empty or null. Each
 * public getter first calls the inherited GetMembers while Loaded is false, then returns its
 * field.
 */
using System;
using System.Data;

namespace AlnoLix.Tree
{
    public class ProjectConsolidationHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDProject;
        private Guid m_IDApplicationBookingStore;
        private string m_Name;
        private string m_Description;
        private Guid m_IDProjectNameSharedString;
        private string m_XML;
        private Guid m_IDXMLObjectDefinition;

        internal ProjectConsolidationHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        internal override void RefreshMember(DataRow dr)
        {
			// ID, IDApplicationBookingStore and Name have no DBNull check; a DBNull Name makes the
			// string cast throw InvalidCastException.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			// A DBNull project column becomes Guid.Empty, so callers test IDProject against
			// Guid.Empty rather than null.
			if (!(dr["IDProject"] is System.DBNull)) 
			{
				m_IDProject = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProject"]);;
			} 
			else 
			{
				m_IDProject = System.Guid.Empty;
			}
			m_IDApplicationBookingStore = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDApplicationBookingStore"]);
			m_Name = (string)dr["Name"];
			if (!(dr["Description"] is System.DBNull)) 
			{
				m_Description = (string)dr["Description"];;
			} 
			else 
			{
				m_Description = null;
			}
			if (!(dr["IDProjectNameSharedString"] is System.DBNull)) 
			{
				m_IDProjectNameSharedString = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProjectNameSharedString"]);;
			} 
			else 
			{
				m_IDProjectNameSharedString = System.Guid.Empty;
			}
			// XML stays null for a DBNull column, so callers must check it before using the text.
			if (!(dr["XML"] is System.DBNull)) 
			{
				m_XML = (string)dr["XML"];;
			} 
			else 
			{
				m_XML = null;
			}
			if (!(dr["IDXMLObjectDefinition"] is System.DBNull)) 
			{
				m_IDXMLObjectDefinition = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDXMLObjectDefinition"]);;
			} 
			else 
			{
				m_IDXMLObjectDefinition = System.Guid.Empty;
			}
		
        }

        public System.Guid ID
        {
            get
            {
                // Triggers the inherited load on first access while Loaded is false; every getter
                // below repeats this check.
                if (Loaded == false)
                {
                    GetMembers();
                }
                return m_ID;
            }
        }

        public System.Guid IDProject
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                // Guid.Empty when the row's IDProject was DBNull.
                return m_IDProject;
            }
        }
        public System.Guid IDApplicationBookingStore
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                return m_IDApplicationBookingStore;
            }
        }
        public string Name
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                return m_Name;
            }
        }
        public string Description
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                // null here means the Description column was DBNull.
                return m_Description;
            }
        }
        public System.Guid IDProjectNameSharedString
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                // Guid.Empty means the IDProjectNameSharedString column was DBNull.
                return m_IDProjectNameSharedString;
            }
        }
        public string XML
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                // null when the XML column was DBNull.
                return m_XML;
            }
        }
        public System.Guid IDXMLObjectDefinition
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                // Guid.Empty when the row's IDXMLObjectDefinition was DBNull.
                return m_IDXMLObjectDefinition;
            }
        }
    }
}
