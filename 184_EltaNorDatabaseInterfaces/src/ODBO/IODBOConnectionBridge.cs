/*
 * Bridge contract for ODBO connections, which connect either from a connection string or from two
 * IntPtr handles plus an int, and then disconnect; each call reports a bool.
 */
using System;

namespace EltaNor.DatabaseInterfaces.ODBO
{
#pragma warning disable 1591
    public interface IODBOConnectionBridge : IDatabaseConnectionBridge
    {
        bool Connect(IntPtr pDBInitialize, IntPtr pDBCommand, int aleaLcid);

        bool Connect(string connectionString);

        bool Disconnect();
    }
#pragma warning restore 1591
}
