/*
 * Holds the settings of one Oracle Net connect descriptor and renders them as a DESCRIPTION string
 * by filling a text template for the chosen protocol. The properties are plain storage. ToString
 * reads them, picks the TCP, named-pipe or IPC template from Protocol.Value, and fills it with
 * Replace calls in a fixed order: protocol, address fields, the SERVER element from
 * ConnectionType, then the service name or SID. Only the address fields of the chosen protocol are
 * read, so setting Host for a named-pipe descriptor has no effect.
 */
namespace AlnoLix.ServerAPI
{
    using System;

    /// <summary>
    /// OracleNetServiceDescription
    /// </summary>
    public class OracleNetServiceDescription
    {
        #region Constant
        /// <summary>
        /// Each template leaves every value blank as KEY= so that ToString can insert a value with
        /// a plain string Replace. Keys must stay unique within a template, because Replace changes
        /// every occurrence.
        /// </summary>
        private const string m_DESCRIPTIONTEMPLATE_TCP = ("(DESCRIPTION=" +
                                                        "(ADDRESS_LIST=" +
                                                            "(ADDRESS=" +
                                                            "(PROTOCOL=)" +
                                                            "(HOST=)" +
                                                            "(PORT=)" +
                                                            ")" +
                                                        ")" +
                                                        "(CONNECT_DATA=" +
                                                        "(SERVER=)" +
                                                        "(SERVICE_NAME=)" +
                                                        ")" +
                                                        ")"
                                                         );

        /// <summary>
        /// The named-pipe address uses mixed-case Server= and Pipe=. Replace is case-sensitive, so
        /// Server= never matches the upper-case SERVER= inside CONNECT_DATA, and the reverse also
        /// holds.
        /// </summary>
        private const string m_DESCRIPTIONTEMPLATE_NP = ("(DESCRIPTION=" +
                                                        "(ADDRESS_LIST=" +
                                                            "(ADDRESS=" +
                                                            "(PROTOCOL=)" +
                                                            "(Server=)" +
                                                            "(Pipe=)" +
                                                            ")" +
                                                        ")" +
                                                        "(CONNECT_DATA=" +
                                                        "(SERVER=)" +
                                                        "(SERVICE_NAME=)" +
                                                        ")" +
                                                        ")"
                                                         );

        /// <summary>
        /// The IPC address carries only a Key, which is filled from the Key property.
        /// </summary>
        private const string m_DESCRIPTIONTEMPLATE_IPC = ("(DESCRIPTION=" +
                                                        "(ADDRESS_LIST=" +
                                                            "(ADDRESS=" +
                                                            "(PROTOCOL=)" +
                                                            "(Key=)" +
                                                            ")" +
                                                        ")" +
                                                        "(CONNECT_DATA=" +
                                                        "(SERVER=)" +
                                                        "(SERVICE_NAME=)" +
                                                        ")" +
                                                        ")");

        #endregion

        #region Constructor
        public OracleNetServiceDescription()
        {
        }
        #endregion

        #region Private fields
        private string m_OracleNetServiceID = String.Empty;
        private OracleNetServiceProtocol m_Protocol;
        private String m_Host = string.Empty;
        /// <summary>
        /// Starts at 1521, the usual Oracle listener port; only the TCP template reads it.
        /// </summary>
        private Int32 m_Port = 1521;
        private String m_ServiceName = String.Empty;
        private String m_Sid = String.Empty;
        private String m_Server = String.Empty;
        private String m_Pipe = String.Empty;
        private String m_Key = string.Empty;
        /// <summary>
        /// Default drops the SERVER element entirely. A value other than Default, Shared or
        /// Dedicated leaves an empty (SERVER=) in the output.
        /// </summary>
        private OracleConnectionType m_ConnectionType;
        #endregion

        #region Public properities
        public String OracleNetServiceID
        {
            get { return m_OracleNetServiceID; }
            set { m_OracleNetServiceID = value; }
        }

        /// <summary>
        /// Only its Value is read. It is compared with OracleProtocol.TCP, NMP and IPC to pick a
        /// template.
        /// </summary>
        public OracleNetServiceProtocol Protocol
        {
            get { return m_Protocol; }
            set { m_Protocol = value; }
        }

        public String Host
        {
            get { return m_Host; }
            set { m_Host = value; }
        }

        public Int32 Port
        {
            get { return m_Port; }
            set { m_Port = value; }
        }

        /// <summary>
        /// When both ServiceName and Sid are set, ServiceName wins and Sid is ignored. When both
        /// are empty, the descriptor keeps a bare SERVICE_NAME= entry.
        /// </summary>
        public String ServiceName
        {
            get { return m_ServiceName; }
            set { m_ServiceName = value; }
        }

        public String Sid
        {
            get { return m_Sid; }
            set { m_Sid = value; }
        }

        public OracleConnectionType ConnectionType
        {
            get { return m_ConnectionType; }
            set { m_ConnectionType = value; }
        }

        public String Key
        {
            get { return m_Key; }
            set { m_Key = value; }
        }
        /// <summary>
        /// Server and Pipe are read only by the named-pipe (NMP) template.
        /// </summary>
        public String Server
        {
            get { return m_Server; }
            set { m_Server = value; }
        }
        public String Pipe
        {
            get { return m_Pipe; }
            set { m_Pipe = value; }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Example: TCP with Host db1, Port 1521, ConnectionType Dedicated and ServiceName orcl
        /// yields
        /// (DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=p)(HOST=db1)(PORT=1521)))(CONNECT_DATA=(SERVER=DEDICATED)(SERVICE_NAME=orcl))),
        /// where p is the text of Protocol.Value. A protocol other than TCP, NMP and IPC leaves the
        /// result an empty string.
        /// </summary>
        public override string ToString()
        {
            string description = String.Empty;
            try
            {
                if (this.Protocol.Value == OracleProtocol.TCP)
                {
                    description = m_DESCRIPTIONTEMPLATE_TCP.Replace("PROTOCOL=", "PROTOCOL=" + this.Protocol.Value);
                    description = description.Replace("HOST=", "HOST=" + this.Host);
                    description = description.Replace("PORT=", "PORT=" + this.Port.ToString());
                    // Default removes the whole (SERVER=) element. Shared and Dedicated fill it in
                    // place.
                    if (this.ConnectionType == OracleConnectionType.Default)
                    {
                        description = description.Replace("(SERVER=)", String.Empty);
                    }
                    else if (this.ConnectionType == OracleConnectionType.Shared)
                    {
                        description = description.Replace("(SERVER=)", "(SERVER=SHARED)");
                    }
                    else if (this.ConnectionType == OracleConnectionType.Dedicated)
                    {
                        description = description.Replace("(SERVER=)", "(SERVER=DEDICATED)");
                    }

                    // ServiceName and Sid must not be null, since their Length is read. Both start
                    // as empty strings.
                    if (this.ServiceName.Length > 0)
                    {
                        description = description.Replace("SERVICE_NAME=", "SERVICE_NAME=" + this.ServiceName);
                    }
                    else if (this.Sid.Length > 0)
                    {
                        // With no service name, the key itself is rewritten to SID=, which turns
                        // the entry into (SID=value).
                        description = description.Replace("SERVICE_NAME=", "SID=" + this.Sid);
                    }

                }
                else if (this.Protocol.Value == OracleProtocol.NMP)
                {
                    description = m_DESCRIPTIONTEMPLATE_NP.Replace("PROTOCOL=", "PROTOCOL=" + this.Protocol.Value);
                    description = description.Replace("Server=", "Server=" + this.Server);
                    description = description.Replace("Pipe=", "Pipe=" + this.Pipe);
                    if (this.ConnectionType == OracleConnectionType.Default)
                    {
                        // Here the match includes the (CONNECT_DATA= prefix, so only the server
                        // element inside CONNECT_DATA is touched. Default rebuilds the prefix
                        // without that element.
                        description = description.Replace("(CONNECT_DATA=(SERVER=)", "(CONNECT_DATA=");
                    }
                    else if (this.ConnectionType == OracleConnectionType.Shared)
                    {
                        description = description.Replace("(CONNECT_DATA=(SERVER=)", "(CONNECT_DATA=(SERVER=SHARED)");
                    }
                    else if (this.ConnectionType == OracleConnectionType.Dedicated)
                    {
                        description = description.Replace("(CONNECT_DATA=(SERVER=)", "(CONNECT_DATA=(SERVER=DEDICATED)");
                    }

                    if (this.ServiceName.Length > 0)
                    {
                        description = description.Replace("SERVICE_NAME=", "SERVICE_NAME=" + this.ServiceName);
                    }
                    else if (this.Sid.Length > 0)
                    {
                        description = description.Replace("SERVICE_NAME=", "SID=" + this.Sid);
                    }

                }
                else if (this.Protocol.Value == OracleProtocol.IPC)
                {
                    description = m_DESCRIPTIONTEMPLATE_IPC.Replace("PROTOCOL=", "PROTOCOL=" + this.Protocol.Value);
                    // IPC fills only Key; Host, Port, Server and Pipe are not read.
                    description = description.Replace("Key=", "Key=" + this.Key);
                    if (this.ConnectionType == OracleConnectionType.Default)
                    {
                        description = description.Replace("(SERVER=)", String.Empty);
                    }
                    else if (this.ConnectionType == OracleConnectionType.Shared)
                    {
                        description = description.Replace("(SERVER=)", "(SERVER=SHARED)");
                    }
                    else if (this.ConnectionType == OracleConnectionType.Dedicated)
                    {
                        description = description.Replace("(SERVER=)", "(SERVER=DEDICATED)");
                    }

                    if (this.ServiceName.Length > 0)
                    {
                        description = description.Replace("SERVICE_NAME=", "SERVICE_NAME=" + this.ServiceName);
                    }
                    else if (this.Sid.Length > 0)
                    {
                        description = description.Replace("SERVICE_NAME=", "SID=" + this.Sid);
                    }
                }
            }
            catch (Exception e)
            {
                throw (e);
            }
            return description;
        }
        #endregion
    }
}
