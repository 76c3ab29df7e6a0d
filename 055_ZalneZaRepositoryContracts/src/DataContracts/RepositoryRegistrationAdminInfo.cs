using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using ZalneZa.Common;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Contracts.DataContracts
{
	/// <summary>
	/// Contains data necessary for a repository registration management.
	/// </summary>
	[DataContract]
	[DebuggerDisplay("Name={Name}")]
	public class RepositoryRegistrationAdminInfo
	{
		/// <summary>
		/// The private field, not the property, is serialized under the name "Connection". A
		/// missing packet therefore travels as null, and only the getter replaces it with
		/// ConnectionStringPacket.Empty.
		/// </summary>
		[DataMember(Name = "Connection")]
		private ConnectionStringPacket _connection;

		/// <summary>
		/// Initializes a new instance of the <see cref="RepositoryRegistrationAdminInfo" /> class.
		/// </summary>
		public RepositoryRegistrationAdminInfo()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RepositoryRegistrationAdminInfo" /> class.
		/// </summary>
		/// <param name="id">The unique ID of the repository registration.</param>
		public RepositoryRegistrationAdminInfo(ObjectId id)
		{
			Id = id;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RepositoryRegistrationAdminInfo" /> class.
		/// </summary>
		/// <param name="id">The unique ID of the repository registration.</param>
		/// <param name="name">The name of the repository registration.</param>
		/// <param name="description">The description of the repository registration.</param>
		public RepositoryRegistrationAdminInfo(ObjectId id, string name, string description)
		{
			Id = id;
			Name = name;
			Description = description;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RepositoryRegistrationAdminInfo" /> class.
		/// </summary>
		/// <param name="info">An existing <see cref="RepositoryRegistrationAdminInfo" /> instance to initialize from.</param>
		/// <exception cref="System.ArgumentNullException">
		/// Info is null.
		/// </exception>
		public RepositoryRegistrationAdminInfo(RepositoryRegistrationAdminInfo info)
		{
			// The null check must come first, because Update returns silently on null and would
			// leave an empty instance.
			ArgumentValidator.IsNotNull("info", info, null);
			Update(info);
		}

		/// <summary>
		/// Gets or sets the unique ID of the repository registration.
		/// </summary>
		[DataMember]
		public ObjectId Id { get; set; }

		/// <summary>
		/// Gets or sets the name of the repository registration.
		/// </summary>
		[DataMember]
		[StringLength(int.MaxValue, MinimumLength = 1)]
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the unique name of the repository registration.
		/// </summary>
		[DataMember]
		public string UniqueName { get; set; }

		/// <summary>
		/// Gets or sets the description of the repository registration.
		/// </summary>
		[DataMember]
		public string Description { get; set; }

		/// <summary>
		/// Gets or sets the list of IDs of registered authentication systems.
		/// </summary>
		[DataMember]
		public List<ObjectId> AuthenticationSystems { get; set; }

		/// <summary>
		/// Gets or sets the tenant information where the repository registration belongs.
		/// </summary>
		[DataMember]
		public Tenant Tenant { get; set; }

		/// <summary>
		/// Gets or sets a list of application identifiers associated with the repository.
		/// </summary>
		[DataMember]
		public List<ObjectId> Applications { get; set; }

		/// <summary>
		/// Gets or sets the state of the repository.
		/// </summary>
		[DataMember]
		public RepositoryRegistrationState State { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this repository is a master repository.
		/// </summary>
		/// <remarks>
		/// A repository in BI projects may take a role of a master repository.
		/// </remarks>
		[DataMember]
		public bool IsMaster { get; set; }

		/// <summary>
		/// Gets or sets the repository connection string packet.
		/// </summary>
		/// <remarks>
		/// The value is never null but may represent an empty packet.
		/// </remarks>
		public ConnectionStringPacket Connection
		{
			get { return _connection ?? ConnectionStringPacket.Empty; }
			set { _connection = value; }
		}

		/// <summary>
		/// Unpacks the connection string packet into a builder.
		/// </summary>
		/// <returns>
		/// A connection string builder instance.
		/// </returns>
		public IConnectionStringBuilder ToBuilder()
		{
			return Connection.Unpack();
		}

		/// <summary>
		/// Updates the values from another registration instance.
		/// </summary>
		/// <param name="other">The other instance.</param>
		public void Update(RepositoryRegistrationAdminInfo other)
		{
			// A null source is ignored and leaves every current value unchanged.
			if (other == null)
			{
				return;
			}

			Id = other.Id;
			Name = other.Name;
			UniqueName = other.UniqueName;
			Description = other.Description;
			// Always a new list, and a null source list becomes empty, so the two instances never
			// share this list.
			AuthenticationSystems = other.AuthenticationSystems.EmptyIfNull().ToList();
			IsMaster = other.IsMaster;
			Tenant = other.Tenant;
			// Tenant and Applications are assigned by reference, so both instances share these
			// objects.
			Applications = other.Applications;
			State = other.State;
			// Reads the source field, not the property, so a missing packet stays missing and is
			// not replaced by the Empty packet.
			_connection = other._connection.TryClone();
		}
	}
}
