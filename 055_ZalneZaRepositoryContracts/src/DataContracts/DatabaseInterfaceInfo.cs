/*
 * Describes a database interface with an id, name, description, raw interface text, version and
 * enabled and current flags, all set by the constructor.
 */
namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System;
	using System.Runtime.Serialization;

	using ZalneZa.Common;

	[DataContract]
	public class DatabaseInterfaceInfo
	{
		public DatabaseInterfaceInfo(ObjectId id, string name, string description, string rawInterface, Version version, bool enabled, bool current)
		{
			Id = id;
			Name = name;
			Description = description;
			// The rawInterface argument is stored under the name Interface.
			Interface = rawInterface;
			Version = version;
			Enabled = enabled;
			IsCurrent = current;
		}

		[DataMember]
		public ObjectId Id { get; private set; }

		[DataMember]
		public string Name { get; private set; }

		[DataMember]
		public string Description { get; private set; }

		[DataMember]
		public string Interface { get; private set; }

		[DataMember]
		public Version Version { get; private set; }

		[DataMember]
		public bool IsCurrent { get; private set; }

		/// <summary>
		/// Enabled is the only member with a public setter, so it alone can change after
		/// construction.
		/// </summary>
		[DataMember]
		public bool Enabled { get; set; }

		public override string ToString()
		{
			// For example, name "Main", version 2.1 and interface "X" give "Main - 2.1 (X)".
			return string.Format("{0} - {1} ({2})", this.Name, this.Version, this.Interface);
		}
	}
}
