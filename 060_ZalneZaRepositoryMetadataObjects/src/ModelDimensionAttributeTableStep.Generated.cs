using System;
using System.Collections;
using System.Collections.ObjectModel;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// The ModelDimensionAttributeTableStep class is generated from the content ML definition. The definition is located at: <see href="_content/ModelDimensionAttributeTable/ModelDimensionAttributeTableStep"/>.
	/// </summary>
	public class ModelDimensionAttributeTableStep : DataObjectBase
	{
		/// <summary>
		/// Property descriptor Ordinal.
		/// </summary>
		public static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor("Ordinal", 1, false);
		/// <summary>
		/// Property descriptor IDModelDimensionAttributTable.
		/// </summary>
		public static readonly PropertyDescriptor IDModelDimensionAttributTableProperty = new PropertyDescriptor("IDModelDimensionAttributTable", 2, false);
		/// <summary>
		/// Property descriptor IDProjectCommand.
		/// </summary>
		public static readonly PropertyDescriptor IDProjectCommandProperty = new PropertyDescriptor("IDProjectCommand", 3, true);
		/// <summary>
		/// Property descriptor MDXCube.
		/// </summary>
		public static readonly PropertyDescriptor MDXCubeProperty = new PropertyDescriptor("MDXCube", 4, true, 255);
		/// <summary>
		/// Property descriptor MDXDimension.
		/// </summary>
		public static readonly PropertyDescriptor MDXDimensionProperty = new PropertyDescriptor("MDXDimension", 5, true, 255);
		/// <summary>
		/// Property descriptor MDXHierarchy.
		/// </summary>
		public static readonly PropertyDescriptor MDXHierarchyProperty = new PropertyDescriptor("MDXHierarchy", 6, true, 255);
		/// <summary>
		/// Property descriptor MDXProperty.
		/// </summary>
		public static readonly PropertyDescriptor MDXPropertyProperty = new PropertyDescriptor("MDXProperty", 7, true, 2000);
		/// <summary>
		/// Property descriptor MDXAttributeMap.
		/// </summary>
		public static readonly PropertyDescriptor MDXAttributeMapProperty = new PropertyDescriptor("MDXAttributeMap", 8, true, 500);
		/// <summary>
		/// Property descriptor MDXElementSource.
		/// </summary>
		public static readonly PropertyDescriptor MDXElementSourceProperty = new PropertyDescriptor("MDXElementSource", 9, true);

		/// <summary>
		/// ModelDimensionAttributeTableStep descriptor.
		/// </summary>
		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelDimensionAttributeTableStep", "ModelDimensionAttributeTableStep", IDModelDimensionAttributTableProperty, null);

		/// <summary>
		/// The array order follows each descriptor's index, 1 through 9, so position and Index stay
		/// aligned for code that walks the descriptors in order.
		/// </summary>
		private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] { OrdinalProperty, IDModelDimensionAttributTableProperty,
		IDProjectCommandProperty, MDXCubeProperty, MDXDimensionProperty, MDXHierarchyProperty, MDXPropertyProperty, MDXAttributeMapProperty,
		MDXElementSourceProperty };

		/// <summary>
		/// Instances come from the repository factory; collections call Repository.Factory rather
		/// than this constructor, so the same ID can yield an object that is already valid.
		/// </summary>
		protected internal ModelDimensionAttributeTableStep() : base()
		{}

		#region DataObjectBase Members

		internal override ObjectDescriptor ObjectTypeDescriptor
		{
			get { return ObjectType; }
		}

		internal override PropertyDescriptor[] PropertyDescriptors
		{
			get { return AllDescriptors; }
		}

		/// <summary>
		/// Ten slots: the descriptor indexes run up to 9, so the raw data list must hold index 0
		/// plus the nine properties.
		/// </summary>
		internal override int InitialCapacity
		{
			get { return 10; }
		}

		/// <summary>
		/// Only the raw data is invalidated, since this object owns no child collections to
		/// release.
		/// </summary>
		internal override void Cleanup()
		{
			RawData.Invalidate();
		}

		/// <summary>
		/// Left empty because a step has no child collections that could go stale.
		/// </summary>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{}

		protected override void FreeChildUnchangedLazyProperties()
		{}

		/// <summary>
		/// A step never has children, so insert notifications for children are ignored.
		/// </summary>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{}

		/// <summary>
		/// Returning false tells the caller that no child object was accepted, as this type holds
		/// no child collections.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			return false;
		}

		/// <summary>
		/// With no child collections, this reduces to saving the object itself. An invalid object,
		/// or one that is neither checked out nor new, is skipped and counts as success.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					// A failed save stops here and returns false, unless Update throws first
					// because throwException is set.
					if (!Update(throwException))
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// A null parent matches any step, so callers that do not filter by parent see every step
		/// as belonging to them.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null)
			    return true;

			// The comparison reads the parent ID as the given user sees it, which can differ from
			// the current user's view of a checked-out object.
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDModelDimensionAttributTableProperty))
			    return true;

			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// Passes the parent ID as the given user sees it, so the parent's collections update
			// for that user's view.
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDModelDimensionAttributTableProperty));
		}

		#endregion

		#region History Property

		/// <summary>
		/// Gets ModelDimensionAttributeTableStepHistories value for the ModelDimensionAttributeTableStep.
		/// </summary>
		public ModelDimensionAttributeTableStepHistories History
		{
			get
			{
				// A new history collection is built on every read, so callers that need it more
				// than once should keep the returned instance.
				return Repository.Factory.CreateModelDimensionAttributeTableStepHistories(Repository, this);
			}
		}

		#endregion


		#region Ordinal Property

		/// <summary>
		/// Gets or sets the value of Ordinal property.
		/// This property is not localized.
		/// </summary>
		public int Ordinal
		{
			get
			{
				return GetValue<int>(OrdinalProperty);
			}
			set
			{
				// Validation runs before the store, so a rejected value leaves the old one in
				// place.
				ValidatePropertyValue(OrdinalProperty, value, "Ordinal");
				SetValue(OrdinalProperty, value);
			}
		}

		#endregion

		#region IDModelDimensionAttributTable Property

		/// <summary>
		/// Gets or sets the ID of the parent object in the IDModelDimensionAttributTable relationship.
		/// This property is not localized.
		/// </summary>
		public ObjectId IDModelDimensionAttributTable
		{
			get
			{
				return GetValue<ObjectId>(IDModelDimensionAttributTableProperty);
			}
			set
			{
				// The parent ID descriptor is not nullable, so validation is expected to reject a
				// null or missing parent before it is stored.
				ValidatePropertyValue(IDModelDimensionAttributTableProperty, value, "IDModelDimensionAttributTable");
				SetValue(IDModelDimensionAttributTableProperty, value);
				// The parent collections are updated only after the new ID is stored, because
				// OnObjectParentChanged reads the ID back from the raw data.
				OnObjectParentChanged(CurrentUser);
        	}
		}

		/// <summary>
		/// Gets the parent object in the IDModelDimensionAttributTable relationship.
		/// This property is not localized.
		/// </summary>
		public ModelDimensionAttributeTable ModelDimensionAttributTable
		{
			get
			{
				return ModelDimensionAttributeTables.GetOrSelect(Repository, GetValue<ObjectId>(IDModelDimensionAttributTableProperty));
			}
		}
		#endregion

		#region IDProjectCommand Property

		/// <summary>
		/// Gets or sets the ID of the related object in the ProjectCommand relationship.
		/// This property is not localized.
		/// </summary>
		public ObjectId ProjectCommandID
		{
			get
			{
				return GetValue<ObjectId>(IDProjectCommandProperty);
			}
			// The setter is internal and skips validation; public callers set the relation through
			// the ProjectCommand property.
			internal set
			{
				SetValue(IDProjectCommandProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the related object in the ProjectCommand relationship.
		/// This property is not localized.
		/// </summary>
		public ProjectCommand ProjectCommand
		{
			get
			{
				// An empty ID returns null here without any server round trip.
				return ProjectCommands.GetOrSelect(Repository, GetValue<ObjectId>(IDProjectCommandProperty));
			}
			set
			{
				ValidateObjectPropertyValue(IDProjectCommandProperty, value, "ProjectCommand");
				// Assigning null clears the relation, which the nullable descriptor allows.
				ObjectId id = value != null ? value.Id : null;
				SetValue(IDProjectCommandProperty, id);
        	}
		}
		#endregion

		#region MDXCube Property

		/// <summary>
		/// Gets or sets the value of MDXCube property.
		/// This property is not localized.
		/// </summary>
		public string MDXCube
		{
			get
			{
				return GetValue<string>(MDXCubeProperty);
			}
			set
			{
				// MDXCube is limited to 255 characters by its descriptor, and the same limit
				// applies to MDXDimension and MDXHierarchy.
				ValidatePropertyValue(MDXCubeProperty, value, "MDXCube");
				SetValue(MDXCubeProperty, value);
			}
		}

		#endregion

		#region MDXDimension Property

		/// <summary>
		/// Gets or sets the value of MDXDimension property.
		/// This property is not localized.
		/// </summary>
		public string MDXDimension
		{
			get
			{
				return GetValue<string>(MDXDimensionProperty);
			}
			set
			{
				ValidatePropertyValue(MDXDimensionProperty, value, "MDXDimension");
				SetValue(MDXDimensionProperty, value);
			}
		}

		#endregion

		#region MDXHierarchy Property

		/// <summary>
		/// Gets or sets the value of MDXHierarchy property.
		/// This property is not localized.
		/// </summary>
		public string MDXHierarchy
		{
			get
			{
				return GetValue<string>(MDXHierarchyProperty);
			}
			set
			{
				ValidatePropertyValue(MDXHierarchyProperty, value, "MDXHierarchy");
				SetValue(MDXHierarchyProperty, value);
			}
		}

		#endregion

		#region MDXProperty Property

		/// <summary>
		/// Gets or sets the value of MDXProperty property.
		/// This property is not localized.
		/// </summary>
		public string MDXProperty
		{
			get
			{
				return GetValue<string>(MDXPropertyProperty);
			}
			set
			{
				// MDXProperty allows up to 2000 characters, the largest limit among the string
				// properties.
				ValidatePropertyValue(MDXPropertyProperty, value, "MDXProperty");
				SetValue(MDXPropertyProperty, value);
			}
		}

		#endregion

		#region MDXAttributeMap Property

		/// <summary>
		/// Gets or sets the value of MDXAttributeMap property.
		/// This property is not localized.
		/// </summary>
		public string MDXAttributeMap
		{
			get
			{
				return GetValue<string>(MDXAttributeMapProperty);
			}
			set
			{
				// MDXAttributeMap is limited to 500 characters.
				ValidatePropertyValue(MDXAttributeMapProperty, value, "MDXAttributeMap");
				SetValue(MDXAttributeMapProperty, value);
			}
		}

		#endregion

		#region MDXElementSource Property

		/// <summary>
		/// Gets or sets the value of MDXElementSource property.
		/// This property is not localized.
		/// </summary>
		public int? MDXElementSource
		{
			get
			{
				return GetValue<int?>(MDXElementSourceProperty);
			}
			set
			{
				ValidatePropertyValue(MDXElementSourceProperty, value, "MDXElementSource");
				SetValue(MDXElementSourceProperty, value);
			}
		}

		#endregion

		/// <summary>
		/// Only Ordinal gets a default, because it is a non-nullable int, while the nullable
		/// properties stay unset.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			data[OrdinalProperty.Index] = 0;
		}
	}

	/// <summary>
	/// ModelDimensionAttributeTableStepHistories class is a collection of the ModelDimensionAttributeTableStepHistory objects in the ModelDimensionAttributeTableStep object history when the ModelDimensionAttributeTableStep is checked out.
	/// This class is generated from the content ML definition. The definition is located at <see href="_content/ModelDimensionAttributeTable/ModelDimensionAttributeTableStep/ModelDimensionAttributeTableStepHistories"/>.
	/// </summary>
	public class ModelDimensionAttributeTableStepHistories : HistoryCollectionBase<ModelDimensionAttributeTableStepHistory>
	{
		/// <summary>
		/// Creates new ModelDimensionAttributeTableStepHistory history object.
		/// </summary>
		/// <returns>ModelDimensionAttributeTableStepHistory object.</returns>
		protected override ModelDimensionAttributeTableStepHistory CreateHistory()
		{
			// The parent object is the step whose checked-out values this history holds.
			return Repository.Factory.CreateModelDimensionAttributeTableStepHistory(Repository, Parent);
		}
	}

	/// <summary>
	/// ModelDimensionAttributeTableStepHistory class represents the historic data of the ModelDimensionAttributeTableStep object available when the ModelDimensionAttributeTableStep object is checked out for editing. 
	/// This class is generated from the content ML definition. The definition is located at <see href="_content/ModelDimensionAttributeTable/ModelDimensionAttributeTableStep/ModelDimensionAttributeTableStepHistory"/>.
	/// </summary>
	public class ModelDimensionAttributeTableStepHistory : HistoryBase
	{
		/// <summary>
		/// Property descriptor Ordinal.
		/// </summary>
		private static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor("Ordinal", 1, false);
		/// <summary>
		/// Property descriptor IDModelDimensionAttributTable.
		/// </summary>
		private static readonly PropertyDescriptor IDModelDimensionAttributTableProperty = new PropertyDescriptor("IDModelDimensionAttributTable", 2, false);
		/// <summary>
		/// Property descriptor IDProjectCommand.
		/// </summary>
		private static readonly PropertyDescriptor IDProjectCommandProperty = new PropertyDescriptor("IDProjectCommand", 3, true);
		/// <summary>
		/// Property descriptor MDXCube.
		/// </summary>
		private static readonly PropertyDescriptor MDXCubeProperty = new PropertyDescriptor("MDXCube", 4, true, 255);
		/// <summary>
		/// Property descriptor MDXDimension.
		/// </summary>
		private static readonly PropertyDescriptor MDXDimensionProperty = new PropertyDescriptor("MDXDimension", 5, true, 255);
		/// <summary>
		/// Property descriptor MDXHierarchy.
		/// </summary>
		private static readonly PropertyDescriptor MDXHierarchyProperty = new PropertyDescriptor("MDXHierarchy", 6, true, 255);
		/// <summary>
		/// Property descriptor MDXProperty.
		/// </summary>
		private static readonly PropertyDescriptor MDXPropertyProperty = new PropertyDescriptor("MDXProperty", 7, true, 2000);
		/// <summary>
		/// Property descriptor MDXAttributeMap.
		/// </summary>
		private static readonly PropertyDescriptor MDXAttributeMapProperty = new PropertyDescriptor("MDXAttributeMap", 8, true, 500);
		/// <summary>
		/// Property descriptor MDXElementSource.
		/// </summary>
		private static readonly PropertyDescriptor MDXElementSourceProperty = new PropertyDescriptor("MDXElementSource", 9, true);



		/// <summary>
		/// The descriptors repeat the step's indexes, 1 to 9, so history rows read the same raw
		/// layout as the live object.
		/// </summary>
		internal ModelDimensionAttributeTableStepHistory(DataObjectBase parent) : base(parent)
		{}


		#region Ordinal Property

		/// <summary>
		/// Gets the value that the ModelDimensionAttributeTableStep object had when it was checked out for modification.
		/// This property is not localized.
		/// </summary>
		public int Ordinal
		{
			get
			{
				// OnAccess runs before each read so the history data is ready before RawData is
				// touched. Every getter below follows this same order.
				OnAccess();
				return RawData.GetValue<int>(OrdinalProperty);
			}
		}

		#endregion

		#region IDModelDimensionAttributTable Property

		/// <summary>
		/// Gets the value that the ModelDimensionAttributeTableStep object had when it was checked out for modification.
		/// This property is not localized.
		/// </summary>
		public ObjectId IDModelDimensionAttributTable
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(IDModelDimensionAttributTableProperty);
			}
		}

		#endregion

		#region IDProjectCommand Property

		/// <summary>
		/// Gets the value that the ModelDimensionAttributeTableStep object had when it was checked out for modification.
		/// This property is not localized.
		/// </summary>
		public ObjectId IDProjectCommand
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(IDProjectCommandProperty);
			}
		}

		#endregion

		#region MDXCube Property

		/// <summary>
		/// Gets the value that the ModelDimensionAttributeTableStep object had when it was checked out for modification.
		/// This property is not localized.
		/// </summary>
		public string MDXCube
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(MDXCubeProperty);
			}
		}

		#endregion

		#region MDXDimension Property

		/// <summary>
		/// Gets the value that the ModelDimensionAttributeTableStep object had when it was checked out for modification.
		/// This property is not localized.
		/// </summary>
		public string MDXDimension
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(MDXDimensionProperty);
			}
		}

		#endregion

		#region MDXHierarchy Property

		/// <summary>
		/// Gets the value that the ModelDimensionAttributeTableStep object had when it was checked out for modification.
		/// This property is not localized.
		/// </summary>
		public string MDXHierarchy
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(MDXHierarchyProperty);
			}
		}

		#endregion

		#region MDXProperty Property

		/// <summary>
		/// Gets the value that the ModelDimensionAttributeTableStep object had when it was checked out for modification.
		/// This property is not localized.
		/// </summary>
		public string MDXProperty
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(MDXPropertyProperty);
			}
		}

		#endregion

		#region MDXAttributeMap Property

		/// <summary>
		/// Gets the value that the ModelDimensionAttributeTableStep object had when it was checked out for modification.
		/// This property is not localized.
		/// </summary>
		public string MDXAttributeMap
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(MDXAttributeMapProperty);
			}
		}

		#endregion

		#region MDXElementSource Property

		/// <summary>
		/// Gets the value that the ModelDimensionAttributeTableStep object had when it was checked out for modification.
		/// This property is not localized.
		/// </summary>
		public int? MDXElementSource
		{
			get
			{
				OnAccess();
				return RawData.GetValue<int?>(MDXElementSourceProperty);
			}
		}
		#endregion
	}

	/// <summary>
	/// ModelDimensionAttributeTableSteps collection class contains the ModelDimensionAttributeTableStep objects.
	/// This class is generated from the content ML definition. The definition is located at: <see href="_content/ModelDimensionAttributeTable/ModelDimensionAttributeTableStep"/>.
	/// </summary>
	public class ModelDimensionAttributeTableSteps : DataCollectionBase<ModelDimensionAttributeTableStep>
	{
		/// <summary>
		/// Returns null for a null or empty ID, and also when the factory gives no selector.
		/// Otherwise the cache is checked first and the server is queried second.
		/// </summary>
		internal static ModelDimensionAttributeTableStep GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				// First try to get the ModelDimensionAttributeTableStep from cache.
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				ModelDimensionAttributeTableStep cachedObject;
				// Visibility is checked for the repository user, so a cached object hidden from
				// that user falls through to a server select.
				if (repository.Cache.GetObjectIfVisible<ModelDimensionAttributeTableStep>(user, id, out cachedObject, checkTypeConsistency))
				{
					return cachedObject;
				}
				// It's not in cache, select it from server
				ModelDimensionAttributeTableSteps selector = repository.Factory.CreateModelDimensionAttributeTableSteps(null, true);
				if (selector != null)
				{
					selector.Init(id);
					// GetOnlyOne expects the selection by ID to match a single object.
					return selector.GetOnlyOne();
				}
			}
			return null;
		}


		protected internal ModelDimensionAttributeTableSteps(DataObjectBase parent) : base(parent)
		{}

		#region DataCollectionBase Members

		internal override ObjectDescriptor ContentTypeDescriptor
		{
			get { return ModelDimensionAttributeTableStep.ObjectType; }
		}

		internal override ModelDimensionAttributeTableStep CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The ID is rebuilt from its string form, so the raw value only needs a ToString that
			// ObjectId can parse.
			ObjectId id = new ObjectId(data[IdProperty.Index].ToString());
			ModelDimensionAttributeTableStep dataObject = Repository.Factory.CreateModelDimensionAttributeTableStep(id);
			// An object that is already valid, for example one already in the factory's cache,
			// keeps its state and is not overwritten by the incoming data.
			if (dataObject != null && !dataObject.IsValid)
			{
				dataObject.InitObjectData(data, loadingType);
			}
			return dataObject;
		}

		#endregion
		#region Add Methods

		/// <summary>
		/// Adds a new ModelDimensionAttributeTableStep object to the collection. Generates the new ID for the object.
		/// </summary>
		/// <returns>New ModelDimensionAttributeTableStep object that is added to the collection.</returns>
		public ModelDimensionAttributeTableStep Add()
		{
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Adds a new with the specified ModelDimensionAttributeTableStep ID to the collection.
		/// </summary>
		/// <param name="id">ID of the object that is to be added.</param>
		/// <returns>New ModelDimensionAttributeTableStep object that is added to the collection.</returns>
		public ModelDimensionAttributeTableStep Add(ObjectId id)
		{
			ModelDimensionAttributeTableStep result = null;
			// A read-only collection, such as a filtered view, throws instead of adding.
			if (!IsReadOnly)
			{
				ModelDimensionAttributeTableStep dataObject = Repository.Factory.CreateModelDimensionAttributeTableStep(id);
				// If the ID already maps to a valid object, nothing is added and null is returned.
				if (dataObject != null && !dataObject.IsValid)
				{
					dataObject.InitNewObject();
					// The parent link is set before the object joins the collection, and the
					// setter also notifies the parent collections.
					dataObject.IDModelDimensionAttributTable = ParentObject.Id;
					AddMemberToCollection(dataObject, true);
					result = dataObject;
				}
			}
			else
				throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
			return result;
		}

		internal void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Notifications are ignored while a refresh is pending, since the reload will bring in
			// the new object anyway.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				ObjectId id = (ObjectId)notification.Data[IdProperty.Index];
				ModelDimensionAttributeTableStep dataObject = Repository.Factory.CreateModelDimensionAttributeTableStep(id);
				if (dataObject != null && !dataObject.IsValid)
				{
					dataObject.InitObjectData(notification);
					AddMemberToCollection(dataObject, true);
				}
			}
		}
		#endregion

		#region Collection View

		/// <summary>
		/// View Factory for creating filtered views for this collection.
		/// </summary>
		public ModelDimensionAttributeTableStepsViewFactory ViewFactory { get { return new ModelDimensionAttributeTableStepsViewFactory(this); } }

		/// <summary>
		/// View Factory for creating filtered views for collection.
		/// </summary>
		public sealed class ModelDimensionAttributeTableStepsViewFactory : ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory<ModelDimensionAttributeTableSteps, ModelDimensionAttributeTableStep>
		{
			internal ModelDimensionAttributeTableStepsViewFactory(ModelDimensionAttributeTableSteps collection): base(collection)
			{}

			/// <summary>
			/// Creates the new view using specified filter.
			/// </summary>
			/// <param name="filter">The SelectionFilter type parameter. Depending on SelectionFilter type, system renders filtered view.</param>
			public ModelDimensionAttributeTableSteps CreateFilteredView(SelectionFilter filter)
			{
				ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);
				ModelDimensionAttributeTableSteps view = Collection.Repository.Factory.CreateModelDimensionAttributeTableSteps(null, true);
				if (view != null)
				{
					view.Init(Collection);
					// The view keeps only the filter's string form, so the filter type must render
					// its condition through ToString.
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					// The view is marked read-only after it is set up, so Add cannot be called on
					// a filtered view.
					view.IsReadOnly = true;
				}
				return view;
			}
		}
		#endregion
	}

}
