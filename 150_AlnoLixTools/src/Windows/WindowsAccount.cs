/*
 * Looks up local or domain Windows accounts through the WinNT directory provider, using the
 * credentials the caller supplies. A "DOMAIN\name" string is turned into a WinNT path with a
 * ",user" or ",group" suffix and bound with DirectoryEntry. The bound entry is then either tested
 * for existence or read for its binary objectSid, which ConvertByteToStringSid turns into the
 * "S-..." text form. Every public method logs any exception and reports failure as false or null
 * instead of throwing.
 */
using System.Text;
using AlnoLix.Tools.Log;
using System;
using System.DirectoryServices;

namespace AlnoLix.Tools.Windows
{
    public class WindowsAccount
    {
        /// <summary>
        /// These are the parts of a WinNT path; the trailer after the comma names the schema class
        /// the bound object must have.
        /// </summary>
        private const String PATH_HEADER = "WinNT://";
        private const String PATH_HEADERSHORT = "WinNT:";
        private const String PATH_SEPERATOR = "/";
        private const String PATH_USERTRAILER = ",user";
        private const String PATH_GROUPTRAILER = ",group";

        private const String DOMAIN_SEPERATOR = "\\";

        /// <summary>
        /// Private constructor: only the static members are used.
        /// </summary>
        private WindowsAccount()
        {
        }

        /// <summary>
        /// User account validation checks whether the user represented by UserAccountName exist into the local machine or its current domain.
        /// Username and Password must have permission to perform this action.
        /// </summary>
        public static Boolean IsUserAccountValid(String UserAccountName, String Username, String Password)
        {
            try
            {
                String Path = ConvertCanonicalToPath(UserAccountName) + PATH_USERTRAILER;
                DirectoryEntry Entry = new DirectoryEntry(Path, Username, Password, AuthenticationTypes.ReadonlyServer);
                // DirectoryEntry binds lazily; reading NativeObject forces the bind, so a
                // missing account throws here and is logged.
                if (Entry.NativeObject != null)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                LOG.WriteError(ex);
            }

            return false;
        }

        /// <summary>
        /// Group account validation checks whether the group represented by GroupAccountName exist into the local machine or its current domain.
        /// Username and Password must have permission to perform this action.
        /// </summary>
        public static Boolean IsGroupAccountValid(String GroupAccountName, String Username, String Password)
        {
            try
            {
                String Path = ConvertCanonicalToPath(GroupAccountName) + PATH_GROUPTRAILER;
                DirectoryEntry Entry = new DirectoryEntry(Path, Username, Password, AuthenticationTypes.ReadonlyServer);
                // This uses the same forced bind as the user check; an unknown group or rejected
                // credentials throw here, are logged, and end as false.
                if (Entry.NativeObject != null)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                LOG.WriteError(ex);
            }

            return false;
        }

        /// <summary>
        /// Returns sid for user account.
        /// </summary>
        public static String GetUserAccountSid(String UserAccountName, String Username, String Password)
        {
            String Sid = null;

            try
            {
                String Path = ConvertCanonicalToPath(UserAccountName) + PATH_USERTRAILER;
                DirectoryEntry Entry = new DirectoryEntry(Path, Username, Password, AuthenticationTypes.ReadonlyServer);
                if (Entry != null)
                {
                    // Reading SchemaClassName binds the entry; any entry whose class is not "User"
                    // leaves Sid null.
                    if (Entry.SchemaClassName == "User")
                    {
                        ConvertPathToCanonical(Entry.Path);
                        PropertyCollection Properties = Entry.Properties;
                        // objectSid comes back as a byte array in the binary SID layout.
                        Object ObjectSid = Properties["objectSid"].Value;
                        Sid = ConvertByteToStringSid((Byte[])ObjectSid);
                    }
                }
            }
            catch (Exception ex)
            {
                LOG.WriteError(ex);
            }

            return Sid;
        }

        /// <summary>
        /// Returns sid for group account.
        /// </summary>
        public static String GetGroupAccountSid(String GroupAccountName, String Username, String Password)
        {
            String Sid = null;

            try
            {
                String Path = ConvertCanonicalToPath(GroupAccountName) + PATH_GROUPTRAILER;
                DirectoryEntry Entry = new DirectoryEntry(Path, Username, Password, AuthenticationTypes.ReadonlyServer);
                if (Entry != null)
                {
                    // These are the same steps as the user lookup, but only an entry of class
                    // "Group" yields a SID.
                    if (Entry.SchemaClassName == "Group")
                    {
                        ConvertPathToCanonical(Entry.Path);
                        PropertyCollection Properties = Entry.Properties;
                        Object ObjectSid = Properties["objectSid"].Value;
                        Sid = ConvertByteToStringSid((Byte[])ObjectSid);
                    }
                }
            }
            catch (Exception ex)
            {
                LOG.WriteError(ex);
            }

            return Sid;
        }

        /// <summary>
        /// Converts "Domain\Group" to "WINNT://Domain/Group"
        /// </summary>
        private static String ConvertCanonicalToPath(String CanonicalName)
        {
            String Result = CanonicalName;
            Result = PATH_HEADER + Result.Replace(DOMAIN_SEPERATOR, PATH_SEPERATOR);
            return Result;
        }

        /// <summary>
        /// Converts "WinNT://Domain/Group" to "Domain\Group"
        /// </summary>
        private static String ConvertPathToCanonical(String Path)
        {
            String Result = String.Empty;
            if (Path.StartsWith(PATH_HEADER))
            {
                Result = Path.Substring(PATH_HEADER.Length);
                Result = Result.Replace(PATH_SEPERATOR, DOMAIN_SEPERATOR);
            }
            if (Result.EndsWith(PATH_USERTRAILER))
            {
                Result = Result.Substring(0, Result.Length - PATH_USERTRAILER.Length);
            }
            if (Result.EndsWith(PATH_GROUPTRAILER))
            {
                Result = Result.Substring(0, Result.Length - PATH_GROUPTRAILER.Length);
            }


            return Result;
        }

        /// <summary>
        /// Converts "byte[]" to "S-a-b-c-d"
        /// </summary>
        private static String ConvertByteToStringSid(Byte[] sidBytes)
        {
            // Builds the text form from the revision, then the identifier authority, then each
            // sub-authority, joined by dashes.
            StringBuilder sidString = new StringBuilder();
            sidString.Append("S-");

            // The authority in bytes 2 to 7 is big-endian. When its top two bytes are zero it fits
            // in 32 bits and is written in decimal; otherwise all six bytes are written as one hex
            // number.
            try
            {
                // Add SID revision.
                sidString.Append(sidBytes[0].ToString());

                // Next six bytes are SID authority value.
                if (sidBytes[2] != 0 || sidBytes[3] != 0)
                {
                    String temp = String.Format("0x{0:x2}{1:x2}{2:x2}{3:x2}{4:x2}{5:x2}",
                        sidBytes[2],
                        sidBytes[3],
                        sidBytes[4],
                        sidBytes[5],
                        sidBytes[6],
                        sidBytes[7]);
                    sidString.Append("-");
                    sidString.Append(temp);
                }
                else
                {
                    // The cast to Int64 stops byte 4 from making the sum negative when it is 128
                    // or more, which a plain int shift by 24 would do.
                    Int64 shift = ((Int64)sidBytes[4] << 24) + (sidBytes[5] << 16) + (sidBytes[6] << 8) + sidBytes[7];
                    sidString.Append("-");
                    sidString.Append(shift.ToString());
                }

                // Get sub authority count...
                int subAuthorityCount = Convert.ToInt32(sidBytes[1]);
                int sub = 0;

                // Loop through Sub Authorities.
                for (int i = 0; i < subAuthorityCount; i++)
                {
                    // Byte 1 gives the count, and sub-authority i starts at offset 8 + 4*i.
                    // BitConverter reads it in host byte order, which matches the little-endian
                    // SID layout on little-endian hosts. For example, the bytes 1,2,0,0,0,0,0,5
                    // followed by 21,0,0,0 and 32,0,0,0 give "S-1-5-21-32".
                    sub = 8 + (i * 4);
                    if (sub >= sidBytes.Length)
                        break;

                    UInt32 rid = BitConverter.ToUInt32(sidBytes, sub);
                    sidString.Append("-");
                    sidString.Append(rid.ToString());
                }
            }
            catch (Exception)
            {
            }
            // Any exception, such as too few bytes left for the last sub-authority, stops parsing,
            // and the text built so far is returned.
            return sidString.ToString();
        }
    }
}
