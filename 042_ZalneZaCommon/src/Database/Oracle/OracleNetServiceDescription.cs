/*
 * Parses and builds Oracle Net connect descriptors for three address forms: TCP (plain or
 * secured), named pipes and IPC. ParseOrNull upper-cases the text, scans it for fixed KEY= markers
 * and fills a new instance, returning null on any failure. ToString starts from the template for
 * the protocol, fills each empty KEY= slot by string replacement, and prefixes the alias when
 * OracleNetServiceId is set. Both depend on the key constants and template slots matching exactly,
 * including the empty (SERVER=) slot used for the connection type.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using ZalneZa.Common.Database.Connection;

namespace ZalneZa.Common.Database.Oracle
{
    /// <summary>
    /// Used in only in UI
    /// </summary>
    [DataContract]
    public class OracleNetServiceDescription
    {
        /// <summary>
        /// Markers searched for in upper-cased input and used as empty slots in the templates; a
        /// value is read from just after the marker up to the next closing parenthesis.
        /// </summary>
        private const string KeyProtocol = "PROTOCOL=";
        private const string KeyHost = "HOST=";
        private const string KeyPort = "PORT=";
        private const string KeyServiceName = "SERVICE_NAME=";
        private const string KeySid = "SID=";
        private const string KeyServer = "SERVER=";
        private const string KeyPipe = "PIPE=";
        private const string KeyKey = "KEY=";
        /// <summary>
        /// Matches SERVER= only directly inside CONNECT_DATA, so the named-pipes SERVER= inside
        /// ADDRESS is not taken as a connection type.
        /// </summary>
        private const string KeyConnectionType = "(CONNECT_DATA=(SERVER=";

        /// <summary>
        /// Each template has empty KEY= slots that ToString fills; TCP and IPC carry one (SERVER=)
        /// slot, while named pipes carries two, one in ADDRESS and one in CONNECT_DATA.
        /// </summary>
        private const string TcpConnectionTemplate =
            "(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=)(HOST=)(PORT=)))(CONNECT_DATA=(SERVER=)(SERVICE_NAME=)))";
        private const string NamedPipesConnectionTemplate =
            "(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=)(SERVER=)(PIPE=)))(CONNECT_DATA=(SERVER=)(SERVICE_NAME=)))";
        private const string IpcConnectionTemplate =
            "(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=)(KEY=)))(CONNECT_DATA=(SERVER=)(SERVICE_NAME=)))";

        /// <summary>
        /// Starts as TCP on port 1521 with the Default connection type; all string members start
        /// null.
        /// </summary>
        public OracleNetServiceDescription()
        {
            Protocol = new OracleNetServiceProtocol(OracleProtocol.Tcp);
            Port = 1521;
            ConnectionType = OracleConnectionType.Default;
        }

        [DataMember]
        public string OracleNetServiceId { get; set; }

        [DataMember]
        public OracleNetServiceProtocol Protocol { get; set; }

        [DataMember]
        public string Host { get; set; }

        [DataMember]
        public int Port { get; set; }

        [DataMember]
        public string ServiceName { get; set; }

        [DataMember]
        public string Sid { get; set; }

        [DataMember]
        public OracleConnectionType ConnectionType { get; set; }

        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string Server { get; set; }

        [DataMember]
        public string Pipe { get; set; }

        /// <summary>
        /// True when there is no alias, that is, the descriptor stands alone rather than as
        /// "alias=(DESCRIPTION=...)".
        /// </summary>
        public bool IsAdvanced()
        {
            return string.IsNullOrEmpty(OracleNetServiceId);
        }

        public static OracleNetServiceDescription ParseOrNull(string input)
        {
            // Fields start empty and port starts at "1521", which is what the non-TCP protocols
            // keep, since only the TCP branch reads PORT.
            string oracleNetServiceId = string.Empty;
            string host = string.Empty;
            string port = "1521";
            string serviceName = string.Empty;
            string sid = string.Empty;
            string server = string.Empty;
            string pipe = string.Empty;
            string key = string.Empty;
            string connectionType = string.Empty;

            if (string.IsNullOrWhiteSpace(input))
            {
                return null;
            }
            try
            {
                // Input not starting with "(" must be "alias=descriptor"; the alias is everything
                // before the first "=", trimmed, and is taken before upper-casing so it keeps its
                // case. Without any "=" the result is null.
                if (!input.Trim().StartsWith("("))
                {
                    var index = input.IndexOf("=", StringComparison.Ordinal);
                    if (index < 0)
                    {
                        return null;
                    }
                    oracleNetServiceId = input.Substring(0, index).Trim();
                }
                // Matching is done on upper-cased text, so every value read after this point, such
                // as host, service name or pipe, comes back upper case.
                input = input.ToUpperInvariant();
                // PROTOCOL= is required: when it is missing IndexOf gives -1, Substring throws,
                // and the catch returns null. Example: "(PROTOCOL= tcp )" reads as "TCP".
                int position = input.IndexOf(KeyProtocol, StringComparison.Ordinal);
                string substring = input.Substring(position, input.Length - position);
                string protocol = substring.Substring(KeyProtocol.Length,
                                                      substring.IndexOf(")", StringComparison.Ordinal) - KeyProtocol.Length)
                                           .Trim();
                OracleProtocol oracleProtocol;
                OracleConnectionType oracleConnectionType;

                // Address fields are read only when the protocol text parses; each required
                // marker, such as HOST= and PORT= for TCP, throws into the catch when absent,
                // giving null.
                if (OracleNetServiceProtocol.TryParse(protocol, out oracleProtocol))
                {
                    switch (oracleProtocol)
                    {
                        case OracleProtocol.Tcp:
                        case OracleProtocol.TcpSecured:
                            position = input.IndexOf(KeyHost, StringComparison.Ordinal);
                            substring = input.Substring(position, input.Length - position);
                            host = substring.Substring(KeyHost.Length,
                                                       substring.IndexOf(")", StringComparison.Ordinal) - KeyHost.Length)
                                            .Trim();
                            position = input.IndexOf(KeyPort, StringComparison.Ordinal);
                            substring = input.Substring(position, input.Length - position);
                            port = substring.Substring(KeyPort.Length,
                                                       substring.IndexOf(")", StringComparison.Ordinal) - KeyPort.Length)
                                            .Trim();
                            break;
                        case OracleProtocol.NamedPipes:
                            // Reads the first SERVER= in the text, which in the usual layout is
                            // the one inside ADDRESS, ahead of CONNECT_DATA.
                            position = input.IndexOf(KeyServer, StringComparison.Ordinal);
                            substring = input.Substring(position, input.Length - position);
                            server = substring.Substring(KeyServer.Length,
                                                         substring.IndexOf(")", StringComparison.Ordinal) - KeyServer.Length)
                                              .Trim();
                            position = input.IndexOf(KeyPipe, StringComparison.Ordinal);
                            substring = input.Substring(position, input.Length - position);
                            pipe = substring.Substring(KeyPipe.Length,
                                                       substring.IndexOf(")", StringComparison.Ordinal) - KeyPipe.Length)
                                            .Trim();
                            break;
                        case OracleProtocol.Ipc:
                            position = input.IndexOf(KeyKey, StringComparison.Ordinal);
                            substring = input.Substring(position, input.Length - position);
                            key = substring.Substring(KeyKey.Length,
                                                      substring.IndexOf(")", StringComparison.Ordinal) - KeyKey.Length)
                                           .Trim();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
                // The connection type comes only from SERVER= directly after CONNECT_DATA=, read
                // up to the next ")".
                if (input.IndexOf(KeyConnectionType, StringComparison.Ordinal) > 0)
                {
                    position = input.IndexOf(KeyConnectionType, StringComparison.Ordinal);
                    substring = input.Substring(position, input.Length - position);
                    connectionType = substring.Substring(KeyConnectionType.Length,
                                                         substring.IndexOf(")", StringComparison.Ordinal) -
                                                         KeyConnectionType.Length).Trim();
                }
                // SERVICE_NAME wins over SID; only one of the two is filled.
                if (input.IndexOf(KeyServiceName, StringComparison.Ordinal) > 0)
                {
                    position = input.IndexOf(KeyServiceName, StringComparison.Ordinal);
                    substring = input.Substring(position, input.Length - position);
                    serviceName = substring.Substring(KeyServiceName.Length,
                                                      substring.IndexOf(")", StringComparison.Ordinal) -
                                                      KeyServiceName.Length).Trim();
                }
                else if (input.IndexOf(KeySid, StringComparison.Ordinal) > 0)
                {
                    position = input.IndexOf(KeySid, StringComparison.Ordinal);
                    substring = input.Substring(position, input.Length - position);
                    sid = substring.Substring(KeySid.Length, substring.IndexOf(")", StringComparison.Ordinal) - KeySid.Length)
                                   .Trim();
                }

                // DEDICATED and SHARED are recognised; an empty or any other value, such as
                // POOLED, leaves Default.
                oracleConnectionType = OracleConnectionType.Default;
                if (connectionType == string.Empty)
                {
                    oracleConnectionType = OracleConnectionType.Default;
                }
                else if (connectionType.ToUpperInvariant() == "DEDICATED")
                {
                    oracleConnectionType = OracleConnectionType.Dedicated;
                }
                else if (connectionType.ToUpperInvariant() == "SHARED")
                {
                    oracleConnectionType = OracleConnectionType.Shared;
                }

                // Example:
                // "MyDb=(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=tcp)(HOST=db1)(PORT=1522)))(CONNECT_DATA=(SERVER=dedicated)(SID=orcl)))"
                // gives alias MyDb, protocol text TCP, sid ORCL and Dedicated. If TCP parses as a
                // TCP protocol, host DB1 goes through ConvertLocalHostToDnsName and port becomes
                // 1522. A non-numeric port makes Convert.ToInt32 throw, which also yields null.
                return new OracleNetServiceDescription
                {
                    OracleNetServiceId = oracleNetServiceId,
                    Host = DataSourceDescriptionBase.ConvertLocalHostToDnsName(host),
                    Pipe = pipe,
                    Server = server,
                    Key = key,
                    Port = Convert.ToInt32(port),
                    Protocol = new OracleNetServiceProtocol(protocol),
                    ServiceName = serviceName,
                    Sid = sid,
                    ConnectionType = oracleConnectionType
                };
            }
            catch
            {
                // Every exception in parsing, from a missing marker to a bad port, becomes null,
                // so callers only test for null.
                return null;
            }
        }

        /// <summary>
        /// Builds the descriptor from the template for the protocol, prefixed with "alias=" when an
        /// id is set. For a protocol with no template, only the alias form or an empty string comes
        /// out. Example: Tcp, host db1, port 1521, service ORCL, Default gives
        /// "(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST=db1)(PORT=1521)))(CONNECT_DATA=(SERVICE_NAME=ORCL)))".
        /// </summary>
        public override string ToString()
        {
            var builder = new StringBuilder();
            // TCP and TCPS share one template; only the protocol keyword written into it differs.
            if (Protocol.Value == OracleProtocol.Tcp || Protocol.Value == OracleProtocol.TcpSecured)
            {
                // The protocol is written as the Oracle keyword (TCP, TCPS), not as the enum name.
                builder.Append(TcpConnectionTemplate.Replace(KeyProtocol, KeyProtocol + GetProtocolKeyword(Protocol.Value)));
                builder.Replace(KeyHost, KeyHost + Host);
                builder.Replace(KeyPort, KeyPort + Port);
                // The connection type fills or drops the single (SERVER=) slot; Default removes
                // it, so CONNECT_DATA holds only the service entry.
                if (ConnectionType == OracleConnectionType.Default)
                {
                    builder.Replace("(SERVER=)", string.Empty);
                }
                else if (ConnectionType == OracleConnectionType.Shared)
                {
                    builder.Replace("(SERVER=)", "(SERVER=SHARED)");
                }
                else if (ConnectionType == OracleConnectionType.Dedicated)
                {
                    builder.Replace("(SERVER=)", "(SERVER=DEDICATED)");
                }
                // A SID is written by renaming the SERVICE_NAME= slot to SID=; with neither set,
                // an empty SERVICE_NAME= stays in the output.
                if (!string.IsNullOrEmpty(ServiceName))
                {
                    builder.Replace(KeyServiceName, KeyServiceName + ServiceName);
                }
                else if (!string.IsNullOrEmpty(Sid))
                {
                    builder.Replace(KeyServiceName, KeySid + Sid);
                }
            }
            else if (Protocol.Value == OracleProtocol.NamedPipes)
            {
                builder.Append(NamedPipesConnectionTemplate.Replace(KeyProtocol, KeyProtocol + GetProtocolKeyword(Protocol.Value)));
                // Only the ADDRESS slot, which is followed by PIPE=, is filled here, so the
                // CONNECT_DATA slot is left for the connection type step.
                builder.Replace(KeyServer + ")(" + KeyPipe, KeyServer + Server + ")(" + KeyPipe);
                // After the previous step PIPE= appears once, inside ADDRESS.
                builder.Replace(KeyPipe, KeyPipe + Pipe);
                // The match includes (CONNECT_DATA= so that an empty Server, which leaves
                // (SERVER=) in ADDRESS, is not touched here.
                if (ConnectionType == OracleConnectionType.Default)
                {
                    builder.Replace("(CONNECT_DATA=(SERVER=)", "(CONNECT_DATA=");
                }
                else if (ConnectionType == OracleConnectionType.Shared)
                {
                    builder.Replace("(CONNECT_DATA=(SERVER=)", "(CONNECT_DATA=(SERVER=SHARED)");
                }
                else if (ConnectionType == OracleConnectionType.Dedicated)
                {
                    builder.Replace("(CONNECT_DATA=(SERVER=)", "(CONNECT_DATA=(SERVER=DEDICATED)");
                }
                if (!string.IsNullOrEmpty(ServiceName))
                {
                    builder.Replace(KeyServiceName, KeyServiceName + ServiceName);
                }
                else if (!string.IsNullOrEmpty(Sid))
                {
                    builder.Replace(KeyServiceName, KeySid + Sid);
                }
            }
            else if (Protocol.Value == OracleProtocol.Ipc)
            {
                builder.Append(IpcConnectionTemplate.Replace(KeyProtocol, KeyProtocol + GetProtocolKeyword(Protocol.Value)));
                builder.Replace(KeyKey, KeyKey + Key);
                // IPC has a single (SERVER=) slot, in CONNECT_DATA, so plain replacement is
                // enough.
                if (ConnectionType == OracleConnectionType.Default)
                {
                    builder.Replace("(SERVER=)", string.Empty);
                }
                else if (ConnectionType == OracleConnectionType.Shared)
                {
                    builder.Replace("(SERVER=)", "(SERVER=SHARED)");
                }
                else if (ConnectionType == OracleConnectionType.Dedicated)
                {
                    builder.Replace("(SERVER=)", "(SERVER=DEDICATED)");
                }
                if (!string.IsNullOrEmpty(ServiceName))
                {
                    builder.Replace(KeyServiceName, KeyServiceName + ServiceName);
                }
                else if (!string.IsNullOrEmpty(Sid))
                {
                    builder.Replace(KeyServiceName, KeySid + Sid);
                }
            }

            // With an alias the result takes the "alias=descriptor" form that ParseOrNull reads
            // back.
            if (string.IsNullOrEmpty(OracleNetServiceId))
            {
                return builder.ToString();
            }
            return string.Format("{0}={1}", OracleNetServiceId, builder);
        }

        /// <summary>
        /// Maps the enum to the keyword written after PROTOCOL=; an unlisted value falls back to
        /// its enum name.
        /// </summary>
        private static string GetProtocolKeyword(OracleProtocol protocol)
        {
            switch (protocol)
            {
                case OracleProtocol.Tcp:
                    return "TCP";
                case OracleProtocol.TcpSecured:
                    return "TCPS";
                case OracleProtocol.NamedPipes:
                    return "NMP";
                case OracleProtocol.Ipc:
                    return "IPC";
                default:
                    return protocol.ToString();
            }
        }
    }
}
