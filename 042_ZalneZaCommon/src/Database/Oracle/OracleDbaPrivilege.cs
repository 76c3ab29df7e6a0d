/*
 * Oracle administrative privilege choice for a connection, serialized as a data contract.
 */
using System.Runtime.Serialization;

namespace ZalneZa.Common.Database.Oracle
{
	[DataContract]
	public enum OracleDbaPrivilege
	{
		[EnumMember]
		Default,
		[EnumMember]
		SysDba,
		[EnumMember]
		SysOper
	}
}
