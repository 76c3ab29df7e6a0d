/*
 * Flag set of drop steps; powers of two combine, so 1|4 = 5 drops database and tablespace.
 */
using System;
using System.Runtime.Serialization;

namespace ZalneZa.Common.Database.Schema
{
	[DataContract]
	[Flags]
	public enum DropDatabaseAction
	{
		[EnumMember]
		None = 0,
		[EnumMember]
		DropDatabase = 1,
		[EnumMember]
		DropSchemaUser = 2,
		[EnumMember]
		DropTablespace = 4
	}
}
