/*
 * Represents the link between one database provider and one authentication type, stored as a data
 * object. The shared ObjectType descriptor supplies the keys for every read and write. The
 * provider id decides which parent owns the object in IsMyParent. Setting that id calls
 * OnObjectParentChanged, which passes the new id to ApplyParentChanges. History and
 * DatabaseProvider are not stored here: they are built again on every read, through the repository
 * factory and the provider lookup.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System.Collections;
	using ZalneZa.Common;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Contracts.DataContracts;

	/// <summary>
	/// An authentication type a database provider supports.
	/// </summary>
	public class DatabaseProviderAuthentication : DataObjectBase
	{
		protected internal DatabaseProviderAuthentication()
		{
		}

		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		internal override int InitialCapacity
		{
			get { return 3; }
		}

		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent matches any object. Otherwise the provider id stored for the given
			// user must equal the parent's Id.
			return parentObject == null || parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDDatabaseProvider);
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDDatabaseProvider));
		}

		public DatabaseProviderAuthenticationHistories History
		{
			// The factory is called on every read, so each access returns what the factory builds
			// for this object at that moment.
			get { return Repository.Factory.CreateDatabaseProviderAuthenticationHistories(Repository, this); }
		}

		public ObjectId IDDatabaseProvider
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDDatabaseProvider); }
			internal set
			{
				SetValue(ObjectType.Properties.IDDatabaseProvider, value);
				// The value is written first, so OnObjectParentChanged reads the new provider id
				// when it re-parents the object.
				OnObjectParentChanged(CurrentUser);
			}
		}

		public ObjectId IDDatabaseAuthenticationType
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDDatabaseAuthenticationType); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IDDatabaseAuthenticationType, value, "IDDatabaseAuthenticationType");
				SetValue(ObjectType.Properties.IDDatabaseAuthenticationType, value);
			}
		}

		public DatabaseProvider DatabaseProvider
		{
			// Resolved on every read from the current IDDatabaseProvider through
			// DatabaseProviders.GetOrSelect.
			get { return DatabaseProviders.GetOrSelect(Repository, IDDatabaseProvider); }
		}

		/// <summary>
		/// Shared descriptor whose Properties give the keys for every GetValue, SetValue and
		/// ValidatePropertyValue call in this class.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.DatabaseProviderAuthentication ObjectType = ObjectDescriptors.DatabaseProviderAuthentication;
	}
}
