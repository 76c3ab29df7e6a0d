using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Data.OleDb;

using ZalneZa.Repository.SsoApi;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Connection;

namespace ZalneZa.Repository.BpaSsoProvider
{
    internal static class BpaHelper
    {
        /// <summary>
        /// Name of the only group exposed here; the group name and identifier checks compare
        /// against it.
        /// </summary>
        private const string GroupAllBpaUsers = "AllBPAUsers";
        private const string TagIdentifier = "BPA-";
        /// <summary>
        /// Identifier prefixes: user "jdoe" gets "BPA-USER-jdoe", and the group gets
        /// "BPA-GROUP-AllBPAUsers".
        /// </summary>
        private const string TagIdentifierUser = TagIdentifier + "USER-";
        private const string TagIdentifierGroup = TagIdentifier + "GROUP-";
        private const String TableUsers = "BPR_USERS";
        /// <summary>
        /// LogonUser arguments: logon provider 0 is the default provider, and logon type 2 is an
        /// interactive logon.
        /// </summary>
        private const int LogonDefault = 0;
        private const int LogonInteractive = 2;

        /// <summary>
        /// Returns nonzero on success and hands back a token in handleToken, which CloseHandle must
        /// later release; SetLastError lets Marshal.GetLastWin32Error report the cause of a
        /// failure.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern int LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int logonType, int logonProvider, out IntPtr handleToken);

        /// <summary>
        /// Makes the calling thread act as the token's user until RevertToSelf is called.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern int ImpersonateLoggedOnUser(IntPtr handleToken);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern int RevertToSelf();

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern int CloseHandle(IntPtr handle);


        /// <summary>
        /// The database counts as a BPA database when a SELECT on the users table runs. Query
        /// errors are swallowed and give false, while errors opening the connection reach the
        /// caller.
        /// </summary>
        public static bool IsBpaDatabase(BpaSsoProviderConfiguration configuration)
        {
            var connection = new OleDbConnection();

            try
            {
                connection.ConnectionString = configuration.ConnectionString;
                connection.Open();

                try
                {
                    // Only success of the query matters; no rows are read.
                    var cmdText = "SELECT * FROM " + BpaHelper.GetTableName(configuration.DatabaseName);
                    var cmd = new OleDbCommand(cmdText, connection);
                    cmd.ExecuteReader();

                    return true;
                }
                catch { }
            }
            finally
            {
                // Closes only when open, since Open itself may have failed.
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }

            return false;
        }

        /// <summary>
        /// The identifier uses the name as passed in, not the casing stored in the table. A failed
        /// check turns the collected error text into an InvalidOperationException.
        /// </summary>
        public static SsoUser GetCurrentUser(BpaSsoProviderConfiguration configuration, string user, string password)
        {
            string errorLog;

            if (IsUserNameValid(configuration, user, password, out errorLog))
            {
                return new SsoUser(SsoProviderDefinitions.DorverenBpa, user, string.Empty, TagIdentifierUser + user);
            }
            else
            {
                throw new InvalidOperationException(errorLog);
            }
        }

        /// <summary>
        /// Returns true only when the name exists in the table and the credentials then open a
        /// connection; otherwise errorLog names the failing step. Exceptions from the first Open,
        /// the lookup query, or the database-login Open are not caught here.
        /// </summary>
        public static bool IsUserNameValid(BpaSsoProviderConfiguration configuration, string user, string password, out string errorLog)
        {
            string[] username;
            IntPtr handle;
            BpaSsoProviderConfiguration loggedOnUserConfiguration;
            int ret;

            errorLog = string.Empty;
            var connection = new OleDbConnection();

            try
            {
                connection.ConnectionString = configuration.ConnectionString;
                connection.Open();

                // Case-insensitive match on USER_NAME through a positional OLE DB parameter.
                string cmdText = "SELECT * FROM " + BpaHelper.GetTableName(configuration.DatabaseName) + " WHERE UPPER(USER_NAME)=UPPER(?)";
                OleDbCommand command = new OleDbCommand(cmdText, connection);
                // A null user is bound as an empty string, so the parameter always has a value.
                command.Parameters.AddWithValue("@userName", user ?? string.Empty);

                OleDbDataReader reader = command.ExecuteReader();
                if (reader == null || !reader.HasRows)
                {
                    errorLog = "User is no available in BPA DB. No rows returned.";
                    return false;
                }

                // The lookup connection is closed before any logon, so the later checks use new
                // connections.
                connection.Close();
                // A backslash marks a Windows account, e.g. "CORP\jdoe" splits into domain "CORP"
                // and name "jdoe".
                if (user.Contains("\\"))
                {
                    username = user.Split('\\');
                    ret = LogonUser(username[1], username[0], password, LogonInteractive, LogonDefault, out handle);
                    if (ret <= 0)
                    {
                        errorLog = "Logon to Windows with provided BPA Windows user failed. GetLastWin32Error: " + Marshal.GetLastWin32Error();
                        return false;
                    }

                    // Impersonation happens before the next connection is built, so that
                    // connection opens under the logged-on user.
                    ret = ImpersonateLoggedOnUser(handle);
                    if (ret <= 0)
                    {
                        errorLog = "Impersonating logged on BPA Windows user failed. GetLastWin32Error: " + Marshal.GetLastWin32Error();
                        return false;
                    }

                    try
                    {
                        connection = new OleDbConnection();

                        // UserName is left empty, so for SQL Server the connection string uses
                        // integrated security and the server sees the impersonated Windows user.
                        loggedOnUserConfiguration = new BpaSsoProviderConfiguration
                        {
                            DatabaseProvider = configuration.DatabaseProvider,
                            Server = configuration.Server,
                            DatabaseName = configuration.DatabaseName,
                        };

                        connection.ConnectionString = loggedOnUserConfiguration.ConnectionString;
                        connection.Open();
                    }
                    catch
                    {
                        errorLog = "Logon to BPA DB with BPA Windows user failed.";
                        return false;
                    }
                    finally
                    {
                        // Runs on success and on failure. It closes the connection, ends the
                        // impersonation and then releases the logon token, so the thread does not
                        // go on acting as that user.
                        if (connection.State == ConnectionState.Open)
                        {
                            connection.Close();
                        }

                        RevertToSelf();
                        CloseHandle(handle);
                    }

                    return true;
                }
                else
                {
                    // Names without a backslash are used as database login credentials, and a
                    // successful Open is the proof.
                    connection = new OleDbConnection();

                    var sqlConfiguration = new BpaSsoProviderConfiguration
                    {
                        DatabaseProvider = configuration.DatabaseProvider,
                        Server = configuration.Server,
                        DatabaseName = configuration.DatabaseName,
                        UserName = user,
                        Password = password
                    };

                    connection.ConnectionString = sqlConfiguration.ConnectionString;
                    connection.Open();

                    return true;
                }
            }
            finally
            {
                // Closes whichever connection the variable last holds.
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Exact, case-sensitive match against the single group name.
        /// </summary>
        public static bool IsGroupNameValid(BpaSsoProviderConfiguration configuration, string name)
        {
            return GroupAllBpaUsers == name;
        }

        /// <summary>
        /// Finds the member by name and compares its identifier case-insensitively with the prefix
        /// plus the stored name. For example, stored "JDoe" matches identifier "bpa-user-jdoe",
        /// because both sides become "BPA-USER-JDOE".
        /// </summary>
        public static bool IsUserIdentifierValid(BpaSsoProviderConfiguration configuration, SsoMember member)
        {
            var connection = new OleDbConnection();
            try
            {
                connection.ConnectionString = configuration.ConnectionString;
                connection.Open();

                string cmdText = "SELECT * FROM " + BpaHelper.GetTableName(configuration.DatabaseName) + " WHERE UPPER(USER_NAME)=UPPER(?)";
                OleDbCommand command = new OleDbCommand(cmdText, connection);
                command.Parameters.AddWithValue("@userName", member.Name ?? string.Empty);

                OleDbDataReader reader = command.ExecuteReader();
                if (reader == null || !reader.HasRows)
                {
                    return false;
                }

                // Only the first matching row is compared.
                reader.Read();
                return (member.Identifier.ToUpper() == TagIdentifierUser + reader.GetString(1).ToUpper());
            }
            finally
            {
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }
        }

        public static bool IsGroupIdentifierValid(BpaSsoProviderConfiguration configuration, SsoMember member)
        {
            // Case-insensitive comparison against "BPA-GROUP-ALLBPAUSERS"; no database access.
            return (member.Identifier.ToUpper() == TagIdentifierGroup + GroupAllBpaUsers.ToUpper());
        }

        /// <summary>
        /// Builds one user from the second column of every row. Returns null rather than an empty
        /// list when the table has no rows.
        /// </summary>
        public static List<SsoUser> GetUsers(BpaSsoProviderConfiguration configuration)
        {
            var connection = new OleDbConnection();
            try
            {
                connection.ConnectionString = configuration.ConnectionString;
                connection.Open();

                string cmdText = "SELECT * FROM " + BpaHelper.GetTableName(configuration.DatabaseName);
                OleDbCommand command = new OleDbCommand(cmdText, connection);

                OleDbDataReader reader = command.ExecuteReader();
                if (reader != null && reader.HasRows)
                {
                    List<SsoUser> ssoUsers = new List<SsoUser>();
                    while (reader.Read())
                    {
                        string name = reader.GetString(1);
                        ssoUsers.Add(new SsoUser(SsoProviderDefinitions.DorverenBpa, name, string.Empty, TagIdentifierUser + name));
                    }
                    return ssoUsers;
                }
            }
            finally
            {
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }

            return null;
        }

        public static List<SsoGroup> GetGroups(BpaSsoProviderConfiguration configuration)
        {
            // A new one-item list on each call.
            return new List<SsoGroup>()
            {
                new SsoGroup(SsoProviderDefinitions.DorverenBpa, GroupAllBpaUsers, string.Empty, TagIdentifierGroup + GroupAllBpaUsers)
            };
        }

        public static List<SsoGroup> GetUserGroups(BpaSsoProviderConfiguration configuration, SsoUser user)
        {
            // Every user gets the same single group; the user argument is not consulted.
            return GetGroups(configuration);
        }

        public static List<SsoUser> GetGroupMembers(BpaSsoProviderConfiguration configuration, SsoGroup group)
        {
            // Every user is a member of the only group; the group argument is not checked.
            return GetUsers(configuration);
        }

        /// <summary>
        /// "Sales" gives "Sales.BPR_USERS", while a null or empty name gives "BPR_USERS".
        /// </summary>
        private static String GetTableName(String databaseName)
        {
            if (!String.IsNullOrEmpty(databaseName))
            {
                return databaseName + "." + TableUsers;
            }
            else
            {
                return TableUsers;
            }
        }
    }
}
