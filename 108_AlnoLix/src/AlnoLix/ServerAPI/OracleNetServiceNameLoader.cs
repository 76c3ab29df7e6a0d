/*
 * Finds Oracle Net service definitions (tnsnames.ora files) through the Windows registry and
 * parses each entry into an OracleNetServiceDescription keyed by its service name.
 * GetOracleNetServiceDescriptions reads only the home named by LAST_HOME, while
 * GetOracleNetServiceDescriptionsEx walks every ORACLE_HOME value under SOFTWARE\ORACLE. Both
 * treat the file the same way: drop comment and blank lines, strip spaces, join the lines, then
 * cut off one balanced-parenthesis entry at a time with GetEntryLength and pass it to
 * GetOracleNetServiceDescription. The helpers also pass results through static fields, so
 * PrepareString depends on GetOracleNetServiceNamesFilePath having just set
 * m_OracleNetServiceNameFilePath.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Microsoft.Win32;

namespace AlnoLix.ServerAPI
{
    public class OracleNetServiceNameLoader
    {
        /// <summary>
        /// Every other member is static; an instance carries nothing.
        /// </summary>
        public OracleNetServiceNameLoader()
        {
        }

        /// <summary>
        /// Reads LAST_HOME under SOFTWARE\ORACLE\ALL_HOMES, appends it to "HOME" to name the key
        /// holding ORACLE_HOME, and caches that path in m_OracleHome. Returns empty when the
        /// ALL_HOMES key is absent, leaving m_OracleHome untouched.
        /// </summary>
        private static string GetOracleHome()
        {
            RegistryKey oRegistryKey = Registry.LocalMachine;
            RegistryKey oFirstRegistryKey = oRegistryKey.OpenSubKey(@"SOFTWARE\ORACLE\ALL_HOMES");

            if (oFirstRegistryKey != null)
            {
                string sLastHome = string.Empty;
                object objLastHome = oFirstRegistryKey.GetValue("LAST_HOME");
                sLastHome = objLastHome.ToString();

                // For example, a LAST_HOME value of 0 opens SOFTWARE\ORACLE\HOME0.
                RegistryKey oSecondRegistryKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ORACLE\HOME" + sLastHome);

                string sOracleHome = string.Empty;
                object objOracleHome = oSecondRegistryKey.GetValue("ORACLE_HOME");
                m_OracleHome = sOracleHome = objOracleHome.ToString();
                return sOracleHome;
            }
            else
            {
                return string.Empty; 
            }
        }

        /// <summary>
        /// Depth-first walk of the registry below sKey: each subkey holding a value named
        /// ORACLE_HOME, compared case-insensitively, adds that value's text to m_AllOracleHomes,
        /// and the walk then descends into the subkey. Nothing is deduplicated and the list is not
        /// cleared here, so callers clear it first.
        /// </summary>
        static void GetAllOracleHomeLocations(string sKey)
        {
            try
            {
                RegistryKey oKey = Registry.LocalMachine.OpenSubKey(sKey);
                if (oKey != null)
                {
                    string[] ssubKeys = oKey.GetSubKeyNames();
                    foreach (string ss in ssubKeys)
                    {
                        RegistryKey oSubKey = oKey.OpenSubKey(ss);
                        if (oSubKey.ValueCount > 0)
                        {
                            string[] svalueNames = oSubKey.GetValueNames();
                            foreach (string sn in svalueNames)
                            {
                                if (sn.ToUpper() == "ORACLE_HOME")
                                {
                                    m_AllOracleHomes.Add(oSubKey.GetValue(sn).ToString());
                                }
                            }
                        }
                        // The child path joins with Path.DirectorySeparatorChar, which on Windows
                        // is the backslash that registry paths use.
                        GetAllOracleHomeLocations(sKey + Path.DirectorySeparatorChar + ss);
                    }
                }
            }
            catch (Exception oEx)
            {
                // Any registry error is passed on to the caller.
                throw oEx;
            }
        }

        /// <summary>
        /// Tries NETWORK\ADMIN under the LAST_HOME directory first, then the NET80\ADMIN layout.
        /// m_OracleNetServiceNameFilePath keeps the last candidate tried, even when neither file
        /// exists and empty is returned.
        /// </summary>
        private static string GetOracleNetServiceNamesFilePath()
        {
            if (GetOracleHome() != string.Empty)
            {
                m_OracleNetServiceNameFilePath = m_OracleHome + "\\NETWORK\\ADMIN\\TNSNAMES.ORA";
                if (!File.Exists(m_OracleNetServiceNameFilePath))
                {
                    m_OracleNetServiceNameFilePath = m_OracleHome + "\\NET80\\ADMIN\\TNSNAMES.ORA";
                    if (!File.Exists(m_OracleNetServiceNameFilePath))
                        return string.Empty;
                    else
                        return m_OracleNetServiceNameFilePath;
                }
                else
                    return m_OracleNetServiceNameFilePath;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Same two-step lookup as the parameterless overload, but for a given home directory; a
        /// directory that does not exist yields empty.
        /// </summary>
        private static string GetOracleNetServiceNamesFilePath(string sPath)
        {
            if (Directory.Exists(sPath))
            {
                m_OracleNetServiceNameFilePath = sPath + "\\NETWORK\\ADMIN\\TNSNAMES.ORA";
                if (!File.Exists(m_OracleNetServiceNameFilePath))
                {
                    m_OracleNetServiceNameFilePath = sPath + "\\NET80\\ADMIN\\TNSNAMES.ORA";
                    if (!File.Exists(m_OracleNetServiceNameFilePath))
                        return string.Empty;
                    else
                        return m_OracleNetServiceNameFilePath;
                }
                else
                    return m_OracleNetServiceNameFilePath;
            }
            else
                return string.Empty;
        }
        
        /// <summary>
        /// Replaces localhost, (local) and local, in any letter case, with this machine's name from
        /// Dns.GetHostName; any other host passes through unchanged.
        /// </summary>
        private static string ConvertLocalHostToDNSName(string sHostName)
        {
            if (sHostName.ToLower()=="localhost" || sHostName.ToLower()=="(local)" || sHostName.ToLower()=="local")
                return Dns.GetHostName();
            else
                return sHostName;
        }

        /// <summary>
        /// Builds one flat string from the file found for the LAST_HOME home: lines whose trimmed
        /// text starts with # and blank lines are dropped, every space is removed, and the rest are
        /// joined with no separator. A missing, empty or unreadable file gives whatever text was
        /// collected so far, possibly empty.
        /// </summary>
        private static string PrepareString()
        {
            // Called for its side effect of setting m_OracleNetServiceNameFilePath; the return
            // value is not used.
            GetOracleNetServiceNamesFilePath();
            StringBuilder oStringBuilder = new StringBuilder();
            if (m_OracleNetServiceNameFilePath != string.Empty)
            {
                try
                {
                    FileInfo oFileInfo = new FileInfo(m_OracleNetServiceNameFilePath);
                    // The candidate path can be set even when no file exists, so existence is
                    // checked again here.
                    if (oFileInfo.Exists && oFileInfo.Length > 0)
                    {
                        StreamReader oStreamReader = oFileInfo.OpenText();
                        string sTempString = string.Empty;
                        // Peek returns -1 at end of stream, which ends the loop.
                        while (oStreamReader.Peek() > 0)
                        {
                            sTempString = oStreamReader.ReadLine();
                            if (!sTempString.Trim().StartsWith("#") && sTempString.Trim().Length > 0)
                                oStringBuilder.Append(sTempString.Replace(" ", string.Empty).Trim());
                        }
                        oStreamReader.Close();
                    }
                }
                catch
                {
                    return oStringBuilder.ToString();
                }
            }
            return oStringBuilder.ToString();
        }

        /// <summary>
        /// Parses one prepared entry such as
        /// ORCL=(DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST=db1)(PORT=1521))(CONNECT_DATA=(SERVER=DEDICATED)(SERVICE_NAME=orcl))).
        /// Each field is the text between the first KEY= and the next closing parenthesis, and
        /// which address keys are read depends on the protocol. A missing required key or a badly
        /// formed entry makes Substring throw, and the exception is passed on.
        /// </summary>
        public static OracleNetServiceDescription GetOracleNetServiceDescription(string sConfigFileContent)
        {
            int iEndStringIndex = -1;
            string sTempString = string.Empty;

            string oracleNetServiceName = string.Empty;
            string sProtocol = string.Empty;
            string sHost = string.Empty;
            // Port used for entries whose protocol branch reads no PORT key, such as NMP or IPC.
            string sPort = "1521";
            string sServiceName = string.Empty;
            string sSid = string.Empty;
            string sServer = string.Empty;
            string sPipe = string.Empty;
            string sKey = string.Empty;
            string sConnectionType = string.Empty;

            OracleNetServiceDescription oRet = new OracleNetServiceDescription();
            try
            {
                // The service name is taken before upper-casing, so it keeps its case; an entry
                // that starts with a parenthesis gets an empty ID.
                if (!sConfigFileContent.Trim().StartsWith("("))
                {
                    oracleNetServiceName = sConfigFileContent.Substring(0, sConfigFileContent.IndexOf("=")).Trim();
                }

                // From here on all keys and values are upper-case, so db1 becomes DB1.
                sConfigFileContent = sConfigFileContent.ToUpperInvariant();

                iEndStringIndex = sConfigFileContent.IndexOf("PROTOCOL=");
                sTempString = sConfigFileContent.Substring(iEndStringIndex, sConfigFileContent.Length - iEndStringIndex);
                // Worked example: in PROTOCOL=TCP)(HOST=... the first ) is at 12, so the length is
                // 12 - 9 = 3 and the value is TCP.
                sProtocol = sTempString.Substring("PROTOCOL=".Length, (sTempString.IndexOf(")") - "PROTOCOL=".Length)).Trim();

                if (sProtocol.ToUpperInvariant() == "TCP" || sProtocol.ToUpperInvariant() == "TCPS")
                {
                    iEndStringIndex = sConfigFileContent.IndexOf("HOST=");
                    sTempString = sConfigFileContent.Substring(iEndStringIndex, sConfigFileContent.Length - iEndStringIndex);
                    sHost = sTempString.Substring("HOST=".Length, (sTempString.IndexOf(")") - "HOST=".Length)).Trim();

                    iEndStringIndex = sConfigFileContent.IndexOf("PORT=");
                    sTempString = sConfigFileContent.Substring(iEndStringIndex, sConfigFileContent.Length - iEndStringIndex);
                    sPort = sTempString.Substring("PORT=".Length, (sTempString.IndexOf(")") - "PORT=".Length)).Trim();
                }
                else if (sProtocol.ToUpperInvariant() == "NMP")
                {
                    iEndStringIndex = sConfigFileContent.IndexOf("SERVER=");
                    sTempString = sConfigFileContent.Substring(iEndStringIndex, sConfigFileContent.Length - iEndStringIndex);
                    sServer = sTempString.Substring("SERVER=".Length, (sTempString.IndexOf(")") - "SERVER=".Length)).Trim();

                    iEndStringIndex = sConfigFileContent.IndexOf("PIPE=");
                    sTempString = sConfigFileContent.Substring(iEndStringIndex, sConfigFileContent.Length - iEndStringIndex);
                    sPipe = sTempString.Substring("PIPE=".Length, (sTempString.IndexOf(")") - "PIPE=".Length)).Trim();
                }
                else if (sProtocol.ToUpperInvariant() == "IPC")
                {
                    iEndStringIndex = sConfigFileContent.IndexOf("KEY=");
                    sTempString = sConfigFileContent.Substring(iEndStringIndex, sConfigFileContent.Length - iEndStringIndex);
                    sKey = sTempString.Substring("KEY=".Length, (sTempString.IndexOf(")") - "KEY=".Length)).Trim();
                }


                // Only a SERVER key that directly opens CONNECT_DATA is read as the connection
                // type.
                if (sConfigFileContent.IndexOf("(CONNECT_DATA=(SERVER=") > 0)
                {
                    iEndStringIndex = sConfigFileContent.IndexOf("(CONNECT_DATA=(SERVER=");
                    sTempString = sConfigFileContent.Substring(iEndStringIndex, sConfigFileContent.Length - iEndStringIndex);
                    sConnectionType = sTempString.Substring("(CONNECT_DATA=(SERVER=".Length, (sTempString.IndexOf(")") - "(CONNECT_DATA=(SERVER=".Length)).Trim();
                }

                // SERVICE_NAME wins; SID is read only when no SERVICE_NAME is present.
                if (sConfigFileContent.IndexOf("SERVICE_NAME=") > 0)
                {
                    iEndStringIndex = sConfigFileContent.IndexOf("SERVICE_NAME=");
                    sTempString = sConfigFileContent.Substring(iEndStringIndex, sConfigFileContent.Length - iEndStringIndex);
                    sServiceName = sTempString.Substring("SERVICE_NAME=".Length, (sTempString.IndexOf(")") - "SERVICE_NAME=".Length)).Trim();
                }
                else if (sConfigFileContent.IndexOf("SID=") > 0)
                {
                    iEndStringIndex = sConfigFileContent.IndexOf("SID=");
                    sTempString = sConfigFileContent.Substring(iEndStringIndex, sConfigFileContent.Length - iEndStringIndex);
                    sSid = sTempString.Substring("SID=".Length, (sTempString.IndexOf(")") - "SID=".Length)).Trim();
                }

                oRet.OracleNetServiceID = oracleNetServiceName;
                oRet.Protocol = new OracleNetServiceProtocol(sProtocol);
                oRet.Host = ConvertLocalHostToDNSName(sHost);
                // Convert.ToInt16 throws on empty or non-numeric text and on ports above 32767.
                oRet.Port = Convert.ToInt16(sPort);
                oRet.Server = sServer;
                oRet.Pipe = sPipe;
                oRet.Key = sKey;
                oRet.ServiceName = sServiceName;
                oRet.Sid = sSid;

                // Empty maps to Default; text other than DEDICATED or SHARED leaves ConnectionType
                // as constructed.
                if (sConnectionType == string.Empty)
                    oRet.ConnectionType = OracleConnectionType.Default;
                else if (sConnectionType.ToUpperInvariant() == "DEDICATED")
                    oRet.ConnectionType = OracleConnectionType.Dedicated;
                else if (sConnectionType.ToUpperInvariant() == "SHARED")
                    oRet.ConnectionType = OracleConnectionType.Shared;
            }
            catch (Exception ex)
            {
                // Both list builders catch this and stop reading the current text.
                throw ex;
            }
            return oRet;
        }

        /// <summary>
        /// Splits the prepared text into entries, each running to the parenthesis that closes its
        /// first group. Stops at the first entry that fails to parse or on a duplicate name, since Add
        /// throws and the catch breaks; at most 501 entries.
        /// </summary>
        public static Dictionary<string, OracleNetServiceDescription> GetOracleNetServiceDescriptions()
        {
            Dictionary<string, OracleNetServiceDescription> oDict = new Dictionary<string, OracleNetServiceDescription>();
            OracleNetServiceDescription oDescr = null;

            // An empty string skips the loop and returns an empty dictionary.
            string sTempString = PrepareString();
            int iMaxRecords = 500;
            int iLoop = 0;
            while (sTempString.Length > 0)
            {
                try
                {
                    if (iLoop > iMaxRecords)
                        break;

                    // One whole Oracle Net Service Name entry, up to its closing parenthesis
                    string sConfigFileContent = sTempString.Substring(0, GetEntryLength(sTempString));

                    // Replace removes every occurrence of the entry's text, not just the leading
                    // one, then trims the remainder.
                    sTempString = sTempString.Replace(sConfigFileContent, string.Empty).Trim();

                    oDescr = GetOracleNetServiceDescription(sConfigFileContent);
                    oDict.Add(oDescr.OracleNetServiceID, oDescr);

                    iLoop = iLoop + 1;
                }
                catch
                {
                    break;
                }
            }
            return oDict;
        }

        /// <summary>
        /// Returns the length up to and including the parenthesis that brings the nesting depth
        /// back to zero. For A=(B=(C))X the depths go 1, 2, 1, 0 at positions 2, 5, 7, 8, so it
        /// returns 9 and the entry is A=(B=(C)). Unbalanced text returns the whole length.
        /// </summary>
        private static int GetEntryLength(string sText)
        {
            int iDepth = 0;
            for (int i = 0; i < sText.Length; i++)
            {
                if (sText[i] == '(')
                    iDepth++;
                else if (sText[i] == ')' && --iDepth == 0)
                    return i + 1;
            }
            return sText.Length;
        }

        /// <summary>
        /// Collects entries from every ORACLE_HOME under SOFTWARE\ORACLE rather than only
        /// LAST_HOME, keeping the first description seen for each name. Any failure in the registry
        /// walk or file reading is swallowed and the entries gathered so far are returned.
        /// </summary>
        public static Dictionary<string, OracleNetServiceDescription> GetOracleNetServiceDescriptionsEx()
        {
            // sb is shared by all homes and never cleared, so each file's pass reparses the text
            // of earlier files too; the ContainsKey check keeps those repeats out.
            StringBuilder sb = new StringBuilder();
            Dictionary<string, OracleNetServiceDescription> oDict = new Dictionary<string, OracleNetServiceDescription>();
            OracleNetServiceDescription oDescr = null;

            try
            {
                // The static list is cleared first because GetAllOracleHomeLocations only appends.
                m_AllOracleHomes.Clear();                
                GetAllOracleHomeLocations(@"SOFTWARE\ORACLE");
                foreach (string sLocation in m_AllOracleHomes)
                {
                    // Empty when the directory or both tnsnames paths are missing, and File.Exists
                    // then returns false.
                    string sTNSNAMES = GetOracleNetServiceNamesFilePath(sLocation);
                    if (File.Exists(sTNSNAMES))
                    {
                        FileInfo oFileInfo = new FileInfo(sTNSNAMES);
                        if (oFileInfo.Length > 0)
                        {
                            StreamReader oStreamReader = oFileInfo.OpenText();
                            string sTempString = string.Empty;
                            while (oStreamReader.Peek() > 0)
                            {
                                sTempString = oStreamReader.ReadLine();
                                if (!sTempString.Trim().StartsWith("#") && sTempString.Trim().Length > 0)
                                    sb.Append(sTempString.Replace(" ", string.Empty).Trim());
                            }
                            oStreamReader.Close();

                            string sTempString1 = sb.ToString();
                            int iMaxRecords = 500;
                            int iLoop = 0;
                            while (sTempString1.Length > 0)
                            {
                                try
                                {
                                    if (iLoop > iMaxRecords)
                                        break;

                                    // One whole Oracle Net Service Name entry, up to its closing parenthesis
                                    string sConfigFileContent = sTempString1.Substring(0, GetEntryLength(sTempString1));

                                    sTempString1 = sTempString1.Replace(sConfigFileContent, string.Empty).Trim();

                                    oDescr = GetOracleNetServiceDescription(sConfigFileContent);
                                    if (! oDict.ContainsKey(oDescr.OracleNetServiceID))
                                    {
                                        oDict.Add(oDescr.OracleNetServiceID, oDescr);
                                    }


                                    iLoop = iLoop + 1;
                                }
                                catch
                                {
                                    // A parse failure ends only this file's loop; the next home is
                                    // still read.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return oDict;
        }

        /// <summary>
        /// Home path last found by GetOracleHome, used to build the tnsnames path.
        /// </summary>
        private static string m_OracleHome = string.Empty;
        /// <summary>
        /// ORACLE_HOME values gathered by GetAllOracleHomeLocations, cleared at the start of each
        /// Ex call.
        /// </summary>
        private static List<string> m_AllOracleHomes = new List<string>();
        /// <summary>
        /// Last tnsnames path tried; PrepareString reads it after GetOracleNetServiceNamesFilePath
        /// sets it.
        /// </summary>
        private static string m_OracleNetServiceNameFilePath = string.Empty;
    }
}
