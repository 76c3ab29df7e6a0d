using System;
using System.Collections;
using System.Diagnostics;

using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
	#region Object class

	/// <summary>
	/// Data object that represents a metadata ModelCubeDimension object.
	/// </summary>
	[DebuggerDisplay("ModelCubeDimension '{ModelCubeID}.{ModelDimensionID}' of '{Name}'", Name = "ModelCubeDimension")]
	public class ModelCubeDimension : DataObjectBase
	{
		#region Constructors

		/// <summary>
		/// Instances come only from the repository factory, which lets collections reuse a cached
		/// object for an id instead of building duplicates.
		/// </summary>
		protected internal ModelCubeDimension() {}

		#endregion

		#region Properties

		/// <summary>
		/// Indexes 1 to 5 are slots in the raw data list; index 0 is left for the object id, so
		/// these numbers must stay fixed and unique.
		/// </summary>
		public static readonly PropertyDescriptor IDModelCubeProperty = new PropertyDescriptor("IDModelCube", 1);
		public static readonly PropertyDescriptor IDModelDimensionProperty = new PropertyDescriptor("IDModelDimension", 2);
		public static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor("Ordinal", 3);
		public static readonly PropertyDescriptor IsMeasureProperty = new PropertyDescriptor("IsMeasure", 4);
		public static readonly PropertyDescriptor OmitForCellNotesProperty = new PropertyDescriptor("OmitForCellNotes", 5);


		/// <summary>
		/// Gets descriptor of the ModelCubeDimension object.
		/// </summary>
		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelCubeDimension", "ModelCubeDimension", IDModelCubeProperty, null);

		/// <summary>
		/// See document ObjectBase.ObjectTypeDescriptor for more information.
		/// </summary>
		internal override ObjectDescriptor ObjectTypeDescriptor { get { return ObjectType; } }

		/// <summary>
		/// List of all property descriptors aggregated by type to be used during load.
		/// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors =
			new[]
				{
					IDModelCubeProperty,  
					IDModelDimensionProperty,  
					OrdinalProperty,  
					IsMeasureProperty,  
					OmitForCellNotesProperty, 
				};

		/// <summary>
		/// See document ObjectBase.PropertyDescriptors for more information.
		/// </summary>
		internal override PropertyDescriptor[] PropertyDescriptors { get { return AllDescriptors; } }


		/// <summary>
		/// See document ObjectBase.InitialCapacity for more information.
		/// </summary>
		internal override int InitialCapacity { get { return 6; } }

		/// <summary>
		/// See document ObjectBase.Cleanup for more information.
		/// </summary>
		internal override void Cleanup()
		{
			// Only the raw values are dropped; this link owns no child collections, so there is
			// nothing else to release.
			RawData.Invalidate();
		}

		/// <summary>
		/// See definition in DataObjectBase declaration for more information.
		/// </summary>
		/// <param name="recursive"></param>
		/// <param name="keepPrivateData"></param>
		/// <param name="invalidationType"></param>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{ }

		#endregion

		#region child object management
		/// <summary>
		/// See document ObjectBase.FreeChildUnchangedLazyProperties for more information.
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{ }

		/// <summary>
		/// See document ObjectBase.OnChildObjectAdded for more information.
		/// </summary>
		/// <param name="notification"></param>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
		}

		/// <summary>
		/// See document ObjectBase.AddChildObject for more information.
		/// </summary>
		/// <param name="dataObject"></param>
		/// <param name="initializeCollection"></param>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			// Cube-dimension links have no children, so any object offered as a child is declined.
			return false;
		}

		/// <summary>
		/// See definition of UpdateWithChildCollections in ObjectBase class declaration.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Invalid objects and objects that are neither new nor checked out are skipped and
			// still count as success, so the batch update of a parent is not stopped by them.
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
						return false;
				}
			}
			return true;
		}

		#endregion

		#region object parent management

		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent is treated as matching, so unparented collections such as filtered
			// views and single-id lookups accept every member.
			if(parentObject == null)
				return true;

			// Reads the cube id as seen by the given user, which can differ from the value shown
			// to the current user while a change is pending.
			if (parentObject.Id == RawData.GetValue<ObjectId>(user ,IDModelCubeProperty))
				return true;

			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// Re-homes the object under the cube now stored in IDModelCube, so it must run after
			// that id has been written.
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDModelCubeProperty));
		}

		#endregion

		#region Domain Specific Properties


		/// <summary>
		/// Returns History collection for the object
		/// </summary>
		public ModelCubeDimensionHistories History
		{
			get
			{
				// A new history collection is built on every read, so callers that need it more
				// than once should keep the result.
				return ((Repository)Repository).Factory.CreateModelCubeDimensionHistories((Repository)Repository, this);
			}
		}
				
		public ObjectId ModelCubeID
		{
			get { return GetValue<ObjectId>(IDModelCubeProperty); }
			internal set { SetValue(IDModelCubeProperty, value); }
		}

		public ModelCube ModelCube
		{
			get
			{
				var modelCubePropertyId = GetValue<ObjectId>(IDModelCubeProperty);
				// A missing cube id is reported as an error here, while ModelCubeID simply returns
				// the empty id.
				if (ObjectId.IsNullOrEmpty(modelCubePropertyId))
					throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "ModelCube");

				return ModelCubes.GetOrSelect((Repository)Repository, modelCubePropertyId);
			}
			
			set
			{
				// Validation comes first so that a rejected value leaves both the stored id and
				// the parent link unchanged.
				this.ValidateObjectPropertyValue(IDModelCubeProperty, value, "ModelCube");

				SetValue(IDModelCubeProperty, value.Id);
				// Only the cube setter moves the object to another parent; changing the dimension
				// updates the id and nothing else.
				OnObjectParentChanged(CurrentUser);
			}
		}

			
		public ObjectId ModelDimensionID
		{
			get { return GetValue<ObjectId>(IDModelDimensionProperty); }
			internal set { SetValue(IDModelDimensionProperty, value); }
		}

		public ModelDimension ModelDimension
		{
			get
			{
				var modelDimensionPropertyId = GetValue<ObjectId>(IDModelDimensionProperty);
				// Like ModelCube, an unset dimension id throws instead of returning null.
				if (ObjectId.IsNullOrEmpty(modelDimensionPropertyId))
					throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "ModelDimension");

				return ModelDimensions.GetOrSelect((Repository)Repository, modelDimensionPropertyId);
			}
			
			set
			{
				this.ValidateObjectPropertyValue(IDModelDimensionProperty, value, "ModelDimension");

				SetValue(IDModelDimensionProperty, value.Id);
			}
		}

			
		public Int32 Ordinal
		{
			get { return GetValue<Int32>(OrdinalProperty); }
			set
			{
				this.ValidatePropertyValue(OrdinalProperty, value, "Ordinal");

				SetValue(OrdinalProperty, value);
			}
		}

			
		public Boolean IsMeasure
		{
			get { return GetValue<Boolean>(IsMeasureProperty); }
			set
			{
				this.ValidatePropertyValue(IsMeasureProperty, value, "IsMeasure");

				SetValue(IsMeasureProperty, value);
			}
		}

			
		public Boolean OmitForCellNotes
		{
			get { return GetValue<Boolean>(OmitForCellNotesProperty); }
			set
			{
				this.ValidatePropertyValue(OmitForCellNotesProperty, value, "OmitForCellNotes");

				SetValue(OmitForCellNotesProperty, value);
			}
		}

		internal override void InitializeDefaultValues(ArrayList data)
		{
			// New objects start with ordinal 0 and both flags off; the id fields are left unset
			// until the link is attached to a cube and a dimension.
			data[OrdinalProperty.Index] = (Int32)0;
			data[IsMeasureProperty.Index] = (Boolean)false;
			data[OmitForCellNotesProperty.Index] = (Boolean)false;

		}
		#endregion
		#region Domain Specific Methods

		#endregion

	}

	#endregion
	#region Object Collection class

	/// <summary>
	/// Holds a collection of ModelCubeDimension objects.
	/// </summary>
	public class ModelCubeDimensions : DataCollectionBase<ModelCubeDimension>
	{
		#region Factory methods

		/// <summary>
		/// The cache is checked first; only on a miss is a read-only, unparented list loaded for
		/// this single id. Null and empty ids return null without any lookup.
		/// </summary>
		internal static ModelCubeDimension GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (ObjectId.IsNullOrEmpty(id))
				return null;

			ModelCubeDimension item;
			// Visibility is checked as the repository's own user, not the caller, so the result
			// does not depend on who is logged in.
			UserDescriptor userContext = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
			
            if (repository.Cache.GetObjectIfVisible<ModelCubeDimension>(userContext, id, out item, checkTypeConsistency))
				return item;

			var list = repository.Factory.CreateModelCubeDimensions(parent:null, readOnly:true);
			if (list != null)
			{
				list.Init(id);
				// GetOnlyOne is used because an id matches at most one row.
				return list.GetOnlyOne();
			}

			return null;
		}

		#endregion

		#region member defaults etc. (Constructor, operations)

		/// <summary>
		/// Constructor, never to be called from outside the object class
		/// </summary>
		protected internal ModelCubeDimensions(DataObjectBase parent)
			: base(parent)
		{ }

		/// <summary>
		/// Property reporting collection type
		/// </summary>
		internal override ObjectDescriptor ContentTypeDescriptor
		{
			get { return ModelCubeDimension.ObjectType; }
		}

		/// <summary>
		/// Creates a member ModelCubeDimension from a database data
		/// </summary>
		/// <param name="data">data from database</param>
        /// <param name="loadingType"></param>
		/// <returns>member</returns>
		internal override ModelCubeDimension CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id is rebuilt from its text form so that it does not depend on the type the
			// loader returns for column 0.
			var newId = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
			var newMember = Repository.Factory.CreateModelCubeDimension(newId);
			if (newMember != null)
			{
				// When the factory hands back an object that is already loaded, its current data
				// is kept and the incoming row is ignored.
				if (!newMember.IsValid)
					newMember.InitObjectData(data, loadingType);
			}

			return newMember;
		}

		#endregion

		#region data member administration

		/// <summary>
		/// Inserts newly created ModelCubeDimension in to collection
		/// </summary>
		/// <returns>empty new object</returns>
		public ModelCubeDimension Add()
		{
			return this.Add(ZalneZa.Common.ObjectId.NewId());
		}

		/// <summary>
		/// Inserts newly created ModelCubeDimension in to collection which has specified id
		/// </summary>
		/// <param name="id">specified id</param>
		/// <returns>new object with specified Id</returns>
		public ModelCubeDimension Add(ObjectId id)
		{
			ModelCubeDimension dataObject = null;
			// Read-only collections throw; a null return means the factory produced no object or
			// the id belongs to an object that is already loaded.
			if (!IsReadOnly)
			{
				var newMember = Repository.Factory.CreateModelCubeDimension(id);
				if (newMember != null && !newMember.IsValid)
				{
				    newMember.InitNewObject();

				    // When the list hangs under a cube, the link is attached to it at once, which
				    // also registers it as that cube's child.
				    if (this.ParentObject is ModelCube)
				        newMember.ModelCube = (ModelCube)this.ParentObject;

					this.AddMemberToCollection(newMember, true);

					dataObject = newMember;
				}
			}
			else
				throw new CollectionIsReadOnlyException(this.GetType(), ContentTypeDescriptor);
			return dataObject;
		}

		/// <summary>
		/// See document ObjectBase.OnChildObjectAdded for more information.
		/// </summary>
		/// <param name="notification"></param>
		internal void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Inserts are ignored while a refresh is pending, because the reload will bring in the
			// new row anyway.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				var id = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];
				var item = Repository.Factory.CreateModelCubeDimension(id);

				// Objects that are already valid are skipped, so a repeated notification does not
				// add the same member twice.
				if (item != null && !item.IsValid)
				{
					item.InitObjectData(notification);

					this.AddMemberToCollection(item, true);
				}
			}
		}

		#endregion

		#region view factory methods

		public ModelCubeDimensionsViewFactory ViewFactory
		{
			// A new factory is returned on each access; it holds no state other than the
			// collection.
			get { return new ModelCubeDimensionsViewFactory(this); }
		}

		public sealed class ModelCubeDimensionsViewFactory : View.CollectionViewFactory<ModelCubeDimensions, ModelCubeDimension>
		{
			internal ModelCubeDimensionsViewFactory(ModelCubeDimensions collection)
				: base(collection)
			{
			}

			/// <summary>
			/// Creates a read only filtered view of the original collection, encapsulating the original collection as member.
			/// </summary>
			/// <param name="filter"></param>
			/// <returns>View collection or null if it could not be created</returns>
			public ModelCubeDimensions CreateFilteredView(SelectionFilter filter)
			{
				ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);

				ModelCubeDimensions viewList = null;
				// The view is created without a parent, so IsMyParent lets in every member that
				// passes the filter.
				var list = Collection.Repository.Factory.CreateModelCubeDimensions(parent:null, readOnly:true);
				if (list != null)
				{
					list.Init(this.Collection);
					// The filter is stored as text and applied when the view loads, so it must
					// convert to a valid selection clause.
					list.SelectionSettings.CustomFilters.Add(filter.ToString());
					// The flag is set again after Init because Init might reset it; the view must
					// never allow Add.
					list.IsReadOnly = true;

					viewList = list;
				}
				return viewList;
			}
		}
		#endregion
	}

	#endregion
}
