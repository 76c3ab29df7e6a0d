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
	/// A collection of DataLinkModelRole objects
	/// </summary>
	public class DataLinkModelRoles : DataCollectionBase<DataLinkModelRole>
	{
        /// <summary>
        /// Returns the role with the given id, trying the cache for the current repository user
        /// first and falling back to a single-item select by id. A null or empty id always yields
        /// null without touching the cache or the database.
        /// </summary>
        internal static DataLinkModelRole GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                DataLinkModelRole dataLinkModelRole;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // The cache only hands back objects visible to this user; a miss here may mean the
                // object is not cached or not visible, so the select below still runs.
                if (repository.Cache.GetObjectIfVisible(user, id, out dataLinkModelRole, checkTypeConsistency))
                {
                    return dataLinkModelRole;
                }

                // The factory may return null, in which case the method falls through and returns
                // null.
                DataLinkModelRoles collection = repository.Factory.CreateDataLinkModelRoles(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    // GetOnlyOne is used because the collection is initialised with a single id,
                    // so at most one member is expected.
                    return collection.GetOnlyOne();
                }
            }

            return null;
        }

        #region Constructors

        /// <summary>
        /// Default internal constructor.
        /// </summary>
        /// <remarks>Internal constructor to be used only from the factory.</remarks>
        protected internal DataLinkModelRoles(DataObjectBase parent) : base(parent)
        {
        }

        #endregion // Constructors

		#region Access properties

        /// <summary>
        /// Retrieves the DataLinkModelRole with the given Name.
        /// </summary>
        /// <param name="memberName">The Name of the member to retrieve.</param>
        /// <returns>The instance of the DataLinkModelRole with the given Name.</returns>
		/// <exception cref="MemberDoesNotExistOrIsNotAccessibleException">Thrown if the DataLinkModelRole with the given Name does not exist in the collection.</exception>
        public DataLinkModelRole this[string memberName]
        {
            get
            {
              DataLinkModelRole member = Name(memberName);
                // A missing name returns null unless the repository is configured to make the
                // indexer throw.
                if (member == null && Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
                }
                return member;
            }
        }
        #endregion // Access properties

		#region Check methods

        /// <summary>
        /// Check the existence of the member with the given Name in the collection.
        /// </summary>
        /// <param name="name">The Name of the DataLinkModelRole to check.</param>
        /// <returns><b>True</b> if a DataLinkModelRole with the given Name exists in the collection, <b>false</b> otherwise.</returns>
        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

        /// <summary>
        /// Tries to retrieve the DataLinkModelRole with the given Name.
        /// </summary>
        /// <param name="name">The Name of the member to retrieve.</param>
        /// <param name="item">On return, if the member is found, it will contain the DataLinkModelRole with the given Name,
        /// otherwise the parameter will be <b>null</b>.</param>
        /// <returns>True if the DataLinkModelRole was found, false otherwise.</returns>
        public bool TryGet(string name, out DataLinkModelRole item)
        {
            item = Name(name);
            return item != null;
        }

        /// <summary>
        /// Tries to retrieve the DataLinkModelRole with the given Name.
        /// </summary>
        /// <param name="name">The Name of the member to retrieve.</param>
        /// <returns>The DataLinkModelRole with the given Name, or null if it is not found. </returns>
        public DataLinkModelRole TryGet(string name)
        {
            return Name(name);
        }

        #endregion // Check methods

		#region Implementation details

        /// <summary>
        /// Case-insensitive name match that returns the first member found; null entries and
        /// members with a null Name are skipped. A null search name always returns null, and the
        /// scan is linear in the collection size.
        /// </summary>
        private DataLinkModelRole Name(string membername)
      {
            if (membername == null)
            {
                return null;
            }

            foreach (DataLinkModelRole existingMember in this)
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

        /// <summary>
        /// Gets the object type.
        /// </summary>
        /// <returns>The object type.</returns>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.DataLinkModelRole;
        }

        #region Actions methods

        #region Member actions methods

        /// <summary>
        /// Builds a member from a loaded data row; the id is taken from the row's Id column via its
        /// string form.
        /// </summary>
        internal override DataLinkModelRole CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            DataLinkModelRole member = Repository.Factory.CreateDataLinkModelRole(id);
            if (member != null)
            {
                // The factory can return an instance that is already valid, in which case its
                // existing data is kept and the row is ignored.
                if (!member.IsValid)
                {
                     member.InitObjectData(data, loadingType);
                }
            }

            return member;
        }

        /// <summary>
        /// Adds a new Object.
        /// </summary>
        /// <returns>Returns the added Object.</returns>
        /// <exception cref="CollectionIsReadOnlyException">Thrown if the collection is read only.</exception>
        public DataLinkModelRole Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new Object.
        /// </summary>
        /// <param name="id">The id of the new DataLinkModelRole.</param>
        /// <returns>Returns the added Object.</returns>
        /// <exception cref="CollectionIsReadOnlyException">Thrown if the collection is read only.</exception>
        public DataLinkModelRole Add(ObjectId id)
        {
			// Stays null when the factory returns nothing or an already valid instance, so callers
			// can receive null without an exception.
			DataLinkModelRole addedMember = null;

            if (!IsReadOnly)
			{
                DataLinkModelRole newDataLinkModelRole = Repository.Factory.CreateDataLinkModelRole(id);
                if (newDataLinkModelRole != null)
				{
				// An id that already maps to a valid object is not re-initialised or added again.
				if (!newDataLinkModelRole.IsValid)
				{
                    newDataLinkModelRole.InitNewObject();
                        // The back reference is set only when the collection hangs under a data
                        // link model; under any other parent the role is added without it.
                        if (ParentObject is DataLinkModel)
                        {
                            newDataLinkModelRole.DataLinkModel = (DataLinkModel)ParentObject;
                        }

                    // Added only after InitNewObject and the parent assignment, so the collection
                    // never holds a half-initialised member.
                    AddMemberToCollection(newDataLinkModelRole);

                    addedMember = newDataLinkModelRole;
				}
				}
			}
			else
			{
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}

			return addedMember;
        }

        /// <summary>
        /// Reacts to an insert notification by adding the new object, unless the collection is a
        /// read-only view or a refresh is pending, where the reload will bring it in.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId objectId = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                DataLinkModelRole newInstance = Repository.Factory.CreateDataLinkModelRole(objectId);
                if (newInstance != null)
                {
                    // An instance that is already valid is treated as known and is not added a
                    // second time.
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

        /// <summary>
        /// The object responsible for creating filtered views of the DataLinkModelRoles collection.
        /// </summary>
        public DataLinkModelRolesViewFactory ViewFactory
        {
            get
            {
                // A new factory is created on every access; it holds only a reference to this
                // collection.
                return new DataLinkModelRolesViewFactory(this);
            }
        }

        #region Bulk operations

        /// <summary>
        /// Creates an instance of <see cref="DataLinkModelRoleBulk"/> used to create multiple DataLinkModelRole instances.
        /// </summary>
        /// <returns>The new DataLinkModelRoleBulk instance.</returns>
        public DataLinkModelRoleBulk CreateBulk()
        {
            // Parent index 1 and a delegate that reads the parent id when the bulk data is built,
            // not when the bulk is created.
            return new DataLinkModelRoleBulk(1, delegate { return ParentObject.Id; });
        }

        /// <summary>
        /// Adds multiple DataLinkModelRole instances using the specified bulk.
        /// </summary>
        /// <param name="bulk">The bulk used for DataLinkModelRole creation.</param>
        public void AddMany(DataLinkModelRoleBulk bulk)
        {
            if (!IsReadOnly)
            {
                GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                // The rows returned by the bulk insert are filtered through BelongsToCollection
                // before members are created, so only rows matching this collection become
                // members.
                List<ArrayList> data  = generalBulk.Execute(GetObjectType());

                /* After insert visibility check used for security hashes */
                CreateMembers(data.Where(BelongsToCollection));
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        /// <summary>
        /// Creates bulk load that should load objects to the collection. Objects loaded in bulk should not be
        /// loaded as objects.
        /// The client should not invoke the Load method on the returned instance.
        /// </summary>
        /// <param name="loadingType">Should the loaded objects be initialized fully or only partially.</param>
        /// <param name="returnType">The load return type.</param>
        /// <returns>Returns the bulk collection load instance.</returns>
        public IBulkGeneralLoad<DataLinkModelRoles> CreateBulkLoad(DataLoadingType loadingType =
            DataLoadingType.ReturnFullDataOnLoad, DataReturnType returnType = DataReturnType.Internal)
        {
            // The general load type; per the summary, Load should not be called on the result.
            return new DataLinkModelRolesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates bulk load for the collection.
        /// </summary>
        /// <param name="loadingType">Should the loaded objects be initialized fully or only partially.</param>
        /// <param name="returnType">The load return type.</param>
        /// <returns>Returns the bulk collection load instance.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(
          DataLoadingType loadingType = DataLoadingType.ReturnFullDataOnLoad,
          DataReturnType returnType = DataReturnType.Internal)
        {
            return new DataLinkModelRolesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        #endregion // Bulk operations

        #endregion // Collection actions methods

        #region Helper classes

        /// <summary>Filtered views factory for DataLinkModelRoles</summary>
        public sealed class DataLinkModelRolesViewFactory : CollectionViewFactory<DataLinkModelRoles, DataLinkModelRole>
        {
            internal DataLinkModelRolesViewFactory(DataLinkModelRoles collection)
                : base(collection)
            {
            }
      
            /// <summary>
            /// Creates a filtered view of a collection.
            /// </summary>
            /// <param name="filter">The filter to apply when the filtered view is created.</param>
            /// <returns>The filtered view.</returns>
            /// <exception cref="ZalneZa.Common.Validation.ArgumentNullException">Thrown if the function argument is null.</exception> 
            public DataLinkModelRoles CreateFilteredView(SelectionFilter filter)
            {
                // Null filter is rejected before any view is created.
                ArgumentValidator.IsNotNull("filter", filter);

                DataLinkModelRoles view = Collection.Repository.Factory.CreateDataLinkModelRoles(null, true);
                if (view != null)
                {
                    // The view is initialised from this collection, then narrowed by the filter
                    // text and made read-only, so Add and AddMany on it throw.
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }

                return view;
            }
        }

        private sealed class DataLinkModelRolesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<DataLinkModelRoles>
        {
            private readonly DataLinkModelRoles _collection;

            internal DataLinkModelRolesBulkLoadFactory(BulkLoadType bulkLoadType, DataLinkModelRoles collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.DataLinkModelRole, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // Loads into this collection; the false flag is the only difference from
                // LoadToCollection.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.DataLinkModelRole.PropertiesOwner, false);
            }

            /// <summary>
            /// Loads into a freshly created collection instead of this one and returns it.
            /// </summary>
            public DataLinkModelRoles LoadToCollection()
            {
                DataLinkModelRoles collection = Repository.Factory.CreateDataLinkModelRoles(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.DataLinkModelRole.PropertiesOwner, true);
                return collection;
            }
        }
        #endregion

        #endregion // Actions methods
    }
}
