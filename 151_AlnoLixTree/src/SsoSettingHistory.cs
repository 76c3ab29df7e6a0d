/*
 * Holds one historical row of an SSO setting record, most of it password-policy limits and flags.
 * RefreshMember copies the row into private fields: GUID and Boolean columns go through
 * DWConvertion, and integer columns go through Convert.ToInt32. Each public getter calls the
 * inherited GetMembers while Loaded is false, then returns its field. Description is the only
 * column checked for DBNull, and it becomes null.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Data;
    using System.Data.SqlTypes;
    using AlnoLix.ServerAPI;
    using AlnoLix.Tools;
    using AlnoLix.LogAPI;


	public class SsoSettingHistory : HistoryBase
	{
		#region Private

		private Guid m_ID;
		private String m_Name;
		private String m_Description;
		private Guid m_SSOGuid;
		private Int32 m_TicketTimeout;
		private Int32 m_PasswordMinimumLength;
		private Int32 m_PasswordMaximumLength;
		private Int32 m_PasswordLifeTime;
		private Int32 m_PasswordMaximumHistorySize;
		private Int32 m_MaximumBadLogins;
		private Int32 m_MaximumRepeatedChars;
		private Boolean m_PasswordCaseSensitive;
		private Boolean m_UseLowerChar;
		private Boolean m_UserUpperChar;
		private Boolean m_UseNumberChar;
		private Boolean m_UseSpecialChar;
		private Boolean m_AllowNameAsPassword;
		private Boolean m_DisablePasswordPolicy;

		#endregion


		#region Protected Methods

		internal SsoSettingHistory(DataObjectBase Parent) : base(Parent)
		{
		}
		
		/// <summary>
		/// Reads all eighteen columns by name, so a row that lacks one makes the DataRow indexer
		/// throw ArgumentException.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
		
		m_ID = DWConvertion.ToGuid(dr["ID"]);
		
		// Name is cast directly with no null branch, so a DBNull here throws InvalidCastException.
		m_Name = (String)dr["Name"];
		// DBNull.Value cannot be cast to String, so this column is tested first and mapped to
		// null.
		if (!(dr["Description"] is DBNull))
		{
		m_Description = (String)dr["Description"];
		}
		else 
		{
		m_Description = null;
		}
		
		m_SSOGuid = DWConvertion.ToGuid(dr["SSOGuid"]);
		// Convert.ToInt32 accepts other numeric column types, so a stored short or decimal 30
		// becomes 30. A value outside the Int32 range throws OverflowException, and DBNull throws
		// InvalidCastException, so all seven of these columns must hold numbers.
		m_TicketTimeout = Convert.ToInt32(dr["TicketTimeout"]);
		m_PasswordMinimumLength = Convert.ToInt32(dr["PasswordMinimumLength"]);
		m_PasswordMaximumLength = Convert.ToInt32(dr["PasswordMaximumLength"]);
		m_PasswordLifeTime = Convert.ToInt32(dr["PasswordLifeTime"]);
		m_PasswordMaximumHistorySize = Convert.ToInt32(dr["PasswordMaximumHistorySize"]);
		m_MaximumBadLogins = Convert.ToInt32(dr["MaximumBadLogins"]);
		m_MaximumRepeatedChars = Convert.ToInt32(dr["MaximumRepeatedChars"]);
		// The seven flags go through DWConvertion.ToBoolean rather than a cast, so how a DBNull or
		// non-Boolean value is handled depends on that helper.
		m_PasswordCaseSensitive = DWConvertion.ToBoolean(dr["PasswordCaseSensitive"]);
		m_UseLowerChar = DWConvertion.ToBoolean(dr["UseLowerChar"]);
		m_UserUpperChar = DWConvertion.ToBoolean(dr["UserUpperChar"]);
		m_UseNumberChar = DWConvertion.ToBoolean(dr["UseNumberChar"]);
		m_UseSpecialChar = DWConvertion.ToBoolean(dr["UseSpecialChar"]);
		m_AllowNameAsPassword = DWConvertion.ToBoolean(dr["AllowNameAsPassword"]);
		m_DisablePasswordPolicy = DWConvertion.ToBoolean(dr["DisablePasswordPolicy"]);

		}

		#endregion


		#region Public Properties

		/// <summary>
		/// Every getter here has the same shape. GetMembers is called whenever Loaded is false on a
		/// read, then the field is returned.
		/// </summary>
		public Guid ID
		{
			get
			{
				if(!Loaded)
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
				if(!Loaded)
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
				if(!Loaded)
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
				if(!Loaded)
				{
					GetMembers();
				}
				return m_SSOGuid;
			}
		}

		/// <summary>
		/// The limits are returned exactly as stored, with no range check, so zero or negative
		/// values pass through unchanged.
		/// </summary>
		public Int32 TicketTimeout
		{
			get
			{
				if(!Loaded)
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
				if(!Loaded)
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
				if(!Loaded)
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
				if(!Loaded)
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
				if(!Loaded)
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
				if(!Loaded)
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
				if(!Loaded)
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
				if(!Loaded)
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
				if(!Loaded)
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
				if(!Loaded)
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
				if(!Loaded)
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
				if(!Loaded)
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
				if(!Loaded)
				{
					GetMembers();
				}
				return m_AllowNameAsPassword;
			}
		}

		public Boolean DisablePasswordPolicy
		{
			get
			{
				if(!Loaded)
				{
					GetMembers();
				}
				return m_DisablePasswordPolicy;
			}
		}
		#endregion

	}
}
