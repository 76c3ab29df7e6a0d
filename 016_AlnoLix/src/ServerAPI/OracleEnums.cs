/*
 * Three Oracle option enums; in each, the first member has the implicit value 0.
 */
namespace AlnoLix.ServerAPI
{
    public enum OracleConnectionType
    {
        Default,
        Dedicated,
        Shared
    }

    public enum OracleDBAPrivileg
    {
        Default,
        SYSDBA,
        SYSOPER
    }

    public enum OracleProtocol
    {
        TCP,
        TCPS,
        NMP,
        IPC
    }
}
