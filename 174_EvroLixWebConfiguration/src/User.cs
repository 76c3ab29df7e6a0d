/*
 * Wraps one local account, found by name among the machine's WinNT directory children, and turns
 * its password and account settings into WSPropertyInfo rows. The constructor does the lookup once
 * and keeps the matching DirectoryEntry, and every later check reads from it. The Info properties
 * other than DoesUserExistInfo therefore need DoesUserExist to be true. CreateNewUser and
 * DeleteUser change the account store directly.
 */
using System;
using System.DirectoryServices;

namespace EvroLix.WebConfiguration
{
	/// <summary>
	/// A local user account, looked up and created through ADSI (WinNT provider), like Group.
	/// </summary>
	public class User
	{
		private const string ADSI_SchemaClassName_User = "user";
		private const string ADSI_Template_ComputerRoot = "WinNT://{0},computer";
		private const int ADS_UF_ACCOUNTDISABLE = 0x2;
		private const int ADS_UF_PASSWD_CANT_CHANGE = 0x40;
		private const int ADS_UF_DONT_EXPIRE_PASSWD = 0x10000;

		private DirectoryEntry m_refUserEntry;
		private string m_strUserName;

		public User(string userName)
		{
			// Only the part after a backslash is kept, so "HOST\svc" becomes "svc"; a backslash at
			// index 0 is not stripped. A null name throws here, outside the try.
			int pp = userName.IndexOf("\\");
			m_strUserName = pp > 0 ? userName.Substring(pp + 1) : userName;
			// Any directory service failure is reported as "user does not exist".
			try
			{
				DirectoryEntry computer = new DirectoryEntry(string.Format(ADSI_Template_ComputerRoot, System.Environment.MachineName));
				foreach (DirectoryEntry dirEntry in computer.Children)
				{
					// Both the schema class name and the account name are compared
					// case-insensitively.
					if (String.Compare(dirEntry.SchemaClassName, ADSI_SchemaClassName_User, true) == 0 && String.Compare(dirEntry.Name, m_strUserName, true) == 0)
					{
						m_refUserEntry = dirEntry;
						return;
					}
				}
			}
			catch (System.Exception)
			{
				m_refUserEntry = null;
			}
		}

		public bool DoesUserExist
		{
			get { return m_refUserEntry != null; }
		}

		public WSPropertyInfo DoesUserExistInfo
		{
			get { return new WSPropertyInfo(m_strUserName, Strings.Singleton.GetStringByID("User_Msg_UserDoesNotExist"), DoesUserExist); }
		}

		public WSPropertyInfo UserMustChangePasswordAtNextLogonInfo
		{
			get
			{
				// PasswordExpired equal to 1 means the user must change the password. The third
				// argument is its negation, as in AccountIsDisabledInfo, while the other two flag
				// checks pass the flag itself.
				bool mustChange = Convert.ToInt32(m_refUserEntry.Properties["PasswordExpired"].Value) == 1;
				return new WSPropertyInfo(Strings.Singleton.GetStringByID("User_UserMustChangePasswordAtNextLogon"), YesNo(mustChange), !mustChange);
			}
		}

		public WSPropertyInfo UserCannotChangePasswordInfo
		{
			get
			{
				bool flag = (Flags & ADS_UF_PASSWD_CANT_CHANGE) != 0;
				return new WSPropertyInfo(Strings.Singleton.GetStringByID("User_UserCannotChangePassword"), YesNo(flag), flag);
			}
		}

		public WSPropertyInfo PasswordNeverExpiresInfo
		{
			get
			{
				bool flag = (Flags & ADS_UF_DONT_EXPIRE_PASSWD) != 0;
				return new WSPropertyInfo(Strings.Singleton.GetStringByID("User_PasswordNeverExpires"), YesNo(flag), flag);
			}
		}

		public WSPropertyInfo AccountIsDisabledInfo
		{
			get
			{
				bool flag = (Flags & ADS_UF_ACCOUNTDISABLE) != 0;
				return new WSPropertyInfo(Strings.Singleton.GetStringByID("User_AccountIsDisabled"), YesNo(flag), !flag);
			}
		}

		/// <summary>Creates the local user with a password that never expires.</summary>
		public static void CreateNewUser(string name, string password, string description)
		{
			DirectoryEntry computer = new DirectoryEntry(string.Format(ADSI_Template_ComputerRoot, System.Environment.MachineName));
			DirectoryEntry newUser = computer.Children.Add(name, ADSI_SchemaClassName_User);
			newUser.Invoke("SetPassword", new object[] { password });
			newUser.Invoke("Put", new object[] { "Description", description });
			// UserFlags is set to the never-expires bit alone, so no other flag, such as the
			// disabled bit, is set on the new account.
			newUser.Invoke("Put", new object[] { "UserFlags", ADS_UF_DONT_EXPIRE_PASSWD });
			newUser.CommitChanges();
			newUser.Close();
		}

		public void DeleteUser()
		{
			DirectoryEntry computer = new DirectoryEntry(string.Format(ADSI_Template_ComputerRoot, System.Environment.MachineName));
			computer.Children.Remove(m_refUserEntry);
			// Clearing the reference makes DoesUserExist false afterwards.
			m_refUserEntry = null;
		}

		private int Flags
		{
			// UserFlags is a bitmask tested bit by bit; a value of 0x10002 has both the
			// never-expires bit and the disabled bit set.
			get { return Convert.ToInt32(m_refUserEntry.Properties["UserFlags"].Value); }
		}

		private static string YesNo(bool value)
		{
			return Strings.Singleton.GetStringByID(value ? "Const_True" : "Const_False");
		}
	}
}
