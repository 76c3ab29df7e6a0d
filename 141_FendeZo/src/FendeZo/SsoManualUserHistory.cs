/*
 * Exposes to COM a read-only snapshot of a manual user record taken from a history row: name,
 * description, password fields, login state, culture, security and validity. RefreshMember copies
 * each column of a row into a private field; nullable strings turn DBNull into null, while the
 * remaining columns are cast or converted directly. Every getter checks Loaded, calls GetMembers
 * first when it is false, and then returns its field; any exception on that path is rethrown
 * wrapped in COMTreeException. No setters exist, so the fields change only through RefreshMember.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using AlnoLix.Tools;
using System.ComponentModel;

namespace FendeZo
{
	/// <summary>
	/// MANUAL CODE: SsoManualUserHistory
	/// </summary>
	[Guid("fd1a6be4-867c-4a45-8613-3b2703acd10a")]
	[Description("SsoManualUserHistory containing an old version of SsoManualUser ")]
	[ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
	public class SsoManualUserHistory : HistoryBase
	{

		/// <summary>
		/// Filled only by RefreshMember; the getters read these fields after making sure the object
		/// has been loaded.
		/// </summary>
		private Guid m_ID;
		private string m_Name;
		private string m_Description;
		private string m_Password;
		private DateTime m_PasswordDate;
		private bool m_ForcePasswordChange;
		private bool m_PasswordLifetimeCheckDisabled;
		private bool m_AccountDisabled;
		private int m_BadLoginCount;
		private string m_PasswordHistory;
		private string m_Culture;
		private string m_UserSecurity;
		private string m_Validity;
        
		internal SsoManualUserHistory(Root root, DataObjectBase Parent) : base(root, Parent)
		{
		}
		
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			// Name and PasswordDate are cast without a DBNull check, so a null in either column
			// raises InvalidCastException here.
			m_Name=(string)dr["Name"];
			if(!(dr["Description"] is System.DBNull))
				m_Description=(string)dr["Description"];
			else
				m_Description=null;
			if(!(dr["Password"] is System.DBNull))
				m_Password=(string)dr["Password"];
			else
				m_Password=null;
			m_PasswordDate=(System.DateTime)dr["PasswordDate"];
			// The three flags go through DWConvertion.ToBoolean, and the count goes through
			// Convert.ToInt32, so a count stored as a short, for example 3, still becomes the int
			// 3.
			m_ForcePasswordChange=DWConvertion.ToBoolean(dr["ForcePasswordChange"]);
			m_PasswordLifetimeCheckDisabled=DWConvertion.ToBoolean(dr["PasswordLifetimeCheckDisabled"]);
			m_AccountDisabled=DWConvertion.ToBoolean(dr["AccountDisabled"]);
			m_BadLoginCount=Convert.ToInt32(dr["BadLoginCount"]);
			// The remaining strings follow the same DBNull-to-null pattern as Description and
			// Password.
			if(!(dr["PasswordHistory"] is System.DBNull))
				m_PasswordHistory=(string)dr["PasswordHistory"];
			else
				m_PasswordHistory=null;
			if(!(dr["Culture"] is System.DBNull))
				m_Culture=(string)dr["Culture"];
			else
				m_Culture=null;
			if(!(dr["UserSecurity"] is System.DBNull))
				m_UserSecurity=(string)dr["UserSecurity"];
			else
				m_UserSecurity=null;
			if(!(dr["Validity"] is System.DBNull))
				m_Validity=(string)dr["Validity"];
			else
				m_Validity=null;

		}

		[Description("ID of the object"),DispId(100)]
		public string ID
		{
			get
			{
				try
				{
					// Members load on first access; the guid is then returned in its string form,
					// lowercase and hyphenated.
					if (!this.Loaded)
						GetMembers();
					return m_ID.ToString();
				}
				catch(Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		}

		[Description("Name of the manual user"),DispId(110)]
		public string Name
		{
			get
			{
				try
				{
					if (!this.Loaded)
						GetMembers();
					return m_Name;
				}
				catch(Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		}

		[Description("Description of the manual user"),DispId(120)]
		public string Description
		{
			get
			{
				try
				{
					if (!this.Loaded)
						GetMembers();
					return m_Description;
				}
				catch(Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		}

		[Description("Password of the manual user. It can be up to 100 characters."),DispId(130)]
		public string Password
		{
			get
			{
				try
				{
					if (!this.Loaded)
						GetMembers();
					return m_Password;
				}
				catch(Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		}

		[Description("Date of changed password"),DispId(140)]
		public DateTime PasswordDate
		{
			get
			{
				try
				{
					if (!this.Loaded)
						GetMembers();
					return m_PasswordDate;
				}
				catch(Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		}

		[Description("If set to true, the password has to be changed during next logon"),DispId(150)]
		public bool ForcePasswordChange
		{
			get
			{
				try
				{
					if (!this.Loaded)
						GetMembers();
					return m_ForcePasswordChange;
				}
				catch(Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		}

		[Description("If set to true, the check of the password lifetime is disabled"),DispId(160)]
		public bool PasswordLifetimeCheckDisabled
		{
			get
			{
				try
				{
					if (!this.Loaded)
						GetMembers();
					return m_PasswordLifetimeCheckDisabled;
				}
				catch(Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		}

		[Description("If set to true, the account is disabled."),DispId(170)]
		public bool AccountDisabled
		{
			get
			{
				try
				{
					if (!this.Loaded)
						GetMembers();
					return m_AccountDisabled;
				}
				catch(Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		}

		[Description("Number of bad login attempts, set to 0 on valid logon"),DispId(180)]


		public int BadLoginCount
		{
			get
			{
				try
				{
					if (!this.Loaded)
						GetMembers();
					// The value is returned as it was stored in the history row; nothing here
					// updates or resets it.
					return m_BadLoginCount;
				}
				catch(Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		}

		[Description("List of n prior used passwords coded"),DispId(190)]
		public string PasswordHistory
		{
			get
			{
				try
				{
					if (!this.Loaded)
						GetMembers();
					// The stored text is returned exactly as read, with no decoding in this class.
					return m_PasswordHistory;
				}
				catch(Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		}

		[Description("Culture used for storing name and password"),DispId(200)]
		public string Culture
		{
			get
			{
				try
				{
					if (!this.Loaded)
						GetMembers();
					return m_Culture;
				}
				catch(Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		}

		[Description("Contains Xml structure defining the validity of the object, otherwise null."),DispId(210)]
		public string Validity
		{
			get
			{
				try
				{
					if (!this.Loaded)
						GetMembers();
					// Null when the row held DBNull, otherwise the stored XML text, unparsed.
					return m_Validity;
				}
				catch(Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		}
		
		[Description("Contains Xml structure defining the user security of the object, otherwise null."),DispId(220)]
		public string UserSecurity
		{
			get
			{
				try
				{
					if (!this.Loaded)
						GetMembers();
					return m_UserSecurity;
				}
				catch(Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		}        
	}
}
