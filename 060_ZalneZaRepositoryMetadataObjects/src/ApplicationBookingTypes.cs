/*
 * Manages a collection of ApplicationBookingType objects held in the repository. GetOrSelect
 * serves a single object by id, first from the cache and then through a standalone collection. The
 * name lookups all go through one case-insensitive linear search. New members come either from raw
 * data rows (CreateMember), from explicit Add calls, or from insert notifications, and each path
 * uses the repository factory. The view factory produces read-only filtered copies that carry the
 * filter as a custom selection filter.
 */
#region Using

using System;
using System.Collections;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Resources;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Contracts.DataContracts;

using PostSharp.Aspects;

#endregion
namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents collection of <see cref="ApplicationBookingType"/> objects in the repository
    /// </summary>
    public class ApplicationBookingTypes : DataCollectionBase<ApplicationBookingType>
    {
        #region Declarations, Constructor

        internal static ApplicationBookingType GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true) 
        {
            // A null or empty id returns null straight away, with no cache or database access.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ApplicationBookingType l_obj;

                // Cache visibility is checked for the repository user tied to this repository's
                // registration, so the object must be visible to that user to be returned.
                UserDescriptor l_user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible<ApplicationBookingType>(l_user, id, out l_obj, checkTypeConsistency))
                {
                    return l_obj;
                }

                // On a cache miss, a parentless collection is initialized for this single id and
                // GetOnlyOne returns its member. If the factory yields no collection, the method
                // returns null.
                ApplicationBookingTypes l_coll = repository.Factory.CreateApplicationBookingTypes(null, true);
                if (l_coll != null)
                {
                    l_coll.Init(id);
                    return l_coll.GetOnlyOne();
                }

            }

            return null;
        }


        /// <summary>
        /// Protected constructor of ApplicationBookingTypes.
        /// Do not use this constructor.
        /// </summary>
        protected internal ApplicationBookingTypes(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion

        #region Data Access Properties

        public ApplicationBookingType this[String memberName]
        {
            get
            {
                ApplicationBookingType l_object = Name(memberName);

                // A missing name yields null unless the repository is configured to make indexers
                // throw.
                if (l_object == null && Repository.IndexerThrowsException)
                {
                   throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(),GetObjectType(),memberName);
                }

                return l_object;
            }
        }

        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

        public bool TryGet(string name, out ApplicationBookingType item)
        {
            item = Name(name);
            return (item != null);
        }

        public ApplicationBookingType TryGet(string name)
        {
            return Name(name);
        }

        /// <summary>
        /// Search helper shared by the indexer, ContainsName and both TryGet overloads, so a change
        /// here affects all of them.
        /// </summary>
        private ApplicationBookingType Name(string membername)
        {
                    if (membername == null)
                    {
                        return null;
                    }

                    // Scans in enumeration order and returns the first match. Both sides are
                    // upper-cased, so "booking" matches a member named "Booking". Members whose
                    // Name is null never match.
                    foreach(var l_object in this)
                    {
                        if(l_object != null && l_object.Name != null && l_object.Name.ToUpper().Equals(membername.ToUpper()))
                        {
                            return l_object;
                        }
    }
                    return null;
                }

        public ApplicationBookingType this[EApplicationBookingType enumKey]
        {
            get
            {
                // The enum key is turned into a key by ExtenderEApplicationBookingType.Id, and the
                // call resolves through the indexer that accepts that key type. A missing member
                // is therefore handled by that indexer's rules.
                return this[ExtenderEApplicationBookingType.Id(enumKey)];
            }
        }


    
        #endregion

               #region Changes outside: notifications, occurence of the object or after check-in/out



        #endregion

        #region Generated

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ApplicationBookingType;
        }

        internal override ApplicationBookingType CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is read from the Id column of the data row through its string form.
            ObjectId l_oid = new ObjectId(data[(int)ObjectProperties.IdProperty.Index].ToString());
            ApplicationBookingType l_member =  Repository.Factory.CreateApplicationBookingType(l_oid);
            if (l_member != null)
            {             
                // Row data is applied only when the factory returns a not-yet-valid instance. An
                // already-loaded object keeps its current data and is returned as it is.
                if (!l_member.IsValid)
                {
                    l_member.InitObjectData(data, loadingType);
                }
            }
            return l_member;
        }

       internal override bool IsStandardRefresh
        {
            get { return false; }
        }
        #endregion
        #region Adding new object(s)

        /// <summary>
        /// Adds a new <see cref="ApplicationBookingType"/> object. Id will be generated automatically by the system.
        /// </summary>
        /// <returns>Newly created <see cref="ApplicationBookingType"/> object</returns>
        public ApplicationBookingType Add()
        {
            // Generates a fresh id and delegates to the id-based overload.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new <see cref="ApplicationBookingType"/> object with specified id.
        /// </summary>
        /// <param name="id">A value that will be used as an identification of new object.</param>
        /// <returns>Newly created <see cref="ApplicationBookingType"/> object</returns>
        public ApplicationBookingType Add(ObjectId id)
        {
            ApplicationBookingType l_object = null;

            // A read-only collection, such as a filtered view, throws instead of adding.
            if (!IsReadOnly)
            {
                ApplicationBookingType l_newObject = Repository.Factory.CreateApplicationBookingType(id);
                // If the factory returns null or an already valid object for this id, nothing is
                // added and null is returned.
                if (l_newObject != null && !l_newObject.IsValid)
                {
                    l_newObject.InitNewObject();
                    AddMemberToCollection(l_newObject, true);
                    l_object = l_newObject;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return l_object;
        }


        #endregion

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {

            // Notifications are ignored on read-only collections and while a refresh is requested.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId l_oid = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

                ApplicationBookingType l_object = Repository.Factory.CreateApplicationBookingType(l_oid);
                // An already valid instance is skipped, which keeps an object that is already
                // loaded from being added a second time.
                if (l_object != null && !l_object.IsValid)
                {
                    l_object.InitObjectData(notification);
                    AddMemberToCollection(l_object, true);
                }
            }
        }

        #region View factory

        public ApplicationBookingTypesViewFactory ViewFactory
        {
            get
            {
                // A new factory wrapping this collection is created on every access.
                return new ApplicationBookingTypesViewFactory(this);
            }
        }

        public sealed class ApplicationBookingTypesViewFactory : CollectionViewFactory<ApplicationBookingTypes, ApplicationBookingType>
        {
            internal ApplicationBookingTypesViewFactory(ApplicationBookingTypes collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Creates new filtered view of the <see cref="ApplicationBookingType"/> objects collection. This filtered view contains only objects which satisfy the given filter.
            /// </summary>
            /// <param name="filter">The object that encapsulates the filtering rules.</param>
            /// <returns>A collection with the filtered <see cref="ApplicationBookingType"/> objects.</returns>
            public ApplicationBookingTypes CreateFilteredView(SelectionFilter filter)
            {
                // A null filter is rejected before any collection is created.
                ArgumentValidator.IsNotNull("filter", filter);

                ApplicationBookingTypes l_collection = Collection.Repository.Factory.CreateApplicationBookingTypes(null, true);

                if (l_collection != null)
                {
                    // The new parentless collection is initialized from the source collection. The
                    // filter is then added as its string form, and the view is marked read-only so
                    // Add on it throws.
                    l_collection.Init(Collection);
                    l_collection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    l_collection.IsReadOnly = true;
                }

                return l_collection;
            }
        }

        #endregion

    }
}
