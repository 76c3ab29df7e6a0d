/*
 * Holds the connection settings for the user database and converts them to and from an opaque
 * parameter string and to an OLE DB connection string. Crypt writes a version header followed by
 * six separately encrypted fields joined by a separator. Decrypt reverses this and also accepts
 * the older header, which carries only five fields. ConnString builds a connection string only for
 * the SQL Server and Oracle OLE DB providers named in the constants.
 */
using System;
using System.Data.OleDb;

namespace AlnoLix.BPAAuthProvider
{
	/// <summary>
	/// Summary description for Parameters.
	/// </summary>
	internal class Parameters
	{
		#region private member
		private const string VERSIONHEADER01 = "CD01";
		/// <summary>
		/// Both headers are four characters long, which lets Decrypt strip either one with the same
		/// Substring length.
		/// </summary>
		private const string VERSIONHEADER = "CD02";
		private const string SEPERATOR = "----////----";

		private const string Const_Provider_SQLOLEDB_Driver = "SQLOLEDB";
		private const string Const_Provider_OraOLEDB_Driver = "OraOLEDB.Oracle.1";		

		private bool m_ShowUsers;
		private string m_Server = string.Empty;
		private string m_DBName = string.Empty;
		private string m_Provider = string.Empty;
		private string m_Username = string.Empty;
		private string m_Password = string.Empty;
		#endregion

		#region Constructors

		/// <summary>
		/// Used to rebuild settings with different credentials, as HelperClass does for each login
		/// check.
		/// </summary>
		public Parameters(string Server, string Provider, string DBName, string Username, string Password, bool ShowUsers)
		{
			m_Server = Server;
			m_Provider = Provider;
			m_DBName = DBName;
			m_Username = Username;
			m_Password = Password;
			m_ShowUsers = ShowUsers;
		}

		/// <summary>
		/// A null Parameter leaves every string field empty and ShowUsers false.
		/// </summary>
		public Parameters(string Parameter)
		{
			if (Parameter != null)
				Decrypt(Parameter);
		}

		#endregion

		#region public property
		public string Server
		{
			get
			{
				return m_Server;
			}
		}

		public string Provider
		{
			get
			{
				return m_Provider;
			}
		}

		public string DBName
		{
			get
			{
				return m_DBName;
			}
		}

		public string Username
		{
			get
			{
				return m_Username;
			}
		}

		public string Password
		{
			get
			{
				return m_Password;
			}
		}

		public bool ShowUsers
		{
			get
			{
				return m_ShowUsers;
			}
		}

		public string Parameter
		{
			get
			{
				return Crypt();
			}
		}

		/// <summary>
		/// Any provider other than the two constants produces an empty string. For Oracle the
		/// database name is not part of the connection and only prefixes the table name. For SQL
		/// Server an empty user name switches to Integrated Security=SSPI, which the impersonated
		/// login path depends on.
		/// </summary>
		public string ConnString
		{
			get
			{
				string strConn = string.Empty;

				if (m_Provider == Const_Provider_OraOLEDB_Driver)
				{
					OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder();
					builder.Provider = Provider ?? string.Empty;
					builder.DataSource = Server ?? string.Empty;
					builder["User ID"] = Username ?? string.Empty;
					builder["Password"] = Password ?? string.Empty;
					strConn = builder.ConnectionString;
				}
				else if (m_Provider == Const_Provider_SQLOLEDB_Driver)
				{
					OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder();
					builder.Provider = Provider ?? string.Empty;
					builder.DataSource = Server ?? string.Empty;

					if(String.IsNullOrEmpty(this.Username))
						builder["Integrated Security"] = "SSPI";
					else
					{
						builder["User ID"] = Username;
						builder["Password"] = Password ?? string.Empty;
					}

					builder["Initial Catalog"] = DBName ?? string.Empty;
					strConn = builder.ConnectionString;
				}

				return strConn;
			}
		}
		#endregion

		#region private property
		/// <summary>
		/// ShowUsers is stored as "True" or "False" so that Decrypt can parse it back with
		/// Convert.ToBoolean. Splitting relies on the separator never occurring inside an encrypted
		/// field.
		/// </summary>
		private string Crypt()
		{
			String Parameter;
			Parameter =  VERSIONHEADER + 
				DWCryptography.Encrypt(m_Server) +
				SEPERATOR + 
				DWCryptography.Encrypt(m_Provider) +
				SEPERATOR + 
				DWCryptography.Encrypt(m_DBName) +
				SEPERATOR + 
				DWCryptography.Encrypt(m_Username) +
				SEPERATOR + 
				DWCryptography.Encrypt(m_Password) + 
				SEPERATOR + DWCryptography.Encrypt(ShowUsers.ToString());
                // encrptyShowUsers flag
			return Parameter;
		}

		/// <summary>
		/// Fields are read by position, and any field not present keeps its empty default. For
		/// "CD01" strings only the first five fields are read and ShowUsers stays false; for "CD02"
		/// the sixth field sets it. A string with neither header leaves all fields unchanged.
		/// </summary>
		private void Decrypt(string Parameter)
		{
			string Param = Parameter;   
			string[] param = null;
			if(Param.StartsWith(VERSIONHEADER) || Param.StartsWith(VERSIONHEADER01))
			{
				string p = Param.Substring(VERSIONHEADER.Length); 
				param = p.Split(new string[] {SEPERATOR}, StringSplitOptions.None);

				if (param.Length > 0)
					m_Server = DWCryptography.Decrypt(param[0]);

				if (param.Length > 1)
					m_Provider = DWCryptography.Decrypt(param[1]);

				if (param.Length > 2)
					m_DBName = DWCryptography.Decrypt(param[2]);

				if (param.Length > 3)
					m_Username = DWCryptography.Decrypt(param[3]);

				if (param.Length > 4)						
					m_Password = DWCryptography.Decrypt(param[4]);
			}

			// param is null when no header matched; the StartsWith test short-circuits before
			// param is touched.
			if(Param.StartsWith(VERSIONHEADER) && param.Length > 5)						
				m_ShowUsers = Convert.ToBoolean(DWCryptography.Decrypt(param[5]));

		}

		#endregion
	}
}
