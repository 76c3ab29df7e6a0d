/*
 * Defines a data object that holds a booking store id and a company name and owns a lazily created
 * collection of ApplicationParticipationChanges. The objects whose IDParticipation equals its
 * upper-cased id form that collection. Notifications about inserted or bulk-added children reach
 * that collection only if it has already been created. When no collection exists there is nothing
 * cached to refresh. ApplicationParticipations builds members through the repository factory, and
 * it fills in data only for instances that are not yet valid. Its nested factories create
 * read-only filtered views and run bulk loads into this collection or a new one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Exceptions;
namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Participation record whose parent is the booking store named by IDBookingStore.
	/// </summary>
	public class ApplicationParticipation : DataObjectBase
	{
		/// <summary>
		/// Stays null until the ApplicationParticipationChanges getter first runs. The overrides
		/// below treat null as "nothing loaded" and skip their work.
		/// </summary>
		private ApplicationParticipationChanges _collApplicationParticipationChanges;
		protected internal ApplicationParticipation()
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
		

		/// <summary>
		/// Clearing the reference makes the next getter call build and initialize a new collection.
		/// </summary>
		internal override void Cleanup()
		{
			_collApplicationParticipationChanges = null;
			RawData.Invalidate();
		}

		/// <summary>
		/// Only a collection that has already been created is invalidated. Without one there is no
		/// cached child data to drop.
		/// </summary>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			if (this._collApplicationParticipationChanges != null)
			{
				this._collApplicationParticipationChanges.Invalidate(recursive, keepPrivateData, invalidationType);
			}
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
			if (_collApplicationParticipationChanges != null) 
			{
				_collApplicationParticipationChanges.UnloadLazyProperties(true);
			}
		}

		/// <summary>
		/// A notification is forwarded only when its unwrapped type is
		/// ApplicationParticipationChange and the collection exists. Otherwise the insert is picked
		/// up when the collection is first loaded.
		/// </summary>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			ObjectDescriptor childObjectType = notification.ObjectTypePacket.Unwrap();
			if (this._collApplicationParticipationChanges != null && childObjectType.Equals(ObjectDescriptors.ApplicationParticipationChange))
			{
				this._collApplicationParticipationChanges.OnObjectAdded(notification);
			}
		}

		/// <summary>
		/// Bulk inserts are not merged item by item. The collection is invalidated without
		/// recursion so that its next access reloads it.
		/// </summary>
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
			if (this._collApplicationParticipationChanges != null && childObjectType.Equals(ObjectDescriptors.ApplicationParticipationChange))
			{
				this._collApplicationParticipationChanges.Invalidate(false, true, InvalidationType.Normal);
			}
		}

		/// <summary>
		/// Any other child type returns false. If the collection does not exist yet and
		/// initializeCollection is false, the call declines rather than forcing the collection to
		/// load.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			ObjectDescriptor childObjectType = dataObject.GetObjectType();
			if (childObjectType.Equals(ObjectDescriptors.ApplicationParticipationChange))
			{
				if (this._collApplicationParticipationChanges == null && initializeCollection == false)
					return false;

				return this.ApplicationParticipationChanges.Add(dataObject);
			}
			return false;
		}

		/// <summary>
		/// An invalid object reports success without doing anything. Its own data is saved only
		/// when it is checked out or new, and a failed save returns false before any child is
		/// touched. Children are visited only when recursive is true and the collection has been
		/// created.
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!UpdateData(throwException, immediateCheckin))
						return false;
				}
				if (recursive && _collApplicationParticipationChanges != null)
				{
					if (!_collApplicationParticipationChanges.UpdateChilds(recursive, throwException, immediateCheckin))
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// A null parent always matches. Otherwise the parent's Id is compared with IDBookingStore
		/// as read for the given user.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null)
				return true;

			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDBookingStore))
				return true;

			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDBookingStore));
		}

		/// <summary>
		/// The child collection is created and filled only when the bulk data contains an entry for
		/// the change type.
		/// </summary>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
			if (bulkData.ContainsKey(ApplicationParticipationChange.ObjectType))
				this.ApplicationParticipationChanges.LoadDataFromBulk(bulkData);
		}

		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="History"]/Description</template>
		public ApplicationParticipationHistories History
		{
		    get
		    {
		        // A new histories object is created on every access.
		        return Repository.Factory.CreateApplicationParticipationHistories(Repository, this);
		    }
		}
		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="IDBookingStore"]/Description</template>
		public ObjectId IDBookingStore
		{
		    get
		    {
		        return GetValue<ObjectId>(ObjectType.Properties.IDBookingStore);
		    }
		    set
		    {
		        ValidatePropertyValue(ObjectType.Properties.IDBookingStore, value, "IDBookingStore");
		        // The value is stored before OnObjectParentChanged runs, because that method reads
		        // the stored IDBookingStore to apply the new parent.
		        SetValue(ObjectType.Properties.IDBookingStore, value);
		        OnObjectParentChanged(CurrentUser);
		    }
		}
		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="BookingStore"]/Description</template>
		public ApplicationBookingStore BookingStore
		{
		    get
		    {
		        // The booking store is resolved from the stored id on every access, with the type
		        // check enabled. It is not kept in a field here.
		        return ApplicationBookingStores.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDBookingStore), true);
		    }
		}
		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="Company"]/Description</template>
		public string Company
		{
		    get
		    {
		        return GetValue<string>(ObjectType.Properties.Company);
		    }
		    set
		    {
		        ValidatePropertyValue(ObjectType.Properties.Company, value, "Company");
		        SetValue(ObjectType.Properties.Company, value);
		    }
		}
		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="ApplicationParticipationChanges"]/Description</template>
		public ApplicationParticipationChanges ApplicationParticipationChanges
		{
			get
			{
				// EnsureInitialized keeps the collection in the field. While Id is null the
				// factory returns null, so the collection stays null.
				return EnsureInitialized(ref this._collApplicationParticipationChanges,
					() =>
				    {
				        ApplicationParticipationChanges col = null;
				        if (Id != null)
				        {
				            col = Repository.Factory.CreateApplicationParticipationChanges(this, false);
				            // The new collection inherits this object's partial-loading flag.
				            col.IsPartiallyLoaded = IsPartiallyLoaded;
				            // The collection is limited to changes whose IDParticipation matches
				            // this id as an upper-case string, for example an id string "ab12"
				            // gives the filter value "AB12".
				            col.Init(ApplicationParticipationChange.ObjectType.Properties.IDParticipation, Id.ToString().ToUpper());
				        }

				        return col;
				    });
			}
		}

		internal override void InitializeDefaultValues(ArrayList data)
		{
			// New objects start with an empty Company rather than null.
			data[ObjectType.Properties.Company.Index] = string.Empty;
		}
		#region static members

		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ApplicationParticipation ObjectType = ObjectDescriptors.ApplicationParticipation;

		#endregion static members

	}
	
	/// <summary>
	/// Creates history entries for the parent participation through the repository factory.
	/// </summary>
	public class  ApplicationParticipationHistories : HistoryCollectionBase<ApplicationParticipationHistory>
	{
		protected override ApplicationParticipationHistory CreateHistory()
		{
		    return Repository.Factory.CreateApplicationParticipationHistory(Repository, Parent);
		}
	}
	
	public class  ApplicationParticipationHistory : HistoryBase
	{
	    internal ApplicationParticipationHistory(DataObjectBase parent): base(parent) {}
		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="IDBookingStore"]/Description</template>
		public ZalneZa.Common.ObjectId IDBookingStore
		{
			get
			{
				// OnAccess runs before every raw read of a history value.
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ApplicationParticipation.Properties.IDBookingStore);
			}
		}
		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="Company"]/Description</template>
		public string Company
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ApplicationParticipation.Properties.Company);
			}
		}
	}
	
	public class  ApplicationParticipations : DataCollectionBase<ApplicationParticipation>
	{
	    /// <summary>
	    /// A null or empty id gives null. Otherwise the object is first looked up in the cache as
	    /// visible to the repository's current user. Only on a cache miss is a new unparented
	    /// collection initialized with the id and asked for its single member.
	    /// </summary>
	    internal static ApplicationParticipation GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
	    {
	        if (! ObjectId.IsNullOrEmpty(id))
	        {
	            ApplicationParticipation objVisible;
	            UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
	            bool lIsVisible = repository.Cache.GetObjectIfVisible(user, id, out objVisible, checkTypeConsistency);
	            if (lIsVisible)
	            {
	               return objVisible;
	            }
	
	            ApplicationParticipations collObj = repository.Factory.CreateApplicationParticipations(null, true);
	            if (collObj != null)
	            {
	                collObj.Init(id);
	                return collObj.GetOnlyOne();
	            }
	        }
	        return null;
	    }

		protected internal ApplicationParticipations(DataObjectBase parent) : base(parent) {}
		
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ApplicationParticipation;
		}

		internal override ApplicationParticipation CreateMember(ArrayList data,DataLoadingType loadingType)
		{
			// The id is parsed from the string form of the Id column in the row.
			ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			var colObj = Repository.Factory.CreateApplicationParticipation(id);
			// An instance that is already valid keeps its current data, and only a fresh one is
			// filled from the row.
			if (colObj != null && colObj.IsValid == false)
			{
				colObj.InitObjectData(data, loadingType);
			}

			return colObj;
		}

		public ApplicationParticipation Add()
		{
			// Generates a new id and delegates to Add(ObjectId).
			return Add(ObjectId.NewId());
		}

		public  ApplicationParticipation Add(ObjectId id)
		{
			ApplicationParticipation colObj = null;
			// A read-only collection throws. A factory instance that is already valid is returned
			// but not initialized or added.
			if (!this.IsReadOnly)
			{
				colObj = Repository.Factory.CreateApplicationParticipation(id);
				if (colObj != null && colObj.IsValid == false)
				{
					colObj.InitNewObject();
				
					// Goes through the IDBookingStore setter, so the new object is validated and
					// re-parented under this collection's parent.
					colObj.IDBookingStore = ParentObject.Id;
					
					AddMemberToCollection(colObj, true);
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}

			return colObj;
		}

		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Inserts are ignored for read-only collections and while a refresh is pending, since
			// the refresh reloads the data.
			if (IsReadOnly || IsRefreshRequested)
				return;

			ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
			var colObj = Repository.Factory.CreateApplicationParticipation(id);
			if (colObj != null && colObj.IsValid == false) 
			{
				colObj.InitObjectData(notification);
				AddMemberToCollection(colObj, true);
			}
		}

		public ApplicationParticipationsViewFactory ViewFactory
		{
			// A new view factory is built on every access.
			get { return new ApplicationParticipationsViewFactory(this); }
		}

		public ApplicationParticipationBulk CreateBulk()
		{
			return new ApplicationParticipationBulk(1,
				() => ParentObject.Id);
		}

		public void AddMany(ApplicationParticipationBulk bulk)
		{
			if (this.IsReadOnly)
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}

			// The bulk is executed as a general bulk, and only the results that pass
			// BelongsToCollection become members, loaded as stateful objects.
			GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
			var results = generalBulk.Execute(GetObjectType());
			this.CreateMembers(results.Where(BelongsToCollection), DataLoadingType.Loading_StateFullObject);
		}

		public IBulkGeneralLoad<ApplicationParticipations> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Loading_StateFullObject, DataReturnType returnType = DataReturnType.Return_Object)
		{
			return new ApplicationParticipationsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		/// <summary>
		/// Uses the same factory as CreateBulkLoad but with the ForLoading type.
		/// </summary>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Loading_StateFullObject, DataReturnType returnType = DataReturnType.Return_Object)
		{
			return new ApplicationParticipationsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		#region class ApplicationParticipationsViewFactory
		/// <summary>
		/// Model class for <see cref="ApplicationParticipations"/> objects that represents an easier way to
		/// create additional views of the current collection. 
		/// </summary>
		/// <remarks>
		/// <para>
		/// Implemented methods would create a <see cref="ApplicationParticipations"/> collection with a common
		/// valid selection and give each part a chance to enhance the selection.
		/// </para> 
		/// </remarks>
		public sealed class ApplicationParticipationsViewFactory : CollectionViewFactory<ApplicationParticipations, ApplicationParticipation>
		{
			internal ApplicationParticipationsViewFactory(ApplicationParticipations collection)
					: base(collection)
			{

			}

			/// <summary>
			/// Creates a <see cref="ApplicationParticipations"/> object with selection based on the current one, enhanced with the specified filter.
			/// The new collection will be read only.
			/// </summary>
			/// <param name="filter">The filter to use as additional filter.</param>
			/// <returns>The new <see cref="ApplicationParticipations"/>.</returns>
			/// <remarks>
			/// <para>The filter will be combined with the current filter of the collection's selection.</para>
			/// </remarks>
			public ApplicationParticipations CreateFilteredView(SelectionFilter filter)
			{
				// A null filter throws. The new collection copies this collection's selection,
				// adds the filter's string form as a custom filter and is marked read-only.
				ArgumentValidator.IsNotNull(nameof(filter), filter);
				var collection = Collection.Repository.Factory.CreateApplicationParticipations(null, true);
				if (collection != null)
				{
					collection.Init(Collection);
					
					collection.SelectionSettings.CustomFilters.Add(filter.ToString());

					collection.IsReadOnly = true;
				}

				return collection;
			}
		}

		#endregion class ApplicationParticipationsViewFactory
		
		#region class ApplicationParticipationsBulkLoadFactory
		/// <summary>
		/// Load fills the owning collection. LoadToCollection fills a newly created unparented
		/// collection and returns it, passing true instead of false to LoadBulkData.
		/// </summary>
		private sealed class ApplicationParticipationsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ApplicationParticipations>
		{
			private readonly ApplicationParticipations _collection;

			internal ApplicationParticipationsBulkLoadFactory(BulkLoadType bulkLoadType, ApplicationParticipations collection, DataLoadingType loadingType, DataReturnType returnType)
				:base(bulkLoadType, collection.Repository, ObjectDescriptors.ApplicationParticipation, collection.SelectionSettings, loadingType, returnType)
			{
				this._collection = collection;
			}

			public override void Load()
			{
				LoadBulkData(this._collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationParticipation.PropertiesOwner, false);
			}

			public ApplicationParticipations LoadToCollection()
			{
				 var collection = this.Repository.Factory.CreateApplicationParticipations(null, true);
				 LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationParticipation.PropertiesOwner, true);
				 return collection;
			 }
		}
		#endregion class ApplicationParticipationsBulkLoadFactory

	}
}
