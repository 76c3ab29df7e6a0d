/*
 * Data-access technology of a connection, exposed as a data-contract enum.
 */
using System.Runtime.Serialization;

namespace ZalneZa.Common.Database
{
	[DataContract]
	public enum DataSourceType
	{
		[EnumMember]
		OleDb,
		[EnumMember]
		Odbc,
		[EnumMember]
		Ado,
		[EnumMember]
		BpModel
	}
}
