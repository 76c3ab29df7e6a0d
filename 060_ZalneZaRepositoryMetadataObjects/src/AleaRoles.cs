using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
    #region Class AleaRoles
    /// <summary>
    /// Collection of AleaRole members with lookup by name. Name matching ignores case and spaces in
    /// the requested name.
    /// </summary>
    public class AleaRoles : DataCollectionBase<AleaRole>
    {

        #region Static methods

        /// <summary>
        /// Returns the role with the given id, or null when the id is null or empty. The cache is
        /// tried first, for the repository user of this registration. Only on a miss is a one-id
        /// collection selected.
        /// </summary>
        internal static AleaRole GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                AleaRole aleaRole;
                UserDescriptor ud = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible<AleaRole>(ud, id, out aleaRole, checkTypeConsistency)) { return aleaRole; }

                AleaRoles aleaRoles = repository.Factory.CreateAleaRoles(null, true);
                if (aleaRoles != null)
                {
                    aleaRoles.Init(id);
                    // Takes the single member of a collection initialised with exactly one id. If
                    // the factory yields no collection, the method falls through to null.
                    return aleaRoles.GetOnlyOne();
                }
            }
            return null;
        }

        #endregion Static methods

        #region Constructor

        protected internal AleaRoles(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion Constructor

        #region Public indexers

        /// <summary>
        /// Whether a missing name throws or yields null depends on
        /// Repository.IndexerThrowsException. Callers must handle both outcomes.
        /// </summary>
        public AleaRole this[string memberName]
        {
            get
            {
                AleaRole member = this.Name(memberName);
                if ((member == null) && (this.Repository.IndexerThrowsException))
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), this.GetObjectType(), memberName);
                }
                return member;
            }
        }

        #endregion Public indexers

        #region Public methods

        /// <summary>
        /// Determines whether the collection contains an element with the specified name.
        /// </summary>
        /// <param name="name">Specified name.</param>
        /// <returns>True if the collection contains an element with the specified name. Otherwise, false.</returns>
        public bool ContainsName(string name)
        {
            return this.Name(name) != null;
        }
        /// <summary>
        /// Gets the element from the collection if an element with the specified name exists.
        /// </summary>
        /// <param name="name">Specified name.</param>
        /// <param name="item">When the method returns, contains the element with the specified name of the collection. Out-of-range number if the element with the specified name does not exist in the collection.</param>
        /// <returns>True if the collection contains an element with the specified name. Otherwise, false.</returns>
        public bool TryGet(string name, out AleaRole item)
        {
            item = this.Name(name);
            return item != null;
        }
        /// <summary>
        /// Gets the element from the collection if an element with the specified name exists. Otherwise the method returns null.
        /// </summary>
        /// <param name="name">Specified name.</param>
        /// <returns>Element with the specified name. Otherwise, null.</returns>
        public AleaRole TryGet(string name)
        {
            return this.Name(name);
        }
        #endregion Public methods

        #region Invokers

        /// <summary>
        /// Returns the first member whose name matches, or null. A null name yields null, and
        /// members with a null name are skipped.
        /// </summary>
        private AleaRole Name(string membername)
        {
            if (membername == null) { return null; }

            // The scan is linear and stops at the first match. When names collide after case or
            // space folding, collection order decides which member is returned.
            foreach (AleaRole member in this)
            {
                // Both sides are upper-cased with the current culture, so results can differ
                // between cultures.
                if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return member;
                }
                // match also when the requested name differs only by spaces
                else if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.Replace(" ", "").ToUpper()))
                {
                    return member;
                }
            }

            return null;
        }
        #endregion Invokers

        #region Internal methods

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.AleaRole;
        }
		
        internal override AleaRole CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // Builds a member from a loaded data row. The id is read from the column at
            // IdProperty.Index and converted through ToString, so a null value in that column
            // throws.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            AleaRole member = Repository.Factory.CreateAleaRole(id);
            // A member the factory hands back already valid keeps its current data, and the row is
            // ignored. Only an invalid instance is filled from the row.
            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }
            return member;
        }
		
		#endregion Internal methods

        #region Public methods

        public AleaRole Add()
        {
            return Add(ObjectId.NewId());
        }
		
        /// <summary>
        /// Creates a new member under the given id. A read-only collection throws instead.
        /// </summary>
        public AleaRole Add(ObjectId id)
        {
            AleaRole newMember = null;

            if (!IsReadOnly)
            {
                AleaRole member = Repository.Factory.CreateAleaRole(id);
                // When the factory returns null or an already valid object, nothing is added and
                // the method returns null.
                if (member != null && !member.IsValid)
                {
                    member.InitNewObject();
                    // The parent Alea is assigned only when the owner is an Alea. Under any other
                    // owner the new role has no parent set.
                    if (ParentObject is Alea)
                    {
                        member.Alea = (Alea)ParentObject;
                    }
                    AddMemberToCollection(member);
                    newMember = member;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), this.GetObjectType());
            }
            return newMember;
        }

        /// <summary>
        /// Adds a member announced by an insert notification. Read-only collections and collections
        /// waiting for a refresh are skipped, because the refresh reloads them.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && (!IsRefreshRequested))
            {
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                AleaRole member = Repository.Factory.CreateAleaRole(id);
                if (member != null && !member.IsValid)
                {
                    member.InitObjectData(notification);
                    AddMemberToCollection(member);
                }
            }
        }

        #endregion Public methods


        #region View Factory

        public sealed class AleaRolesViewFactory : CollectionViewFactory<AleaRoles, AleaRole>
        {
            internal AleaRolesViewFactory(AleaRoles collection) : base(collection)
            {
            }
            /// <summary>
            /// Returns a read-only view over this collection with the filter's text added as a
            /// custom filter. Add and AddMany on the view throw. A null filter is rejected.
            /// </summary>
            public AleaRoles CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);
                AleaRoles filteredView = this.Collection.Repository.Factory.CreateAleaRoles(null, true);
                if (filteredView != null)
                {
                    filteredView.Init(this.Collection);
                    filteredView.SelectionSettings.CustomFilters.Add(filter.ToString());
                    filteredView.IsReadOnly = true;
                }
                return filteredView;
            }
        }

        /// <summary>
        /// Each read of this property creates a new factory bound to this collection.
        /// </summary>
        public AleaRolesViewFactory ViewFactory { get { return new AleaRolesViewFactory(this); } }
        #endregion

        #region Bulk operations

        /// <summary>
        /// Creates a bulk operation instance that can by used for creating many new dependent objects at once.
        /// </summary>
        public AleaRoleBulk CreateBulk()
        {
            // The parent id is supplied through a lambda, so it is read when the bulk calls it
            // rather than when the bulk is created.
            return new AleaRoleBulk(1, () => { return this.ParentObject.Id; });
        }
        /// <summary>
        /// Creates list of new dependent objects based on the specified bulk.
        /// </summary>
        public void AddMany(AleaRoleBulk bulk)
        {
            if (!IsReadOnly)
            {
                GeneralBulk genericBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                List<ArrayList> newObjects = genericBulk.Execute(GetObjectType());
                // Only rows that BelongsToCollection accepts become members here. Rows for other
                // parents are still created by the bulk, but they are not added to this
                // collection.
                this.CreateMembers(from data in newObjects where BelongsToCollection(data) select data, DataLoadingType.None);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), this.GetObjectType());
            }
        }
        /// <summary>
        /// Creates a bulk operation instance that can by used for bulk loading of the dependent objects.
        /// </summary>
        public IBulkGeneralLoad<AleaRoles> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.None, DataReturnType returnType = DataReturnType.ExceptNotUnique)
        {
            return new AleaRolesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }
        /// <summary>
        /// Creates a bulk operation instance that can by used for bulk loading object of type other than the parent object.
        /// </summary>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.None, DataReturnType returnType = DataReturnType.ExceptNotUnique)
        {
            return new AleaRolesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }
        sealed private class AleaRolesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<AleaRoles>
        {
            private readonly AleaRoles _collection;
            internal AleaRolesBulkLoadFactory(BulkLoadType bulkLoadType, AleaRoles collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.AleaRole, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }
            public override void Load()
            {
                this.LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.AleaRole.PropertiesOwner);
            }
            public AleaRoles LoadToCollection()
            {
                AleaRoles collection = this.Repository.Factory.CreateAleaRoles(null, true);
                // Loads into a new collection instead of this one. The extra true argument is
                // passed to LoadBulkData.
                this.LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.AleaRole.PropertiesOwner, true);
                return collection;
            }
        }
        #endregion
    }
    #endregion Class AleaRoles

}
