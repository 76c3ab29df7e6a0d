using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using Microsoft.Win32;

namespace AlnoLix.ServerAPI
{
    /// <summary>
    /// Description: This class provides an abstraction for Oracle Net Service Names. By
    /// specifying a service name in a client connection, the database administrator can ensure
    /// that users are using consistent information needed to connect to the database. The
    /// association between a service name and connect information is made in a tnsnames.ora
    /// file. While Oracle Net uses the service name for connecting to a remote host, the
    /// connect identifier shows up in the database audit trail and data dictionary.
    /// 
    /// A Service Name is a string that enables a Listener to select a particular database
    /// instance when multiple database instances are identified for a service handler.
    /// For example, a service name for the sales department might be 'sales.us.example.com'.
    /// A database may have multiple service names, because it may provide more than one service.
    /// </summary>
    public class OracleNetServiceNameLoader
    {
        // Variables
        static private string m_OracleHome = string.Empty;

        /// <summary>
        /// Filled by GetAllOracleHomeLocations; it is cleared before each Ex scan, so a scan's list
        /// holds only that scan's homes.
        /// </summary>
        static private List<string> m_AllOracleHomes = new List<string>();

        /// <summary>
        /// Written by both path lookups, so it keeps the last candidate tried even when that file
        /// was missing; PrepareString tests it again before reading.
        /// </summary>
        static private string m_OracleNetServiceNameFilePath = string.Empty;

        #region Constructors and Destructors

        public OracleNetServiceNameLoader()
        {
        }

        #endregion

        #region Rest of them

        /// <summary>
        /// Reads LAST_HOME under ALL_HOMES and uses it as the suffix of a HOME key. For example
        /// LAST_HOME=0 leads to SOFTWARE\ORACLE\HOME0. Returns empty when ALL_HOMES is absent, and
        /// also stores the result in m_OracleHome.
        /// </summary>
        static private String GetOracleHome()
        {
            RegistryKey rkConnectionKey = Registry.LocalMachine;

            RegistryKey rkOracleAllSubKey = rkConnectionKey.OpenSubKey("SOFTWARE\\ORACLE\\ALL_HOMES");
            if (rkOracleAllSubKey != null)
            {
                string sLastHome = string.Empty;
                object oTmpValue = rkOracleAllSubKey.GetValue("LAST_HOME");
                if (oTmpValue == null)
                    return string.Empty;
                sLastHome = oTmpValue.ToString();

                // A LAST_HOME that names no key, or a HOME key without ORACLE_HOME, gives empty.
                RegistryKey rkOracleHomeSubKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\ORACLE\\HOME" + sLastHome);
                if (rkOracleHomeSubKey == null)
                    return string.Empty;

                string sOracleHome = string.Empty;                
                oTmpValue = rkOracleHomeSubKey.GetValue("ORACLE_HOME");
                if (oTmpValue == null)
                    return string.Empty;
                m_OracleHome = sOracleHome = oTmpValue.ToString();
                return sOracleHome;
            }
            return string.Empty;
        }

        /// <summary>
        /// Walks the whole registry tree under sKey depth first and appends every ORACLE_HOME value
        /// it finds. The value name is matched without regard to case. A path can be added more
        /// than once when several keys hold it.
        /// </summary>
        static private void GetAllOracleHomeLocations(string sKey)
        {
            // Open the KEY
            try
            {
                RegistryKey rkParentSubKey = Registry.LocalMachine.OpenSubKey(sKey);
                if (rkParentSubKey != null)
                {
                    // Get 'ALL' sub key names
                    string[] sSubKeys = rkParentSubKey.GetSubKeyNames();
                    RegistryKey rkSubKey = null;
                    // Loop through each sub key, reading value of each for ORACLE_HOME key
                    foreach (string sSubKeyName in sSubKeys)
                    {
                        rkSubKey = rkParentSubKey.OpenSubKey(sSubKeyName);
                        // Keys that have no values are still descended into, because the recursive
                        // call below runs regardless.
                        if (rkSubKey.ValueCount > 0)
                        {
                            string[] sValueNames = rkSubKey.GetValueNames();
                            // Read each value
                            foreach (string sValueName in sValueNames)
                            {
                                if (sValueName.ToUpper() == "ORACLE_HOME")
                                {
                                    m_AllOracleHomes.Add(rkSubKey.GetValue(sValueName).ToString());
                                }
                            }
                        }
                        // The child path is built with Path.DirectorySeparatorChar, which is the
                        // backslash that registry paths need on Windows.
                        GetAllOracleHomeLocations(sKey + Path.DirectorySeparatorChar + sSubKeyName);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Looks under NETWORK\ADMIN first and then NET80\ADMIN, and returns the first file that
        /// exists, or empty when neither does.
        /// </summary>
        static private string GetOracleNetServiceNamesFilePath()
        {
            if (GetOracleHome() != string.Empty)
            {
                m_OracleNetServiceNameFilePath = m_OracleHome + "\\NETWORK\\ADMIN\\TNSNAMES.ORA";
                if (File.Exists(m_OracleNetServiceNameFilePath))
                {
                    return m_OracleNetServiceNameFilePath;
                }
                else
                {
                    m_OracleNetServiceNameFilePath = m_OracleHome + "\\NET80\\ADMIN\\TNSNAMES.ORA";
                    if (File.Exists(m_OracleNetServiceNameFilePath))
                    {
                        return m_OracleNetServiceNameFilePath;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// The same search as above, but rooted at a given home directory. A missing directory
        /// gives empty.
        /// </summary>
        static private string GetOracleNetServiceNamesFilePath(string sPath)
        {
            if (Directory.Exists(sPath))
            {
                m_OracleNetServiceNameFilePath = sPath + "\\NETWORK\\ADMIN\\TNSNAMES.ORA";
                if (File.Exists(m_OracleNetServiceNameFilePath))
                {
                    return m_OracleNetServiceNameFilePath;
                }
                else
                {
                    m_OracleNetServiceNameFilePath = sPath + "\\NET80\\ADMIN\\TNSNAMES.ORA";
                    if (File.Exists(m_OracleNetServiceNameFilePath))
                    {
                        return m_OracleNetServiceNameFilePath;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the length of the entry at the front of sText, which ends where its first
        /// parenthesis closes, or -1 when it never closes.
        /// </summary>
        static private int FindEntryEnd(string sText)
        {
            int iDepth = 0;
            for (int i = 0; i < sText.Length; i++)
            {
                if (sText[i] == '(')
                {
                    iDepth++;
                }
                else if (sText[i] == ')')
                {
                    iDepth--;
                    if (iDepth == 0)
                        return i + 1;
                }
            }
            return -1;
        }

        /// <summary>
        /// Replaces the loopback aliases localhost, (local) and local, in any case, with this
        /// machine's DNS host name. Any other name comes back unchanged.
        /// </summary>
        static private string ConvertLocalHostToDNSName(string sHostName)
        {
            if (sHostName.ToLower() == "localhost" || sHostName.ToLower() == "(local)" || sHostName.ToLower() == "local")
            {
                return System.Net.Dns.GetHostName();
            }
            else
            {
                return sHostName;
            }
        }

        /// <summary>
        /// Joins every non-comment, non-blank line of the default file into one string with all
        /// spaces removed, so entries run together with no separator. Any read error returns what
        /// was gathered so far.
        /// </summary>
        static private string PrepareString()
        {
            GetOracleNetServiceNamesFilePath();

            StringBuilder sbTemp = new StringBuilder();

            if (m_OracleNetServiceNameFilePath != string.Empty)
            {
                try
                {
                    FileInfo fiTemp = new FileInfo(m_OracleNetServiceNameFilePath);
                    if (fiTemp.Exists && fiTemp.Length > 0)
                    {
                        StreamReader srTemp = fiTemp.OpenText();
                        string sTemp = string.Empty;
                        // Peek() returns -1 at end of file. It can also return 0 on a NUL
                        // character, which ends reading early.
                        while (srTemp.Peek() > 0)
                        {
                            sTemp = srTemp.ReadLine();
                            if (!sTemp.Trim().StartsWith("#") && sTemp.Trim().Length > 0)
                            {
                                sbTemp.Append(sTemp.Replace(" ", string.Empty).Trim());
                            }
                        }
                        srTemp.Close();
                    }
                }
                catch
                {
                    return sbTemp.ToString();
                }
            }

            return sbTemp.ToString();
        }

        /// <summary>
        /// Parses a single spaceless entry such as ORCL=(DESCRIPTION=...). Each field is the text
        /// between "KEY=" and the next ")". Any tag the selected protocol requires but the entry
        /// lacks makes Substring throw.
        /// </summary>
        static public OracleNetServiceDescription GetOracleNetServiceDescription(string sConfigFileContent)
        {
            int index = -1;
            string sTemp = string.Empty;

            string sID = string.Empty;
            string sProtocol = string.Empty;
            string sHost = string.Empty;
            // Used only when the protocol is neither TCP nor TCPS, because those two always
            // overwrite it from PORT=.
            string sPort = "1521";
            string sServer = string.Empty;
            string sPipe = string.Empty;
            string sKey = string.Empty;
            string sService = string.Empty;
            string sSid = string.Empty;
            string sServerType = string.Empty;

            OracleNetServiceDescription profile = new OracleNetServiceDescription();

            try
            {
                // An entry that starts with "(" has no alias, so the ID stays empty.
                if (!sConfigFileContent.Trim().StartsWith("("))
                {
                    // The ID is taken before upper-casing, so it keeps the case used in the file.
                    // Every later field is upper-cased.
                    sID = sConfigFileContent.Substring(0, sConfigFileContent.IndexOf("=")).Trim();
                }
                sConfigFileContent = sConfigFileContent.ToUpperInvariant();

                // Get the protocol
                index = sConfigFileContent.IndexOf("PROTOCOL=");
                sTemp = sConfigFileContent.Substring(index, sConfigFileContent.Length - index);
                sProtocol = sTemp.Substring("PROTOCOL=".Length, sTemp.IndexOf(")") - "PROTOCOL=".Length).Trim();

                if (sProtocol.ToUpperInvariant() == "TCP" || sProtocol.ToUpperInvariant() == "TCPS")
                {
                    // Get the Host
                    index = sConfigFileContent.IndexOf("HOST=");
                    sTemp = sConfigFileContent.Substring(index, sConfigFileContent.Length - index);
                    sHost = sTemp.Substring("HOST=".Length, sTemp.IndexOf(")") - "HOST=".Length).Trim();

                    // Get the Port
                    index = sConfigFileContent.IndexOf("PORT=");
                    sTemp = sConfigFileContent.Substring(index, sConfigFileContent.Length - index);
                    sPort = sTemp.Substring("PORT=".Length, sTemp.IndexOf(")") - "PORT=".Length).Trim();
                }

                if (sProtocol.ToUpperInvariant() == "NMP")
                {
                    // Get the Server name
                    index = sConfigFileContent.IndexOf("SERVER=");
                    sTemp = sConfigFileContent.Substring(index, sConfigFileContent.Length - index);
                    sServer = sTemp.Substring("SERVER=".Length, sTemp.IndexOf(")") - "SERVER=".Length).Trim();

                    // Get the Pipe name
                    index = sConfigFileContent.IndexOf("PIPE=");
                    sTemp = sConfigFileContent.Substring(index, sConfigFileContent.Length - index);
                    sPipe = sTemp.Substring("PIPE=".Length, sTemp.IndexOf(")") - "PIPE=".Length).Trim();
                }

                if (sProtocol.ToUpperInvariant() == "IPC")
                {
                    // Get the Key name
                    index = sConfigFileContent.IndexOf("KEY=");
                    sTemp = sConfigFileContent.Substring(index, sConfigFileContent.Length - index);
                    sKey = sTemp.Substring("KEY=".Length, sTemp.IndexOf(")") - "KEY=".Length).Trim();
                }

                // Get the Server type
                if (sConfigFileContent.IndexOf("(CONNECT_DATA=(SERVER=") > 0)
                {
                    index = sConfigFileContent.IndexOf("(CONNECT_DATA=(SERVER=");
                    sTemp = sConfigFileContent.Substring(index, sConfigFileContent.Length - index);
                    sServerType = sTemp.Substring("(CONNECT_DATA=(SERVER=".Length,
                        sTemp.IndexOf(")") - "(CONNECT_DATA=(SERVER=".Length).Trim();
                }

                // Get the Service name or SID
                if (sConfigFileContent.IndexOf("SERVICE_NAME=") > 0)
                {
                    index = sConfigFileContent.IndexOf("SERVICE_NAME=");
                    sTemp = sConfigFileContent.Substring(index, sConfigFileContent.Length - index);
                    sService = sTemp.Substring("SERVICE_NAME=".Length, sTemp.IndexOf(")") - "SERVICE_NAME=".Length).Trim();
                }
                else if (sConfigFileContent.IndexOf("SID=") > 0)
                {
                    index = sConfigFileContent.IndexOf("SID=");
                    sTemp = sConfigFileContent.Substring(index, sConfigFileContent.Length - index);
                    sSid = sTemp.Substring("SID=".Length, sTemp.IndexOf(")") - "SID=".Length).Trim();
                }

                profile.OracleNetServiceID = sID;
                profile.Protocol = new OracleNetServiceProtocol(sProtocol);
                profile.Host = ConvertLocalHostToDNSName(sHost);
                // Port is an int, so the full port range is accepted.
                profile.Port = Convert.ToInt32(sPort);
                profile.Server = sServer;
                profile.Pipe = sPipe;
                profile.Key = sKey;
                profile.ServiceName = sService;
                profile.Sid = sSid;

                // A SERVER value other than DEDICATED or SHARED leaves ConnectionType at its
                // default enum value.
                if (sServerType == string.Empty)
                {
                    profile.ConnectionType = OracleConnectionType.Default;
                }
                else if (sServerType.ToUpperInvariant() == "DEDICATED")
                {
                    profile.ConnectionType = OracleConnectionType.Dedicated;
                }
                else if (sServerType.ToUpperInvariant() == "SHARED")
                {
                    profile.ConnectionType = OracleConnectionType.Shared;
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            return profile;
        }

        /// <summary>
        /// Description: This function reads entire tnsnames.ora file from its path
        /// and normalizes the file contents so that each net service name profile string
        /// is on a seperate line. It then calls suitable method
        /// </summary>
        /// <returns>Dictionary of net service descriptions keyed by net service name</returns>
        static public Dictionary<string, OracleNetServiceDescription> GetOracleNetServiceDescriptions()
        {
            Dictionary<string, OracleNetServiceDescription> allEntries = new Dictionary<string, OracleNetServiceDescription>();
            OracleNetServiceDescription oNSD = null;

            string sTemp = PrepareString();

            // I put this as the hardcoded limit for max number of service entries allowed
            // in tnsnames.ora file. If they exceed it, I will simply break out of the while
            // loop and return the currently parsed net service profiles ignoring the rest.
            // I do not think this number is too small
            int iMaxAllowedEnties = 500;
            int iEntryCount = 0;

            // Now read in the tnsnames.ora file, the oraEntries should have each profile string separated
            // by a line
            while (sTemp.Length > 0)
            {
                int iPrevLength = sTemp.Length;
                try
                {
                    // With > the loop parses up to 501 entries before it stops.
                    if (iEntryCount > iMaxAllowedEnties)
                        break;
                    // An entry is cut where its outermost parenthesis closes, so any nesting
                    // depth is taken whole.
                    String sEntry = sTemp.Substring(0, FindEntryEnd(sTemp));
                    // Removes the parsed entry from the front of the text.
                    sTemp = sTemp.Substring(sEntry.Length).Trim();
                    oNSD = GetOracleNetServiceDescription(sEntry);
                    // A repeated alias throws in Add; the catch skips it and parsing goes on.
                    allEntries.Add(oNSD.OracleNetServiceID, oNSD);
                    iEntryCount++;
                }
                catch
                {
                    if (sTemp.Length >= iPrevLength)
                        break;
                }
            }

            return allEntries;
        }

        /// <summary>
        /// Scans every Oracle home in the registry and merges their files. The first home to define
        /// an alias keeps it. All errors are swallowed and whatever was gathered is returned.
        /// </summary>
        static public Dictionary<string, OracleNetServiceDescription> GetOracleNetServiceDescriptionsEx()
        {
            // sbTemp is never cleared between homes, so each later file is parsed together with
            // the earlier files' text. Duplicates are skipped by the ContainsKey check.
            StringBuilder sbTemp = new StringBuilder();

            Dictionary<string, OracleNetServiceDescription> allEntries = new Dictionary<string, OracleNetServiceDescription>();
            OracleNetServiceDescription oNSD = null;

            try
            {
                m_AllOracleHomes.Clear();
                GetAllOracleHomeLocations("SOFTWARE\\ORACLE");
                // Now loop through each Oracle Home and load up tnsnames.ora file
                // the oraEntries should have each profile string separated by a line
                foreach (string sOH in m_AllOracleHomes)
                {
                    // Returns empty for a home without a file, and File.Exists("") is false, so
                    // that home is skipped.
                    string sFilePath = GetOracleNetServiceNamesFilePath(sOH);
                    if (File.Exists(sFilePath))
                    {
                        FileInfo fiTemp = new FileInfo(sFilePath);
                        if (fiTemp.Length > 0)
                        {
                            StreamReader srTemp = fiTemp.OpenText();
                            string sTemp = string.Empty;
                            while (srTemp.Peek() > 0)
                            {
                                sTemp = srTemp.ReadLine();
                                if (!sTemp.Trim().StartsWith("#") && sTemp.Trim().Length > 0)
                                {
                                    sbTemp.Append(sTemp.Replace(" ", string.Empty).Trim());
                                }
                            }
                            srTemp.Close();

                            // Now read in the tnsnames.ora file, the oraEntries should have each profile string separated
                            // by a line
                            string sTemp1 = sbTemp.ToString();

                            // I put this as the hardcoded limit for max number of service entries allowed
                            // in tnsnames.ora file. If they exceed it, I will simply break out of the while
                            // loop and return the currently parsed net service profiles ignoring the rest.
                            // I do not think this number is too small
                            int iMaxAllowedEnties = 500;
                            int iEntryCount = 0;

                            while (sTemp1.Length > 0)
                            {
                                int iPrevLength = sTemp1.Length;
                                try
                                {
                                    if (iEntryCount > iMaxAllowedEnties)
                                        break;
                                    String sEntry = sTemp1.Substring(0, FindEntryEnd(sTemp1));
                                    sTemp1 = sTemp1.Substring(sEntry.Length).Trim();
                                    oNSD = GetOracleNetServiceDescription(sEntry);
                                    // Remove duplicate keys
                                    if (!allEntries.ContainsKey(oNSD.OracleNetServiceID))
                                    {
                                        allEntries.Add(oNSD.OracleNetServiceID, oNSD);
                                    }
                                    iEntryCount++;
                                }
                                catch
                                {
                                    if (sTemp1.Length >= iPrevLength)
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

            return allEntries;
        }
        #endregion
    }    
}
