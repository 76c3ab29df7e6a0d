#region Using Directives

using System;
using System.IO;
using ZalneZa.Common.Extenders;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Storage;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a ProjectAttachment object in the repository.
	/// </summary>
	public class ProjectAttachment : DataObjectBase
	{
		#region Fields

		/// <summary>
		/// Descriptor representing the type of ProjectAttachment.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ProjectAttachment ObjectType = ObjectDescriptors.ProjectAttachment;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectAttachment"/> class.
		/// </summary>
		protected internal ProjectAttachment()
		{
		}

		#endregion
		
		#region Properties
		/// <summary>
		/// Gets or sets the ProjectAttachmentHistories.
		/// </summary>
		/// <value>The ProjectAttachmentHistories.</value>
		/// <exception cref="InvalidPropertyValueException">Thrown when value being assigned is invalid. <para>Wrapped Exceptions:</para><list type="bullet"><item><description><see cref="ArgumentNullException"/></description></item><item><description><see cref="ArgumentOutOfRangeException"/></description></item></list></exception>
		/// <exception cref="EmptyMemberPropertyException">Thrown when the required object member is of value <see cref="ObjectId.Empty"/> and cannot reference an existing object.</exception>
		/// <exception cref="NoAccessException">Thrown when users does not have access to the ProjectAttachmentHistories.</exception>
		public ProjectAttachmentHistories History
		{
			get
			{
				// A new collection object is built by the factory on every read, so callers that
				// need it repeatedly should keep their own reference rather than re-reading the
				// property.
				return Repository.Factory.CreateProjectAttachmentHistories(Repository, this);
			}
		}

		/// <summary>
		/// Gets the identifier for the resource to which it belongs.
		/// </summary>
		/// <value>The identifier for the resource to which it belongs.</value>
		/// <exception cref="InvalidPropertyValueException">Thrown when value being assigned is invalid. <para>Wrapped Exceptions:</para><list type="bullet"><item><description><see cref="ArgumentNullException"/></description></item><item><description><see cref="ArgumentOutOfRangeException"/></description></item></list></exception>
		/// <exception cref="EmptyMemberPropertyException">Thrown when the required object member is of value <see cref="ObjectId.Empty"/> and cannot reference an existing object.</exception>
		/// <exception cref="NoAccessException">Thrown when users does not have access to the IDResource.</exception>
		public ObjectId IDProject
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProject); }
			set 
			{
				ValidatePropertyValue(ObjectType.Properties.IDProject, value, "IDProject");
				SetValue(ObjectType.Properties.IDProject, value);
				// Changing the project moves this attachment under a different parent, so parent
				// references are refreshed right after the value is stored. Reordering these lines
				// would apply the parent change from the old identifier.
				OnObjectParentChanged(this.CurrentUser);
			}
		}

		/// <summary>
		/// Gets the resource to which it belongs.
		/// </summary>
		/// <value>The resource to which it belongs.</value>
		/// <exception cref="InvalidPropertyValueException">Thrown when value being assigned is invalid. <para>Wrapped Exceptions:</para><list type="bullet"><item><description><see cref="ArgumentNullException"/></description></item><item><description><see cref="ArgumentOutOfRangeException"/></description></item></list></exception>
		/// <exception cref="EmptyMemberPropertyException">Thrown when the required object member is of value <see cref="ObjectId.Empty"/> and cannot reference an existing object.</exception>
		/// <exception cref="NoAccessException">Thrown when users does not have access to the Project.</exception>
		public Project Project
		{
			// The lookup passes the stored identifier as it stands. Unlike ProjectStorageAlias, no
			// empty check is made here, so an empty IDProject goes straight into the lookup.
			get { return Projects.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProject), true); }
		}

		/// <summary>
		/// Gets or sets the identifier/alias of the storage used to store the attachment data.
		/// </summary>
		/// <value>The identifier/alias of the storage used to store the attachment data.</value>
		/// <exception cref="InvalidPropertyValueException">Thrown when value being assigned is invalid. <para>Wrapped Exceptions:</para><list type="bullet"><item><description><see cref="ArgumentNullException"/></description></item><item><description><see cref="ArgumentOutOfRangeException"/></description></item></list></exception>
		/// <exception cref="EmptyMemberPropertyException">Thrown when the required object member is of value <see cref="ObjectId.Empty"/> and cannot reference an existing object.</exception>
		/// <exception cref="NoAccessException">Thrown when users does not have access to the ProjectStorageAliasID.</exception>
		public ObjectId ProjectStorageAliasID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectStorageAlias); }
			// The identifier setter is internal and skips validation, unlike the
			// ProjectStorageAlias setter. It is meant for code that already holds a valid
			// identifier.
			internal set { SetValue(ObjectType.Properties.IDProjectStorageAlias, value); }
		}

		/// <summary>
		/// Gets or sets the storage used to store the attachment data.
		/// </summary>
		/// <value>The storage used to store the attachment data.</value>
		/// <exception cref="InvalidPropertyValueException">Thrown when value being assigned is invalid. <para>Wrapped Exceptions:</para><list type="bullet"><item><description><see cref="ArgumentNullException"/></description></item><item><description><see cref="ArgumentOutOfRangeException"/></description></item></list></exception>
		/// <exception cref="EmptyMemberPropertyException">Thrown when the required object member is of value <see cref="ObjectId.Empty"/> and cannot reference an existing object.</exception>
		/// <exception cref="NoAccessException">Thrown when users does not have access to the ProjectStorageAlias.</exception>
		public ProjectStorageAlias ProjectStorageAlias
		{
			get
			{
				ObjectId identifier = GetValue<ObjectId>(ObjectType.Properties.IDProjectStorageAlias);
				// A null or empty alias identifier throws rather than returning null. As a result,
				// the null checks on ProjectStorageAlias in ReplaceInternal and
				// DeleteWithStorageData never see null; an attachment without an alias fails here
				// with EmptyMemberPropertyException.
				if ((ObjectId.IsNullOrEmpty(identifier)))
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ProjectStorageAlias");
				return ProjectStorageAliass.GetOrSelect(Repository, identifier, true);
			}
			set
			{
				// Validation runs before value.Id is read, so a null alias is rejected by the
				// validator and never dereferenced.
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectStorageAlias, value, "ProjectStorageAlias");
				SetValue(ObjectType.Properties.IDProjectStorageAlias, value.Id);
			}
		}

		/// <summary>
		/// Gets or sets the name of the attachment.
		/// </summary>
		/// <value>The name of the attachment.</value>
		/// <exception cref="InvalidPropertyValueException">Thrown when value being assigned is invalid. <para>Wrapped Exceptions:</para><list type="bullet"><item><description><see cref="ArgumentNullException"/></description></item><item><description><see cref="ArgumentOutOfRangeException"/></description></item></list></exception>
		/// <exception cref="EmptyMemberPropertyException">Thrown when the required object member is of value <see cref="ObjectId.Empty"/> and cannot reference an existing object.</exception>
		/// <exception cref="NoAccessException">Thrown when users does not have access to the Name.</exception>
		public string Name
		{
			get { return GetValue<string>(ObjectType.Properties.Name); }
			set 
			{
				ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
				SetValue(ObjectType.Properties.Name, value);
			}
		}

		/// <summary>
		/// Gets or sets the storage address. This is the item Identifier in the storage alias.
		/// </summary>
		/// <value>The storage address. This is the item Identifier in the storage alias.</value>
		/// <exception cref="InvalidPropertyValueException">Thrown when value being assigned is invalid. <para>Wrapped Exceptions:</para><list type="bullet"><item><description><see cref="ArgumentNullException"/></description></item><item><description><see cref="ArgumentOutOfRangeException"/></description></item></list></exception>
		/// <exception cref="EmptyMemberPropertyException">Thrown when the required object member is of value <see cref="ObjectId.Empty"/> and cannot reference an existing object.</exception>
		/// <exception cref="NoAccessException">Thrown when users does not have access to the Address.</exception>
		public string Address
		{
			get { return GetValue<string>(ObjectType.Properties.Address); }
			set 
			{
				ValidatePropertyValue(ObjectType.Properties.Address, value, "Address");
				SetValue(ObjectType.Properties.Address, value);
			}
		}

		/// <summary>
		/// Gets or sets extra information about the attachment that is intended
		/// for presentational purposes only.
		/// </summary>
		/// <value>The extra information about the attachment that is intended
		/// for presentational purposes only.</value>
		/// <exception cref="InvalidPropertyValueException">Thrown when value being assigned is invalid. <para>Wrapped Exceptions:</para><list type="bullet"><item><description><see cref="ArgumentNullException"/></description></item><item><description><see cref="ArgumentOutOfRangeException"/></description></item></list></exception>
		/// <exception cref="EmptyMemberPropertyException">Thrown when the required object member is of value <see cref="ObjectId.Empty"/> and cannot reference an existing object.</exception>
		/// <exception cref="NoAccessException">Thrown when users does not have access to the Reference.</exception>
		public string Reference
		{
			get { return GetValue<string>(ObjectType.Properties.Reference); }
			set 
			{
				ValidatePropertyValue(ObjectType.Properties.Reference, value, "Reference");
				SetValue(ObjectType.Properties.Reference, value);
			}
		}

		/// <summary>
		/// Gets or sets the extra data.
		/// </summary>
		/// <value>The extra data.</value>
		/// <exception cref="InvalidPropertyValueException">Thrown when value being assigned is invalid. <para>Wrapped Exceptions:</para><list type="bullet"><item><description><see cref="ArgumentNullException"/></description></item><item><description><see cref="ArgumentOutOfRangeException"/></description></item></list></exception>
		/// <exception cref="EmptyMemberPropertyException">Thrown when the required object member is of value <see cref="ObjectId.Empty"/> and cannot reference an existing object.</exception>
		/// <exception cref="NoAccessException">Thrown when users does not have access to the ExtraData.</exception>
		public string ExtraData
		{
			get { return GetValue<string>(ObjectType.Properties.ExtraData); }
			set 
			{
				ValidatePropertyValue(ObjectType.Properties.ExtraData, value, "ExtraData");
				SetValue(ObjectType.Properties.ExtraData, value);
			}
		}

		#endregion

		#region Replace

		/// <summary>
		/// Replaces the data stored in the attachment.
		/// </summary>
		/// <param name="stream">The new data.</param>
		/// <exception cref="ArgumentNullException">One or more arguments is null or empty. <para>The following table lists argument exceptions and conditions in which they are thrown.</para><list type="table"><listheader><term>Argument</term><description>Conditions</description></listheader><term><paramref name="stream"/></term><description><paramref name="stream"/> is <c>null</c></description></list></exception>
		/// <exception cref="StorageSaveException">Failed to replace the attachment. <para>Wrapped Exceptions:</para><list type="bullet"><item><description><see cref="ArgumentNullException"/></description></item></list></exception>
		public void Replace(Stream stream)
		{
			ArgumentValidator.IsNotNull("stream", stream);

			// Passing null for name keeps the stored item's current name. Passing null for storage
			// makes ReplaceInternal open the alias's own storage and dispose of it when finished.
			ReplaceInternal(null, null, stream, null);
		}

		/// <summary>
		/// Replaces the data stored in the attachment.
		/// </summary>
		/// <param name="name">The new name.</param>
		/// <param name="stream">The new data.</param>
		/// <exception cref="ArgumentNullException">One or more arguments is null or empty. <para>The following table lists argument exceptions and conditions in which they are thrown.</para><list type="table"><listheader><term>Argument</term><description>Conditions</description></listheader><term><paramref name="name"/></term><description><paramref name="name"/> is <c>null</c> or empty</description><term><paramref name="stream"/></term><description><paramref name="stream"/> is <c>null</c></description></list></exception>
		/// <exception cref="StorageSaveException">Failed to replace the attachment. <para>Wrapped Exceptions:</para><list type="bullet"><item><description><see cref="ArgumentNullException"/></description></item></list></exception>
		public void Replace(string name, Stream stream)
		{
			ArgumentValidator.IsNotNullOrEmpty("name", name);
			ArgumentValidator.IsNotNull("stream", stream);

			// name has already been checked to be non-empty here, so ReplaceInternal will rename
			// the item as well as overwrite its content.
			ReplaceInternal(null, name, stream, null);
		}

		/// <summary>
		/// Replaces the data stored in the attachment.
		/// </summary>
		/// <param name="storage">The storage where to save the item to.</param>
		/// <param name="stream">The new data.</param>
		/// <exception cref="ArgumentNullException">One or more arguments is null or empty. <para>The following table lists argument exceptions and conditions in which they are thrown.</para><list type="table"><listheader><term>Argument</term><description>Conditions</description></listheader><term><paramref name="storage"/></term><description><paramref name="storage"/> is <c>null</c></description><term><paramref name="stream"/></term><description><paramref name="stream"/> is <c>null</c></description></list></exception>
		/// <exception cref="StorageSaveException">Failed to replace the attachment. <para>Wrapped Exceptions:</para><list type="bullet"><item><description><see cref="ArgumentNullException"/></description></item></list></exception>
		public void Replace(IStorage storage, Stream stream)
		{
			ArgumentValidator.IsNotNull("storage", storage);
			ArgumentValidator.IsNotNull("stream", stream);

			// A storage supplied by the caller stays owned by the caller. ReplaceInternal only
			// disposes of storage that it opened itself.
			ReplaceInternal(storage, null, stream, null);
		}

		/// <summary>
		/// Replaces the data stored in the attachment.
		/// </summary>
		/// <param name="storage">The storage where to save the item to.</param>
		/// <param name="name">The new name.</param>
		/// <param name="stream">The new data.</param>
		/// <exception cref="ArgumentNullException">One or more arguments is null or empty. <para>The following table lists argument exceptions and conditions in which they are thrown.</para><list type="table"><listheader><term>Argument</term><description>Conditions</description></listheader><term><paramref name="storage"/></term><description><paramref name="storage"/> is <c>null</c></description><term><paramref name="name"/></term><description><paramref name="name"/> is <c>null</c> or empty</description><term><paramref name="stream"/></term><description><paramref name="stream"/> is <c>null</c></description></list></exception>
		/// <exception cref="StorageSaveException">Failed to replace the attachment. <para>Wrapped Exceptions:</para><list type="bullet"><item><description><see cref="ArgumentNullException"/></description></item></list></exception>
		public void Replace(IStorage storage, string name, Stream stream)
		{
			ArgumentValidator.IsNotNull("storage", storage);
			ArgumentValidator.IsNotNullOrEmpty("name", name);
			ArgumentValidator.IsNotNull("stream", stream);

			ReplaceInternal(storage, name, stream, null);
		}

		/// <summary>
		/// Replaces the data stored in the attachment.
		/// </summary>
		/// <param name="stream">The new data.</param>
		/// <exception cref="ArgumentNullException">One or more arguments is null or empty. <para>The following table lists argument exceptions and conditions in which they are thrown.</para><list type="table"><listheader><term>Argument</term><description>Conditions</description></listheader><term><paramref name="stream"/></term><description><paramref name="stream"/> is <c>null</c></description></list></exception>
		/// <exception cref="StorageSaveException">Failed to replace the attachment. <para>Wrapped Exceptions:</para><list type="bullet"><item><description><see cref="ArgumentNullException"/></description></item></list></exception>
		public void Replace(byte[] stream)
		{
			ArgumentValidator.IsNotNull("stream", stream);

			// The byte-array overloads pass null for the stream. ReplaceInternal uses the bytes
			// only when the stream argument is null.
			ReplaceInternal(null, null, null, stream);
		}

		/// <summary>
		/// Replaces the data stored in the attachment.
		/// </summary>
		/// <param name="name">The new name.</param>
		/// <param name="stream">The new data.</param>
		/// <exception cref="ArgumentNullException">One or more arguments is null or empty. <para>The following table lists argument exceptions and conditions in which they are thrown.</para><list type="table"><listheader><term>Argument</term><description>Conditions</description></listheader><term><paramref name="name"/></term><description><paramref name="name"/> is <c>null</c> or empty</description><term><paramref name="stream"/></term><description><paramref name="stream"/> is <c>null</c></description></list></exception>
		/// <exception cref="StorageSaveException">Failed to replace the attachment. <para>Wrapped Exceptions:</para><list type="bullet"><item><description><see cref="ArgumentNullException"/></description></item></list></exception>
		public void Replace(string name, byte[] stream)
		{
			ArgumentValidator.IsNotNullOrEmpty("name", name);
			ArgumentValidator.IsNotNull("stream", stream);

			ReplaceInternal(null, name, null, stream);
		}

		/// <summary>
		/// Replaces the data stored in the attachment.
		/// </summary>
		/// <param name="storage">The storage where to save the item to.</param>
		/// <param name="stream">The new data.</param>
		/// <exception cref="ArgumentNullException">One or more arguments is null or empty. <para>The following table lists argument exceptions and conditions in which they are thrown.</para><list type="table"><listheader><term>Argument</term><description>Conditions</description></listheader><term><paramref name="storage"/></term><description><paramref name="storage"/> is <c>null</c></description><term><paramref name="stream"/></term><description><paramref name="stream"/> is <c>null</c></description></list></exception>
		/// <exception cref="StorageSaveException">Failed to replace the attachment. <para>Wrapped Exceptions:</para><list type="bullet"><item><description><see cref="ArgumentNullException"/></description></item></list></exception>
		public void Replace(IStorage storage, byte[] stream)
		{
			ArgumentValidator.IsNotNull("storage", storage);
			ArgumentValidator.IsNotNull("stream", stream);

			ReplaceInternal(storage, null, null, stream);
		}

		/// <summary>
		/// Replaces the data stored in the attachment.
		/// </summary>
		/// <param name="storage">The storage where to save the item to.</param>
		/// <param name="name">The new name.</param>
		/// <param name="stream">The new data.</param>
		/// <exception cref="ArgumentNullException">One or more arguments is null or empty. <para>The following table lists argument exceptions and conditions in which they are thrown.</para><list type="table"><listheader><term>Argument</term><description>Conditions</description></listheader><term><paramref name="storage"/></term><description><paramref name="storage"/> is <c>null</c></description><term><paramref name="name"/></term><description><paramref name="name"/> is <c>null</c> or empty</description><term><paramref name="stream"/></term><description><paramref name="stream"/> is <c>null</c></description></list></exception>
		/// <exception cref="StorageSaveException">Failed to replace the attachment. <para>Wrapped Exceptions:</para><list type="bullet"><item><description><see cref="ArgumentNullException"/></description></item></list></exception>
		public void Replace(IStorage storage, string name, byte[] stream)
		{
			ArgumentValidator.IsNotNull("storage", storage);
			ArgumentValidator.IsNotNullOrEmpty("name", name);
			ArgumentValidator.IsNotNull("stream", stream);

			ReplaceInternal(storage, name, null, stream);
		}

		/// <summary>
		/// Replaces the data stored in the attachment.
		/// </summary>
		/// <param name="storage">The storage where to save the item to.</param>
		/// <param name="name">The new name.</param>
		/// <param name="stream">The new data as a stream.</param>
		/// <param name="bytes">The new data as an array of bytes, used when <paramref name="stream"/> is <c>null</c>.</param>
		/// <exception cref="StorageSaveException">Failed to replace the attachment. <para>Wrapped Exceptions:</para><list type="bullet"><item><description><see cref="ArgumentNullException"/></description></item></list></exception>
		void ReplaceInternal(IStorage storage, string name, Stream stream, byte[] bytes)
		{
			// Only set when this method opens the storage itself. The finally block disposes of it
			// through this variable, so a caller-supplied storage is never disposed of here.
			IStorage newStorage = null;

			// Each read of ProjectStorageAlias looks the alias up again. An empty alias identifier
			// throws EmptyMemberPropertyException from the getter instead of reaching this
			// StorageSaveException.
			if (ProjectStorageAlias == null)
				throw new StorageSaveException(GetType(), "Attachment {0} cannot be replaced. No storage alias.", Name);
			
			if (storage == null)
			{
				// Opening the storage through the alias guarantees it matches the alias's storage
				// type, so the type check in the else branch is only needed for caller-supplied
				// storage.
				newStorage = storage = ProjectStorageAlias.GetStorage();
				if (storage == null)
					throw new StorageSaveException(GetType(), "Attachment {0} cannot be replaced. Storage not accessible.", Name);
			}
			else
			{
				// The supplied storage must have the same type as the alias. Otherwise Address,
				// which identifies an item only within that alias's storage, would be looked up in
				// the wrong place.
				if (storage.Type != ProjectStorageAlias.StorageTypeEnum)
					throw new StorageSaveException(GetType(), "Attachment {0} cannot be replaced. Incorrect storage supplied.", Name);
			}
			
			try
			{
				// This lookup sits inside the outer try, so a missing item or a failed lookup
				// still disposes of a storage opened here. The "does not exist" exception is
				// thrown outside the inner catch and so is not wrapped a second time.
				IStoredItem item = storage.Find(Address);
				if (item == null)
					throw new StorageSaveException(GetType(), "Attachment {0} cannot be replaced as it does not exist in the storage.", Name);

				try
				{
					// A null name means "keep the current one". Overwrite rejects null or empty
					// names, so the existing name has to be filled in before the call.
					if (name == null)
						name = item.Name;

					// The cast assumes every item a storage returns also implements
					// IStoredItemService. If it does not, the cast throws InvalidCastException,
					// which the catch below wraps as a StorageSaveException.
					if (stream != null)
						((IStoredItemService)item).Overwrite(name, stream);
					else
                        ((IStoredItemService)item).Overwrite(name, bytes);

					// Address is read back after the overwrite because the item's identifier may
					// change when its content is replaced. Only the in-memory value is set here;
					// saving the attachment itself is left to the caller.
					Address = item.Id;
                }
				catch (Exception ex)
				{
					// Every failure from the overwrite, including a validation error on Address,
					// is reported as StorageSaveException with the original exception kept as the
					// inner exception.
					throw new StorageSaveException(GetType(), ex, "Failed to replace attachment {0}.", Name);
				}
			}
			finally
			{
				if (newStorage != null)
					newStorage.Dispose();
			}
		}

		#endregion

		#region Delete

		/// <summary>
		/// Delete the attachment, any data stored in the associated storage
		/// and any snapshots.
		/// </summary>
		/// <exception cref="StorageDeleteException">The attachment cannot be deleted.</exception>
		public void DeleteWithStorageData()
		{
			// The storage opened here is always disposed of when the block exits, including on
			// failure. The overload below never disposes of the storage passed to it.
			using (IStorage storage = ProjectStorageAlias.GetStorage())
			{
				// No data is deleted and the metadata is left untouched when the storage cannot be
				// opened.
				if (storage == null)
					throw new StorageDeleteException(GetType(), "Attachment {0} cannot be deleted. Storage not accessible.", Name);

				DeleteWithStorageData(storage);
			}
		}

		/// <summary>
		/// Delete the attachment, any data stored in the associated storage
		/// and any snapshots.
		/// </summary>
		/// <param name="storage">The storage to delete the item from.</param>
		/// <exception cref="StorageDeleteException">The attachment cannot be deleted.</exception>
		public void DeleteWithStorageData(IStorage storage)
		{
			ArgumentValidator.IsNotNull("storage", storage);

			// The type is checked before the transaction starts, so a mismatched storage leaves
			// both the storage and the metadata unchanged.
			if (storage.Type != ProjectStorageAlias.StorageTypeEnum)
				throw new StorageDeleteException(GetType(), "Attachment {0} cannot be deleted. Incorrect storage supplied.", Name);

			using (ITransaction transaction = Metadata.BeginTransaction())
			{
				// A missing item is not an error: the metadata object is still deleted, which lets
				// an attachment be removed after its data has already gone.
				IStoredItem item = storage.Find(Address);
				if (item != null)
					storage.Delete(item);

				// The object has to be checked out before it can be deleted, and checking in
				// afterwards makes the deletion take effect. All three steps sit inside the
				// transaction so the metadata changes commit together.
				CheckoutRecursive(false, true);
				DeleteRecursive(true);
				CheckinRecursive(true);

				// Leaving the using block without reaching Commit disposes of the transaction
				// uncommitted, so the metadata changes are not kept.
				transaction.Commit();
			}
		}

		#endregion

		#region DataObjectBase overrides

		#region IdentificationName

		/// <summary>
		/// Gets the identification name of this object.
		/// </summary>
		/// <returns>
		/// A string value that identifies this object.
		/// </returns>
		public override string IdentificationName
		{
			get
			{
				// The name is used for identification; MakeNameUnique below requires it to be
				// unique among attachments.
				return GetValue<string>(ObjectType.Properties.Name);
			}
		}

		#endregion

		#region GetObjectType

		/// <summary>
		/// Returns object member information about this object.
		/// </summary>
		/// <returns>
		/// A <see cref="ObjectDescriptor"/> object.
		/// </returns>
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		#endregion

		/// <summary>
		/// The initial capacity of the property bag.
		/// This value does NOT include RelatedData properties count.
		/// </summary>
		/// <value>The initial capacity of the property bag.</value>
		internal override int InitialCapacity
		{
			// This is the number of plain properties held in the property bag, matching IDProject,
			// IDProjectStorageAlias, Name, Address, Reference and ExtraData minus whichever of
			// these are held lazily.
			get { return 5; }
		}

		/// <summary>
		/// The initial capacity of the lazy properties list.
		/// </summary>
		/// <value>The initial capacity of the lazy properties list.</value>
		internal override int InitialLazyCapacity
		{
			get { return 2; }
		}

		/// <summary>
		/// Indicates whether the name of the object should be unique for its type.
		/// </summary>
		/// <value><c>true</c> if that this object name should be unique; otherwise, <c>false</c>.</value>
		protected override bool MakeNameUnique
		{
			get { return true; }
		}

		#region Cleanup

		/// <summary>
		/// Causes any subsequent attempts to load object data to retrieve an updated copy from the server.
		/// </summary>
		internal override void Cleanup()
		{
			// invalidate non recoverble lazy properties
			RawData.Invalidate();
		}

		#endregion

		#region InvalidateCollections

		/// <summary>
		/// Invalidate existing collection of children object loaded in memory for caching purposes.
		/// </summary>
		/// <param name="recursive">if set to <c>true</c> invalidation is recursive and does propagate to the children;
		/// otherwise it affects only the first level.</param>
		/// <param name="keepPrivateData">if set to <c>true</c> lazy properties are not invalidated.
		/// This relates to <paramref name="invalidationType"/>.</param>
		/// <param name="invalidationType">Type of the invalidation.</param>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
		}

		#endregion

		/// <summary>
		/// Frees the lazy properties already loaded in memory, raising necessary stayingAlive events
		/// for each of the child data objects.
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
		}

		#region OnChildObjectAdded

		/// <summary>
		/// Called when a child collection has a new object added.
		/// </summary>
		/// <param name="notification">The notification.</param>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			ObjectDescriptorPacket objectTypePacket = notification.ObjectTypePacket;

			ObjectDescriptorPacketExtension.Unwrap(objectTypePacket);

		}

		#endregion

		#region OnChildObjectsInBulkAdded

		/// <summary>
		/// Called when a child collection has objects added in bulk.
		/// </summary>
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

		#endregion

		#region AddChildObject

		/// <summary>
		/// Adds a child object to its proper collection member.
		/// </summary>
		/// <param name="dataObject">The data object to be added.</param>
		/// <param name="initializeCollection">if set to <c>true</c>, the collection determined by <paramref name="dataObject"/> is initialized before adding the object.</param>
		/// <returns><c>true</c> if dataObject was added to any collection; otherwise false</returns>
		/// <exception cref="ArgumentNullException">s
		/// One or more of the arguments (<paramref name="dataObject"/>, <paramref name="initializeCollection"/>) is null.
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// Supplied <paramref name="dataObject"/>cannot be attached to this object using collection properties.
		/// </exception>
		/// <exception cref="NoAccessException">
		/// The current user does not have access to the collection this object is to be added to.
		/// </exception>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			// The object type is read but not used; attachments have no child collections, so
			// nothing is ever added here.
			ObjectDescriptor objectType = dataObject.GetObjectType();

			return false;
		}

		#endregion

		#region PerformUpdate

		/// <summary>
		/// Indexes all the repository collections of this object.
		/// </summary>
		/// <param name="recursive">if set to <c>true</c> it is applied recursively.</param>
		/// <param name="throwException">if set to <c>true</c> [throw exception].</param>
		/// <param name="immediateCheckin">Indicate if the update works as part of an immediate checkin.</param>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			if (IsValid)
			{
				// Only objects that are checked out or new carry pending changes to write. Others
				// report success without doing any work.
				if (IsCheckedout || IsNew)
				{
					if (!UpdateData(throwException, immediateCheckin))
						return false;
				}

			}
			return true;
		}

		#endregion

		#region IsMyParent

		/// <summary>
		/// Determines whether the given <see cref="UserDescriptor"/> is the parent of this DataObject.
		/// </summary>
		/// <param name="user">The <see cref="UserDescriptor"/>.</param>
		/// <param name="parentObject">The parent object.</param>
		/// <returns></returns>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent is treated as matching, so calls that do not name a parent always
			// succeed.
			if (parentObject == null)
				return true;

			// The project identifier is read as the given user sees it, not as the current user
			// sees it.
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject))
				return true;
			
			return false;
		}

		#endregion

		#region OnObjectParentChanged

		/// <summary>
		/// Method called when current user parent object has changed so this one can update parent references.
		/// </summary>
		/// <param name="user">The user that originated the change.</param>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject));
		}

		#endregion

		#region LoadDataFromBulk

		/// <summary>
		/// Loads the data from a previously loaded bulk of data.
		/// </summary>
		/// <param name="bulkData">The table.</param>
		internal override void LoadDataFromBulk(System.Collections.Generic.Dictionary<ZalneZa.Repository.Common.Metadata.ObjectDescriptor, BulkLoadData> bulkData)
		{
		}

		#endregion

		#region InitializeDefaultValues

		/// <summary>
		/// Initializes the default values for this object protected members.
		/// </summary>
		/// <param name="data">The data.</param>
		internal override void InitializeDefaultValues(System.Collections.ArrayList data)
		{
			// Name and Address start as empty strings rather than null, so a new attachment reads
			// as blank until they are assigned.
			data[ObjectType.Properties.Name.Index] = String.Empty;
			data[ObjectType.Properties.Address.Index] = String.Empty;
		}
		#endregion

		#endregion
	}
}
