/*
 * Sealed description of a repository, built from a database version, with timeouts for inactive
 * repositories, their activation, transactions and the lifetime of cached objects.
 */
namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.Serialization;

	using ZalneZa.Repository.Common;

	[DataContract]
	public sealed class RepositoryDescriptor
	{
		public RepositoryDescriptor(DatabaseVersion databaseVersion)
		{
			DatabaseVersion = databaseVersion;
		}

		[DataMember]
		public DatabaseVersion DatabaseVersion { get; set; }

		/// <summary>
		/// The constructor does not set the TimeSpan members, so they stay TimeSpan.Zero until
		/// assigned.
		/// </summary>
		[DataMember]
		public TimeSpan InactiveRepositoryTimeout { get; set; }

		[DataMember]
		public TimeSpan InactiveRepositoryActivationTimeout { get; set; }

		[DataMember]
		public TimeSpan TransactionTimeout { get; set; }

		[DataMember]
		public TimeSpan ObjectInCacheLifetime { get; set; }
	}
}
