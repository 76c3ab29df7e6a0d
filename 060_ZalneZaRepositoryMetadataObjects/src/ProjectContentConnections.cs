using System;
using System.Collections;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Log;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;

using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Collection class for type ProjectContentConnection.
	/// </summary>
    public class ProjectContentConnections : DataCollectionBase<ProjectContentConnection>
    {
        #region General members

        /// <summary>
        /// Returns a member with a specific id if the visibility check was successful or the member is in the cache;
        /// if the member is neither in the cache nor is visible to the current user then null is returned. 
        /// This static function also checks the consistency when obtaining a member from the cache; it will return null 
        /// if the member has a different type then expected. The exception to this behavior is the case 
        /// when the parameter "checkTypeConsistency" is set to be false explicitly.
        /// </summary>
        /// <param name="repository">Repository</param>
        /// <param name="id">The ID of the wanted member.</param>
        /// <param name="checkTypeConsistency">Check the type consistency of the object when the object is obtained from the cache.</param>
        /// <returns>The member with the given id.</returns>
        internal static ProjectContentConnection GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // An empty or null id short-circuits to null without touching the cache or the
            // factory.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ProjectContentConnection item;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                // The cache is consulted first so an already loaded instance is reused; a type
                // mismatch there yields null unless checkTypeConsistency is false.
                if (repository.Cache.GetObjectIfVisible<ProjectContentConnection>(user, id, out item, checkTypeConsistency))
                    return item;

                // On a cache miss a detached, parentless collection is built just to select this
                // one id.
                var items = repository.Factory.CreateProjectContentConnections(null, true);
                if (items != null)
                {
                    items.Init(id);
                    // Null comes back if the selection finds no row the current user may see.
                    return items.GetOnlyOne();
                }
            }
            return null;
        }
        #endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectContentConnections"/> class.
		/// </summary>
		/// <param name="parent">The parent object of this collection.</param>
		protected internal ProjectContentConnections(DataObjectBase parent) : base(parent) { }
		
		/// <summary>
        /// Gets the option "ProjectContentConnection" of this collection with a name matching the specified memberName.
        /// </summary>
        /// <param name="memberName">The name of the option.</param>
        /// <returns>The option with the specified memberName; if there is no such option, null is returned.</returns>
        public ProjectContentConnection this[string memberName]
        {            			
            get
            {
                var theNamedMember = Name(memberName);
                // A missing name returns null unless the repository is configured to make indexers
                // throw.
                if (theNamedMember == null && Repository.IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), this.GetObjectType(), memberName);

                return theNamedMember;
            }
        }

		/// <summary>
        /// Determines whether this collection contains a option with the specified name.
        /// </summary>
        /// <param name="name">The name of the option.</param>
        /// <returns>True if a option with the specified name is contained inside this collection; otherwise, false.</returns>
        public bool ContainsName(string name)
        {
			var theNamedMember = Name(name);
			return theNamedMember != null;
        }
		/// <summary>
		/// Tries to get a member with the specified name.
		/// </summary>
		/// <param name="name">The name of the member to get.</param>
		/// <param name="item">The member with the specified name; if there is no such item, null is returned.</param>
		/// <returns>True if there is such a member, false otherwise.</returns>
		public bool TryGet(String name, out ProjectContentConnection item)
		{
			item = Name(name);
			return item != null;
		}
		/// <summary>
		/// Tries to get a member with the specified name or null in case the object can't be found.
		/// </summary>
		/// <param name="name">The name of the member to get.</param>
		/// <returns>The member with the specified name; if there is no such item, null is returned.</returns>
		public ProjectContentConnection TryGet(String name)
		{
			return Name(name);
		}

        /// <summary>
        /// Returns a ProjectContentConnection option with a name value matching the specified memberName. 
        /// If this collection doesn't have a option with such a member name or such a member does exist, but is not visible, null is returned.
        /// </summary>
        /// <param name="membername">The member name of the ProjectContentConnection.</param>
        /// <returns>A ProjectContentConnection option with the specified name or null if there is no such member.</returns>
        private ProjectContentConnection Name(String membername)
        {
        	if (membername == null)
				return null;
			// Linear scan over the loaded members, so each lookup costs one pass of the
			// collection.
			foreach (var item in this)
			{
				// Members without a name are skipped rather than compared, so they can never be
				// found by name.
				if (item != null && item.Name != null)
				{
					// Matching ignores case via ToUpper on both sides, so "Abc" and "ABC" are the
					// same name; the first match in iteration order wins when names collide.
					if (item.Name.ToUpper().Equals(membername.ToUpper()))
						return item;
				}
			}
			return null;
        }

        /// <summary>
        /// Gets the object type of this collection's members.
        /// </summary>
        /// <returns>ObjectType of this collection's members.</returns>
		internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ProjectContentConnection;
        }

        /// <summary>
        /// Creates a new data object.
        /// </summary>
        /// <param name="data">The raw data from which a new data object should be created.</param>
        /// <param name="loadingType">Indicates how the member is loaded.</param>
        /// <returns>The newly created ProjectContentConnection object.</returns>
		internal override ProjectContentConnection CreateMember(ArrayList data, DataLoadingType loadingType)
        {
        	// The id is read from the raw row at the shared id column and rebuilt from its string
        	// form.
        	var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
        	var dataObject = Repository.Factory.CreateProjectContentConnection(id);
			// A factory object that is already valid is returned as is and its data is not
			// overwritten by this row.
			if (dataObject != null && !dataObject.IsValid)
			{
				dataObject.InitObjectData(data, loadingType);
			}
			return dataObject;
        }

        /// <summary>
        /// Adds a new ProjectContentConnection object to this collection. 
		/// A new unique id is used as the ID of the member.
        /// </summary>
        /// <returns>The new added option.</returns>
        public ProjectContentConnection Add()
        {
            var id = ObjectId.NewId();
        	return Add(id);
        }

        /// <summary>
        /// Adds a new ProjectContentConnection object to this collection. 
		/// The specified id (which should be unique and not already used) is used as ID of the member.
        /// </summary>
        /// <param name="id">The ID of the new member</param>
        /// <returns>The new added option.</returns>
        public ProjectContentConnection Add(ObjectId id)
        {
			ProjectContentConnection newMember = null;
			
			// The read-only check comes first so a view never creates an object in the factory
			// before throwing.
			if (!IsReadOnly)
			{
				// create and initialize a new object
				var dataObject = Repository.Factory.CreateProjectContentConnection(id);
				// If the factory hands back an already valid object for this id, nothing is added
				// and null is returned.
				if (dataObject != null && !dataObject.IsValid)
				{
					dataObject.InitNewObject();
					// set the IDProject property
					dataObject.IDProject = ParentObject.Id;
					
					// The project id must be set before the member is added so the collection
					// holds it under the right parent.
					AddMemberToCollection(dataObject, true);
					newMember = dataObject;
				}
			}
			else
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			
			return newMember;
        }

		/// <summary>
        /// This methods handles insertion of new member's id coming from the server. This member was created by someone else 
		/// and should be added to the view of this collection on a client who is bound to this collection.
        /// </summary>
        /// <param name="notification">The notification which has the data for the new member.</param>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
        	// Inserts from other clients are ignored on read-only views and while a refresh is
        	// pending, since the refresh will load them anyway.
        	if (!IsReadOnly && !IsRefreshRequested)
			{
 				var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				var dataObject = Repository.Factory.CreateProjectContentConnection(id);
        		if (dataObject != null && !dataObject.IsValid)
        		{
          			dataObject.InitObjectData(notification);
        			AddMemberToCollection(dataObject, true);
        		}
			}
        }

		/// <summary>
		/// Creates a new instance of <see cref="ProjectContentConnectionsViewFactory"/> for this collection.
		/// </summary>
		public ProjectContentConnectionsViewFactory ViewFactory
		{
			get { return new ProjectContentConnectionsViewFactory(this); }
		}

		/// <summary>
		/// Creates a new bulk for adding many members to this collection.
		/// </summary>
		/// <returns>The new bulk whose members get this collection's parent as their parent.</returns>
		public ProjectContentConnectionBulk CreateBulk()
		{
			// The parent id is passed as a delegate, so it is read when the bulk needs it, not
			// when the bulk is created.
			return new ProjectContentConnectionBulk(1, () => ParentObject.Id);
		}

		/// <summary>
		/// Adds all members of the given bulk to this collection.
		/// </summary>
		/// <param name="bulk">The bulk with the new members.</param>
		public void AddMany(ProjectContentConnectionBulk bulk)
		{
			if (!IsReadOnly)
			{
				var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
				var rows = generalBulk.Execute(GetObjectType());
				// Only rows whose parent matches this collection become members; other rows from
				// the bulk are left out.
				CreateMembers(rows.Where(BelongsToCollection), default(DataLoadingType));
				return;
			}
			throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
		}

		/// <summary>
		/// Creates a bulk load for this collection.
		/// </summary>
		/// <param name="loadingType">Indicates how the members are loaded.</param>
		/// <param name="returnType">Indicates which data is returned.</param>
		/// <returns>The new bulk load.</returns>
		public IBulkGeneralLoad<ProjectContentConnections> CreateBulkLoad(DataLoadingType loadingType = default(DataLoadingType), DataReturnType returnType = DataReturnType.All)
		{
			return new ProjectContentConnectionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		/// <summary>
		/// Creates a bulk load which loads the members into this collection.
		/// </summary>
		/// <param name="loadingType">Indicates how the members are loaded.</param>
		/// <param name="returnType">Indicates which data is returned.</param>
		/// <returns>The new bulk load.</returns>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = default(DataLoadingType), DataReturnType returnType = DataReturnType.All)
		{
			return new ProjectContentConnectionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		/// <summary>
		/// Factory for views on a ProjectContentConnections collection.
		/// </summary>
		public sealed class ProjectContentConnectionsViewFactory : CollectionViewFactory<ProjectContentConnections, ProjectContentConnection>
		{
			internal ProjectContentConnectionsViewFactory(ProjectContentConnections collection) : base(collection) { }

			/// <summary>
			/// Creates a read-only view of the collection restricted by the given filter.
			/// </summary>
			/// <param name="filter">The selection filter.</param>
			/// <returns>The filtered view.</returns>
			public ProjectContentConnections CreateFilteredView(SelectionFilter filter)
			{
				// The filter is rendered to text and appended to the view's custom filters, so a
				// null filter must be rejected first.
				ArgumentValidator.IsNotNull("filter", filter, null);
				var view = Collection.Repository.Factory.CreateProjectContentConnections(null, true);
				if (view != null)
				{
					// The view starts from the source collection's settings before the extra
					// filter narrows it.
					view.Init(Collection);
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					// Marked read-only last, so Add, AddMany and server inserts are refused on the
					// view.
					view.IsReadOnly = true;
				}
				return view;
			}
		}

		private sealed class ProjectContentConnectionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectContentConnections>, IBulkGeneralLoad
		{
			private readonly ProjectContentConnections _collection;

			internal ProjectContentConnectionsBulkLoadFactory(BulkLoadType bulkLoadType, ProjectContentConnections collection, DataLoadingType loadingType, DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectContentConnection, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			public override void Load()
			{
				ObjectDescriptor descriptor = ObjectDescriptors.ProjectContentConnection;
				// Loads straight into the owning collection; the false flag differs from
				// LoadToCollection, which passes true for a fresh collection.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, descriptor.PropertiesOwner, false);
			}

			public ProjectContentConnections LoadToCollection()
			{
				// LoadToCollection fills a new detached collection and leaves the source
				// collection untouched.
				var collection = Repository.Factory.CreateProjectContentConnections(null, true);
				ObjectDescriptor descriptor = ObjectDescriptors.ProjectContentConnection;
				LoadBulkData(collection.BulkLoadingCollectionAccess, descriptor.PropertiesOwner, true);
				return collection;
			}
		}
	}
}
