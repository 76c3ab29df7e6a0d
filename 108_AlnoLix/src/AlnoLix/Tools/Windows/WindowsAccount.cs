using System;
using System.Text;
using System.DirectoryServices;
using ZalneZa.Common.Application;
 
namespace AlnoLix.Tools.Windows
{
    /// <summary>
    /// Wrapper for Windows users and groups
    /// </summary>
    public class WindowsAccount
    {
        private const string PATH_HEADER = "WinNT://";
        private const string PATH_HEADERSHORT = "WinNT:";
        private const string PATH_SEPERATOR = "/";
        /// <summary>
        /// Appending ",user" or ",group" makes the provider bind only to an object of that class,
        /// so a user name checked as a group fails to bind.
        /// </summary>
        private const string PATH_USERTRAILER = ",user";
        private const string PATH_GROUPTRAILER = ",group";
        private const string DOMAIN_SEPERATOR = "\\"; 
         
        private WindowsAccount()
        {
        }

        /// <summary>
        /// Indicates whether a user account is valid
        /// </summary>
        /// <param name="UserAccountName">User account name</param>
        /// <param name="Username">Username</param>
        /// <param name="Password">Password</param>
        /// <returns>True, if account name is correct</returns>
        public static bool IsUserAccountValid(string UserAccountName, string Username, string Password)
        {
            try
            { 
                string LDAPPath = ConvertCanonicalToPath(UserAccountName) + PATH_USERTRAILER; 
                // The constructor does not contact the directory; binding happens on first access
                // to NativeObject, which throws when the account or the credentials are wrong.
                DirectoryEntry entry = new DirectoryEntry(LDAPPath, Username, Password, AuthenticationTypes.ReadonlyServer );
                // Any bind failure lands in the catch below, so false covers both an unknown
                // account and bad credentials alike.
                if(entry != null && entry.NativeObject != null)
                    return true; 
            }
            catch (System.Exception e)
            {
                ApplicationContext.Log.Error(typeof(WindowsAccount), e, "Error getting domain information.");
            }
            return false;
        }
        /// <summary>
        /// Indicates whether a group account is valid
        /// </summary>
        /// <param name="GroupAccountName">User account name</param>
        /// <param name="Username">Username</param>
        /// <param name="Password">Password</param>
        /// <returns>True, if account name is correct</returns>
        public static bool IsGroupAccountValid(string GroupAccountName, string Username, string Password)
        {
            try
            {
                // Same check as for users, but with the group class trailer, so only group objects
                // validate.
                string LDAPPath = ConvertCanonicalToPath(GroupAccountName) + PATH_GROUPTRAILER;
                DirectoryEntry entry = new DirectoryEntry(LDAPPath, Username, Password, AuthenticationTypes.ReadonlyServer);
                if (entry != null && entry.NativeObject != null)
                    return true;
            }
            catch (System.Exception e)
            {
                ApplicationContext.Log.Error(typeof(WindowsAccount), e, "Error getting domain information.");
            }
            return false;
        }

        /// <summary>
        /// Returns the SID of a windows account. Returns null, if the account is not valid.
        /// </summary>
        /// <param name="UserAccountName">Username of the account</param>
        /// <param name="Username">Username of the user accessing the target</param>
        /// <param name="Password">Password of the user accessing the target</param>
        /// <returns>Account SID</returns>
        public static string GetUserAccountSid(string UserAccountName, string Username, string Password)
        {
            string sid = null; 
            try
            {
                // Get the DirectoryEntry
                string LDAPPath = ConvertCanonicalToPath(UserAccountName) + PATH_USERTRAILER;
                DirectoryEntry entry = new DirectoryEntry(LDAPPath, Username, Password, AuthenticationTypes.ReadonlyServer );
                // SchemaClassName is compared case-sensitively with "User"; a bound object of any
                // other class leaves the result null.
                if (entry != null && entry.SchemaClassName == "User")
                {
                    // Get the user's distinguished name 
                    string path = ConvertPathToCanonical(entry.Path);
                    PropertyCollection props = entry.Properties;
                    // objectSid is read as the raw binary SID; the cast below throws if the
                    // property is missing, and the catch then returns null.
                    object colObjectSid = props["objectSid"].Value;
                    sid = ConvertByteToStringSid((byte[])colObjectSid);
                } 
            }
            catch (System.Exception e)
            {
                ApplicationContext.Log.Error(typeof(WindowsAccount), e, "Error getting domain information.");
            }
            return sid;
        }


        /// <summary>
        /// Returns the SID of a windows account. Returns null, if the account is not valid.
        /// </summary>
        /// <param name="GroupAccountName">Name of the groupr</param>
        /// <param name="Username">Username of the user accessing the target</param>
        /// <param name="Password">Password of the user accessing the target</param>
        /// <returns>Account SID</returns>
        public static string GetGroupAccountSid(string GroupAccountName, string Username, string Password)
        {
            string sid = null;
            try
            {
                // Get the DirectoryEntry
                string LDAPPath = ConvertCanonicalToPath(GroupAccountName) + PATH_GROUPTRAILER;
                DirectoryEntry entry = new DirectoryEntry(LDAPPath, Username, Password, AuthenticationTypes.ReadonlyServer);
                // Only an object whose schema class is exactly "Group" yields a SID; anything else
                // returns null.
                if (entry != null && entry.SchemaClassName == "Group")
                {
                    // Get the group's distinguished name 
                    string path = ConvertPathToCanonical(entry.Path);
                    PropertyCollection props = entry.Properties;
                    object colObjectSid = props["objectSid"].Value;
                    sid = ConvertByteToStringSid((byte[])colObjectSid);
                }
            }
            catch (System.Exception e)
            {
                ApplicationContext.Log.Error(typeof(WindowsAccount), e, "Error getting domain information.");
            }
            return sid;
        }

        /// <summary>
        /// Converts a windows canonical name to a LDAP path
        /// </summary>
        /// <param name="CanonicalName">Name to convert</param>
        /// <returns>LDAP path</returns>
        private static string ConvertCanonicalToPath(string CanonicalName)
        {
            string LDAPPath = CanonicalName;
            LDAPPath = PATH_HEADER + LDAPPath.Replace(DOMAIN_SEPERATOR, PATH_SEPERATOR);
            return LDAPPath;
        }

        /// <summary>
        /// Converts a LDAP path to a canonical name
        /// </summary>
        /// <param name="Path">Path to convert</param>
        /// <returns>Canonical name</returns>
        private static string ConvertPathToCanonical(string Path)
        {
            string CanonicalName = string.Empty;
            if (Path.StartsWith(PATH_HEADER))
            {
                CanonicalName = Path.Substring(PATH_HEADER.Length);
                CanonicalName = CanonicalName.Replace(PATH_SEPERATOR, DOMAIN_SEPERATOR);
            }
            if (CanonicalName.EndsWith(PATH_USERTRAILER))
                CanonicalName = CanonicalName.Substring(0, CanonicalName.Length - PATH_USERTRAILER.Length);
            if (CanonicalName.EndsWith(PATH_GROUPTRAILER))
                CanonicalName = CanonicalName.Substring(0, CanonicalName.Length - PATH_GROUPTRAILER.Length); 
            return CanonicalName;
        }

        /// <summary>
        /// Converts a Sid byte array to a string sid
        /// </summary>
        /// <param name="sidBytes">Byte sid</param>
        /// <returns>String sid</returns>
        private static string ConvertByteToStringSid(byte[] sidBytes)
        {
            StringBuilder strSid = new StringBuilder();
            strSid.Append("S-");

            // Any index past the end of a short array is swallowed, so a truncated SID returns the
            // prefix built so far instead of throwing.
            try
            {
                // Add SID revision.
                strSid.Append(sidBytes[0].ToString());
                // Bytes 2 to 7 are the SID authority value, high byte first.
                if (sidBytes[2] != 0 || sidBytes[3] != 0)
                {
                    string strAuth = String.Format("0x{0:x2}{1:x2}{2:x2}{3:x2}{4:x2}{5:x2}",
                        (Int16)sidBytes[2], (Int16)sidBytes[3], (Int16)sidBytes[4],
                        (Int16)sidBytes[5], (Int16)sidBytes[6], (Int16)sidBytes[7]);
                    strSid.Append("-");
                    strSid.Append(strAuth);
                }
                else
                {
                    // The authority is read from bytes 4 to 7 only, high byte first, when bytes 2
                    // and 3 are zero.
                    Int64 iVal = ((Int64)sidBytes[4] << 24) + (sidBytes[5] << 16) + (sidBytes[6] << 8) + sidBytes[7];
                    strSid.Append("-");
                    strSid.Append(iVal.ToString());
                }

                // Get sub authority count...
                int iSubCount = Convert.ToInt32(sidBytes[1]);
                int idxAuth = 0;
                // Sub-authorities follow byte 7 as 4-byte little-endian values starting at offset
                // 8; the length check stops at the array end even if the count claims more.
                for (int i = 0; i < iSubCount; i++)
                {
                    idxAuth = 8 + i * 4;
                    if (idxAuth >= sidBytes.Length)
                        break;
                    // BitConverter reads in machine byte order, which is little-endian on the
                    // Windows platforms this runs on, matching the SID layout.
                    UInt32 iSubAuth = BitConverter.ToUInt32(sidBytes, idxAuth);
                    strSid.Append("-");
                    strSid.Append(iSubAuth.ToString());
                }
            }
            catch(System.Exception)
            {
            }
            return strSid.ToString();
        }
    }
}
