/*
 * Read-only history snapshot of a dashboard widget network record, filled from one data row. Each
 * property getter calls GetMembers first while the record is not Loaded, so the row is fetched on
 * the first read of any value.
 */
using System;
using System.Xml.Serialization;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class DashboardWidgetNetworkHistory : HistoryBase
    {
        private System.Guid									m_ID;
		private System.Guid									m_IDDashboard;
		private string   									m_Name;
		private string   									m_ParameterValueType;
		private string   									m_ParameterValue;

		
        internal DashboardWidgetNetworkHistory(DataObjectBase Parent) : base(Parent)
        {
        }

        /// <summary>
        /// ID, IDDashboard and Name are read without DBNull checks, so those columns must be
        /// filled; Name is cast directly to string. The two parameter columns turn DBNull into
        /// null.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDDashboard = DWConvertion.ToGuid(dr["IDDashboard"]);
			m_Name = (string) dr["Name"];
			if(!(dr["ParameterValueType"] is System.DBNull))
				m_ParameterValueType = (string) dr["ParameterValueType"];
			else
				m_ParameterValueType = null;
			if(!(dr["ParameterValue"] is System.DBNull))
				m_ParameterValue = (string) dr["ParameterValue"];
			else
				m_ParameterValue = null;
		}

        #region Properties
        /// <summary>
        /// Hides the base ID with the value read from the history row.
        /// </summary>
        public new System.Guid 			ID               
        { 
            get 
            { 
				if(!Loaded)
					GetMembers();
				return m_ID; 
            } 
        }
		public System.Guid 			IDDashboard               
        { 
            get 
            { 
				if(!Loaded)
					GetMembers();
				return m_IDDashboard; 
            } 
        }
		public string 			Name               
        { 
            get 
            { 
				if(!Loaded)
					GetMembers();
				return m_Name; 
            } 
        }
		public string 			ParameterValueType               
        { 
            get 
            { 
				if(!Loaded)
					GetMembers();
				return m_ParameterValueType; 
            } 
        }
		public string 			ParameterValue               
        { 
            get 
            { 
				if(!Loaded)
					GetMembers();
				return m_ParameterValue; 
            } 
        }
        #endregion Properties
    }
} 
