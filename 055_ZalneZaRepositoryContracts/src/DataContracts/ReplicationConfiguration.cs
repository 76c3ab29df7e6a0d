/*
 * Settings for a replication run: area, repository, the list of objects to export, object names,
 * the target parent, a set of option flags, a comment and a command timeout. The object list is
 * filled through AddObject or AddObjects, which create the list on first use.
 */
namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.Serialization;

	using ZalneZa.Common;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Common.Replication;

	[DataContract]
	public class ReplicationConfiguration
	{
		#region Properties

		[DataMember]
		public ReplicationArea Area { get; set; }

		[DataMember]
		public ObjectId RepositoryId { get; set; }

		[DataMember]
		public List<ReplicationObjectInfo> ExportedObjects { get; set; }

		[DataMember]
		public string ObjectName { get; set; }

		[DataMember]
		public string NewObjectName { get; set; }

		[DataMember]
		public ObjectDescriptorPacket ParentTypePacket { get; set; }

		[DataMember]
		public ObjectId ParentId { get; set; }

		[DataMember]
		public bool GenerateNewIds { get; set; }

		[DataMember]
		public bool KeepUserSettings { get; set; }

		[DataMember]
		public bool OverwriteContent { get; set; }

		[DataMember]
		public bool AllObjects { get; set; }

		[DataMember]
		public bool ReplaceSsoDrivers { get; set; }

		[DataMember]
		public String Comment { get; set; }

		[DataMember]
		public bool UpdateSystemSettings { get; set; }

		[DataMember]
		public bool AuditSetting { get; set; }

		[DataMember]
		public Int32 CommandTimeout { get; set; }

		[DataMember]
		public Boolean HasSsoLink { get; set; }

		#endregion Properties

		#region Manipulation

		public void AddObject(ObjectId objectId, string name, ObjectDescriptor objectType)
		{
			// The list is created lazily, so a newly constructed configuration has a null
			// ExportedObjects until the first add.
			if (this.ExportedObjects == null)
			{
				this.ExportedObjects = new List<ReplicationObjectInfo>();
			}

			// Each entry stores only the descriptor's MetadataType, not the descriptor itself, and
			// objectType must be non-null.
			this.ExportedObjects.Add(new ReplicationObjectInfo(objectId, name, objectType.MetadataType));
		}

		public void AddObjects(IEnumerable<Tuple<ObjectId, string>> objectsIdentifiers, ObjectDescriptor objectType)
		{
			// Each tuple supplies the id as Item1 and the name as Item2, and all of them share one
			// object type. An empty sequence adds nothing and leaves ExportedObjects as it was,
			// which may be null.
			foreach (var identifier in objectsIdentifiers)
			{
				AddObject(identifier.Item1, identifier.Item2, objectType);
			}
		}

		#endregion Manipulation
	}
}
