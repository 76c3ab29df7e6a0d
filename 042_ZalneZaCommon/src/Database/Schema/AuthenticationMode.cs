/*
 * Database authentication choices, serialized as a data-contract enum.
 */
using System.Runtime.Serialization;

namespace ZalneZa.Common.Database.Schema
{
	[DataContract]
	public enum AuthenticationMode
	{
		[EnumMember]
		Basic,
		[EnumMember]
		Windows,
		[EnumMember]
		RunAsCurrentUser,
	}
}
