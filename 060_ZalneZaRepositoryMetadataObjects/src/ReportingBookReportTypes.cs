/*
 * Manages a collection of ReportingBookReportType objects, found by name, by enum key, or by id
 * through the repository cache. All name lookups share one private helper, which compares names
 * without regard to case and returns the first match. Of these lookups, only the string indexer
 * may throw on a miss. Add sets no parent link on new members, and it throws once the collection
 * is read-only, as filtered views are.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;
using System;
using System.Collections;
using System.Linq;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ReportingBookReportTypes : DataCollectionBase < ReportingBookReportType >
    {
        internal static ReportingBookReportType GetOrSelect(Repository repository, ObjectId id)
        {
            return GetOrSelect(repository, id, true);
        }

        /// <summary>
        /// Returns null for a null or empty id or when the factory gives no collection. Otherwise a
        /// cache hit visible to the registered repository user wins; failing that, a new collection
        /// is initialized with the id and its single member is returned.
        /// </summary>
        internal static ReportingBookReportType GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingBookReportType result;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out result, checkTypeConsistency))
                {
                    return result;
                }

                var collection = repository.Factory.CreateReportingBookReportTypes(null, true);
                if (collection != null)
                {
                    collection.Init(id);

                    return collection.GetOnlyOne();
                }
            }

            return null;
        }

        #region Constructors

        protected internal ReportingBookReportTypes(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion

        #region Indexer

        /// <summary> 
        /// Gets the ReportingBookReportType at the specified indexed property. 
        /// </summary>
        public ReportingBookReportType this[string memberName]
        {
            // Throws MemberDoesNotExistOrIsNotAccessibleException only when no name matches and
            // the repository's IndexerThrowsException is set; otherwise a miss yields null.
            get
            {
                //Find first occurance
                ReportingBookReportType result = Name(memberName);

                //We were unable to find a member with the requested name.
                if ((result == null) && (this.Repository.IndexerThrowsException))
                {
                    //Throw an exception
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
                }

                return result;
            }
        }

        #endregion

        #region Methods (2)

        /// <summary>
        /// Never throws for a missing name, unlike the string indexer; a null name gives false.
        /// </summary>
        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

        /// <summary>
        /// item is null whenever false is returned.
        /// </summary>
        public bool TryGet(string name, out ReportingBookReportType item)
        {
            item = Name(name);
            return (item != null);
        }

        public ReportingBookReportType TryGet(string name)
        {
            return Name(name);
        }

        /// <summary>
        /// Compares upper-cased forms in the current culture, so 'report' matches 'REPORT'. Members
        /// with a null Name are skipped, and a null search name returns null at once. With
        /// duplicate names, the first in enumeration order wins.
        /// </summary>
        private ReportingBookReportType Name(string membername)
        {
            if (membername == null) return null;
            var item = this.FirstOrDefault(x => (x != null) && 
                (x.Name != null) && x.Name.ToUpper().Equals(membername.ToUpper()));

            return item;
        }

        #endregion

        #region Indexer


        public ReportingBookReportType this[EReportingBookReportType enumKey]
        {
            get
            {
                // The enum key is mapped to an ObjectId by ExtenderEReportingBookReportType.Id,
                // and the cast reaches the id-keyed indexer of FilteredCollection.
                return ((FilteredCollection<ObjectId, ReportingBookReportType>)this)[ExtenderEReportingBookReportType.Id(enumKey)];
            }
        }
        #endregion

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingBookReportType;
        }

        #region CreateMember

        internal override ReportingBookReportType CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // Rebuilds the id from the text of the row's id column. Only an object the factory
            // returns not yet valid is filled from the row.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var obj = Repository.Factory.CreateReportingBookReportType(id);
            if ((obj != null) && (!obj.IsValid))
            {
                obj.InitObjectData(data, loadingType);
            }

            return obj;
        }

        #endregion


        internal override bool IsStandardRefresh
        {
            get { return false; }
        }


        #region Add

        public ReportingBookReportType Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Throws CollectionIsReadOnlyException when read-only. Returns null, adding nothing, when
        /// the factory yields null or an already valid object.
        /// </summary>
        public ReportingBookReportType Add(ObjectId id)
        {
            ReportingBookReportType member = null;
            if (!IsReadOnly)
            {
                var obj = Repository.Factory.CreateReportingBookReportType(id);
                if ((obj != null) && (!obj.IsValid))
                {
                    obj.InitNewObject();
                    AddMemberToCollection(obj, true);

                    member = obj;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return member;
        }

        #endregion

        #region On change

        /// <summary>
        /// Skipped when read-only or while a refresh is requested. The id at the id index is cast
        /// directly, so it must already be an ObjectId.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var obj = Repository.Factory.CreateReportingBookReportType(id);
                if ((obj != null) && (!obj.IsValid))
                {
                    obj.InitObjectData(notification);
                    AddMemberToCollection(obj, true);
                }
            }
        }

        #endregion
        
        #region Views factory

        public ReportingBookReportTypesViewFactory ViewFactory
        {
            get
            {
                return new ReportingBookReportTypesViewFactory(this);
            }
        }

        #endregion





        #region ViewFactory
        public sealed class ReportingBookReportTypesViewFactory : CollectionViewFactory<ReportingBookReportTypes, ReportingBookReportType>
        {
            #region Private constructor

            internal ReportingBookReportTypesViewFactory(ReportingBookReportTypes collection)
                : base(collection)
            {
            }

            #endregion

            #region CreateFilteredView

            /// <summary>
            /// A null filter throws via ArgumentValidator. Otherwise the result is a new read-only
            /// collection initialized from this one, with the filter's text added to its custom
            /// filters, or null if the factory gives none.
            /// </summary>
            public ReportingBookReportTypes CreateFilteredView(SelectionFilter filter)
            {
                ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);
                var collection = Collection.Repository.Factory.CreateReportingBookReportTypes(null, true);
                if (collection != null)
                {
                    collection.Init(Collection);
                    collection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    collection.IsReadOnly = true;
                }

                return collection;
            }
            #endregion
        }
        #endregion
    }
}
