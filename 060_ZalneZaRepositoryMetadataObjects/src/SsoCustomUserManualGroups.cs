namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using System.Linq;
    using System.Collections;
    using System.Collections.Generic;
    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.Objects.View;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Metadata.Exceptions;

    /// <summary>Represents a SsoCustomUserManualGroup collection object used to query and create SsoCustomUserManualGroup objects of the metadata repository.
	/// <para/>Represents the sso custom user manual group relation</summary>
	public class SsoCustomUserManualGroups : DataCollectionBase<SsoCustomUserManualGroup>
    {
        /// <summary>
        /// Same lookup order as the other collections: cache first, for the current user, then a
        /// database query by id. A null or empty id gives null.
        /// </summary>
        internal static SsoCustomUserManualGroup GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                SsoCustomUserManualGroup objectFromCache;
                ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible(user, id, out objectFromCache, checkTypeConsistency))
                {
                    return objectFromCache;
                }

                SsoCustomUserManualGroups collection = repository.Factory.CreateSsoCustomUserManualGroups(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }

            return null;
        }

        /// <summary>Initializes a new instance of <see cref="SsoCustomUserManualGroups" /> class.</summary>
        /// <param name="parent">The owner object of the contents of the collection.</param>
        protected internal SsoCustomUserManualGroups(DataObjectBase parent) : base(parent)
        {
        }

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.SsoCustomUserManualGroup;
        }

        /// <summary>
        /// Rows with an id that already has a valid member keep the existing member's data.
        /// </summary>
        internal override SsoCustomUserManualGroup CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            SsoCustomUserManualGroup member = Repository.Factory.CreateSsoCustomUserManualGroup(id);

            if ((member != null) && (member.IsValid == false))
            {
                member.InitObjectData(data, loadingType);
            }

            return member;
        }

        /// <summary>Adds a new SsoCustomUserManualGroup object to the database.</summary>
        /// <returns>One added instance of <see cref="SsoCustomUserManualGroup" />.</returns>
        public SsoCustomUserManualGroup Add() { return Add(ObjectId.NewId()); }

        /// <summary>Adds a new SsoCustomUserManualGroup object to the database.</summary>
        /// <param name="id">The ID defined for the new object added to the collection.</param>
        /// <returns>One added instance of <see cref="SsoCustomUserManualGroup" />.</returns>
        public SsoCustomUserManualGroup Add(ObjectId id)
        {
            // Null is returned when no new member can be created for this id.
            SsoCustomUserManualGroup objectAdded = null;

            if (IsReadOnly == false)
            {
                SsoCustomUserManualGroup member = Repository.Factory.CreateSsoCustomUserManualGroup(id);

                if ((member != null) && (member.IsValid == false))
                {
                    member.InitNewObject();

                    // A parent that is a custom user or a manual group sets the matching link. Any
                    // other parent leaves both links unset.
                    if (ParentObject is SsoCustomUser)
                    {
                        member.SsoCustomUser = (SsoCustomUser)ParentObject;
                    }

                    if (ParentObject is SsoManualGroup)
                    {
                        member.SsoManualGroup = (SsoManualGroup)ParentObject;
                    }

                    // The member is added to the collection right away.
                    AddMemberToCollection(member, true);
                    objectAdded = member;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return objectAdded;
        }

        /// <summary>
        /// Notifications are ignored by read-only views and by collections waiting for a refresh.
        /// Members that are already valid are not added again.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if ((IsReadOnly == false) && (IsRefreshRequested == false))
            {
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                SsoCustomUserManualGroup member = Repository.Factory.CreateSsoCustomUserManualGroup(id);

                if ((member != null) && (member.IsValid == false))
                {
                    member.InitObjectData(notification);
                    AddMemberToCollection(member, true);
                }
            }
        }

        /// <summary>Gets the ViewFactory class of this collection.</summary>
        /// <value>The ViewFactory class of this collection.</value>
        public SsoCustomUserManualGroupsViewFactory ViewFactory { get { return new SsoCustomUserManualGroupsViewFactory(this); } }

        /// <summary>Creates an instance of the bulk-loader of SsoCustomUserManualGroup objects used to add a group of SsoCustomUserManualGroup 
		/// objects that can share the same data values to the database.</summary>
        /// <returns>An instance of the bulk-loader of SsoCustomUserManualGroup objects.</returns>
        public SsoCustomUserManualGroupBulk CreateBulk()
        {
            // -1 and null leave the bulk unbound to any parent.
            return new SsoCustomUserManualGroupBulk(-1, null);
        }

        /// <summary>Adds a set of SsoCustomUserManualGroup objects to the database.</summary>
        /// <param name="bulk">The bulk-loader containing the SsoCustomUserManualGroup objects to add to the database.</param>
        public void AddMany(SsoCustomUserManualGroupBulk bulk)
        {
            if (IsReadOnly == false)
            {
                // Only rows that pass BelongsToCollection become members. The rest are still added
                // to the database but do not appear here.
                GeneralBulk fromBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                List<ArrayList> addedObjectsData = fromBulk.Execute(GetObjectType());

                CreateMembers(addedObjectsData.Where(BelongsToCollection), DataLoadingType.None);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        /// <summary>Creates an instance of the general bulk-loader of SsoCustomUserManualGroups objects used to load a 
		/// SsoCustomUserManualGroups collection from the database.</summary>
        /// <param name="loadingType">Allows determining the loading type of some specific values. 
		/// For LargeBinaryLarge values ​​(SourceCode and Binary), they will be loaded only if Direct type is used. 
		/// Stream type loads an empty stream. Default type is Direct.</param>
        /// <param name="returnType">Indicates if the result should be returned or not. Used to improve the performance 
		/// when the method is used to load relationships or just to get some counter. Default value is Full_Info.</param>
        /// <returns>A bulk-loader instance that must be used to load SsoCustomUserManualGroups objects.</returns>
        public IBulkGeneralLoad<SsoCustomUserManualGroups> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.None, DataReturnType returnType = DataReturnType.Full_Info)
        {
            // Builds a separate collection through LoadToCollection.
            // CreateBulkForCollectionLoading reloads this collection instead.
            return new SsoCustomUserManualGroupsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>Creates an instance of the bulk-loader of SsoCustomUserManualGroups objects used to load the 
		/// current collection from the database.</summary>
		/// <param name="loadingType">Allows determining the loading type of some specific values. 
		/// For LargeBinaryLarge values ​​(SourceCode and Binary), they will be loaded only if Direct type is used. 
		/// Stream type loads an empty stream. Default type is Direct.</param>
        /// <param name="returnType">Indicates if the result should be returned or not. Used to improve the performance 
		/// when the method is used to load relationships or just to get some counter. Default value is Full_Info.</param>
        /// <returns>A bulk-loader instance that must be used to reload the collection.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.None, DataReturnType returnType = DataReturnType.Full_Info)
        {
            return new SsoCustomUserManualGroupsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        /// <summary>Represents the SsoCustomUserManualGroups view factory of collections of <see cref="ZalneZa.Repository.Metadata.Objects.SsoCustomUserManualGroup" /> objects of the metadata repository.</summary>
        public sealed class SsoCustomUserManualGroupsViewFactory : CollectionViewFactory<SsoCustomUserManualGroups, SsoCustomUserManualGroup>
        {
            internal SsoCustomUserManualGroupsViewFactory(SsoCustomUserManualGroups collection) : base(collection)
            {
            }

            /// <summary>Creates a view of the <see cref="ZalneZa.Repository.Metadata.Objects.SsoCustomUserManualGroup" /> collection based on a filter.</summary>
            /// <param name="filter">A filter instance built through the <see cref="ZalneZa.Repository.Metadata.PredicateBuilder" />.</param>
            /// <returns>A filtered collection preserving references to the utility methods of <see cref="ZalneZa.Repository.Metadata.Objects.SsoCustomUserManualGroup" />.</returns>
            public SsoCustomUserManualGroups CreateFilteredView(SelectionFilter filter)
            {
                // A null filter throws before any view is created.
                ArgumentValidator.IsNotNull("filter", filter);

                SsoCustomUserManualGroups collection = Collection.Repository.Factory.CreateSsoCustomUserManualGroups(null, true);
                if (collection != null)
                {
                    // Init copies the source collection's selection, and the filter string is then
                    // added to it, so both conditions apply.
                    collection.Init(Collection);
                    collection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // The view is read-only, so adding to it throws.
                    collection.IsReadOnly = true;
                }

                return collection;
            }
        }

        private sealed class SsoCustomUserManualGroupsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<SsoCustomUserManualGroups>
        {
            private readonly SsoCustomUserManualGroups _collection;

            internal SsoCustomUserManualGroupsBulkLoadFactory(BulkLoadType bulkLoadType, SsoCustomUserManualGroups collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.SsoCustomUserManualGroup, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoCustomUserManualGroup.PropertiesOwner, false);
            }

            public SsoCustomUserManualGroups LoadToCollection()
            {
                // Results go into a new parentless collection, not into _collection.
                SsoCustomUserManualGroups collection = Repository.Factory.CreateSsoCustomUserManualGroups(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoCustomUserManualGroup.PropertiesOwner, true);

                return collection;
            }
        }
    }
}
