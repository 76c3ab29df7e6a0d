/*
 * Finds SQL Server instances on the local network by broadcasting a one-byte query to UDP port
 * 1434, the SQL Server Browser port, and turning the semicolon-separated replies into
 * SqlServerInfo objects. Seek sends the query and reads datagrams until a receive times out. It
 * cuts each reply into per-server records at empty fields and builds one object per record through
 * the string-array constructor, which reads name/value pairs. Results are keyed by their display
 * string in a SortedList, so duplicates collapse and the output is ordered by name. GetServers
 * maps the same results to those display strings.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace AlnoLix.ServerLibrary.Data
{
    public class SqlServerInfo
    {
        String _serverName;
        String _instanceName;
        Boolean _isClustered;
        String _version;
        Int32 _tcpPort;
        String _np, _rpc;
        IPAddress _ip;

        private SqlServerInfo() { }

        /// <summary>
        /// Decodes the raw reply and hands the text to the string constructor, which splits and
        /// parses it.
        /// </summary>
        public SqlServerInfo(IPAddress ip, Byte[] info)
            : this(ip, DecodeResponse(info)) { }

        /// <summary>
        /// A reply is a type byte, a two-byte length read by BitConverter in machine byte order,
        /// then ASCII text. The count is clamped to the bytes present: a 10-byte array that claims
        /// 50 bytes yields 7 characters. Fewer than 3 bytes gives an empty string, which leaves
        /// every field unset.
        /// </summary>
        private static String DecodeResponse(Byte[] info)
        {
            if (info.Length < 3)
            {
                return String.Empty;
            }
            Int32 count = Math.Min(BitConverter.ToUInt16(info, 1), info.Length - 3);
            return UnicodeEncoding.ASCII.GetString(info, 3, count);
        }

        /// <summary>
        /// Constructor using IPAddress and response string from server
        /// server;serverinstance;isclustered;version;np;...
        /// </summary>
        public SqlServerInfo(IPAddress ip, String info)
        {
            _ip = ip;
            // Splitting on ';' leaves names at even positions and their values at the following
            // odd positions.
            String[] nvs = info.Split(new Char[] { ';' });
            Initialize(nvs);
        }

        public SqlServerInfo(IPAddress ip, String[] info)
        {
            _ip = ip;
            Initialize(info);
        }

        /// <summary>
        /// Reads the array two elements at a time. Names are case-insensitive, unknown names are
        /// skipped, and a trailing name without a value is ignored. A repeated name overwrites the
        /// earlier value. For example ServerName;DB1;InstanceName;SQLEXPRESS;tcp;1433 sets server
        /// DB1, instance SQLEXPRESS and port 1433.
        /// </summary>
        void Initialize(String[] nvs)
        {
            for (Int32 i = 0; i + 1 < nvs.Length; i += 2)
            {
                switch (nvs[i].ToLowerInvariant())
                {
                    case "servername":
                        _serverName = nvs[i + 1];
                        break;

                    case "instancename":
                        _instanceName = nvs[i + 1];
                        break;

                    case "isclustered":
                        // Only the value "yes", in any letter case, counts as clustered.
                        _isClustered = nvs[i + 1].ToLowerInvariant() == "yes";
                        break;

                    case "version":
                        _version = nvs[i + 1];
                        break;

                    case "tcp":
                        // A value that does not parse leaves the port at 0.
                        Int32.TryParse(nvs[i + 1], out _tcpPort);
                        break;

                    case "np":
                        _np = nvs[i + 1];
                        break;

                    case "rpc":
                        _rpc = nvs[i + 1];
                        break;
                }
            }
        }
        public IPAddress Address { get { return _ip; } }
        public String ServerName { get { return _serverName; } }
        public String InstanceName { get { return _instanceName; } }
        public Boolean IsClustered { get { return _isClustered; } }
        public String Version { get { return _version; } }
        public Int32 TcpPort { get { return _tcpPort; } }
        public String NamedPipe { get { return _np; } }

        public override string ToString()
        {
            // The default instance MSSQLSERVER, or a missing instance, shows as the bare server
            // name. Otherwise the result is DB1\SQLEXPRESS. The MSSQLSERVER comparison is
            // case-sensitive, and with no server or instance name the result is null.
            return InstanceName == null || InstanceName == "MSSQLSERVER" ? ServerName : ServerName + "\\" + InstanceName;
        }

        #region Static methods

        /// <summary>
        /// Keeps Seek's sorted order.
        /// </summary>
        public static String[] GetServers()
        {
            SqlServerInfo[] si = Seek();
            String[] sa = new String[si.Length];
            for (Int32 i = 0; i < si.Length; i++)
            {
                sa[i] = si[i].ToString();
            }
            return sa;
        }

        #endregion

        #region Sql server browse

        public static SqlServerInfo[] Seek()
        {
            Socket skt = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // Broadcast must be enabled for SendTo to IPAddress.Broadcast. The first wait allows 3
            // seconds for any server to answer.
            skt.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
            skt.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 3000);

            // Keyed by display string, so the first reply for a name wins and the result comes out
            // sorted.
            SortedList sl = new SortedList();

            try
            {
                /* Send broadcast query */
                Byte[] queryBytes = { 0x2 };
                IPEndPoint queryEP = new IPEndPoint(IPAddress.Broadcast, 1434);
                skt.SendTo(queryBytes, queryEP);

                /* Read servers info */
                Int32 len = 0;
                Byte[] recvBytes = new Byte[4096];
                do
                {
                    len = skt.Receive(recvBytes);
                    // A datagram shorter than the 3-byte header decodes as empty text instead of
                    // reading past the data.
                    Int32 dataLen = len >= 3 ? Math.Min(BitConverter.ToUInt16(recvBytes, 1), len - 3) : 0;
                    String srs = ASCIIEncoding.ASCII.GetString(recvBytes, 3, dataLen);

                    String[] ssa = srs.Split(new Char[] { ';' });
                    // One datagram can carry several servers, each record ending in ";;".
                    // Splitting ServerName;A;InstanceName;X;; gives an empty element at index 4,
                    // so indices 0–3 become one record. The next empty element at 5 starts no
                    // record.
                    Int32 start = 0, end = 0;

                    for (Int32 j = 0; j < ssa.Length; j++)
                    {
                        if (ssa[j].Length == 0)
                        {
                            end = j;
                            // A record needs at least two fields, a name and a value. This also
                            // skips the empty element right after a terminator.
                            if (end > start + 1)
                            {
                                /* Put information about one server into a string array */
                                String[] ns = new String[end - start];
                                Int32 k = 0;
                                for (Int32 l = start; l < end; l++)
                                {
                                    ns[k] = ssa[l];
                                    k++;
                                }
                                // The address is passed as null, so Address is null for every
                                // discovered server.
                                SqlServerInfo si = new SqlServerInfo(null, ns);
                                // A record with no server or instance name has a null display
                                // string and is dropped.
                                if (si.ToString() != null && !sl.ContainsKey(si.ToString()))
                                {
                                    sl.Add(si.ToString(), si);
                                }
                            }
                            start = j + 1;
                        }
                    }
                    // After the first datagram the timeout drops to 300 ms, so the loop ends soon
                    // after the last reply.
                    skt.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 300);
                } while (len != 0);
            }
            catch (SocketException se)
            {
                /* 10060 is receive time out (Mono reports it as 10035, would block), 10065 is no route to server */
                if (se.ErrorCode != 10060 && se.ErrorCode != 10035 && se.ErrorCode != 10065) throw;
            }
            finally
            {
                skt.Close();
            }

            // Copies the values in the list's key order.
            SqlServerInfo[] result = new SqlServerInfo[sl.Count];
            for (Int32 i = 0; i < sl.Count; i++)
                result[i] = (SqlServerInfo)sl.GetByIndex(i);

            return result;
        }

        #endregion
    }
}
