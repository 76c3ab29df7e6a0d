/*
 * PostgreSQL SSL negotiation levels, from never using SSL to demanding it.
 */
using System.Runtime.Serialization;

namespace ZalneZa.Common.Database.PostgreSql
{
	[DataContract]
	public enum PostgreSqlSslMode
	{
		[EnumMember]
		Disable,
		[EnumMember]
		Allow,
		[EnumMember]
		Prefer,
		[EnumMember]
		Require
	}
}
