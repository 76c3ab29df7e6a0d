/*
 * Collection of SsoManualUserRole objects, the entries whose parent can be either an SsoManualUser
 * or an SsoRole. GetOrSelect checks the cache before selecting by id, and CreateMember and
 * OnObjectAdded build members through the repository factory. Filtered views are read-only
 * collections with one extra custom filter. Add sets the parent reference that matches the runtime
 * type of ParentObject, and the bulk from CreateBulk gets no parent-id lambda.
 */
#region Using Directives

using System;
using System.Collections;
using System.Linq;

using ZalneZa.Common;
using ZalneZa.Common.Validation;

using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

#endregion

// Resharper disable ConvertToAutoProperty
// Resharper disable ConvertToConstant
// Resharper disable ConvertToLambdaExpression
// Resharper disable ConvertClosureToMethodGroup
// Resharper disable RedundantStringFormatCall
// Resharper disable DoNotCallOverridableMethodsInConstructor
// Resharper disable DelegateSubtraction
// Resharper disable UnusedMember.Global
// Resharper disable RedundantArgumentDefaultValue
// Resharper disable RedundantToStringCall
// Resharper disable NotResolvedInText
// Resharper disable RedundantCast
// Resharper disable InconsistentNaming
// Resharper disable UnusedVariable
// Resharper disable PartialTypeWithSinglePart
// Resharper disable RedundantUsingDirective
// Resharper disable RedundantExplicitArrayCreation
// Resharper disable CollectionNeverUpdated.Local
// Resharper disable SuggestUseVarKeywordEvident

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Class representing a collection of <seealso cref="SsoManualUserRole"/> objects.
    /// 
    /// Manual SSO user role.
    /// </summary>
    public class SsoManualUserRoles : DataCollectionBase<SsoManualUserRole>
    {
        #region GetOrSelect

        /// <summary>
        /// A null or empty id gives null. A member visible in the cache to this registration's
        /// repository user is returned directly. Otherwise a parentless collection selects the id,
        /// and its single member is returned. If the factory yields no collection, the result is
        /// null.
        /// </summary>
        internal static SsoManualUserRole GetOrSelect(Repository repository,
            ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                SsoManualUserRole result;
                var repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(repositoryUser, id, out result, checkTypeConsistency))
                {
                    return result;
                }
                var newData = repository.Factory.CreateSsoManualUserRoles(null, true);
                if (newData != null)
                {
                    newData.Init(id);
                    return newData.GetOnlyOne();
                }
            }
            return null;
        }

        #endregion // GetOrSelect

        #region Constructors

        #region SsoManualUserRoles(DataObjectBase parent)

        protected internal SsoManualUserRoles(DataObjectBase parent) : base(parent)
        {
            // does nothing
        }

        #endregion // Constructors

        #endregion // Constructors

        #region Internal Methods

        #region GetObjectType()

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.SsoManualUserRole;
        }
        #endregion // GetObjectType()

        #region CreateMember

        internal override SsoManualUserRole CreateMember(ArrayList data,
            DataLoadingType loadingType)
        {
            // The id is taken from the row at the Id property's index. Row data is applied only to
            // an object that is not yet valid, so an already loaded role keeps its data.
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var newObj = Repository.Factory.CreateSsoManualUserRole(id);
            if (newObj != null && !newObj.IsValid)
            {
                newObj.InitObjectData(data, loadingType);
            }
            return newObj;
        }
        #endregion // CreateMember

        #endregion // Internal Methods

        #region Public Methods

        #region Add()

        public SsoManualUserRole Add()
        {
            // Delegates to Add(id) with a newly generated id.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Throws CollectionIsReadOnlyException on read-only collections. Returns null without
        /// adding anything when the factory returns null or an already valid object.
        /// </summary>
        public SsoManualUserRole Add(ObjectId id)
        {
            SsoManualUserRole result = null;
            if (!IsReadOnly)
            {
                var newObj = Repository.Factory.CreateSsoManualUserRole(id);
                if (newObj != null && !newObj.IsValid)
                {
                    newObj.InitNewObject();
                    #region Parent
                    // The two type checks run independently. An is-test on null is false, so a
                    // null ParentObject, or a parent of neither type, leaves both references unset
                    // and still adds the member. Unlike the property-value collection, this never
                    // reads ParentObject.Id directly.
                    if (ParentObject is SsoManualUser) newObj.SsoManualUser = (SsoManualUser)ParentObject;
                    if (ParentObject is SsoRole) newObj.SsoRole = (SsoRole)ParentObject;
                    #endregion // Parent
                    AddMemberToCollection(newObj, true);
                    result = newObj;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
            return result;
        }

        #endregion Add()

        #region OnObjectAdded

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            #region Children

            // Skipped while the collection is read-only or a refresh is pending. A notification
            // for an id whose object is already valid adds no second member.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var newObj = Repository.Factory.CreateSsoManualUserRole(id);
                if (newObj != null && !newObj.IsValid)
                {
                    newObj.InitObjectData(notification);
                    AddMemberToCollection(newObj, true);
                }
            }
            #endregion // Children
        }
        #endregion // OnObjectAdded

        #region ViewFactory

        public SsoManualUserRolesViewFactory ViewFactory
        {
            get
            {
                // A new view factory is created on every read.
                return new SsoManualUserRolesViewFactory(this);
            }
        }

        #region SsoManualUserRolesViewFactory()

        public sealed class SsoManualUserRolesViewFactory :
            CollectionViewFactory<SsoManualUserRoles, SsoManualUserRole>
        {
            internal SsoManualUserRolesViewFactory(SsoManualUserRoles collection) : base(collection)
            {
                // does nothing
            }

            /// <summary>
            /// Rejects a null filter. The view starts from this collection, adds the filter's
            /// string form to its custom filters, and is read-only, so Add and AddMany on it throw.
            /// A null factory result is returned as null.
            /// </summary>
            public SsoManualUserRoles CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                var filteredObj = Collection.Repository.Factory.CreateSsoManualUserRoles(null, true);
                if (filteredObj != null)
                {
                    filteredObj.Init(Collection);
                    filteredObj.SelectionSettings.CustomFilters.Add(filter.ToString());
                    filteredObj.IsReadOnly = true;
                }
                return filteredObj;
            }
        }
        #endregion // SsoManualUserRolesViewFactory()

        #endregion // ViewFactory

        #region CreateBulk()

        public SsoManualUserRoleBulk CreateBulk()
        {
            // Passes -1 and a null parent-id lambda, where the property-value collection passes
            // the IDCombAuthObj ordinal index and a lambda for the parent's Id. This matches a
            // role having two possible parent types, as seen in Add.
            return new SsoManualUserRoleBulk(-1, null);
        }

        #endregion // CreateBulk()

        #region AddMany()

        /// <summary>
        /// Throws on a read-only collection. Otherwise the bulk is executed, and only rows accepted
        /// by BelongsToCollection become lazily loaded members.
        /// </summary>
        public void AddMany(SsoManualUserRoleBulk bulk)
        {
            if (!IsReadOnly)
            {
                var bulkObj = Repository.BulkFactory.FromBulkCollection(bulk);
                var result = bulkObj.Execute(GetObjectType());

                CreateMembers(result.Where(BelongsToCollection), DataLoadingType.Lazy);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        #endregion // AddMany()

        #region CreateBulkLoad

        #region BulkLoadMembersFactory

        /// <summary>
        /// Load fills this collection through its BulkLoadingCollectionAccess, while
        /// LoadToCollection fills and returns a new parentless collection. Both use this
        /// collection's selection settings.
        /// </summary>
        private sealed class SsoManualUserRolesBulkLoadFactory :
            BulkLoadFactory, IBulkGeneralLoad<SsoManualUserRoles>
        {
            private readonly SsoManualUserRoles _collection;

            internal SsoManualUserRolesBulkLoadFactory(BulkLoadType bulkLoadType,
                SsoManualUserRoles collection, DataLoadingType loadingType, DataReturnType returnType) :
                base(bulkLoadType, collection.Repository, ObjectDescriptors.SsoManualUserRole,
                    collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess,
                    ObjectDescriptors.SsoManualUserRole.PropertiesOwner, false);
            }

            public SsoManualUserRoles LoadToCollection()
            {
                var resultCollection = Repository.Factory.CreateSsoManualUserRoles(null, true);
                LoadBulkData(resultCollection.BulkLoadingCollectionAccess,
                    ObjectDescriptors.SsoManualUserRole.PropertiesOwner, true);

                return resultCollection;
            }
        }

        #endregion // BulkLoadMembersFactory

        /// <summary>
        /// The two factory methods differ only in BulkLoadType: General here, and ForLoading in
        /// CreateBulkForCollectionLoading. Both default to lazy loading that returns ids.
        /// </summary>
        public IBulkGeneralLoad<SsoManualUserRoles> CreateBulkLoad(
            DataLoadingType loadingType = DataLoadingType.Lazy, DataReturnType returnType = DataReturnType.Id)
        {
            return new SsoManualUserRolesBulkLoadFactory(BulkLoadType.General, this,
                loadingType, returnType);
        }

        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Lazy,
            DataReturnType returnType = DataReturnType.Id)
        {
            return new SsoManualUserRolesBulkLoadFactory(BulkLoadType.ForLoading, this,
                loadingType, returnType);
        }

        #endregion // CreateBulkLoad

        #endregion // Public Methods
    }
}
