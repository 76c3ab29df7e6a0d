/*
 * Data-contract pair of a schema status and an optional Version, which stays null when the
 * constructor gets none; only the constructor and deserialization set them.
 */
using System;
using System.Runtime.Serialization;

namespace ZalneZa.Repository.Common.Metadata.Administration
{
	[DataContract]
	public class RepositorySchemaStatusDescriptor
	{
		public RepositorySchemaStatusDescriptor(RepositoryDatabaseSchemaStatus status, Version version = null)
		{
			Status = status;
			Version = version;
		}

		[DataMember]
		public RepositoryDatabaseSchemaStatus Status { get; private set; }

		[DataMember]
		public Version Version { get; private set; }
	}
}
