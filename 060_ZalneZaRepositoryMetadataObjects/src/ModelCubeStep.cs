namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
	using System.ComponentModel;
	using System.Collections;
	using ZalneZa.Common;
	using ZalneZa.Repository.Common;
	using ZalneZa.Repository.Contracts.DataContracts;

	/// <summary>
	/// Represents a single object of type ModelCubeStep.
	/// </summary>
	public class ModelCubeStep : DataObjectBase
	{
		#region Public members

		/// <summary>
		/// Represents the Ordinal property.
		/// </summary>
		public static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor("Ordinal", 1, false, 0);
					
		/// <summary>
		/// Represents the IDModelCube property.
		/// </summary>
		public static readonly PropertyDescriptor IDModelCubeProperty = new PropertyDescriptor("IDModelCube", 2, false, 0);
					
		/// <summary>
		/// Represents the IDProjectCommand property.
		/// </summary>
		public static readonly PropertyDescriptor IDProjectCommandProperty = new PropertyDescriptor("IDProjectCommand", 3, true, 0);
					
		/// <summary>
		/// Represents the MDXElementColumnSource property.
		/// </summary>
		public static readonly PropertyDescriptor MDXElementColumnSourceProperty = new PropertyDescriptor("MDXElementColumnSource", 4, true, 255);
					
		/// <summary>
		/// Represents the MDXElementRowSource property.
		/// </summary>
		public static readonly PropertyDescriptor MDXElementRowSourceProperty = new PropertyDescriptor("MDXElementRowSource", 5, true, 255);
					
		/// <summary>
		/// Represents the MDXSlicerMap property.
		/// </summary>
		public static readonly PropertyDescriptor MDXSlicerMapProperty = new PropertyDescriptor("MDXSlicerMap", 6, true, 2000);
					
		/// <summary>
		/// Represents the type descriptor for the ModelCubeStep object.
		/// </summary>
		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelCubeStep", "ModelCubeStep", IDModelCubeProperty, null);

		#endregion
						
		#region Internal members
		
		/// <summary>
		/// Order follows the descriptor indexes 1 to 6; index 0 is left free, which is why the
		/// initial capacity below is 7.
		/// </summary>
		static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] { OrdinalProperty, IDModelCubeProperty, IDProjectCommandProperty, MDXElementColumnSourceProperty, MDXElementRowSourceProperty, MDXSlicerMapProperty };
		
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="ModelCubeStep" /> object.
		/// </summary>
		protected internal ModelCubeStep ()
		{
		}

		#endregion

		/// <summary>
		/// Gets the descriptor of the object class.
		/// </summary>
		/// <value>The type descriptor.</value>
		internal override ObjectDescriptor ObjectTypeDescriptor
		{
			// The object type names IDModelCubeProperty as the link to the parent cube.
			get { return ModelCubeStep.ObjectType; }
		}

		/// <summary>
		/// Gets the list of descriptors for this object properties.
		/// </summary>
		internal override PropertyDescriptor[] PropertyDescriptors
		{
			get { return AllDescriptors; }
		}

		/// <summary>
		/// Gets the initial capacity for the internal properties collection.
		/// </summary>
		internal override int InitialCapacity
		{
			get { return 7; }
		}

		/// <summary>
		/// Performs clean up operations when the object is removed from the cache.
		/// </summary>
		internal override void Cleanup()
		{
			// Only the raw data is invalidated; a step has no child collections to clean up.
			RawData.Invalidate();
		}

		/// <summary>
		/// Invalidates the collections contained in this object.
		/// </summary>
		/// <param name="recursive">Indicates whether the invalidation should be propagated to children.</param>
		/// <param name="keepPrivateData">Indicates whether the privateData should be left unchanged.</param>
		/// <param name="invalidationType">The type of invalidation.</param>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
		}

		/// <summary>
		/// Frees the unchanged lazy properties on all the child associated objects.
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
		}
		
		/// <summary>
		/// Called when a new object has been added as child of the current object.
		/// </summary>
		/// <param name="notification">The notification.</param>
		internal override void OnChildObjectAdded(Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
		{
		}
		
		/// <summary>
		/// Adds the child object to the internal collection. 
		/// </summary>
		/// <param name="dataObject">The object to add.</param>
		/// <param name="initializeCollection">True to initialize the collection with this new object otherwise false.</param>
		/// <returns>True if the object has been added to the internal collection otherwise false.</returns>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			// A step owns no child collections, so nothing is ever added and false is always
			// returned.
			return false;
		}

		/// <summary>
		/// Updates the current instance and the contained collections.
		/// </summary>
		/// <param name="recursive">if set to <c>true</c> [recursive].</param>
		/// <param name="throwException">True to throw an exception in case of error.</param>
		/// <returns>True if the full update succeeded, otherwise false.</returns>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				// Only checked-out or new objects are written; an invalid object, or one without
				// pending changes, counts as success.
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
					{
						return (false);
					}
				}
			}
			return (true);
		}
					
		/// <summary>
		/// Determines whether the specifed object is the parent of the current one.
		/// </summary>
		/// <param name="user">The user descriptor.</param>
		/// <param name="parentObject">The parent object.</param>
		/// <returns>True if the parent object match the condition, otherwise false.</returns>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent matches every step.
			if (parentObject == null)
			{
				return true;
			}

			// A step belongs to a parent when the parent's id equals the stored IDModelCube value
			// as read for this user.
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDModelCubeProperty))
			{
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Called when the parent changed in order to let the child object perform additional steps.
		/// </summary>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDModelCubeProperty));
		}
						
		#region Collections
		#region History

		/// <summary>
		/// Gets the history list for this object.
		/// </summary>
		/// <value>The revisions.</value>
		public ModelCubeStepHistories History
		{
			// A new history collection is created on each access rather than cached.
			get { return this.Repository.Factory.CreateModelCubeStepHistories(this.Repository, this); }
		}
		#endregion

		#endregion

		#endregion
				
		#region Public members
					
		#region Ordinal property
		/// <summary>
		/// Gets the Ordinal property value.
		/// </summary>
		public int Ordinal
		{
			get { return GetValue<int>(OrdinalProperty); }
			set { ValidatePropertyValue(OrdinalProperty, value, "Ordinal"); SetValue(OrdinalProperty, value); }
		}
		#endregion

		#region IDModelCube property
		/// <summary>
		/// Gets the IDModelCube property value.
		/// </summary>
		/// <remarks>
		/// Unique ID of the ModelCube.
		/// </remarks>
		public ObjectId IDModelCube
		{
			get { return GetValue<ObjectId>(IDModelCubeProperty); }
			// Setting the parent id also notifies the object so parent changes are applied at
			// once.
			set { ValidatePropertyValue(IDModelCubeProperty, value, "IDModelCube"); SetValue(IDModelCubeProperty, value); OnObjectParentChanged(CurrentUser); }
		}

		/// <summary>
		/// Gets the ModelCube parent object.
		/// </summary>
		/// <remarks>
		/// Unique ID of the ModelCube.
		/// </remarks>
		public ModelCube ModelCube
		{
			// The parent is fetched through the cache or the server on every access and is null
			// when IDModelCube is null or empty.
			get { return ModelCubes.GetOrSelect(this.Repository, GetValue<ObjectId>(IDModelCubeProperty)); }
		}
		#endregion

		#region ProjectCommandID property
		/// <summary>
		/// Gets the ProjectCommandID property value.
		/// </summary>
		public ObjectId ProjectCommandID
		{
			get{ return GetValue<ObjectId>(IDProjectCommandProperty); }
 			// The id setter is internal and skips validation; outside code sets the link through
 			// ProjectCommand.
 			internal set{ SetValue(IDProjectCommandProperty, value); }
		}

		/// <summary>
		/// Gets the ProjectCommand parent object.
		/// </summary>
		public ProjectCommand ProjectCommand
		{
			get { return ProjectCommands.GetOrSelect(this.Repository, GetValue<ObjectId>(IDProjectCommandProperty)); }
			// Assigning null clears the link by storing a null id.
			set { ValidateObjectPropertyValue(IDProjectCommandProperty, value, "ProjectCommand"); ObjectId id = value != null ? value.Id : null; SetValue(IDProjectCommandProperty, id); }
		}
		#endregion

		#region MDXElementColumnSource property
		/// <summary>
		/// Gets the MDXElementColumnSource property value.
		/// </summary>
		public string MDXElementColumnSource
		{
			get { return GetValue<string>(MDXElementColumnSourceProperty); }
			set { ValidatePropertyValue(MDXElementColumnSourceProperty, value, "MDXElementColumnSource"); SetValue(MDXElementColumnSourceProperty, value); }
		}
		#endregion

		#region MDXElementRowSource property
		/// <summary>
		/// Gets the MDXElementRowSource property value.
		/// </summary>
		public string MDXElementRowSource
		{
			get { return GetValue<string>(MDXElementRowSourceProperty); }
			set { ValidatePropertyValue(MDXElementRowSourceProperty, value, "MDXElementRowSource"); SetValue(MDXElementRowSourceProperty, value); }
		}
		#endregion

		#region MDXSlicerMap property
		/// <summary>
		/// Gets the MDXSlicerMap property value.
		/// </summary>
		public string MDXSlicerMap
		{
			get { return GetValue<string>(MDXSlicerMapProperty); }
			set { ValidatePropertyValue(MDXSlicerMapProperty, value, "MDXSlicerMap"); SetValue(MDXSlicerMapProperty, value); }
		}
		#endregion
		
		/// <summary>
		/// Initializes properties that have a default value.
		/// </summary>
		/// <param name="data">The object data collection.</param>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			// New steps start with Ordinal 0, since the Ordinal descriptor does not allow null.
			data[OrdinalProperty.Index] = 0;
		}
		
		#endregion
	}
}
