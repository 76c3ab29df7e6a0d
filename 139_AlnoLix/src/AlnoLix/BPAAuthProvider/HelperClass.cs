using System;
using System.Resources;
using System.Collections;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Data.OleDb;
using System.Runtime;
using AlnoLix.SsoProvider;
using AlnoLix.LogAPI;

namespace AlnoLix.BPAAuthProvider
{
	public class HelperClass
	{
		private const string SEPERATOR = ";";
		private const string IDENTIFIERTAG = "BPA-";
		private const string IDENTIFIERTAG_USER = "BPA-USER-";
		private const string IDENTIFIERTAG_GROUP = "BPA-GROUP-";
		private const string Group_AllBPAUser = "AllBPAUsers";

		private const string TABLENAME = "BPR_USERS";
		private const string INVALID_STRING = "\\";

		private const int COL_GROUP = 0;
		private const int COL_USER = 1;
		private const int COL_PASSWORD = 2;
		/// <summary>
		/// Win32 LogonUser logon types and provider; only the interactive type with the default
		/// provider is passed.
		/// </summary>
		private const int LOGON32_LOGON_INTERACTIVE = 2;
		private const int LOGON32_LOGON_NETWORK = 3;
		private const int LOGON32_LOGON_BATCH = 4;
		private const int LOGON32_LOGON_SERVICE = 5;
		private const int LOGON32_LOGON_UNLOCK = 7;
		private const int LOGON32_LOGON_NETWORK_CLEARTEXT = 8;
		private const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
		private const int LOGON32_PROVIDER_DEFAULT = 0;

		/// <summary>
		/// A nonzero return means success; SetLastError lets the failure paths read the Win32 error
		/// code through Marshal.GetLastWin32Error.
		/// </summary>
		[DllImport("advapi32.dll", SetLastError = true)]
		public static extern int LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, out IntPtr phToken);

		[DllImport("advapi32.dll", SetLastError = true)]
		public static extern int ImpersonateLoggedOnUser(IntPtr hToken);

		[DllImport("advapi32.dll", SetLastError = true)]
		private static extern int RevertToSelf();

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern int CloseHandle(IntPtr hObject);

		#region constructor

		private HelperClass()
		{
		}
	
		#endregion

// Methoden für BPAAuthProvider

		private static string GetTableName(string DBName)
		{
			// Example: DBName "Sales" gives "Sales.BPR_USERS", and an empty DBName gives the bare
			// table name.
			if (DBName.Length > 0)
				return DBName + ".BPR_USERS";
			else
				return TABLENAME;
		}

		/// <summary>
		/// Returns true once the SELECT executes, meaning the connection opened and the table is
		/// readable. Any exception, from decoding, opening or querying, gives false.
		/// </summary>
		public static bool IsBPADatabase(string Parameter)
		{
			OleDbConnection conn = new OleDbConnection();

			try
			{
				Parameters param = new Parameters(Parameter);

				conn.ConnectionString = param.ConnString;
				conn.Open();

				String sqlStr = "SELECT * FROM " + HelperClass.GetTableName(param.DBName); 

				OleDbCommand cmd = new OleDbCommand(sqlStr, conn);
				cmd.ExecuteReader();
				return true;
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{				
				if (conn != null)
				{
					conn.Close();
					conn = null;
				}
			}
		}

		/// <summary>
		/// Wraps IsUserNameValid and on success returns a user whose identifier is the tag plus the
		/// name exactly as typed, e.g. "BPA-USER-ADMIN" for "ADMIN". Returns null on failure, with
		/// errorLog carrying whatever reason the check recorded.
		/// </summary>
		public static SsoUser GetCurrentUser(Guid ProviderType, string Parameter, string Username, string Password, out string errorLog)
		{
			errorLog = string.Empty;
			try
			{
				
				if (HelperClass.IsUserNameValid(Username, Password, Parameter, out errorLog))
					return new SsoUser(ProviderType, Username, string.Empty, HelperClass.IDENTIFIERTAG_USER + Username);

				return null;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Two-stage check: the name must first match a row case-insensitively, then the password
		/// is proven against Windows or the database. errorLog is filled for a missing row, a
		/// failed Windows logon or impersonation, and a failed impersonated connection. Other
		/// exceptions return false with errorLog empty.
		/// </summary>
		public static bool IsUserNameValid(string Username, string Password, string Parameter, out string errorLog)
		{
			errorLog = string.Empty;
			OleDbConnection conn = new OleDbConnection();

			try
			{
				Parameters param = new Parameters(Parameter);

				conn.ConnectionString = param.ConnString;
				conn.Open();

				string sqlStr = "SELECT * FROM " + HelperClass.GetTableName(param.DBName) + " WHERE UPPER(USER_NAME)=UPPER(?)";

				OleDbCommand cmd = new OleDbCommand(sqlStr, conn);
				cmd.Parameters.AddWithValue("?", Username ?? string.Empty);
				OleDbDataReader dr = cmd.ExecuteReader();

				if (!dr.HasRows)
				{
					errorLog = "User is no available in BPA DB. No rows returned.";
					return false;
				}
				
				// The lookup connection is closed before the credential check, which opens its own
				// connection.
				conn.Close();

				if (Username.Contains("\\"))
				{

					// "DOMAIN\name" splits into the domain at index 0 and the account at index 1;
					// any further backslash segments are ignored.
					string[] t2 = Username.Split('\\');

					int j = LogonUser(t2[1], t2[0], Password, LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT, out IntPtr p);
					if (j <= 0)
					{
						errorLog = "Logon to Windows with provided BPA Windows user failed. GetLastWin32Error: " + Marshal.GetLastWin32Error();
						return false;
					}
					
					j = ImpersonateLoggedOnUser(p);
					if (j <= 0)
					{
						errorLog = "Impersonating logged on BPA Windows user failed. GetLastWin32Error: " + Marshal.GetLastWin32Error();
						return false;
					}

					try
					{
						// With an empty user name and password, Parameters.ConnString selects
						// integrated security for SQLOLEDB. This connection therefore
						// authenticates as the impersonated Windows account, and its success is
						// what confirms the password.
						conn = new OleDbConnection();
					
						Parameters param2 = new Parameters(param.Server, param.Provider,param.DBName, string.Empty, string.Empty, param.ShowUsers);

						conn.ConnectionString = param2.ConnString;
						conn.Open();
					}
					catch (Exception)
					{
						errorLog = "Logon to BPA DB with BPA Windows user failed.";
						return false;
					}
					finally
					{
						// Impersonation is ended and the token closed whether or not the
						// connection opened.
						if(conn.State == System.Data.ConnectionState.Open)
							conn.Close();
						RevertToSelf();						
						CloseHandle(p);
					}

					return true;
				}
				else
				{
					// Names without a domain are used as database login credentials; an Open
					// failure lands in the outer catch and returns false.
					conn = new OleDbConnection();
					
					Parameters param2 = new Parameters(param.Server, param.Provider,param.DBName, Username, Password, param.ShowUsers);

					conn.ConnectionString = param2.ConnString;
					conn.Open();
					return true;
				}
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				if(conn != null && conn.State == System.Data.ConnectionState.Open)
					conn.Close();
			}
		}

		/// <summary>
		/// Only the fixed all-users group name is valid, compared case-sensitively; Parameter is
		/// not consulted.
		/// </summary>
		public static bool IsGroupNameValid(string Name, string Parameter)
		{
			if (Group_AllBPAUser == Name)
				return true;

			return false;
		}

		/// <summary>
		/// Looks up the row for Name and compares Identifier, ignoring case, with the user tag plus
		/// the stored user column; e.g. a stored "Admin" accepts "bpa-user-admin". A missing row or
		/// any exception gives false.
		/// </summary>
		public static bool IsUserIdentifierValid(string Name, string Identifier, string Parameter)
		{
			OleDbConnection conn = new OleDbConnection();

			try
			{
				Parameters param = new Parameters(Parameter);

				conn.ConnectionString = param.ConnString;
				conn.Open();

				string sqlStr = "SELECT * FROM " + HelperClass.GetTableName(param.DBName) + " WHERE UPPER(USER_NAME)=UPPER(?)";
				
				OleDbCommand cmd = new OleDbCommand(sqlStr, conn);
				cmd.Parameters.AddWithValue("?", Name ?? string.Empty);
				OleDbDataReader dr = cmd.ExecuteReader();

				if (!dr.HasRows)
					return false;

				dr.Read();
				return Identifier.ToUpper() == IDENTIFIERTAG_USER + dr.GetString(COL_USER).ToUpper();
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				if(conn != null)
				{
					conn.Close();
					conn = null;
				}
			}
		}

		public static bool IsGroupIdentifierValid(string Name, string Identifier, string Parameter)
		{
			// Accepts only the fixed group's identifier, compared after upper-casing.
			return Identifier.ToUpper() == IDENTIFIERTAG_GROUP + Group_AllBPAUser.ToUpper(); 
		}
		
		/// <summary>
		/// Returns one user per table row, ordered by the SortedList's default comparison of user
		/// names. A duplicate name makes Add throw, and that or any other failure returns an empty
		/// array rather than a partial list.
		/// </summary>
		public static SsoUser[] GetUsers(Guid ProviderType, string Parameter)
		{
			SortedList UserList = new SortedList();

			OleDbConnection conn = new OleDbConnection();

			try
			{
				Parameters param = new Parameters(Parameter);

				conn.ConnectionString = param.ConnString;
				conn.Open();

				String sqlStr = "SELECT * FROM " + HelperClass.GetTableName(param.DBName); 

				OleDbCommand cmd = new OleDbCommand(sqlStr, conn);
				OleDbDataReader dr = cmd.ExecuteReader();
				if (dr.HasRows)
				{
					string strUsername;
					while (dr.Read())
					{
						strUsername = dr.GetString(COL_USER);
						UserList.Add(strUsername, new SsoUser(ProviderType, strUsername, string.Empty, HelperClass.IDENTIFIERTAG_USER + strUsername));
					}
				}
			}
			catch (Exception)
			{
				return new SsoUser[0];
			}
			finally
			{				
				if (conn != null)
				{
					conn.Close();
					conn = null;
				}
			}
			
			// Copied after finally, so the connection is already closed.
			SsoUser[] users = new SsoUser[UserList.Count];

			for (int i = 0; i < UserList.Count; i++)
				users[i] = (SsoUser)UserList.GetByIndex(i);

			return users;
		}

		/// <summary>
		/// Always exactly one group: the fixed all-users group.
		/// </summary>
		public static SsoGroup[] GetGroups(Guid ProviderType, string Parameter)
		{
			SsoGroup[] Groups = new SsoGroup[1];

			Groups[0] = new SsoGroup(ProviderType, Group_AllBPAUser, string.Empty, IDENTIFIERTAG_GROUP + Group_AllBPAUser);
			return Groups;
		}

		/// <summary>
		/// Every user belongs to the single fixed group, so the user is not inspected.
		/// </summary>
		public static SsoGroup[] GetUserMembers(Guid ProviderType, SsoUser User, string Parameter)
		{
			return GetGroups(ProviderType, Parameter);
		}
	
		/// <summary>
		/// The group is not inspected; every listed user is returned.
		/// </summary>
		public static SsoUser[] GetGroupMembers(Guid ProviderType, SsoGroup Group, string Parameter)
		{
			return GetUsers(ProviderType, Parameter);
		}

	}
}
