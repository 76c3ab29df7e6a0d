/*
 * Turns the three Oracle enums into display captions through Caption extension methods. Each
 * switch covers the known members and otherwise returns the enum's own ToString. So an added
 * member shows its identifier, and an undefined numeric value shows its number.
 */
namespace ZalneZa.Common.Database.Oracle
{
    /// <summary>
    /// Used in only in UI
    /// </summary>
    public static class OracleEnumsExtensions
    {
        public static string Caption(this OracleConnectionType connectionType)
        {
            switch (connectionType)
            {
                case OracleConnectionType.Default:
                    return "Default";
                case OracleConnectionType.Dedicated:
                    return "Dedicated";
                case OracleConnectionType.Shared:
                    return "Shared";
                default:
                    return connectionType.ToString();
            }
        }

        /// <summary>
        /// Privilege captions are upper case, as SYSDBA and SYSOPER, while the Default member keeps
        /// mixed case.
        /// </summary>
        public static string Caption(this OracleDbaPrivilege privilege)
        {
            switch (privilege)
            {
                case OracleDbaPrivilege.Default:
                    return "Default";
                case OracleDbaPrivilege.SysDba:
                    return "SYSDBA";
                case OracleDbaPrivilege.SysOper:
                    return "SYSOPER";
                default:
                    return privilege.ToString();
            }
        }

        /// <summary>
        /// These captions are display text only; OracleNetServiceDescription writes its own
        /// protocol keywords (TCP, TCPS, NMP, IPC) into descriptors.
        /// </summary>
        public static string Caption(this OracleProtocol protocol)
        {
            switch (protocol)
            {
                case OracleProtocol.Tcp:
                    return "TCP/IP";
                case OracleProtocol.TcpSecured:
                    return "TCP/IP + SSL";
                case OracleProtocol.NamedPipes:
                    return "Named Pipes";
                case OracleProtocol.Ipc:
                    return "IPC";
                default:
                    return protocol.ToString();
            }
        }
    }
}
