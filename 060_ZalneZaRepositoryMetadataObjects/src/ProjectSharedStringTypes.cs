using System;
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Collections;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Common.Application;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// The .Net type that represents the ProjectSharedStringType collection. 
	/// </summary>
	public class ProjectSharedStringTypes : DataCollectionBase<ProjectSharedStringType>
	{
		/// <summary>
		/// Gets the ProjectSharedStringType either from the cache or loads it from the underlying database.
		/// </summary>
		/// <param name="repository">
		/// The repository to search.
		/// </param>
		/// <param name="id">
		/// The Id to look up in the cache or load from database.
		/// </param>
		/// <param name="checkTypeConsistency">
		/// If true, the method will only return the cached item if the cached item is of type ProjectSharedStringType since we expect the returned item to be of that exact type and base type.
		/// </param>
		/// <returns>Returns null if not found.</returns>
		internal static ProjectSharedStringType GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			// A null or empty id returns null at once, without touching the cache or the database.
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ProjectSharedStringType projectsharedstringtype;
				// Cache visibility is decided per repository user, so the same id can be a hit for
				// one user and a miss for another.
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				// With checkTypeConsistency set, a cached object of another type is not returned
				// here, and the lookup falls through to a database load.
				if (repository.Cache.GetObjectIfVisible<ProjectSharedStringType>(user, id, out projectsharedstringtype, checkTypeConsistency))
				{
					return projectsharedstringtype;
				}

				// The lookup collection is built without a parent, so what it loads is not
				// attached to any owning object.
				ProjectSharedStringTypes projectsharedstringtypes = repository.Factory.CreateProjectSharedStringTypes(null, true);
				if (projectsharedstringtypes != null)
				{
					projectsharedstringtypes.Init(id);
					// The collection is initialised with the single id, so GetOnlyOne returns the
					// loaded member or null when nothing matched.
					return projectsharedstringtypes.GetOnlyOne();
				}
			}

			return null;
		}

		/// <summary>
		/// Do not use.  This is used internally by classes deriving from DataCollectionBase. To get or
		/// create a new ProjectSharedStringTypes object, use method <see cref="Repository.CreateProjectSharedStringTypes"/>
		/// </summary>
		protected internal ProjectSharedStringTypes(DataObjectBase parent)
			: base(parent)
		{
		}

		#region Indexers
		/// <summary>
		/// Gets the ProjectSharedStringTypes member by the member name (if it exists in the collection).
		/// </summary>
		/// <param name="memberName">
		/// The expected ProjectSharedStringType name.
		/// </param>
		/// <returns>
		/// The if a ProjectSharedStringType exists, otherwise null.
		/// </returns>
		/// <exception cref="MemberDoesNotExistOrIsNotAccessibleException">
		/// Thrown if the ProjectSharedStringType member is not present in the collection and if repository.IndexerThrowsException is true.
		/// </exception>
		public ProjectSharedStringType this[string memberName]
		{
			get
			{
				ProjectSharedStringType member = Name(memberName);

				// A missing name yields null unless the repository is configured to throw, so
				// callers must handle both outcomes.
				if ((member == null) && Repository.IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
				}

				return member;
			}
		}

		/// <summary>
		/// Determines whether the ProjectSharedStringType by the name exists in the collection.
		/// </summary>
		/// <param name="name">
		/// The expected ProjectSharedStringType name.
		/// </param>
		/// <returns>
		/// Returns true if the ProjectSharedStringType exists, otherwise false.
		/// </returns>
		public bool ContainsName(string name)
		{
			return (Name(name) != null);
		}

		/// <summary>
		/// Gets a ProjectSharedStringType by the specified name.
		/// </summary>
		/// <param name="name">
		/// The expected ProjectSharedStringType name.
		/// </param>
		/// <param name="item">
		/// The ProjectSharedStringType.
		/// </param>
		/// <returns>
		/// Returns true if the ProjectSharedStringType exists, otherwise false.
		/// </returns>
		public bool TryGet(string name, out ProjectSharedStringType item)
		{
			item = Name(name);
			return (item != null);
		}

		/// <summary>
		/// Returns the ProjectSharedStringType with the given name.
		/// </summary>
		/// <param name="name">
		/// Expected name.
		/// </param>
		/// <returns>
		/// ProjectSharedStringType or null.
		/// </returns>
		public ProjectSharedStringType TryGet(string name)
		{
			return Name(name);
		}

		private ProjectSharedStringType Name(string membername)
		{
			// Matching ignores case by upper-casing both sides, so "Alpha" and "ALPHA" find the
			// same member; members or names that are null never match, and the first match wins
			// when names repeat.
			return membername == null ? null : this.FirstOrDefault(t => (t != null) && (t.Name != null) && (t.Name.ToUpper().Equals(membername.ToUpper())));
		}

		/// <summary>
		/// Gets the ProjectSharedStringType member by its unique key.
		/// </summary>
		/// <param name="enumKey">
		/// The enum key.
		/// </param>
		/// <returns>
		/// The ProjectSharedStringType.
		/// </returns>
		/// <exception cref="MemberDoesNotExistOrIsNotAccessibleException">
		/// Thrown if the ProjectSharedStringType member is not present in the collection and if repository.IndexerThrowsException is true.
		/// </exception>
		public ProjectSharedStringType this[EProjectSharedStringType enumKey]
		{
			// The enum is turned into its ObjectId and resolved through the id-keyed indexer of
			// the base collection, not through the name lookup.
			get { return ((FilteredCollection<ObjectId, ProjectSharedStringType>)this)[enumKey.Id()]; }
		}

		#endregion

		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ProjectSharedStringType;
		}

		internal override ProjectSharedStringType CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			// The id column arrives untyped in the row and is rebuilt from its string form.
			ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			ProjectSharedStringType projectsharedstringtype = Repository.Factory.CreateProjectSharedStringType(id);

			// Data is filled in only when the factory returns an object that is not yet valid, so
			// an instance that is already populated keeps its current state.
			if ((projectsharedstringtype != null) && !projectsharedstringtype.IsValid)
			{
				projectsharedstringtype.InitObjectData(data, loadingType);
			}

			return projectsharedstringtype;
		}

		#region Modifyable

		/// <summary>
		/// This collection opts out of the standard refresh path.
		/// </summary>
		internal override bool IsStandardRefresh
		{
			get { return false; }
		}

		/// <summary>
		/// Creates a new ProjectSharedStringType in the in-memory collection but does not actually create it in the database. The CreateElement method should be used to create the new element in the database. Overloaded.
		/// </summary>
		/// <returns>
		/// A newly created ProjectSharedStringType.
		/// </returns>
		public ProjectSharedStringType Add()
		{
			// Every call gets a fresh id, so repeated calls add distinct members.
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Creates a new ProjectSharedStringType in the in-memory collection but does not actually create it in the database. The CreateElement method should be used to create the new element in the database. Overloaded.
		/// </summary>
		/// <param name="id">
		/// The ID of the new ProjectSharedStringType ID to create.
		/// </param>
		/// <returns>
		/// A newly created ProjectSharedStringType.
		/// </returns>
		public ProjectSharedStringType Add(ObjectId id)
		{
			ProjectSharedStringType projectsharedstringtype = null;
			
			// Read-only collections, such as the filtered views built below, reject additions.
			if (IsReadOnly)
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
			
			ProjectSharedStringType temp = Repository.Factory.CreateProjectSharedStringType(id);

			// An object that the factory returns already valid is not added, and the method then
			// returns null rather than that object.
			if ((temp != null) && !temp.IsValid)
			{
				temp.InitNewObject();
				AddMemberToCollection(temp);
				projectsharedstringtype = temp;
			}

			return projectsharedstringtype;
		}

		#endregion

		#region Notification

		/// <summary>
		/// Inserts are ignored while the collection is read-only or a refresh is pending, which
		/// keeps a pending refresh from seeing a half-updated list.
		/// </summary>
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			if (IsReadOnly == false && IsRefreshRequested == false)
			{
				// The notification carries the id already typed as ObjectId, unlike the string
				// form read in CreateMember.
				ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				ProjectSharedStringType projectsharedstringtype = Repository.Factory.CreateProjectSharedStringType(id);

				// This uses the same validity guard as Add, so a notification for an object that
				// is already valid does not add a duplicate.
				if ((projectsharedstringtype != null) && !projectsharedstringtype.IsValid)
				{
					projectsharedstringtype.InitObjectData(notification);
					AddMemberToCollection(projectsharedstringtype);
				}
			}
		}

		#endregion

		#region ViewFactory

			public sealed class ProjectSharedStringTypesViewFactory : CollectionViewFactory<ProjectSharedStringTypes, ProjectSharedStringType>
			{
				internal ProjectSharedStringTypesViewFactory(ProjectSharedStringTypes collection)
					: base(collection)
				{
				}

				public ProjectSharedStringTypes CreateFilteredView(SelectionFilter filter)
				{
					// A null filter is rejected before any collection is created.
					ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter, null);

					ProjectSharedStringTypes filteredcollection = Collection.Repository.Factory.CreateProjectSharedStringTypes(null, true);
					if (filteredcollection != null)
					{
						// The view starts from the source collection, adds the filter text as a
						// custom filter, and is then made read-only so it cannot be added to.
						filteredcollection.Init(Collection);
						filteredcollection.SelectionSettings.CustomFilters.Add(filter.ToString());
						filteredcollection.IsReadOnly = true;
					}
					return filteredcollection;
				}
			}

			public ProjectSharedStringTypesViewFactory ViewFactory
			{
				// Each access returns a new factory bound to this collection.
				get { return new ProjectSharedStringTypesViewFactory(this); }
			}

		#endregion
	}
}
