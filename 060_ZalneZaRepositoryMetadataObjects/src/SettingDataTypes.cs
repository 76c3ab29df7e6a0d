using System;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common.Metadata;


#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>Collection of type SettingDataType which contain all the members of the given Repository object.</summary>
    public class SettingDataTypes : DataCollectionBase<SettingDataType>
    {
        /// <summary>
        /// Returns null for a null or empty id. A visible cached object is returned first, so no
        /// new load happens for it.
        /// </summary>
        internal static SettingDataType GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
            {
                SettingDataType @object;
                // The cache lookup is made for the user registered with this repository, so
                // another user's visible objects are not returned.
                var repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(repositoryUser, id, out @object, checkTypeConsistency))
                {
                    return @object;
                }

                // On a cache miss, a one-off collection is initialised with just this id and its
                // single member is returned. Null comes back if the factory gives no collection.
                var objectCollection = repository.Factory.CreateSettingDataTypes(null, true);
                if (objectCollection != null)
                {
                    objectCollection.Init(id);
                    var newObject = objectCollection.GetOnlyOne();
                    return newObject;
                }
            }

            return null;
        }

        protected internal SettingDataTypes(DataObjectBase parent) : base(parent)
        {
        }


        /// <summary>Gets the SettingDataType which has a specific object.</summary>
        /// <param name="memberName">The member name.</param>
		/// <returns>The SettingDataType which has the given object.</returns>
        public SettingDataType this[string memberName]
        {
            // Returns null for a missing name unless Repository.IndexerThrowsException is set, in
            // which case it throws. Callers must handle both outcomes.
            get
            {
                var value = Name(memberName);
                if (value == null && Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), this.GetObjectType(), memberName);
                }

                return value;
            }
        }

        /// <summary>Checks if the collection has an object.</summary>
        /// <param name="name">The object name.</param>
		/// <returns>True if the collection has the object, false otherwise.</returns>
        public bool ContainsName(string name)
        {
            return (Name(name) != null);
        }

        /// <summary>Tries to get an object from collection.</summary>
        /// <param name="name">Name of the object to be returned.</param>
        /// <param name="item">The object to be returned if found or null if not found.</param>
		/// <returns>True if the given object was found in the collection, false otherwise.</returns>
        public bool TryGet(string name, out SettingDataType item)
        {
            item = Name(name);
            return (item != null);
        }

        /// <summary>Tries to get an object from collection.</summary>
        /// <param name="name">Name of the object to be returned.</param>
		/// <returns>The object to be returned if found or null if not found.</returns>
        public SettingDataType TryGet(string name)
        {
            return Name(name);
        }

        /// <summary>
        /// Linear, case-insensitive search by ToUpper comparison. The first match wins, so
        /// duplicate names that differ only in case return the earlier member. A null name or a
        /// member with a null Name never matches.
        /// </summary>
        SettingDataType Name(string membername)
        {
            if (membername == null)
            {
                return null;
            }

            foreach (var member in this)
            {
                if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return member;
                }
            }

            return null;
        }


        /// <summary>Gets the SettingDataType which has a specific object.</summary>
        /// <param name="enumKey">The Setting Data Type enum value.</param>
		/// <returns>The SettingDataType which has the given object.</returns>
        public SettingDataType this[ESettingDataType enumKey]
        {
            // Goes through the string indexer with the enum's Id, so the same null-or-throw rule
            // applies.
            get
            {
                return this[enumKey.Id()];
            }
        }

        internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.SettingDataType;
        }

        /// <summary>
        /// The id is parsed from the string form of the loaded row. Data is applied only when the
        /// factory returns an object that is not yet valid, so an already-loaded instance keeps its
        /// state.
        /// </summary>
        internal override SettingDataType CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
        {
            var objectId = new ZalneZa.Common.ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var memberObj = Repository.Factory.CreateSettingDataType(objectId);
            if (memberObj != null && !memberObj.IsValid)
            {
                memberObj.InitObjectData(data, loadingType);
            }

            return memberObj;
        }

        /// <summary>
        /// Always false for this collection type.
        /// </summary>
        internal override bool IsStandardRefresh
        {
            get
            {
                return false;
            }
        }

        /// <summary>Adds a new SettingDataType.</summary>
		/// <returns>The new SettingDataType object.</returns>
        public SettingDataType Add()
        {
            return Add(ZalneZa.Common.ObjectId.NewId());
        }

        /// <summary>Adds a new SettingDataType.</summary>
        /// <param name="id">The new SettingDataType's Id.</param>
		/// <returns>The new SettingDataType object.</returns>
        public SettingDataType Add(ZalneZa.Common.ObjectId id)
        {
            // Returns null without adding when the factory gives an object that is already valid.
            // Only read-only collections throw.
            SettingDataType newObject = null;
            if (!IsReadOnly)
            {
                var newObj = Repository.Factory.CreateSettingDataType(id);
                if (newObj != null && !newObj.IsValid)
                {
                    newObj.InitNewObject();
                    AddMemberToCollection(newObj, true);
                    newObject = newObj;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }

            return newObject;
        }

        /// <summary>
        /// Notifications are ignored on read-only views and while a refresh is pending. Objects
        /// already valid are not added twice.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var id = (ZalneZa.Common.ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var newObj = Repository.Factory.CreateSettingDataType(id);
                if (newObj != null && !newObj.IsValid)
                {
                    newObj.InitObjectData(notification);
                    AddMemberToCollection(newObj, true);
                }
            }
        }

        /// <summary>Gets an object the collection's view factory.</summary>
        public SettingDataTypesViewFactory ViewFactory { get { return new SettingDataTypesViewFactory(this); } }

        /// <summary>The view factory object.</summary>
        public sealed class SettingDataTypesViewFactory : CollectionViewFactory<SettingDataTypes, SettingDataType>
        {
            internal SettingDataTypesViewFactory(SettingDataTypes collection) : base(collection)
            {
            }

            /// <summary>Creates a read only view of the current collection filtered by the given filter.</summary>
            /// <param name="filter">The filter</param>
		    /// <returns>The new SettingDataTypes view.</returns>
            public SettingDataTypes CreateFilteredView(SelectionFilter filter)
            {
                ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);

                var view = Collection.Repository.Factory.CreateSettingDataTypes(null, true);
                if (view != null)
                {
                    // The view is initialised from the source collection, gets the filter as a
                    // custom filter string, and is then made read-only, so Add on it throws.
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }

                return view;
            }
        }
    }
}
