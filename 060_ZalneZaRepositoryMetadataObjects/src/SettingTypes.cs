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
    /// <summary>Collection of type SettingType which contain all the members of the given Repository object.</summary>
    public class SettingTypes : DataCollectionBase<SettingType>
    {
        /// <summary>
        /// Same lookup as for setting data types: null for an empty id, cache first, then a one-off
        /// collection holding only this id.
        /// </summary>
        internal static SettingType GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
            {
                SettingType @object;
                var repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(repositoryUser, id, out @object, checkTypeConsistency))
                {
                    return @object;
                }

                var objectCollection = repository.Factory.CreateSettingTypes(null, true);
                if (objectCollection != null)
                {
                    objectCollection.Init(id);
                    var newObject = objectCollection.GetOnlyOne();
                    return newObject;
                }
            }

            return null;
        }

        protected internal SettingTypes(DataObjectBase parent) : base(parent)
        {
        }


        /// <summary>Gets the SettingType which has a specific object.</summary>
        /// <param name="memberName">The member name.</param>
		/// <returns>The SettingType which has the given object.</returns>
        public SettingType this[string memberName]
        {
            get
            {
                // A missing name gives null unless Repository.IndexerThrowsException is set.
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
        public bool TryGet(string name, out SettingType item)
        {
            item = Name(name);
            return (item != null);
        }

        /// <summary>Tries to get an object from collection.</summary>
        /// <param name="name">Name of the object to be returned.</param>
		/// <returns>The object to be returned if found or null if not found.</returns>
        public SettingType TryGet(string name)
        {
            return Name(name);
        }

        /// <summary>
        /// Case-insensitive first match using ToUpper. Null names never match.
        /// </summary>
        SettingType Name(string membername)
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


        /// <summary>Gets the SettingType which has a specific object.</summary>
        /// <param name="enumKey">The Setting Type enum value.</param>
		/// <returns>The SettingType which has the given object.</returns>
        public SettingType this[ESettingType enumKey]
        {
            get
            {
                // Looks up through the string indexer using the enum's Id.
                return this[enumKey.Id()];
            }
        }

        internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.SettingType;
        }

        /// <summary>
        /// Data is applied only to objects that are not yet valid, so cached instances are left as
        /// they are.
        /// </summary>
        internal override SettingType CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
        {
            var objectId = new ZalneZa.Common.ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var memberObj = Repository.Factory.CreateSettingType(objectId);
            if (memberObj != null && !memberObj.IsValid)
            {
                memberObj.InitObjectData(data, loadingType);
            }

            return memberObj;
        }

        internal override bool IsStandardRefresh
        {
            get
            {
                return false;
            }
        }

        /// <summary>Adds a new SettingType.</summary>
		/// <returns>The new SettingType object.</returns>
        public SettingType Add()
        {
            return Add(ZalneZa.Common.ObjectId.NewId());
        }

        /// <summary>Adds a new SettingType.</summary>
        /// <param name="id">The new SettingType's Id.</param>
		/// <returns>The new SettingType object.</returns>
        public SettingType Add(ZalneZa.Common.ObjectId id)
        {
            // Read-only collections throw. Returns null when the factory gives nothing, or gives
            // an object that is already valid.
            SettingType newObject = null;
            if (!IsReadOnly)
            {
                var newObj = Repository.Factory.CreateSettingType(id);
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

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Skipped on read-only views and while a refresh is requested.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var id = (ZalneZa.Common.ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var newObj = Repository.Factory.CreateSettingType(id);
                if (newObj != null && !newObj.IsValid)
                {
                    newObj.InitObjectData(notification);
                    AddMemberToCollection(newObj, true);
                }
            }
        }

        /// <summary>Gets an object the collection's view factory.</summary>
        public SettingTypesViewFactory ViewFactory { get { return new SettingTypesViewFactory(this); } }

        /// <summary>The view factory object.</summary>
        public sealed class SettingTypesViewFactory : CollectionViewFactory<SettingTypes, SettingType>
        {
            internal SettingTypesViewFactory(SettingTypes collection) : base(collection)
            {
            }

            /// <summary>Creates a read only view of the current collection filtered by the given filter.</summary>
            /// <param name="filter">The filter</param>
		    /// <returns>The new SettingTypes view.</returns>
            public SettingTypes CreateFilteredView(SelectionFilter filter)
            {
                ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);

                var view = Collection.Repository.Factory.CreateSettingTypes(null, true);
                if (view != null)
                {
                    // The filter is stored in string form, and the view becomes read-only after it
                    // is set up.
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }

                return view;
            }
        }
    }
}
