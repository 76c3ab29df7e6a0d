/*
 * ModelDimensionStep is a repository data object that keeps its values in a RawData row, reached
 * through the static PropertyDescriptor fields; each public setter validates the value and then
 * stores it. IDModelDimension is the link to the owning object: IsMyParent compares against it,
 * OnObjectParentChanged forwards it, and the collection's Add fills it from the collection's
 * parent. ModelDimensionStepHistories uses the repository factory to build
 * ModelDimensionStepHistory objects, which expose read-only copies of the same values.
 * ModelDimensionSteps loads members from data rows or insert notifications and adds new ones under
 * its parent. GetOrSelect looks in the cache before querying, and the view factory builds
 * read-only filtered copies of the collection.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects {

	public class ModelDimensionStep : DataObjectBase {

		public static readonly PropertyDescriptor IDModelDimensionProperty = new PropertyDescriptor("IDModelDimension", 1, false, 0);
		
		public static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor("Ordinal", 2, false, 0);

		public static readonly PropertyDescriptor IDProjectCommandProperty = new PropertyDescriptor("IDProjectCommand", 3, true, 0);

		public static readonly PropertyDescriptor MDXCubeProperty = new PropertyDescriptor("MDXCube", 4, true, 255);

		public static readonly PropertyDescriptor MDXDimensionProperty = new PropertyDescriptor("MDXDimension", 5, true, 255);

		public static readonly PropertyDescriptor MDXHierarchyProperty = new PropertyDescriptor("MDXHierarchy", 6, true, 255);

		public static readonly PropertyDescriptor MDXPropertyProperty = new PropertyDescriptor("MDXProperty", 7, true, 2000);

		public static readonly PropertyDescriptor MDXElementSourceProperty = new PropertyDescriptor("MDXElementSource", 8, true, 0);

		/// <summary>
		/// IDModelDimensionProperty is passed here, the same property that IsMyParent and
		/// OnObjectParentChanged treat as the parent link.
		/// </summary>
		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelDimensionStep", "ModelDimensionStep", IDModelDimensionProperty, null);

		/// <summary>
		/// The history class repeats these names and indexes in its own private descriptors, so a
		/// change here must be mirrored there.
		/// </summary>
		private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] {
			IDModelDimensionProperty,
			OrdinalProperty,
			IDProjectCommandProperty,
			MDXCubeProperty,
			MDXDimensionProperty,
			MDXHierarchyProperty,
			MDXPropertyProperty,
			MDXElementSourceProperty,
		};

		/// <summary>
		/// Instances are obtained through Repository.Factory, not constructed directly by callers.
		/// </summary>
		protected internal ModelDimensionStep() {
		}

		internal override ObjectDescriptor ObjectTypeDescriptor { get { return ObjectType; } }
		internal override PropertyDescriptor[] PropertyDescriptors { get { return AllDescriptors; } }

		/// <summary>
		/// Nine is one more than the eight descriptors in AllDescriptors, leaving a slot for the
		/// inherited IdProperty that CreateMember reads from each row.
		/// </summary>
		internal override int InitialCapacity { get { return 9; } }

		/// <summary>
		/// The step owns no child collections, so invalidating its own row is all the cleanup it
		/// needs.
		/// </summary>
		internal override void Cleanup() {
			this.RawData.Invalidate();
		}

		/// <summary>
		/// Left empty because this object has no child collections or lazily loaded child data to
		/// release.
		/// </summary>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType) {
		}

		protected override void FreeChildUnchangedLazyProperties() {
		}
		
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification) { 
		}
		/// <summary>
		/// Returning false means a step never accepts child objects.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection) {
			return false;
		}

		/// <summary>
		/// Saving happens only for a valid object that is checked out or new; anything else counts
		/// as success, and recursive is not used because there are no children.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
			if (this.IsValid == true){
				if (this.IsCheckedout == true || this.IsNew == true) {
					// False propagates only when Update itself reports failure.
					if (this.Update(throwException) == false)
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// A null parent always matches; otherwise the parent's Id must equal this step's
		/// IDModelDimension, e.g. a parent with Id X matches a step whose IDModelDimension is X.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject) {
			if (parentObject == null)
				return true;

			ObjectId identificationParent = null;

			// The value is read through RawData for the given user rather than through GetValue
			// for the current user.
			identificationParent = this.RawData.GetValue<ObjectId>(user, ModelDimensionStep.IDModelDimensionProperty);
			
			if ((parentObject.Id == (identificationParent)) == true)
				return true;

			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user) {

			// The stored parent id is handed to ApplyParentChanges, so the new value must already
			// be in the row before this runs.
			this.ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, ModelDimensionStep.IDModelDimensionProperty));
		}

		#region History

		/// <summary>
		/// Gets the History container collection instance where modified versions of the current object are stored.
		/// </summary>
		public ModelDimensionStepHistories History {
			get {
				// A new history collection is requested from the factory on every access.
				return this.Repository.Factory.CreateModelDimensionStepHistories(this.Repository, this);
			}
		}
		#endregion

		#region ElementProperties

		public ObjectId IDModelDimension { 
			get {
				return this.GetValue<ObjectId>(ModelDimensionStep.IDModelDimensionProperty); 
			}
			set {
				this.ValidatePropertyValue(ModelDimensionStep.IDModelDimensionProperty, value, "IDModelDimension");
				// SetValue must come before OnObjectParentChanged, because that call reads the
				// parent id back from the row.
				this.SetValue(ModelDimensionStep.IDModelDimensionProperty, value);
				OnObjectParentChanged(CurrentUser);
			}
		}

		public ModelDimension ModelDimension { get {
            // Resolved on each access through ModelDimensions.GetOrSelect; the object is not held
            // in this step.
            return ModelDimensions.GetOrSelect(Repository, this.GetValue<ObjectId>(ModelDimensionStep.IDModelDimensionProperty),true); } }

		public int Ordinal { 
			get {
				return this.GetValue<int>(ModelDimensionStep.OrdinalProperty); 
			}
			set {
				this.ValidatePropertyValue(ModelDimensionStep.OrdinalProperty, value, "Ordinal");
				this.SetValue(ModelDimensionStep.OrdinalProperty, value);
			}
		}

		public ObjectId ProjectCommandID { 
			get {
				return this.GetValue<ObjectId>(ModelDimensionStep.IDProjectCommandProperty); 
			}
			// Unlike the public setters, this internal setter stores the value without calling
			// ValidatePropertyValue.
			internal set {
				this.SetValue(ModelDimensionStep.IDProjectCommandProperty, value);
			}
		}

		public ProjectCommand ProjectCommand { 
			get {
				return ProjectCommands.GetOrSelect(Repository, this.GetValue<ObjectId>(ModelDimensionStep.IDProjectCommandProperty), true); 
			}
			 set {
                ValidateObjectPropertyValue(ModelDimensionStep.IDProjectCommandProperty, value, "ProjectCommand");
                // Only the referenced command's Id is stored; assigning null clears the reference.
                ObjectId id = value != null ? value.Id : null;
                this.SetValue(ModelDimensionStep.IDProjectCommandProperty, id);  
           } 
		}

		public string MDXCube { 
			get {
				return this.GetValue<string>(ModelDimensionStep.MDXCubeProperty); 
			}
			set {
				this.ValidatePropertyValue(ModelDimensionStep.MDXCubeProperty, value, "MDXCube");
				this.SetValue(ModelDimensionStep.MDXCubeProperty, value);
			}
		}

		public string MDXDimension { 
			get {
				return this.GetValue<string>(ModelDimensionStep.MDXDimensionProperty); 
			}
			set {
				this.ValidatePropertyValue(ModelDimensionStep.MDXDimensionProperty, value, "MDXDimension");
				this.SetValue(ModelDimensionStep.MDXDimensionProperty, value);
			}
		}

		public string MDXHierarchy { 
			get {
				return this.GetValue<string>(ModelDimensionStep.MDXHierarchyProperty); 
			}
			set {
				this.ValidatePropertyValue(ModelDimensionStep.MDXHierarchyProperty, value, "MDXHierarchy");
				this.SetValue(ModelDimensionStep.MDXHierarchyProperty, value);
			}
		}

		public string MDXProperty { 
			get {
				return this.GetValue<string>(ModelDimensionStep.MDXPropertyProperty); 
			}
			set {
				this.ValidatePropertyValue(ModelDimensionStep.MDXPropertyProperty, value, "MDXProperty");
				this.SetValue(ModelDimensionStep.MDXPropertyProperty, value);
			}
		}

		public int? MDXElementSource { 
			get {
				return this.GetValue<int?>(ModelDimensionStep.MDXElementSourceProperty); 
			}
			set {
				this.ValidatePropertyValue(ModelDimensionStep.MDXElementSourceProperty, value, "MDXElementSource");
				this.SetValue(ModelDimensionStep.MDXElementSourceProperty, value);
			}
		}

		#endregion

		internal override void InitializeDefaultValues(ArrayList data) {
			// Only Ordinal receives a default; the other slots in the list keep whatever they
			// already hold.
			data[OrdinalProperty.Index] = (int)0;
		}

	}

	/// <summary>
	/// Container for history versions of ModelDimensionStep.
	/// </summary>
	public class ModelDimensionStepHistories : HistoryCollectionBase<ModelDimensionStepHistory> {

		/// <summary>
		/// Implements a factory method for ModelDimensionStepHistory objects.
		/// </summary>
		protected override ModelDimensionStepHistory CreateHistory() {
			// The owning step is passed as Parent so each history version is bound to it.
			return this.Repository.Factory.CreateModelDimensionStepHistory(this.Repository, this.Parent);
		}
	}
  
	/// <summary>
	/// Represents a historical version of a ModelDimensionStep.
	/// </summary>
	/// <remarks>
	/// This class exposes immutable properties of a ModelDimensionStep.
	/// </remarks>
	public class ModelDimensionStepHistory : HistoryBase {

		/// <summary>
		/// These private descriptors must keep the same names and indexes as the public ones on
		/// ModelDimensionStep, since both read rows of the same shape.
		/// </summary>
		private static readonly PropertyDescriptor IDModelDimensionProperty = new PropertyDescriptor("IDModelDimension", 1, false, 0);

		private static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor("Ordinal", 2, false, 0);

		private static readonly PropertyDescriptor IDProjectCommandProperty = new PropertyDescriptor("IDProjectCommand", 3, true, 0);

		private static readonly PropertyDescriptor MDXCubeProperty = new PropertyDescriptor("MDXCube", 4, true, 255);

		private static readonly PropertyDescriptor MDXDimensionProperty = new PropertyDescriptor("MDXDimension", 5, true, 255);

		private static readonly PropertyDescriptor MDXHierarchyProperty = new PropertyDescriptor("MDXHierarchy", 6, true, 255);

		private static readonly PropertyDescriptor MDXPropertyProperty = new PropertyDescriptor("MDXProperty", 7, true, 2000);

		private static readonly PropertyDescriptor MDXElementSourceProperty = new PropertyDescriptor("MDXElementSource", 8, true, 0);

		internal ModelDimensionStepHistory(DataObjectBase parent) : base (parent){}

		/// <summary>
		/// Gets the value of the IDModelDimension property.
		/// </summary>
		public ObjectId IDModelDimension { 
			get { 
				// OnAccess runs before every read in this class, ahead of touching RawData.
				this.OnAccess(); 
				return this.RawData.GetValue<ObjectId>(ModelDimensionStepHistory.IDModelDimensionProperty); 
			} 
		}

		/// <summary>
		/// Gets the value of the Ordinal property.
		/// </summary>
		public int Ordinal { 
			get { 
				this.OnAccess(); 
				return this.RawData.GetValue<int>(ModelDimensionStepHistory.OrdinalProperty); 
			} 
		}

		/// <summary>
		/// Gets the value of the IDProjectCommand property.
		/// </summary>
		public ObjectId IDProjectCommand { 
			get { 
				this.OnAccess(); 
				return this.RawData.GetValue<ObjectId>(ModelDimensionStepHistory.IDProjectCommandProperty); 
			} 
		}

		/// <summary>
		/// Gets the value of the MDXCube property.
		/// </summary>
		public string MDXCube { 
			get { 
				this.OnAccess(); 
				return this.RawData.GetValue<string>(ModelDimensionStepHistory.MDXCubeProperty); 
			} 
		}

		/// <summary>
		/// Gets the value of the MDXDimension property.
		/// </summary>
		public string MDXDimension { 
			get { 
				this.OnAccess(); 
				return this.RawData.GetValue<string>(ModelDimensionStepHistory.MDXDimensionProperty); 
			} 
		}

		/// <summary>
		/// Gets the value of the MDXHierarchy property.
		/// </summary>
		public string MDXHierarchy { 
			get { 
				this.OnAccess(); 
				return this.RawData.GetValue<string>(ModelDimensionStepHistory.MDXHierarchyProperty); 
			} 
		}

		/// <summary>
		/// Gets the value of the MDXProperty property.
		/// </summary>
		public string MDXProperty { 
			get { 
				this.OnAccess(); 
				return this.RawData.GetValue<string>(ModelDimensionStepHistory.MDXPropertyProperty); 
			} 
		}

		/// <summary>
		/// Gets the value of the MDXElementSource property.
		/// </summary>
		public int? MDXElementSource { 
			get { 
				this.OnAccess(); 
				return this.RawData.GetValue<int?>(ModelDimensionStepHistory.MDXElementSourceProperty); 
			} 
		}
	}

	public class ModelDimensionSteps : DataCollectionBase<ModelDimensionStep> {
		protected internal ModelDimensionSteps(DataObjectBase parent) : base(parent) {
		}

		/// <summary>
		/// Ties the collection to the ModelDimensionStep object type used by the base collection.
		/// </summary>
		internal override ObjectDescriptor ContentTypeDescriptor { get { return ModelDimensionStep.ObjectType; } }

		#region GetOrSelect
		/// <summary>
		/// Public API friendly implementation. Returns null instead of the IsValid=false object.
		/// Returns the cached object if it is visible, otherwise executes select operation on the server.
		/// </summary>
		internal static ModelDimensionStep GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true) {
			// A null or empty id skips every lookup and returns null.
			if(ObjectId.IsNullOrEmpty(id) == false) {
                ModelDimensionStep cachedObject;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				// The visibility check uses the repository user resolved from the registration id,
				// not a caller-supplied user.
				if (repository.Cache.GetObjectIfVisible(user, id, out cachedObject, checkTypeConsistency))
					return cachedObject;				 
                // If the step is not cached, a separate execution collection is initialized with
                // the id and asked for its single result; a null factory result falls through to
                // null.
                ModelDimensionSteps execObj = repository.Factory.CreateModelDimensionSteps(null, true);
				if(execObj != null) {
					execObj.Init(id);
					return execObj.GetOnlyOne();
				}
			}
			return null;
		}	
		#endregion
		internal override ModelDimensionStep CreateMember(ArrayList data, DataLoadingType loadingType) {
			// The id comes from the row as text and is parsed into an ObjectId.
			ObjectId memberId = new ObjectId(data[ModelDimensionStep.IdProperty.Index].ToString());
			ModelDimensionStep member = this.Repository.Factory.CreateModelDimensionStep(memberId);

			// The factory may return an instance that is already loaded; only an invalid one is
			// filled from the row, so a loaded instance keeps its current state.
			if ((member != null) && (member.IsValid == false)) {
				member.InitObjectData(data, loadingType);
			}
			return member;
		}


		/// <summary>
		/// Public method for Add data operation
		/// </summary>
		/// <returns>New added data object</returns>
		public ModelDimensionStep Add() {
			// Generates a fresh id and delegates to Add(ObjectId).
			return this.Add(ObjectId.NewId());
		}


		/// <summary>
		/// Public method for Add data operation
		/// </summary>
		public ModelDimensionStep Add(ObjectId id) {
			ModelDimensionStep newMember = null;
			// A read-only collection throws instead of returning null.
			if (this.IsReadOnly == false) {
				ModelDimensionStep member = this.Repository.Factory.CreateModelDimensionStep(id);
				// If the factory returns null or an already valid instance, for example because
				// the id is in use, nothing is added and null is returned.
				if ((member != null) && (member.IsValid == false)) {
					member.InitNewObject();
					// Assigning through the IDModelDimension property also triggers
					// OnObjectParentChanged for the new member.
					member.IDModelDimension = this.ParentObject.Id;
					this.AddMemberToCollection(member, true);
					newMember = member;
				}
			} else {
				throw new CollectionIsReadOnlyException(this.GetType(), this.ContentTypeDescriptor);
			}
			return newMember;
		}

		internal void OnObjectAdded(ObjectInsertedNotification notification) {
			// Notifications are ignored while the collection is read-only or a refresh is pending.
			if ((this.IsReadOnly == false) && (this.IsRefreshRequested == false)) {
				// Unlike CreateMember, the id in notification data is cast directly to ObjectId
				// rather than parsed from text.
				ObjectId id = (ObjectId)notification.Data[ModelDimensionStep.IdProperty.Index];
				ModelDimensionStep member = this.Repository.Factory.CreateModelDimensionStep(id);

				if ((member != null) && (member.IsValid == false)) {
					member.InitObjectData(notification);
					this.AddMemberToCollection(member, true);
				}
			}
		}
		#region ViewFactory
		/// <summary>
		/// Gets the read-only ModelDimensionSteps Collection view factory object.
		/// </summary>  
		/// <remarks>
		/// В представлениях доступны только те объекты, которые входят в фильтр, заданный в представлении
		/// </remarks>
		public ModelDimensionStepsViewFactory ViewFactory {
			get {
				// A new view factory wrapping this collection is created on each access.
				return new ModelDimensionStepsViewFactory(this);
			}
		}

		/// <summary>
		/// Collection view factory object
		/// </summary>  
		public sealed class ModelDimensionStepsViewFactory : Objects.View.CollectionViewFactory<ModelDimensionSteps, ModelDimensionStep> {
			internal ModelDimensionStepsViewFactory(ModelDimensionSteps collection) : base(collection) {
			}

			public ModelDimensionSteps CreateFilteredView(SelectionFilter filter) {
				// A null filter is rejected before any collection is created.
				ArgumentValidator.IsNotNull("filter", filter);

				ModelDimensionSteps executionCollection = this.Collection.Repository.Factory.CreateModelDimensionSteps(null, true);

				if(executionCollection != null) {
					// The view is initialized from this collection, gets the filter's string form
					// added as a custom filter, and is marked read-only, so calling Add on it
					// throws.
					executionCollection.Init(Collection);
					executionCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
					executionCollection.IsReadOnly = true;
				}
				return executionCollection;
			}
		}
		#endregion
	}
}
