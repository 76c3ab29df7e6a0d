/*
 * Read-only history snapshot of a project content connection setting, filled from one data row.
 * Each getter first calls GetMembers while the record is not Loaded, so the first read of any
 * property fetches the whole row.
 */
using System;
using System.Xml.Serialization;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ProjectContentConnectionSettingHistory : HistoryBase
    {
        private System.Guid									m_ID;
		private System.Guid									m_IDProjectContentConnection;
        private System.Guid 								m_IDRoleOrAuthorization;
		private bool     		 							m_AutoConnect;
		private int     		 							m_LanguageID;
		private double  		 							m_ChildOrder;
		private string   									m_UserName;
		private string   									m_Password;
		private System.Guid 								m_IDDatabaseAuthenticationType;
		private string   									m_XMLConfiguration;
		private System.Guid 								m_IDXMLConfigurationDefinition;

		
        internal ProjectContentConnectionSettingHistory(DataObjectBase Parent) : base(Parent)
        {
        }

        /// <summary>
        /// ID, IDProjectContentConnection, AutoConnect, LanguageID, ChildOrder and
        /// IDDatabaseAuthenticationType are read without DBNull checks. IDRoleOrAuthorization and
        /// IDXMLConfigurationDefinition turn DBNull into Guid.Empty, while UserName, Password and
        /// XMLConfiguration turn it into null.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectContentConnection = DWConvertion.ToGuid(dr["IDProjectContentConnection"]);
			if(!(dr["IDRoleOrAuthorization"] is System.DBNull))
				m_IDRoleOrAuthorization = DWConvertion.ToGuid(dr["IDRoleOrAuthorization"]);
			else
				m_IDRoleOrAuthorization = Guid.Empty;
			m_AutoConnect = DWConvertion.ToBoolean(dr["AutoConnect"]);
			m_LanguageID = Convert.ToInt32(dr["LanguageID"]);
			m_ChildOrder = Convert.ToDouble(dr["ChildOrder"]);
			if(!(dr["UserName"] is System.DBNull))
				m_UserName = (string) dr["UserName"];
			else
				m_UserName = null;
			if(!(dr["Password"] is System.DBNull))
				m_Password = (string) dr["Password"];
			else
				m_Password = null;
			m_IDDatabaseAuthenticationType = DWConvertion.ToGuid(dr["IDDatabaseAuthenticationType"]);
			if(!(dr["XMLConfiguration"] is System.DBNull))
				m_XMLConfiguration = (string) dr["XMLConfiguration"];
			else
				m_XMLConfiguration = null;
			if(!(dr["IDXMLConfigurationDefinition"] is System.DBNull))
				m_IDXMLConfigurationDefinition = DWConvertion.ToGuid(dr["IDXMLConfigurationDefinition"]);
			else
				m_IDXMLConfigurationDefinition = System.Guid.Empty;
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
		public System.Guid 			IDProjectContentConnection               
        { 
            get 
            { 
				if(!Loaded)
					GetMembers();
				return m_IDProjectContentConnection; 
            } 
        }
		/// <summary>
		/// Guid.Empty here means the column was null in the history row.
		/// </summary>
		public System.Guid 			IDRoleOrAuthorization               
        { 
            get 
            { 
				if(!Loaded)
					GetMembers();
				return m_IDRoleOrAuthorization; 
            } 
        }
		public bool 			AutoConnect               
        { 
            get 
            { 
				if(!Loaded)
					GetMembers();
				return m_AutoConnect; 
            } 
        }
		public int 			LanguageID               
        { 
            get 
            { 
				if(!Loaded)
					GetMembers();
				return m_LanguageID; 
            } 
        }
		public double 			ChildOrder               
        { 
            get 
            { 
				if(!Loaded)
					GetMembers();
				return m_ChildOrder; 
            } 
        }
		/// <summary>
		/// UserName is null when the stored column was DBNull; Password and XMLConfiguration follow
		/// the same rule.
		/// </summary>
		public string 			UserName               
        { 
            get 
            { 
				if(!Loaded)
					GetMembers();
				return m_UserName; 
            } 
        }
		public string 			Password               
        { 
            get 
            { 
				if(!Loaded)
					GetMembers();
				return m_Password; 
            } 
        }
		public System.Guid 			IDDatabaseAuthenticationType               
        { 
            get 
            { 
				if(!Loaded)
					GetMembers();
				return m_IDDatabaseAuthenticationType; 
            } 
        }
		public string 			XMLConfiguration               
        { 
            get 
            { 
				if(!Loaded)
					GetMembers();
				return m_XMLConfiguration; 
            } 
        }
		/// <summary>
		/// Guid.Empty means no XML configuration definition was stored for this entry.
		/// </summary>
		public System.Guid 			IDXMLConfigurationDefinition               
        { 
            get 
            { 
				if(!Loaded)
					GetMembers();
				return m_IDXMLConfigurationDefinition; 
            } 
        }
        #endregion Properties
    }
} 
