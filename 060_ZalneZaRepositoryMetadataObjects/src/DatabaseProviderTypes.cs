/*
 * Holds the DatabaseProviderType objects under a parent object, which is usually a project. It
 * offers lookup by name, adding single members or bulk sets, filtered read-only views and bulk
 * loading. Members always come from the repository factory, and only instances that are not yet
 * valid get data initialized, so an instance that is already valid keeps its state. The static
 * GetOrSelect tries the cache first and only then loads a collection for a single id. Name lookups
 * scan every member and ignore case.
 */
#pragma warning disable 1591

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// The DatabaseProviderType objects of a project.
	/// </summary>
	public class DatabaseProviderTypes : DataCollectionBase<DatabaseProviderType>
	{
        /// <summary>
        /// Returns null for a null or empty id. Otherwise it resolves the repository user from the
        /// registration id and asks the cache. On a miss it creates a parentless collection,
        /// initializes it for that id and returns its single member. checkTypeConsistency only
        /// affects the cache check.
        /// </summary>
        internal static DatabaseProviderType GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                DatabaseProviderType databaseProviderType;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out databaseProviderType, checkTypeConsistency))
                {
                    return databaseProviderType;
                }

                DatabaseProviderTypes collection = repository.Factory.CreateDatabaseProviderTypes(null, true);
                // A null collection from the factory falls through to return null.
                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }

            return null;
        }

        #region Constructors

        protected internal DatabaseProviderTypes(DataObjectBase parent) : base(parent)
        {
        }

        #endregion // Constructors

		#region Access properties

        public DatabaseProviderType this[string memberName]
        {
            // An unknown or null name returns null, unless the repository is set to throw, in
            // which case MemberDoesNotExistOrIsNotAccessibleException is raised.
            get
            {
              DatabaseProviderType member = Name(memberName);
                if (member == null && Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
                }
                return member;
            }
        }
        #endregion // Access properties

		#region Check methods

        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

        public bool TryGet(string name, out DatabaseProviderType item)
        {
            item = Name(name);
            return item != null;
        }

        public DatabaseProviderType TryGet(string name)
        {
            return Name(name);
        }

        #endregion // Check methods

		#region Implementation details

        /// <summary>
        /// Scans members in order and compares upper-cased names, so "abc" matches "ABC". A null
        /// argument, null members and members with null names never match. If names repeat, the
        /// first match wins.
        /// </summary>
        private DatabaseProviderType Name(string membername)
      {
            if (membername == null)
            {
                return null;
            }

            foreach (DatabaseProviderType existingMember in this)
            {
                if (existingMember != null &&
                    existingMember.Name != null &&
                    existingMember.Name.ToUpper().Equals(membername.ToUpper()))
                {
            return existingMember;
                }
            }

            return null;
      }
        #endregion // Implementation details

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.DatabaseProviderType;
        }

        #region Actions methods

        #region Member actions methods

        internal override DatabaseProviderType CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is rebuilt from the string form of the row's Id column. If the factory
            // returns an object that is already valid, the row is ignored and that object is
            // returned unchanged; a null from the factory comes back as null.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            DatabaseProviderType member = Repository.Factory.CreateDatabaseProviderType(id);
            if (member != null)
            {
                if (!member.IsValid)
                {
                     member.InitObjectData(data, loadingType);
                }
            }

            return member;
        }

        public DatabaseProviderType Add()
        {
            // Uses a freshly generated id.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Throws on a read-only collection. Returns null, adding nothing, when the factory yields
        /// null or an object that is already valid for that id. IDProject is set only when the
        /// parent is a Project; any other parent leaves it as InitNewObject left it.
        /// </summary>
        public DatabaseProviderType Add(ObjectId id)
        {
			DatabaseProviderType addedMember = null;

            if (!IsReadOnly)
			{
                DatabaseProviderType newDatabaseProviderType = Repository.Factory.CreateDatabaseProviderType(id);
                if (newDatabaseProviderType != null)
				{
				if (!newDatabaseProviderType.IsValid)
				{
                    newDatabaseProviderType.InitNewObject();
                        if (ParentObject is Project)
                        {
                            newDatabaseProviderType.IDProject = ParentObject.Id;
                        }

                    AddMemberToCollection(newDatabaseProviderType);

                    addedMember = newDatabaseProviderType;
				}
				}
			}
			else
			{
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}

			return addedMember;
        }

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Insert notifications are ignored while the collection is read-only or a refresh is
            // requested. They are also ignored for ids whose factory object is already valid.
            // Otherwise the object is filled from the notification data and added.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId objectId = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                DatabaseProviderType newInstance = Repository.Factory.CreateDatabaseProviderType(objectId);
                if (newInstance != null)
                {
                    if (!newInstance.IsValid)
                    {
                        newInstance.InitObjectData(notification);
                        AddMemberToCollection(newInstance);
                    }
                }
            }
        }

        #endregion // Member actions methods

        #region Collection actions methods

        public DatabaseProviderTypesViewFactory ViewFactory
        {
            get
            {
                // A new factory bound to this collection is built on every read.
                return new DatabaseProviderTypesViewFactory(this);
            }
        }

        #region Bulk operations

        public DatabaseProviderTypeBulk CreateBulk()
        {
            // The parent id is read through a delegate, so it is taken when the bulk invokes it,
            // not when CreateBulk runs.
            return new DatabaseProviderTypeBulk(1, delegate { return ParentObject.Id; });
        }

        public void AddMany(DatabaseProviderTypeBulk bulk)
        {
            // Throws on a read-only collection. Otherwise the typed bulk is converted to a general
            // bulk and executed. Members are created only for returned rows that pass
            // BelongsToCollection.
            if (!IsReadOnly)
            {
                GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                List<ArrayList> data  = generalBulk.Execute(GetObjectType());

                /* After insert visibility check used for security hashes */
                CreateMembers(data.Where(BelongsToCollection));
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        public IBulkGeneralLoad<DatabaseProviderTypes> CreateBulkLoad(DataLoadingType loadingType =
            DataLoadingType.ReturnFullDataOnLoad, DataReturnType returnType = DataReturnType.Internal)
        {
            // CreateBulkLoad and CreateBulkForCollectionLoading build the same factory and differ
            // only in the BulkLoadType passed.
            return new DatabaseProviderTypesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        public IBulkCollectionLoad CreateBulkForCollectionLoading(
          DataLoadingType loadingType = DataLoadingType.ReturnFullDataOnLoad,
          DataReturnType returnType = DataReturnType.Internal)
        {
            return new DatabaseProviderTypesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        #endregion // Bulk operations

        #endregion // Collection actions methods

        #region Helper classes

        public sealed class DatabaseProviderTypesViewFactory : CollectionViewFactory<DatabaseProviderTypes, DatabaseProviderType>
        {
            internal DatabaseProviderTypesViewFactory(DatabaseProviderTypes collection)
                : base(collection)
            {
            }
      
            public DatabaseProviderTypes CreateFilteredView(SelectionFilter filter)
            {
                // Throws if filter is null. The view is initialized from this collection and gets
                // the filter's text as a custom selection filter. It is marked read-only, so Add
                // and AddMany on it throw. Returns null if the factory yields no collection.
                ArgumentValidator.IsNotNull("filter", filter);

                DatabaseProviderTypes view = Collection.Repository.Factory.CreateDatabaseProviderTypes(null, true);
                if (view != null)
                {
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }

                return view;
            }
        }

        private sealed class DatabaseProviderTypesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<DatabaseProviderTypes>
        {
            private readonly DatabaseProviderTypes _collection;

            internal DatabaseProviderTypesBulkLoadFactory(BulkLoadType bulkLoadType, DatabaseProviderTypes collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.DatabaseProviderType, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // Loads into the collection the factory was built from. The last argument is false
                // here and true in LoadToCollection.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.DatabaseProviderType.PropertiesOwner, false);
            }

            public DatabaseProviderTypes LoadToCollection()
            {
                // Fills a new parentless collection instead of the one the factory was built from,
                // and returns it.
                DatabaseProviderTypes collection = Repository.Factory.CreateDatabaseProviderTypes(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.DatabaseProviderType.PropertiesOwner, true);
                return collection;
            }
        }
        #endregion

        #endregion // Actions methods
    }
}
