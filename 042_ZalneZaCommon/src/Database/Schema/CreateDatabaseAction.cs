/*
 * Flag set of creation steps; values are powers of two so steps combine, e.g. 1|2 = 3.
 */
using System;
using System.Runtime.Serialization;

namespace ZalneZa.Common.Database.Schema
{
	[DataContract]
	[Flags]
	public enum CreateDatabaseAction
	{
		[EnumMember]
		None = 0,
		[EnumMember]
		CreateDatabase = 1,
		[EnumMember]
		CreateSchemaUser = 2, 
		[EnumMember]
		CreateDatabaseSchema = 4
	}
}
