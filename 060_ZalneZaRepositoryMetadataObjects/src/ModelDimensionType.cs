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

	/// <summary>
	/// Metadata record for a model dimension type; it has no parent reference and is found by Name
	/// or by an EModelDimensionType value.
	/// </summary>
	public class ModelDimensionType : DataObjectBase {

		/// <summary>
		/// Name is required with a maximum length of 50, Description is optional up to 200, and
		/// Enum is a required number.
		/// </summary>
		public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 50);

		public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);

		public static readonly PropertyDescriptor EnumProperty = new PropertyDescriptor("Enum", 3, false, 0);

		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelDimensionType", "ModelDimensionType", null, null);

		private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] {
			NameProperty,
			DescriptionProperty,
			EnumProperty,
		};

		protected internal ModelDimensionType() {
		}

		/// <summary>
		/// Name is used as the identifying text of the record.
		/// </summary>
		public override string IdentificationName {
			get {
				return this.GetValue<string>(ModelDimensionType.NameProperty);
			}
		}

		internal override ObjectDescriptor ObjectTypeDescriptor { get { return ObjectType; } }
		internal override PropertyDescriptor[] PropertyDescriptors { get { return AllDescriptors; } }

		/// <summary>
		/// Three declared properties plus the Id slot: 3 + 1 = 4.
		/// </summary>
		internal override int InitialCapacity { get { return 4; } }

		internal override void Cleanup() {
			this.RawData.Invalidate();
		}

		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType) {
		}

		protected override void FreeChildUnchangedLazyProperties() {
		}
		
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification) { 
		}
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection) {
			return false;
		}

		/// <summary>
		/// Only a valid record that is new or checked out is written; other states report success
		/// without a server call.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
			if (this.IsValid == true){
				if (this.IsCheckedout == true || this.IsNew == true) {
					if (this.Update(throwException) == false)
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// With no parent column, only a null parent matches.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject) {
			if (parentObject == null)
				return true;

			return false;
		}

		/// <summary>
		/// Nothing to do because this record has no parent key.
		/// </summary>
		internal override void OnObjectParentChanged(UserDescriptor user) {
		}

		#region ElementProperties

		public string Name { 
			get {
				return this.GetValue<string>(ModelDimensionType.NameProperty); 
			}
			set {
				this.ValidatePropertyValue(ModelDimensionType.NameProperty, value, "Name");
				this.SetValue(ModelDimensionType.NameProperty, value);
			}
		}

		public string Description { 
			get {
				return this.GetValue<string>(ModelDimensionType.DescriptionProperty); 
			}
			set {
				this.ValidatePropertyValue(ModelDimensionType.DescriptionProperty, value, "Description");
				this.SetValue(ModelDimensionType.DescriptionProperty, value);
			}
		}
        
        public int Enum { 
			get {
				return this.GetValue<int>(ModelDimensionType.EnumProperty); 
			}
			set {
				this.ValidatePropertyValue(ModelDimensionType.EnumProperty, value, "Enum");
				this.SetValue(ModelDimensionType.EnumProperty, value);
			}
		}

		#endregion

		/// <summary>
		/// Name starts as an empty string and Enum as 0 so the two required columns have values
		/// before the first save.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data) {
			data[NameProperty.Index] = string.Empty;
			data[EnumProperty.Index] = (int)0;
		}

	}

	public class ModelDimensionTypes : DataCollectionBase<ModelDimensionType> {
		protected internal ModelDimensionTypes(DataObjectBase parent) : base(parent) {
		}

		#region GetOrSelect
		/// <summary>
		/// Public API friendly implementation. Returns null instead of the IsValid=false object.
		/// Returns the cached object if it is visible, otherwise executes select operation on the server.
		/// </summary>
		internal static ModelDimensionType GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true) {
			// Null or empty ids return null without a cache or server lookup.
			if(ObjectId.IsNullOrEmpty(id) == false) {
                ModelDimensionType cachedObject;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				if (repository.Cache.GetObjectIfVisible(user, id, out cachedObject, checkTypeConsistency))
					return cachedObject;				 
                ModelDimensionTypes execObj = repository.Factory.CreateModelDimensionTypes(null, true);
				if(execObj != null) {
					execObj.Init(id);
					return execObj.GetOnlyOne();
				}
			}
			return null;
		}	
		#endregion
		#region Indexers
		/// <summary>
		/// Gets an ModelDimensionType by using the name of the member.
		/// </summary>
		/// <remarks>
		/// It's possible to identify more than one member using an identical name. In this case the first member returned in the collection is returned.
		/// <para>If the member is not found the method returns null.</para>
		/// </remarks>
		public ModelDimensionType this[string memberName] {
			get {
				// Returns null on a miss unless the repository is set to throw from indexers.
				ModelDimensionType item = Name(memberName);
				if ((item == null) && (this.Repository.IndexerThrowsException == true))
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), this.ContentTypeDescriptor, memberName);
				return item;
			}
		}

		/// <summary>
		/// Returns true if a member with the informed name exists in the collection.
		/// </summary>
		public bool ContainsName(string name) {
			return Name(name) != null;
		}
		
		/// <summary>
		/// Gets an ModelDimensionType by using the name of the member.
		/// </summary>
		/// <remarks>
		/// It's possible to identify more than one member using an identical name. In this case the first member returned in the collection is returned.
		/// <para>If the member is not found the method returns <see langword="false"/> and the returned object is null.</para>
		/// </remarks>
		public bool TryGet(string name, out ModelDimensionType item) {
			item = this.Name(name);
			return item != null;
		}

		/// <summary>
		/// Gets an ModelDimensionType by using the name of the member.
		/// </summary>
		/// <remarks>
		/// It's possible to identify more than one member using an identical name. In this case the first member returned in the collection is returned.
		/// <para>If the member is not found the method returns null.</para>
		/// </remarks>
		public ModelDimensionType TryGet(string name) {
            return this.Name(name);
		}

		/// <summary>
		/// Search an ModelDimensionType by using the name of the member. The search is not case-sensitive.
		/// </summary>
		/// <remarks>
		/// It's possible to identify more than one member using an identical name. In this case the first member returned in the collection is returned.
		/// <para>If the member is not found the method returns null.</para>
		/// </remarks>
        private ModelDimensionType Name(string membername) {
            // A null name never matches, even a member whose Name is null.
            if (membername == null)
                return null;
            foreach (var item in this) {
                // Both sides are upper-cased with the current culture, so matching ignores case:
                // "Time" and "TIME" find the same member. The first match in enumeration order
                // wins.
                if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
                    return item;
            }
			return null;
		}

		/// <summary>
		/// Gets an ModelDimensionType by using an EModelDimensionType (enum) type value.
		/// </summary>
		/// <remarks>
		/// EModelDimensionType (enum) type values represend constant values defined and hardcoded as Id properties of a concret metadata instances.
		/// </remarks>
		public ModelDimensionType this[EModelDimensionType enumKey] {
			get {
				// The enum value is turned into an id and looked up through the id indexer of the
				// base collection, not through the name indexer.
				return this[enumKey.Id()];
			}
		}
		#endregion

		internal override ObjectDescriptor ContentTypeDescriptor { get { return ModelDimensionType.ObjectType; } }

		internal override ModelDimensionType CreateMember(ArrayList data, DataLoadingType loadingType) {
			ObjectId memberId = new ObjectId(data[ModelDimensionType.IdProperty.Index].ToString());
			ModelDimensionType member = this.Repository.Factory.CreateModelDimensionType(memberId);

			if ((member != null) && (member.IsValid == false)) {
				member.InitObjectData(data, loadingType);
			}
			return member;
		}

		/// <summary>
		/// False here keeps this collection out of the standard refresh path.
		/// </summary>
		internal override bool IsStandardRefresh { get { return false; } }

		/// <summary>
		/// Public method for Add data operation
		/// </summary>
		/// <returns>New added data object</returns>
		public ModelDimensionType Add() {
			return this.Add(ObjectId.NewId());
		}


		/// <summary>
		/// Public method for Add data operation
		/// </summary>
		public ModelDimensionType Add(ObjectId id) {
			ModelDimensionType newMember = null;
			if (this.IsReadOnly == false) {
				ModelDimensionType member = this.Repository.Factory.CreateModelDimensionType(id);
				// Returns null when the factory gives no object or one that is already valid; the
				// caller must handle null.
				if ((member != null) && (member.IsValid == false)) {
					member.InitNewObject();
					this.AddMemberToCollection(member, true);
					newMember = member;
				}
			} else {
				throw new CollectionIsReadOnlyException(this.GetType(), this.ContentTypeDescriptor);
			}
			return newMember;
		}

		internal void OnObjectAdded(ObjectInsertedNotification notification) {
			// Insert notices are skipped for read-only views and while a refresh is pending.
			if ((this.IsReadOnly == false) && (this.IsRefreshRequested == false)) {
				ObjectId id = (ObjectId)notification.Data[ModelDimensionType.IdProperty.Index];
				ModelDimensionType member = this.Repository.Factory.CreateModelDimensionType(id);

				if ((member != null) && (member.IsValid == false)) {
					member.InitObjectData(notification);
					this.AddMemberToCollection(member, true);
				}
			}
		}
		#region ViewFactory
		/// <summary>
		/// Gets the read-only ModelDimensionTypes Collection view factory object.
		/// </summary>  
		/// <remarks>
		/// В представлениях доступны только те объекты, которые входят в фильтр, заданный в представлении
		/// </remarks>
		public ModelDimensionTypesViewFactory ViewFactory {
			get {
				return new ModelDimensionTypesViewFactory(this);
			}
		}

		/// <summary>
		/// Collection view factory object
		/// </summary>  
		public sealed class ModelDimensionTypesViewFactory : Objects.View.CollectionViewFactory<ModelDimensionTypes, ModelDimensionType> {
			internal ModelDimensionTypesViewFactory(ModelDimensionTypes collection) : base(collection) {
			}

			public ModelDimensionTypes CreateFilteredView(SelectionFilter filter) {
				ArgumentValidator.IsNotNull("filter", filter);

				ModelDimensionTypes executionCollection = this.Collection.Repository.Factory.CreateModelDimensionTypes(null, true);

				if(executionCollection != null) {
					// The view is a new read-only collection built from the current one with an
					// extra text filter.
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
