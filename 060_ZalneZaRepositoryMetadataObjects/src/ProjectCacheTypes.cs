using System;
using System.Linq;
using System.Collections;
using System.Linq.Expressions;
using ZalneZa.Repository.Common;
using Common = ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;

using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Resources;

using T = ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// ProjectCacheType collection
	/// </summary>
	public class ProjectCacheTypes : DataCollectionBase<T.ProjectCacheType>
	{
		/// <summary>
		/// Returns null for a null or empty id, and also when the factory yields no collection;
		/// callers must handle null rather than expect an exception.
		/// </summary>
		internal static T.ProjectCacheType GetOrSelect(ZalneZa.Repository.Metadata.Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
                T.ProjectCacheType item;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // A cached object visible to the repository user is returned without querying, so
                // a hit never touches the store.
                if (repository.Cache.GetObjectIfVisible(user, id, out item, checkTypeConsistency))
					return item;
				var collection = repository.Factory.CreateProjectCacheTypes(null, true);
				
				if (collection != null)
				{
					// On a cache miss, a fresh collection is initialised for this single id and
					// GetOnlyOne returns its one member.
					collection.Init(id);
					return collection.GetOnlyOne();
				}
			}
			return null;
		}
		
		#region Construction
		
		/// <summary>
		/// Internal constructor - can be created only by repository app and metadata
		/// </summary>
		protected internal ProjectCacheTypes(DataObjectBase parent) : base(parent)
		{
		}
		
		#endregion
		
		
		/// <summary>
		/// Collection data accessor
		/// </summary>
		public T.ProjectCacheType this[string memberName] 
		{
			get
			{
				T.ProjectCacheType result = Name(memberName);
				// A missing name yields null unless the repository is set to throw from indexers;
				// callers must handle both behaviours.
				if(result == null && Repository.IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
				return result;
			}
		}
	
		/// <summary>
		/// Gets a value indicating whether the collection contains an object with a specific name.
		/// </summary>
		/// <param name="name"> The name of the object to locate.</param>
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}
			
		/// <summary>
		/// Gets the object that has a specific name.
		/// </summary>
		///<param name="name"> The name of the object to get.</param>
		///<param name="item">The object that has a specific name.</param>
		/// <returns> True if an object with the specified name is found; false otherwise.</returns>
		public bool TryGet(string name, out T.ProjectCacheType item)
		{
			item = Name(name);
			return item != null;
		}
		
		/// <summary>
		/// Gets the object that has a specific name.
		/// </summary>
		///<param name="name"> The name of the object to get.</param>
		///<returns>The object that has a specific name or null if not found.</returns>
		public T.ProjectCacheType TryGet(string name)
		{
			return Name(name);
		}
		
		
		#region Private Methods

		/// <summary>
		/// Matching is case-insensitive through ToUpper on both sides, and the first match in
		/// enumeration order wins if names differ only by case. Null names on members are skipped;
		/// a null search name returns null at once.
		/// </summary>
		private T.ProjectCacheType Name(string membername)
		{
			if (membername == null)
				return null;
				
			// This is a linear scan over the loaded members, so every lookup by name costs O(n).
			foreach (T.ProjectCacheType item in this)
			{
				if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
					return item;
			}
			return null;
		}
		
		#endregion
		
		//collection enums

		/// <summary>
		/// Collection data accessor
		/// </summary>
		public T.ProjectCacheType this[T.EProjectCacheType enumKey] 
		{
			// The enum key is turned into its name string and resolved through the string indexer,
			// so the same case-insensitive and throw-or-null rules apply.
			get { return this[enumKey.Id()]; }
		}

		/// <summary>
		/// Returns object type for the collection instance
		/// </summary>
		/// <returns></returns>
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ProjectCacheType;
		}
		
		//load collection initialization and other members

		internal override T.ProjectCacheType CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id is rebuilt from the string form of the id column, so that column must hold a
			// value whose ToString is a valid ObjectId.
			ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			T.ProjectCacheType obj  = Repository.Factory.CreateProjectCacheType(id); 
			// Data is applied only when the factory returns an object that is not yet valid; an
			// instance already populated is returned with its current data kept.
			if (obj != null && !obj.IsValid)
			{
				obj.InitObjectData(data, loadingType);
			}
			return obj;
		}

		/// <summary>
		/// Returning false opts this collection out of the standard refresh path.
		/// </summary>
		internal override bool IsStandardRefresh 
		{
			get { return false; }
		}
	
		#region Creating of instances

		/// <summary>
		/// Creates an instance of a project cache type instance with a generated ObjectId.
		/// </summary>
		public T.ProjectCacheType Add()
		{
			return Add(ObjectId.NewId());
		}
		
		/// <summary>
		/// Creates an instance of a project cache type instance with the specified object id.
		/// </summary>
		public T.ProjectCacheType Add(ObjectId id)
		{
			T.ProjectCacheType obj = null;

			// A read-only collection, such as a filtered view, throws instead of returning null.
			if (!IsReadOnly)
			{
				T.ProjectCacheType item = Repository.Factory.CreateProjectCacheType(id);
				if (item != null)
				{
					// An id that already maps to a valid object gives null rather than a second
					// instance with the same id.
					if (!item.IsValid)
					{
						item.InitNewObject();
						AddMemberToCollection(item, true);
						obj = item; 
					}
				}
			}
			else 
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			
			return obj;
		}
		
		#endregion

	

		
	
		#region Object notifications

		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Inserts are ignored on read-only collections and while a refresh is pending, since
			// the refresh reloads the members anyway.
			if (!IsReadOnly && !IsRefreshRequested) 
			{
				ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
		
				T.ProjectCacheType obj = Repository.Factory.CreateProjectCacheType(id);
				if (obj != null)
				{
					// Skipping valid objects avoids adding a duplicate when this process already
					// created the object through Add.
					if(!obj.IsValid)
					{
						obj.InitObjectData(notification);
						AddMemberToCollection(obj, true);
					}
				}
			}
		}
		#endregion

		
		#region View

		/// <summary>
		/// Creates view input
		/// </summary>
		public ProjectCacheTypesViewFactory ViewFactory
		{
			get
			{
				return new ProjectCacheTypesViewFactory(this);
			}
		}
		
		/// <summary>
		/// View factory for ProjectCacheType
		/// </summary>
		public sealed class ProjectCacheTypesViewFactory : CollectionViewFactory<T.ProjectCacheTypes, T.ProjectCacheType>
		{
			internal ProjectCacheTypesViewFactory(T.ProjectCacheTypes collection) : base(collection) {}

			/// <summary>
			/// Creates view from a collection using the specified filter (it is combined with existing collection filter).
			/// </summary>
			/// <param name="filter">The filter to use</param>
			public T.ProjectCacheTypes CreateFilteredView(SelectionFilter filter)
			{
				// Throws on a null filter before any collection is created.
				ArgumentValidator.IsNotNull("filter", filter);
				
				T.ProjectCacheTypes collection = Collection.Repository.Factory.CreateProjectCacheTypes(null, true);
				if (collection != null)
				{
					//set the initial query
		            collection.Init(Collection);

		            //set additional filtering condition - the view filter is combined as custom filter to the existing filtering of the original collection
		            collection.SelectionSettings.CustomFilters.Add(filter.ToString());
					
		            //collection is read only
		            collection.IsReadOnly = true;
				}
				// The view copies the source query, appends the filter as a custom filter and is
				// read-only, so Add on it throws. This returns null if the factory yields no
				// collection.
				return collection;
			}
		}
		#endregion
	}
}
