/*
 * Holds one history record of an SSO custom group, taken from one DataRow: its Guid ID and
 * SSOType, a name, an identifier, an account-disabled flag, and optional description, original and
 * validity text. RefreshMember converts the columns in a fixed order. Each public getter calls
 * GetMembers first whenever the inherited Loaded flag is false, then returns the stored field.
 */
#pragma warning disable 1591

using System;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree 
{
	public class SsoCustomGroupHistory : HistoryBase 
	{

 
		// ======================================
		//    Members of SsoCustomGroupHistory
		// ======================================


		#region MEMBERS OF SsoCustomGroupHistory

		private Guid m_ID;
		private Guid m_SSOType;
		private string m_Name;
		private string m_Description;
		private string m_Original;
		private string m_Identifier;
		/// <summary>
		/// Read through DWConvertion.ToBoolean; stays false until a row has been applied.
		/// </summary>
		private bool m_AccountDisabled;
		private string m_Validity;
	    #endregion

 
		// ======================================
		//    Constructor of SsoCustomGroupHistory
		// ======================================


		#region CONSTRUCTOR OF SsoCustomGroupHistory
    
		internal SsoCustomGroupHistory(DataObjectBase Parent)
			: base(Parent) 
		{
		}
	    #endregion

 
		#region INTERNAL UPDATE FUNCTION
        /// <summary>
        /// Name and Identifier are required text columns cast directly. Description, Original and
        /// Validity are checked for DBNull and fall back to null. If a cast throws partway through,
        /// the fields assigned earlier already hold the new row's values.
        /// </summary>
        internal override void RefreshMember(DataRow dr) 
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_SSOType = DWConvertion.ToGuid(dr["SSOType"]);
            m_Name = (string) dr["Name"];
            if(!(dr["Description"] is System.DBNull))
            {
               m_Description = (string)dr["Description"];
            }
            else
            {
               m_Description = null;
            }
            // Original is optional like Description: a DBNull column yields null instead of an
            // InvalidCastException.
            if(!(dr["Original"] is System.DBNull))
            {
               m_Original = (string)dr["Original"];
            }
            else
            {
               m_Original = null;
            }
            // Identifier has no DBNull check, so every row must carry a value here.
            m_Identifier = (string) dr["Identifier"];
            m_AccountDisabled = DWConvertion.ToBoolean(dr["AccountDisabled"]);
            // Validity is stored as raw text and not parsed; a DBNull column gives null.
            if(!(dr["Validity"] is System.DBNull))
            {
               m_Validity = (string)dr["Validity"];
            }
            else
            {
               m_Validity = null;
            }
        }
	    #endregion
	
		#region PUBLIC PROPERTIES 

        public Guid ID
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_ID;
		    }
        }

        public Guid SSOType
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_SSOType;
		    }
        }

        public String Name
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_Name;
		    }
        }

        public String Description
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_Description;
		    }
        }

        public String Original
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_Original;
		    }
        }

        public String Identifier
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_Identifier;
		    }
        }

        public Boolean AccountDisabled
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_AccountDisabled;
		    }
        }

        public String Validity
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_Validity;
		    }
        }


		#endregion

    }
}
#pragma warning restore 1591
