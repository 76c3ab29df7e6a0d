/*
 * Holds one history record of SSO settings, taken from one DataRow: identity fields, a ticket
 * timeout, limits on password length, lifetime, history and bad logins, and flags for character
 * classes and policy switches. RefreshMember converts every column in one pass. Each public getter
 * calls GetMembers first while the inherited Loaded flag is false, then returns its field. Until a
 * row is applied, all values are defaults: Guid.Empty, null, 0 or false.
 */
#pragma warning disable 1591

using System;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree 
{
	public class SsoSettingHistory : HistoryBase 
	{

 
		// ======================================
		//    Members of SsoSettingHistory
		// ======================================


		#region MEMBERS OF SsoSettingHistory

		private Guid m_ID;
		private string m_Name;
		private string m_Description;
		private Guid m_SSOGuid;
		/// <summary>
		/// TicketTimeout and the integer limits below come through Convert.ToInt32, so each column
		/// must be non-null and fit in Int32. They are stored exactly as read from the row.
		/// </summary>
		private int m_TicketTimeout;
		/// <summary>
		/// Set from the PasswordMinimumLength column. PasswordMaximumLength is read separately, and
		/// the two are kept exactly as found.
		/// </summary>
		private int m_PasswordMinimumLength;
		private int m_PasswordMaximumLength;
		private int m_PasswordLifeTime;
		private int m_PasswordMaximumHistorySize;
		private int m_MaximumBadLogins;
		private int m_MaximumRepeatedChars;
		private bool m_PasswordCaseSensitive;
		private bool m_UseLowerChar;
		/// <summary>
		/// The UserUpperChar spelling is shared by this field, the column read in RefreshMember and
		/// the public property, so all three must change together.
		/// </summary>
		private bool m_UserUpperChar;
		private bool m_UseNumberChar;
		private bool m_UseSpecialChar;
		private bool m_AllowNameAsPassword;
		private bool m_DisablePasswordPolicy;
	    #endregion

 
		// ======================================
		//    Constructor of SsoSettingHistory
		// ======================================


		#region CONSTRUCTOR OF SsoSettingHistory
    
		internal SsoSettingHistory(DataObjectBase Parent)
			: base(Parent) 
		{
		}
	    #endregion

 
		#region INTERNAL UPDATE FUNCTION
        /// <summary>
        /// Columns are read top to bottom, so an exception on one column leaves earlier fields
        /// updated and later ones unchanged.
        /// </summary>
        internal override void RefreshMember(DataRow dr) 
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            // Name is a required text column; DBNull would make the cast throw
            // InvalidCastException. Description below is the only optional column and becomes null
            // on DBNull.
            m_Name = (string) dr["Name"];
            if(!(dr["Description"] is System.DBNull))
            {
               m_Description = (string)dr["Description"];
            }
            else
            {
               m_Description = null;
            }
            m_SSOGuid = DWConvertion.ToGuid(dr["SSOGuid"]);
            // Convert.ToInt32 accepts any IConvertible column value. For example, a stored Int16
            // of 30 becomes 30, DBNull throws InvalidCastException, and a value above
            // Int32.MaxValue throws OverflowException.
            m_TicketTimeout = Convert.ToInt32(dr["TicketTimeout"]);
            m_PasswordMinimumLength = Convert.ToInt32(dr["PasswordMinimumLength"]);
            m_PasswordMaximumLength = Convert.ToInt32(dr["PasswordMaximumLength"]);
            m_PasswordLifeTime = Convert.ToInt32(dr["PasswordLifeTime"]);
            m_PasswordMaximumHistorySize = Convert.ToInt32(dr["PasswordMaximumHistorySize"]);
            m_MaximumBadLogins = Convert.ToInt32(dr["MaximumBadLogins"]);
            m_MaximumRepeatedChars = Convert.ToInt32(dr["MaximumRepeatedChars"]);
            // The seven flags pass through DWConvertion.ToBoolean in the same order as the field
            // declarations.
            m_PasswordCaseSensitive = DWConvertion.ToBoolean(dr["PasswordCaseSensitive"]);
            m_UseLowerChar = DWConvertion.ToBoolean(dr["UseLowerChar"]);
            // Reads the column named UserUpperChar, so the row must use this exact spelling.
            m_UserUpperChar = DWConvertion.ToBoolean(dr["UserUpperChar"]);
            m_UseNumberChar = DWConvertion.ToBoolean(dr["UseNumberChar"]);
            m_UseSpecialChar = DWConvertion.ToBoolean(dr["UseSpecialChar"]);
            m_AllowNameAsPassword = DWConvertion.ToBoolean(dr["AllowNameAsPassword"]);
            m_DisablePasswordPolicy = DWConvertion.ToBoolean(dr["DisablePasswordPolicy"]);
        }
	    #endregion
	
		#region PUBLIC PROPERTIES 

        public Guid ID
        {
 
            get 
			{ 
				// Every getter in this class repeats this pattern: a false Loaded flag calls
				// GetMembers before the field is returned.
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_ID;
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

        public Guid SSOGuid
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_SSOGuid;
		    }
        }

        public Int32 TicketTimeout
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_TicketTimeout;
		    }
        }

        public Int32 PasswordMinimumLength
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_PasswordMinimumLength;
		    }
        }

        public Int32 PasswordMaximumLength
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_PasswordMaximumLength;
		    }
        }

        public Int32 PasswordLifeTime
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_PasswordLifeTime;
		    }
        }

        public Int32 PasswordMaximumHistorySize
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_PasswordMaximumHistorySize;
		    }
        }

        public Int32 MaximumBadLogins
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_MaximumBadLogins;
		    }
        }

        public Int32 MaximumRepeatedChars
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_MaximumRepeatedChars;
		    }
        }

        public Boolean PasswordCaseSensitive
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_PasswordCaseSensitive;
		    }
        }

        public Boolean UseLowerChar
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_UseLowerChar;
		    }
        }

        public Boolean UserUpperChar
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_UserUpperChar;
		    }
        }

        public Boolean UseNumberChar
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_UseNumberChar;
		    }
        }

        public Boolean UseSpecialChar
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_UseSpecialChar;
		    }
        }

        public Boolean AllowNameAsPassword
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_AllowNameAsPassword;
		    }
        }

        /// <summary>
        /// Returned as stored; this class does not apply it to the other password settings.
        /// </summary>
        public Boolean DisablePasswordPolicy
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_DisablePasswordPolicy;
		    }
        }


		#endregion

    }
}
#pragma warning restore 1591
