#region Using Directives

using System;
using System.Drawing;
using System.IO;
using ZalneZa.Common.Extenders;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Storage;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a IProjectAttachmentData object in the repository.
	/// </summary>
	public class ProjectAttachmentData : DataObjectBase, IStoredItem, IStoredItemService
	{
		#region Fields

		/// <summary>
		/// Descriptor representing the type of ProjectAttachmentData.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ProjectAttachmentData ObjectType = ObjectDescriptors.ProjectAttachmentData;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectAttachmentData"/> class.
		/// </summary>
		protected internal ProjectAttachmentData()
		{
		}

		#endregion

		#region Protected members

		/// <summary>
		/// These members are explicit interface implementations, so the storage layer sees this
		/// object as a stored item while the public properties keep their own names. Name maps to
		/// Filename, Size to DataSize and Modified to TimeStamp.
		/// </summary>
		string IStoredItem.Id { get { return Identifier; } }
		string IStoredItem.Name { get { return Filename; } }
		long IStoredItem.Size { get { return DataSize; } }
		DateTime IStoredItem.Created { get { return Created; } }
		string IStoredItem.CreatedBy { get { return CreatedBy; } }
		DateTime IStoredItem.Modified { get { return TimeStamp; } }
		string IStoredItem.ModifiedBy { get { return ModifiedBy; } }
		
		Stream IStoredItem.OpenRead()
		{
			// Each call wraps the current bytes in a new read-only view. Reading the Stream
			// property may load the lazy data first.
			return new MemoryStream(Stream);
		}

		void IStoredItem.Unload()
		{
			// Passing false frees only lazy data that has no unsaved changes, so a later read
			// reloads the content from the repository.
			UnloadLazyProperties(false);
		}

		void IStoredItemService.Rename(string name)
		{
			ArgumentValidator.IsNotNullOrEmpty("name", name);

			try
			{
				// The object is checked out and checked in around the single change, so a rename
				// is saved immediately. Any failure along the way is wrapped as
				// StorageSaveException.
				Checkout(true);
				Filename = name;
				Checkin(true);
			}
			catch (Exception ex)
			{
				throw new StorageSaveException(GetType(), ex, "Error renaming attachment {0}.", Identifier);
			}
		}

		void IStoredItemService.Overwrite(string name, Stream stream)
		{
			ArgumentValidator.IsNotNullOrEmpty("name", name);
			ArgumentValidator.IsNotNull("stream", stream);

			byte[] bytes;

			try
			{
				// The whole stream is read into memory before anything is checked out, so a read
				// failure leaves the stored object untouched.
				bytes = stream.ToArray();
			}
			catch (Exception ex)
			{
				throw new StorageSaveException(GetType(), ex, "Error reading attachment stream to save.");
			}

			((IStoredItemService)this).Overwrite(name, bytes);
		}

		/// <summary>
		/// Name, content, modifying user and size are all set within one checkout, so they are
		/// saved together in a single check-in.
		/// </summary>
		void IStoredItemService.Overwrite(string name, byte[] stream)
		{
			ArgumentValidator.IsNotNullOrEmpty("name", name);
			ArgumentValidator.IsNotNull("stream", stream);

			try
			{
				Checkout(true);
				Filename = name;
				Stream = stream;
				ModifiedBy = Metadata.UserName;
				// Size is taken from the array length and stored as an int, which the long Size
				// view widens when read.
				DataSize = stream.Length;
				Checkin(true);
			}
			catch (Exception ex)
			{
				throw new StorageSaveException(GetType(), ex, "Error storing attachment {0} to repository.", Identifier);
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
				// The stored item identifier doubles as this object's identification name.
				return GetValue<string>(ObjectType.Properties.Identifier);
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
			get { return 8; }
		}

		/// <summary>
		/// The initial capacity of the lazy properties list.
		/// </summary>
		/// <value>The initial capacity of the lazy properties list.</value>
		internal override int InitialLazyCapacity
		{
			get { return 1; }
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
			if (parentObject == null)
				return true;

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
			data[ObjectType.Properties.Identifier.Index] = String.Empty;
			// The creation time defaults to the local clock time at which the object is
			// initialised, not the time it is first saved.
			data[ObjectType.Properties.Created.Index] = DateTime.Now;
			data[ObjectType.Properties.CreatedBy.Index] = String.Empty;
			// A new object reports size 0 until content is written through Overwrite.
			data[ObjectType.Properties.DataSize.Index] = 0;
			data[ObjectType.Properties.Filename.Index] = String.Empty;
		}
		#endregion

		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the ProjectAttachmentDataHistories.
		/// </summary>
		/// <value>The ProjectAttachmentDataHistories.</value>
		/// <exception cref="InvalidPropertyValueException">Thrown when value being assigned is invalid. <para>Wrapped Exceptions:</para><list type="bullet"><item><description><see cref="ArgumentNullException"/></description></item><item><description><see cref="ArgumentOutOfRangeException"/></description></item></list></exception>
		/// <exception cref="EmptyMemberPropertyException">Thrown when the required object member is of value <see cref="ObjectId.Empty"/> and cannot reference an existing object.</exception>
		/// <exception cref="NoAccessException">Thrown when users does not have access to the ProjectAttachmentDataHistories.</exception>
		public ProjectAttachmentDataHistories History
		{
			get
			{
				return Repository.Factory.CreateProjectAttachmentDataHistories(Repository, this);
			}
		}

		/// <summary>
		/// Gets the identifier for the resource to which it belongs to.
		/// </summary>
		/// <value>The identifier for the resource to which it belongs to.</value>
		/// <exception cref="InvalidPropertyValueException">Thrown when value being assigned is invalid. <para>Wrapped Exceptions:</para><list type="bullet"><item><description><see cref="ArgumentNullException"/></description></item><item><description><see cref="ArgumentOutOfRangeException"/></description></item></list></exception>
		/// <exception cref="EmptyMemberPropertyException">Thrown when the required object member is of value <see cref="ObjectId.Empty"/> and cannot reference an existing object.</exception>
		/// <exception cref="NoAccessException">Thrown when users does not have access to the IDProject.</exception>
		public ObjectId IDProject
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProject); }
			set 
			{
				ValidatePropertyValue(ObjectType.Properties.IDProject, value, "IDProject");
				SetValue(ObjectType.Properties.IDProject, value);
				OnObjectParentChanged(this.CurrentUser);
			}
		}

		/// <summary>
		/// Gets the resource to which it belongs to.
		/// </summary>
		/// <value>The resource to which it belongs to.</value>
		/// <exception cref="InvalidPropertyValueException">Thrown when value being assigned is invalid. <para>Wrapped Exceptions:</para><list type="bullet"><item><description><see cref="ArgumentNullException"/></description></item><item><description><see cref="ArgumentOutOfRangeException"/></description></item></list></exception>
		/// <exception cref="EmptyMemberPropertyException">Thrown when the required object member is of value <see cref="ObjectId.Empty"/> and cannot reference an existing object.</exception>
		/// <exception cref="NoAccessException">Thrown when users does not have access to the Project.</exception>
		public Project Project
		{
			get { return Projects.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProject), true); }
		}

		/// <summary>
		/// Gets or sets the resource identifier.
		/// In the case of an attachment is the attachment itself.
		/// </summary>
		/// <value>The resource identifier.</value>
		/// <exception cref="InvalidPropertyValueException">Thrown when value being assigned is invalid. <para>Wrapped Exceptions:</para><list type="bullet"><item><description><see cref="ArgumentNullException"/></description></item><item><description><see cref="ArgumentOutOfRangeException"/></description></item></list></exception>
		/// <exception cref="EmptyMemberPropertyException">Thrown when the required object member is of value <see cref="ObjectId.Empty"/> and cannot reference an existing object.</exception>
		/// <exception cref="NoAccessException">Thrown when users does not have access to the Identifier.</exception>
		public string Identifier
		{
			get { return GetValue<string>(ObjectType.Properties.Identifier); }
			set 
			{
				ValidatePropertyValue(ObjectType.Properties.Identifier, value, "Identifier");
				SetValue(ObjectType.Properties.Identifier, value);
			}
		}

		/// <summary>
		/// Gets or sets when the data was created.
		/// </summary>
		/// <value>When the data was created.</value>
		/// <exception cref="InvalidPropertyValueException">Thrown when value being assigned is invalid. <para>Wrapped Exceptions:</para><list type="bullet"><item><description><see cref="ArgumentNullException"/></description></item><item><description><see cref="ArgumentOutOfRangeException"/></description></item></list></exception>
		/// <exception cref="EmptyMemberPropertyException">Thrown when the required object member is of value <see cref="ObjectId.Empty"/> and cannot reference an existing object.</exception>
		/// <exception cref="NoAccessException">Thrown when users does not have access to the Created.</exception>
		public DateTime Created
		{
			get { return GetValue<DateTime>(ObjectType.Properties.Created); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Created, value, "Created");
				SetValue(ObjectType.Properties.Created, value);
			}
		}

		/// <summary>
		/// Gets or sets the user who created the data.
		/// </summary>
		/// <value>The user who created the data.</value>
		/// <exception cref="InvalidPropertyValueException">Thrown when value being assigned is invalid. <para>Wrapped Exceptions:</para><list type="bullet"><item><description><see cref="ArgumentNullException"/></description></item><item><description><see cref="ArgumentOutOfRangeException"/></description></item></list></exception>
		/// <exception cref="EmptyMemberPropertyException">Thrown when the required object member is of value <see cref="ObjectId.Empty"/> and cannot reference an existing object.</exception>
		/// <exception cref="NoAccessException">Thrown when users does not have access to the CreatedBy.</exception>
		public string CreatedBy
		{
			get { return GetValue<string>(ObjectType.Properties.CreatedBy); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.CreatedBy, value, "CreatedBy");
				SetValue(ObjectType.Properties.CreatedBy, value);
			}
		}

		/// <summary>
		/// Gets or sets the user who modified the data.
		/// </summary>
		/// <value>The user who modified the data.</value>
		/// <exception cref="InvalidPropertyValueException">Thrown when value being assigned is invalid. <para>Wrapped Exceptions:</para><list type="bullet"><item><description><see cref="ArgumentNullException"/></description></item><item><description><see cref="ArgumentOutOfRangeException"/></description></item></list></exception>
		/// <exception cref="EmptyMemberPropertyException">Thrown when the required object member is of value <see cref="ObjectId.Empty"/> and cannot reference an existing object.</exception>
		/// <exception cref="NoAccessException">Thrown when users does not have access to the ModifiedBy.</exception>
		public string ModifiedBy
		{
			get { return GetValue<string>(ObjectType.Properties.ModifiedBy); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.ModifiedBy, value, "ModifiedBy");
				SetValue(ObjectType.Properties.ModifiedBy, value);
			}
		}

		/// <summary>
		/// Gets or sets the size of the data.
		/// </summary>
		/// <value>The size of the data.</value>
		/// <exception cref="InvalidPropertyValueException">Thrown when value being assigned is invalid. <para>Wrapped Exceptions:</para><list type="bullet"><item><description><see cref="ArgumentNullException"/></description></item><item><description><see cref="ArgumentOutOfRangeException"/></description></item></list></exception>
		/// <exception cref="EmptyMemberPropertyException">Thrown when the required object member is of value <see cref="ObjectId.Empty"/> and cannot reference an existing object.</exception>
		/// <exception cref="NoAccessException">Thrown when users does not have access to the DataSize.</exception>
		public int DataSize
		{
			get { return GetValue<int>(ObjectType.Properties.DataSize); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.DataSize, value, "DataSize");
				SetValue(ObjectType.Properties.DataSize, value);
			}
		}

		/// <summary>
		/// Gets or sets the filename.
		/// </summary>
		/// <value>The filename.</value>
		/// <exception cref="InvalidPropertyValueException">Thrown when value being assigned is invalid. <para>Wrapped Exceptions:</para><list type="bullet"><item><description><see cref="ArgumentNullException"/></description></item><item><description><see cref="ArgumentOutOfRangeException"/></description></item></list></exception>
		/// <exception cref="EmptyMemberPropertyException">Thrown when the required object member is of value <see cref="ObjectId.Empty"/> and cannot reference an existing object.</exception>
		/// <exception cref="NoAccessException">Thrown when users does not have access to the Filename.</exception>
		public string Filename
		{
			get { return GetValue<string>(ObjectType.Properties.Filename); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Filename, value, "Filename");
				SetValue(ObjectType.Properties.Filename, value);
			}
		}

		/// <summary>
		/// Gets or sets the attachment data.
		/// </summary>
		/// <value>The attachment data.</value>
		/// <exception cref="InvalidPropertyValueException">Thrown when value being assigned is invalid. <para>Wrapped Exceptions:</para><list type="bullet"><item><description><see cref="ArgumentNullException"/></description></item><item><description><see cref="ArgumentOutOfRangeException"/></description></item></list></exception>
		/// <exception cref="EmptyMemberPropertyException">Thrown when the required object member is of value <see cref="ObjectId.Empty"/> and cannot reference an existing object.</exception>
		/// <exception cref="NoAccessException">Thrown when users does not have access to the Stream.</exception>
		public byte[] Stream
		{
			get { return GetValue<byte[]>(ObjectType.Properties.Stream); }
			set 
			{
				ValidatePropertyValue(ObjectType.Properties.Stream, value, "Stream");
				SetValue(ObjectType.Properties.Stream, value);
			}
		}

		#endregion
	}
}
