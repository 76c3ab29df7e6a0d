using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a collection of <see cref="VisualFrameworkStatusBarItemType"/> objects.
    /// </summary>
    public class VisualFrameworkStatusBarItemTypes : DataCollectionBase<VisualFrameworkStatusBarItemType>
    {
        /// <summary>
        /// This method returns object that belongs to this collection. If object is not found
        /// that it converts ID to GUID and tries to select object from repository. If object is not found it returns null.
        /// </summary>
        /// <param name="repository">The repository from which object is selected.</param>
        /// <param name="id">The ID of the object to convert.</param>
        /// <param name="checkTypeConsistency">When set to <c>true</c> it will check whether <paramref name="id"/>
        /// points to an object of corresponding type.</param>
        /// <returns>Found <see cref="VisualFrameworkStatusBarItemType"/> or null.</returns>
        internal static VisualFrameworkStatusBarItemType GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true) {
            // A null or empty id skips both the cache and the repository and yields null at once.
            if (!ObjectId.IsNullOrEmpty(id)) {
                            
                VisualFrameworkStatusBarItemType member;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // The cache is consulted first for the current repository user; a visible cached
                // type is returned without a repository round trip.
                if (repository.Cache.GetObjectIfVisible(user, id, out member, checkTypeConsistency)) return member;

                var collection = repository.Factory.CreateVisualFrameworkStatusBarItemTypes(null, true);
                if (collection != null) {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }

            return null;

        }

        #region ctors
        /// <summary>
        /// Initializes a new instance of type <see cref="VisualFrameworkStatusBarItemTypes"/>.
        /// </summary>
        /// <param name="parent">Parent of this <see cref="VisualFrameworkStatusBarItemTypes"/>.</param>
        protected internal VisualFrameworkStatusBarItemTypes(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion

        #region indexer
        /// <summary>
        /// This method returns Core.Repository.Extensions.VisualFramework.VisualFrameworkStatusBarItemType object that has specified Name.
        /// </summary>
        /// <param name="memberName">The member name.</param>
        /// <returns>The object is returned or null if object does not exists or repository thows exception when indexer can't find a member.</returns>
        public VisualFrameworkStatusBarItemType this[string memberName]
        {
            get
            {                
                VisualFrameworkStatusBarItemType member = Name(memberName);
                if (member == null)
                {
                    // With the repository flag off the indexer returns null for a missing name;
                    // with it on it throws instead.
                    if (Repository.IndexerThrowsException)
                    {
                        throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), GetObjectType(), memberName);
                    }
                }
                return member;
            }
        }
        #endregion

        #region TryGet
        /// <summary>
        /// This method tests whether collection contains <see cref="VisualFrameworkStatusBarItemType"/> with specified name.
        /// </summary>
        /// <param name="name">The name to test.</param>
        /// <returns><c>true</c> if collection contains an object, <c>false</c> otherways.</returns>
        public bool ContainsName(string name)
        {
                return Name(name) != null;
        }

        /// <summary>
        /// This method tries to get <see cref="VisualFrameworkStatusBarItemType"/> with specified name from within collection.
        /// </summary>
        /// <param name="name">The name to test.</param>
        /// <param name="item">Found item or null if none is found.</param>
        /// <returns><c>true</c> if collection contains an object, <c>false</c> otherways.</returns>
        public bool TryGet(string name, out VisualFrameworkStatusBarItemType item)
        {
                item = Name(name);
                return item != null;
        }

        /// <summary>
        /// This method tries to get <see cref="VisualFrameworkStatusBarItemType"/> with specified name from within collection.
        /// </summary>
        /// <param name="name">The name to test.</param>
        /// <returns><c>true</c> if collection contains an object, <c>false</c> otherways.</returns>
        public VisualFrameworkStatusBarItemType TryGet(string name)
        {
                return Name(name);
        }

        private VisualFrameworkStatusBarItemType Name(string membername)
        {
            // A null name finds nothing.
            if (membername == null) return null;

                foreach (var member in this)
                {
                    // Names match case-insensitively; with duplicate names the first member in
                    // order wins.
                    if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper())) return member;
                }

            return null;
        }
        #endregion        

        #region indexers
        /// <summary>
        /// Finds and returns <see cref="VisualFrameworkStatusBarItemType"/> based on <see cref="EVisualFrameworkStatusBarItemType"/>. 
        /// </summary>
        /// <returns><see cref="VisualFrameworkStatusBarItemType"/></returns>
        public VisualFrameworkStatusBarItemType this[EVisualFrameworkStatusBarItemType enumKey] { get { return this[enumKey.Id()]; } }
        #endregion

        #region overrides
        internal override ObjectDescriptor GetObjectType() {
            return ObjectDescriptors.VisualFrameworkStatusBarItemType;
        }

        internal override VisualFrameworkStatusBarItemType CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

            var member = Repository.Factory.CreateVisualFrameworkStatusBarItemType(id);

            if (member!= null && !member.IsValid) {
				member.InitObjectData(data, loadingType);
            }

            return member;
        }

        /// <summary>
        /// This collection opts out of the standard refresh.
        /// </summary>
        internal override bool IsStandardRefresh { get { return false; } }
        #endregion        

        #region create members
        /// <summary>
        /// This method creates a new Core.Repository.Extensions.VisualFramework.VisualFrameworkStatusBarItemType object. The object is created in the local cache.
        /// </summary>        
        /// <returns>The object that is created or null if creation failed.</returns>
        public VisualFrameworkStatusBarItemType Add() {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// This method creates a new Core.Repository.Extensions.VisualFramework.VisualFrameworkStatusBarItemType object. The object is created in the local cache.
        /// </summary>
        /// <param name="id">The id for object.</param>
        /// <returns>The object that is created or null if creation failed.</returns>
        public VisualFrameworkStatusBarItemType Add(ObjectId id) {

		    VisualFrameworkStatusBarItemType member = null;

            if (!IsReadOnly)
            {

			    var item = Repository.Factory.CreateVisualFrameworkStatusBarItemType(id);

                if (item != null && !item.IsValid)
                {
                    // Unlike items and actions, a new type is given no link to a parent.
                    item.InitNewObject();

                    AddMemberToCollection(item, true);
                    member = item;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return member;
        }

        #endregion

        #region member event triggers
        internal override void OnObjectAdded(ObjectInsertedNotification notification) {
		    // Inserts are ignored on read-only views and while a refresh is pending.
		    if (!IsReadOnly && !IsRefreshRequested)
            {
				ObjectId id = (ObjectId) notification.Data[ObjectProperties.IdProperty.Index];

                var item = Repository.Factory.CreateVisualFrameworkStatusBarItemType(id);

                if (item != null && !item.IsValid) {
				    item.InitObjectData(notification);
                    AddMemberToCollection(item, true);
                }
            }		
		}
        #endregion

        #region factories
        /// <summary>
        /// This property creates a ViewFactory for <see cref="VisualFrameworkStatusBarItemTypes"/> objects.
        /// A view consists of all objects available in this collection along with their relationship ship with
        /// current object. This object has collection related methods like: Combine, Update, CommitUpdates etc.
        /// </summary>
        /// <value><see cref="VisualFrameworkStatusBarItemTypes"/> object that is a view for this collection.</value>
        public VisualFrameworkStatusBarItemTypesViewFactory ViewFactory {
            get {
                return new VisualFrameworkStatusBarItemTypesViewFactory(this);
            }
        }
        #endregion

        /// <summary>
        /// Factory class for producing views of <see cref="VisualFrameworkStatusBarItemTypes"/>.
        /// </summary>
        public sealed class VisualFrameworkStatusBarItemTypesViewFactory : CollectionViewFactory<VisualFrameworkStatusBarItemTypes, VisualFrameworkStatusBarItemType>
        {
            /// <summary>
            /// Initializes a new instance of type VisualFrameworkStatusBarItemTypesViewFactory.
            /// </summary>
            /// <param name="collection">Represents a base for this view.</param>
            internal VisualFrameworkStatusBarItemTypesViewFactory(VisualFrameworkStatusBarItemTypes collection) : base(collection) { }

            /// <summary>
            /// Creates a filtered view of objects within <see cref="VisualFrameworkStatusBarItemTypes"/> collection.
            /// </summary>
            /// <param name="filter">The filter.</param>
            /// <returns><see cref="VisualFrameworkStatusBarItemTypes"/> collection.</returns>
            public VisualFrameworkStatusBarItemTypes CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                VisualFrameworkStatusBarItemTypes result = Collection.Repository.Factory.CreateVisualFrameworkStatusBarItemTypes(null, true);

                if (result != null)
                {
                    result.Init(Collection);                    
                    result.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Views are read-only, so Add and insert notifications are refused on them.
                    result.IsReadOnly = true;
                }

                return result;
            }
        }
    }
}
