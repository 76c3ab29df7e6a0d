using System.Data.OleDb;
using ZalneZa.Common.Exceptions;
using Oracle.DataAccess.Client;
using Oracle.DataAccess.Types;

namespace ZalneZa.Common.Database
{
	public enum OracleConnectionType
	{
		/// <summary>
		/// Default is listed first, so it equals zero and is the value of an unset field of this
		/// type.
		/// </summary>
		Default,
		Dedicated,
		Shared
	}

	public enum OracleDbaPrivilege
	{
		/// <summary>
		/// Default is zero here too, so an unset field means no elevated privilege is requested.
		/// </summary>
		Default,
		SysDba,
		SysOper
	}

	public enum OracleProtocol
	{
		/// <summary>
		/// TCP
		/// </summary>
		Tcp,

		/// <summary>
		/// TCPS
		/// </summary>
		TcpSecured,

		/// <summary>
		/// NAMEDPIPES
		/// </summary>
		NamedPipes,

		/// <summary>
		/// IPC
		/// </summary>
		Ipc
	}
}
