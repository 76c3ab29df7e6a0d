/*
 * Holds the parts of one Oracle Net connect descriptor (protocol, host and port, named-pipe server
 * and pipe, IPC key, service name or SID, and server mode) and renders them back into
 * parenthesised DESCRIPTION text. Callers set the properties, which are plain stored values with
 * no checks, and then call ToString. ToString copies the template for the chosen protocol and
 * fills each empty slot with string Replace. Protocol must be set before ToString is called,
 * because every branch reads Protocol.Value.
 * OracleNetServiceNameLoader.GetOracleNetServiceDescription builds instances in the other
 * direction, from parsed entry text.
 */
using System;

namespace AlnoLix.ServerAPI
{
    /// <summary>
    /// Description: This class represents an Oracle Network Service Description
    /// </summary>
    public class OracleNetServiceDescription
    {
        /// <summary>
        /// Each template has an empty slot after every keyword; ToString finds a slot by its
        /// keyword text and inserts the value right after the equals sign.
        /// </summary>
        private const string m_DESCRIPTIONTEMPLATE_TCP = 
            "(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=)(HOST=)(PORT=)))(CONNECT_DATA=(SERVER=)(SERVICE_NAME=)))";

        /// <summary>
        /// The named-pipe template uses mixed-case Server= and Pipe=, which the case-sensitive
        /// Replace calls in ToString keep apart from the upper-case SERVER= in CONNECT_DATA.
        /// </summary>
        private const string m_DESCRIPTIONTEMPLATE_NP = 
            "(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=)(Server=)(Pipe=)))(CONNECT_DATA=(SERVER=)(SERVICE_NAME=)))";

        private const string m_DESCRIPTIONTEMPLATE_IPC = 
            "(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=)(Key=)))(CONNECT_DATA=(SERVER=)(SERVICE_NAME=)))";

        // Variables
        private OracleNetServiceProtocol m_Protocol;
        /// <summary>
        /// ToString handles Default, Shared and Dedicated, and each one changes the (SERVER=) slot
        /// differently.
        /// </summary>
        private OracleConnectionType m_ConnectionType;

        /// <summary>
        /// Only stored and returned; ToString does not write it into the descriptor.
        /// </summary>
        private string m_OracleNetServiceID = string.Empty;
        private string m_Host = string.Empty;
        /// <summary>
        /// Used whenever Port is never assigned.
        /// </summary>
        private int    m_Port = 1521;
        private string m_ServiceName = string.Empty;
        /// <summary>
        /// ToString reads this only when ServiceName is empty.
        /// </summary>
        private string m_Sid = string.Empty;
        private string m_Server = string.Empty;
        private string m_Pipe = string.Empty;
        private string m_Key = string.Empty;
        
        #region Constructors and Destructors

        public OracleNetServiceDescription()
        {
        }

        #endregion

        #region Properties
        
        /// <summary>
        /// Contains the service name of a tnsnames.ora entry i.e. ORCL for oraEntry ORCL=(...)
        /// </summary>
        public string OracleNetServiceID
        {
            get { return m_OracleNetServiceID; }
            set { m_OracleNetServiceID = value; }
        }

        public OracleNetServiceProtocol Protocol
        {
            get { return m_Protocol; }
            set { m_Protocol = value; }
        }

        public string Host
        {
            get { return m_Host; }
            set { m_Host = value; }
        }

        public int Port
        {
            get { return m_Port; }
            set { m_Port = value; }
        }

        public string ServiceName
        {
            get 
            { 
                return m_ServiceName; 
            }
            set 
            { 
                m_ServiceName = value; 
            }
        }

        public string Sid
        {
            get 
            { 
                return m_Sid; 
            }
            set 
            { 
                m_Sid = value; 
            }
        }

        public OracleConnectionType ConnectionType
        {
            get 
            { 
                return m_ConnectionType; 
            }
            set 
            { 
                m_ConnectionType = value; 
            }
        }

        public string Key
        {
            get
            {
                return m_Key;
            }
            set
            {
                m_Key = value;
            }
        }

        public string Server
        {
            get
            {
                return m_Server;
            }
            set
            {
                m_Server = value;
            }
        }

        public string Pipe
        {
            get
            {
                return m_Pipe;
            }
            set
            {
                m_Pipe = value;
            }
        }

        #endregion

        #region Rest of them

        /// <summary>
        /// Worked example: TCP, Host db1, Port 1521, Dedicated and ServiceName ORCL give
        /// (DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST=db1)(PORT=1521)))(CONNECT_DATA=(SERVER=DEDICATED)(SERVICE_NAME=ORCL))).
        /// </summary>
        public override string ToString()
        {
            string sTemplate = string.Empty;
            try
            {
                // Fill the TCP template
                if (Protocol.Value == OracleProtocol.TCP || Protocol.Value == OracleProtocol.TCPS)
                {
                    // Protocol.Value is an enum, so its member name, such as TCP or TCPS, is the
                    // text that lands after PROTOCOL=.
                    sTemplate = m_DESCRIPTIONTEMPLATE_TCP.Replace("PROTOCOL=", "PROTOCOL=" + Protocol.Value);
                    sTemplate = sTemplate.Replace("HOST=", "HOST=" + Host);
                    sTemplate = sTemplate.Replace("PORT=", "PORT=" + Port.ToString());

                    if (ConnectionType == OracleConnectionType.Default)
                    {
                        // With Default, the whole (SERVER=) group is dropped rather than left
                        // empty; a mode other than the three listed leaves (SERVER=) in place.
                        sTemplate = sTemplate.Replace("(SERVER=)", string.Empty);
                    }
                    else if (ConnectionType == OracleConnectionType.Shared)
                    {
                        sTemplate = sTemplate.Replace("(SERVER=)", "(SERVER=SHARED)");
                    }
                    else if (ConnectionType == OracleConnectionType.Dedicated)
                    {
                        sTemplate = sTemplate.Replace("(SERVER=)", "(SERVER=DEDICATED)");
                    }
                    // A service name wins over a SID; when both are empty, the descriptor keeps an
                    // empty (SERVICE_NAME=) group.
                    if (ServiceName.Length > 0)
                    {
                        sTemplate = sTemplate.Replace("SERVICE_NAME=", "SERVICE_NAME=" + ServiceName);
                    }
                    else if (Sid.Length > 0)
                    {
                        // The keyword itself is swapped, so Sid ORCL yields (SID=ORCL) in place of
                        // (SERVICE_NAME=).
                        sTemplate = sTemplate.Replace("SERVICE_NAME=", "SID=" + Sid);
                    }
                }

                // Fill the NMP template
                if (Protocol.Value == OracleProtocol.NMP)
                {
                    sTemplate = m_DESCRIPTIONTEMPLATE_NP.Replace("PROTOCOL=", "PROTOCOL=" + Protocol.Value);
                    sTemplate = sTemplate.Replace("Server=", "Server=" + Server);
                    sTemplate = sTemplate.Replace("Pipe=", "Pipe=" + Pipe);

                    if (ConnectionType == OracleConnectionType.Default)
                    {
                        // Here the anchor includes (CONNECT_DATA= so that only the server-mode
                        // group inside the connect data is touched; with Default it becomes
                        // (CONNECT_DATA=(SERVICE_NAME=...).
                        sTemplate = sTemplate.Replace("(CONNECT_DATA=(SERVER=)", "(CONNECT_DATA=");
                    }
                    else if (ConnectionType == OracleConnectionType.Shared)
                    {
                        sTemplate = sTemplate.Replace("(CONNECT_DATA=(SERVER=)", "(CONNECT_DATA=(SERVER=SHARED)");
                    }
                    else if (ConnectionType == OracleConnectionType.Dedicated)
                    {
                        sTemplate = sTemplate.Replace("(CONNECT_DATA=(SERVER=)", "(CONNECT_DATA=(SERVER=DEDICATED)");
                    }
                    if (ServiceName.Length > 0)
                    {
                        sTemplate = sTemplate.Replace("SERVICE_NAME=", "SERVICE_NAME=" + ServiceName);
                    }
                    else if (Sid.Length > 0)
                    {
                        sTemplate = sTemplate.Replace("SERVICE_NAME=", "SID=" + Sid);
                    }
                }

                // Fill the IPC template
                if (Protocol.Value == OracleProtocol.IPC)
                {
                    // IPC needs only the key in its address; the server-mode and service rules are
                    // the same as in the other branches.
                    sTemplate = m_DESCRIPTIONTEMPLATE_IPC.Replace("PROTOCOL=", "PROTOCOL=" + Protocol.Value);
                    sTemplate = sTemplate.Replace("Key=", "Key=" + Key);
                    if (ConnectionType == OracleConnectionType.Default)
                    {
                        sTemplate = sTemplate.Replace("(SERVER=)", string.Empty);
                    }
                    else if (ConnectionType == OracleConnectionType.Shared)
                    {
                        sTemplate = sTemplate.Replace("(SERVER=)", "(SERVER=SHARED)");
                    }
                    else if (ConnectionType == OracleConnectionType.Dedicated)
                    {
                        sTemplate = sTemplate.Replace("(SERVER=)", "(SERVER=DEDICATED)");
                    }
                    if (ServiceName.Length > 0)
                    {
                        sTemplate = sTemplate.Replace("SERVICE_NAME=", "SERVICE_NAME=" + ServiceName);
                    }
                    else if (Sid.Length > 0)
                    {
                        sTemplate = sTemplate.Replace("SERVICE_NAME=", "SID=" + Sid);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            // Stays empty when Protocol.Value matches none of TCP, TCPS, NMP or IPC.
            return sTemplate;
        }
        #endregion
    }
}
