/*
 * Transport an Oracle data source uses: plain or secured TCP, named pipes or IPC.
 */
using System.Runtime.Serialization;

namespace ZalneZa.Common.Database.Oracle
{
	[DataContract]
	public enum OracleProtocol
	{
		[EnumMember]
		Tcp,
		[EnumMember]
		TcpSecured,
		[EnumMember]
		NamedPipes,
		[EnumMember]
		Ipc
	}
}
