using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
namespace ZalneZa.Repository.Metadata.Objects
{
	/// <remarks/>
	[System.Diagnostics.DebuggerStepThrough()]
	[System.ComponentModel.DesignerCategory("code")]
	[ZalneZa.Repository.Common.Metadata.MetadataObjectImplementation()]
	[System.SerializableAttribute()]
	public class ProjectCacheType : DataObjectBase
	{
		#region Constructors and Initialization Methods
		
		/// <summary>
		/// Constructor for a ProjectCacheType
		/// </summary>
		protected internal ProjectCacheType()
		{
		}
		#endregion
		
		#region Check Existing Data
		
		/// <summary>
		/// The textual name that will be presented in a GUI when this object is displayed
		/// Implementing classes should return a principal value of this object, typically the 'name' or 'caption' of this object.
		/// If there is no such textual identification available return an empty string.
		/// </summary>
		public override string IdentificationName
		{
			// The display name is the stored Name value.
			get { return GetValue<string>(ObjectType.Properties.Name); }
		}
		/// <summary>
		/// Returns the ObjectDescriptor for a ProjectCacheType
		/// </summary>
		/// <returns>The meta data type</returns>
		public override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
		{
			return  ObjectType;
		}
		#endregion
		
		#region Access and Query Data
		/// <summary>
		/// The recommended initial capacity of the property (varying data storage) array.
		/// </summary>
		internal override int InitialCapacity
		{
			get
			{
				// Sizes the property array to 4 slots.
				return 4;
			}
		}
		#endregion
		#region Handling of Cached and Invalidation

		/// <summary>
		/// Invalidate hard, does not care about checkout state
		/// </summary>
		internal override void Cleanup()
		{
			// This type has no child collections, so only its own data is dropped.
			RawData.Invalidate();
		}
		/// <summary>
		/// Invalidate all collections (recursive)
		/// </summary>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
		}
		#endregion
		
		#region Collections / Related Objects
		internal override void OnChildObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
		{
			// This type has no child collections, so every added-child notification is ignored.
			var objectType = notification.ObjectTypePacket.Unwrap();
			return;
		}
		internal override void OnChildObjectsInBulkAdded(ZalneZa.Repository.Common.Metadata.ObjectDescriptor childObjectType)
		{
			return;
		}
		/// <summary>
		/// This method is for internal object system use only.
		/// Clients should <b>not</b> use it but set the parents in constructors.
		/// Adds this child object to the matching collection of the parent.
		/// </summary>
		/// <param name="dataObject">The data object to add as a child.</param>
		/// <param name="initializeCollection">Whether the initialization of a collection is requested</param>
		/// <returns>Whether the child object could be added</returns>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			var dataObjectType = dataObject.GetObjectType();
			// No child type belongs to this object, so adding always fails.
			return false;
		}
		/// <summary>
		/// Update the changed data of this object.
		/// </summary>
		/// <param name="recursive">True if child objects should be updated also. False just updates the object itself.  Some object types do not have child objects, so this parameter has no effect.</param>
		/// <param name="throwException">True to throw an exception if an error occurs. False to provide only a return value as the result indicator.</param>
		/// <returns>Returns true if the update succeeded. Returns false if the update fails but throwException is false. If throwException is true, failure will throw an exception instead of returning false.</returns>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			// Only a valid object that is checked out or new writes its data; otherwise this
			// reports success.
			if (IsValid && (IsCheckedout || IsNew))
			{
				if (!UpdateData(throwException, immediateCheckin))
				{
					return false;
				}
			}
			return true;
		}
		#endregion
		#region Parent Child Handling
		
		/// <summary>
		/// Returns whether the specified parent object fits with the specified data.
		/// </summary>
		/// <param name="user">
		/// The correct user to take data from.
		/// </param>
		/// <param name="parentObject">
		/// The parent data object candidate to check whether the specified data match the ids of this child data object in regards to the parent bindings.
		/// </param>
		internal override bool IsMyParent( ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user, DataObjectBase parentObject)
		{
			// This type has no parent binding, so only a null candidate passes.
			if (parentObject == null) { return true; } // optional child links cannot be checked
			return false;
		}
		/// <summary>
		/// Sets the actual parent object that is linked with child object binding to this child object.
		/// </summary>
		/// <param name="user">
		/// The correct user to take data from.
		/// </param>
		internal override void OnObjectParentChanged(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user)
		{
		}
		#endregion
		#region Bulk
		/// <summary>
		/// Loads the bulk data of the child collections
		/// </summary>
		/// <param name="bulkData">The loaded bulk data per object type</param>
		internal override void LoadDataFromBulk(System.Collections.Generic.Dictionary<ZalneZa.Repository.Common.Metadata.ObjectDescriptor, ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadData> bulkData)
		{
		}
		#endregion
		#region Query Functionality

		public string Name
		{ 
			get
			{
				return GetValue<string>(ObjectType.Properties.Name);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
				SetValue(ObjectType.Properties.Name, value);
			}
		}

		public string Description
		{ 
			get
			{
				return GetValue<string>(ObjectType.Properties.Description);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
				SetValue(ObjectType.Properties.Description, value);
			}
		}

		public int Enum
		{ 
			get
			{
				return GetValue<int>(ObjectType.Properties.Enum);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Enum, value, "Enum");
				SetValue(ObjectType.Properties.Enum, value);
			}
		}
		#endregion
		#region DataContract Validation
		internal override void InitializeDefaultValues(System.Collections.ArrayList data)
		{
			data[ObjectType.Properties.Name.Index] = string.Empty;
			// New objects start with an empty name and Enum 0.
			data[ObjectType.Properties.Enum.Index] = 0;
		}
		#endregion
		#region Other
			
		/// <summary>
		/// <see cref="ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ProjectCacheType"/>
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ProjectCacheType ObjectType = ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectCacheType;
		#endregion
	}
}
