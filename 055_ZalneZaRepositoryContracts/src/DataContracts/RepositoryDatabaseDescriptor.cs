/*
 * Serializable snapshot of a repository database: its identifier, schema version, command timeout,
 * security auditing flag and current database time.
 */
namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System;
	using System.Runtime.Serialization;

	using ZalneZa.Common;
	using ZalneZa.Repository.Common;

	[DataContract]
	public class RepositoryDatabaseDescriptor
	{
		[DataMember]
		public ObjectId RepositoryIdentifier { get; set; }

		[DataMember]
		public DatabaseVersion DatabaseSchemaVersion { get; set; }

		[DataMember]
		public int CommandTimeout { get; set; }

		[DataMember]
		public bool SecurityAuditingEnabled { get; set; }

		[DataMember]
		public DateTime CurrentDatabaseTime { get; set; }
	}
}
