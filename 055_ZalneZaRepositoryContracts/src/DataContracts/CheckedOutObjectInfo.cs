/*
 * Extends ObjectInfo with a user id, a user name and an integer status; ObjectInfo lists this type
 * as known for serialization.
 */
namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System;
	using System.Diagnostics;
	using System.Runtime.Serialization;

	using ZalneZa.Common;

	[DebuggerDisplay("Name = {Name}, ObjectType = {ObjectType}, Status = {Status}")]
	[DataContract]
	public class CheckedOutObjectInfo : ObjectInfo
	{
		[DataMember]
		public ObjectId UserId { get; set; }

		[DataMember]
		public String UserName { get; set; }

		[DataMember]
		public Int32 Status { get; set; }
	}
}
