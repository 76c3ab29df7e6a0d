/*
 * Holds the roles that belong to a parent object. It follows the same pattern as the role-settings
 * collection: cache-first GetOrSelect, factory-based Add and OnObjectAdded, filtered read-only
 * views, and bulk creation and loading. It also adds case-insensitive lookup by name. Every
 * name-based accessor goes through the private Name method, so they all share one matching rule.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using System.Collections;
    using System.Linq;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Metadata.Objects.View;

    public class ModelingModelRoles : DataCollectionBase<ModelingModelRole>
    {
        /// <summary>
        /// Null or empty ids return null. Otherwise a visible cached object is used, and failing
        /// that, a one-member collection loaded by id supplies the result.
        /// </summary>
        internal static ModelingModelRole GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
            {
                ModelingModelRole objFromCache;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible<ModelingModelRole>(user, id, out objFromCache, checkTypeConsistency))
                {
                    return objFromCache;
                }
                else
                {
                    var collWithOne = repository.Factory.CreateModelingModelRoles(null, true);
                    if (collWithOne != null)
                    {
                        collWithOne.Init(id);
                        return collWithOne.GetOnlyOne();
                    }
                }
            }

            return null;
        }

        protected internal ModelingModelRoles(DataObjectBase parent)
            : base(parent)
        { }

        /// <summary>
        /// Returns null for an unknown name, unless Repository.IndexerThrowsException is set, in
        /// which case it throws MemberDoesNotExistOrIsNotAccessibleException instead.
        /// </summary>
        public new ModelingModelRole this[string memberName]
        {
            get
            {
                var memb = Name(memberName);
                if (memb == null && Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), this.GetObjectType(), memberName);
                }

                return memb;
            }
        }

        /// <summary>
        /// True when Name finds a match; a null name always gives false.
        /// </summary>
        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

        /// <summary>
        /// Sets item to the match or to null and reports whether a match was found.
        /// </summary>
        public bool TryGet(string name, out ModelingModelRole item)
        {
            item = this.Name(name);

            return item != null;
        }

        public ModelingModelRole TryGet(string name)
        {
            return this.Name(name);
        }
        
        /// <summary>
        /// Scans the members in order and returns the first match; a null name returns null.
        /// </summary>
        private ModelingModelRole Name(string membername)
        {
            if (membername == null)
            {
                return null;
            }

            // Both sides are compared in ToUpper form with no culture argument, so matching
            // follows the current culture. For example, "analyst" matches a member named
            // "ANALYST". Members that are null or have a null Name are skipped, and with duplicate
            // names the first in enumeration order wins.
            return this.FirstOrDefault(member => (member != null) && (member.Name != null) && member.Name.ToUpper().Equals(membername.ToUpper()));
        }
        
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ModelingModelRole;
        }

        internal override ModelingModelRole CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
        {

			// The id is built from the string form of the row's Id slot before the factory is
			// asked for the object.
			ZalneZa.Common.ObjectId memberId = new ZalneZa.Common.ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

            ModelingModelRole member = this.Repository.Factory.CreateModelingModelRole(memberId);
        
            // Only a not-yet-valid member is filled from the row, so an already valid object keeps
            // its data.
            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }

            return member;
        }

        public ModelingModelRole Add()
        {
            return this.Add(ZalneZa.Common.ObjectId.NewId());
        }

        public ModelingModelRole Add(ZalneZa.Common.ObjectId id)
        {
            ModelingModelRole member = null;

            if (!this.IsReadOnly)
            {
                ModelingModelRole newMember = this.Repository.Factory.CreateModelingModelRole(id);
            
                // If the factory returns null or an already valid object, Add returns null and
                // adds nothing.
                if (newMember != null && !newMember.IsValid)
                {
                    newMember.InitNewObject();

// The ModelingModel link is set only when the parent object is a ModelingModel; under any other
// parent the new role is added without that link.
if (this.ParentObject is ModelingModel) { newMember.ModelingModel = (ModelingModel)this.ParentObject; }
                    this.AddMemberToCollection(newMember);
                    member = newMember;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(), GetObjectType());
            }

            return member;
        }

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Read-only views and collections waiting for a refresh ignore insert notifications.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ZalneZa.Common.ObjectId memberId = (ZalneZa.Common.ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

                ModelingModelRole member = this.Repository.Factory.CreateModelingModelRole(memberId);

                if (member != null && !member.IsValid)
                {
                    member.InitObjectData(notification);

                    this.AddMemberToCollection(member);
                }
            }
        }

        public sealed class ModelingModelRolesViewFactory : CollectionViewFactory<ModelingModelRoles, ModelingModelRole>
        {
            internal ModelingModelRolesViewFactory(ModelingModelRoles collection)
                : base(collection)
            { }

            /// <summary>
            /// Produces a separate read-only collection, initialised from the source, with the
            /// filter's string form added to its custom filters. A null filter is rejected before
            /// anything is created.
            /// </summary>
            public ModelingModelRoles CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                ModelingModelRoles view = Collection.Repository.Factory.CreateModelingModelRoles(null, true);
                if (view != null)
                {
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }

                return view;        
            }
      }

        public ModelingModelRolesViewFactory ViewFactory
        {
            get {  return new ModelingModelRolesViewFactory(this); }
        }

        public ModelingModelRoleBulk CreateBulk()
        {
            // The delegate reads ParentObject.Id when the bulk invokes it, not when the bulk is
            // created.
            return new ModelingModelRoleBulk(1, () => ParentObject.Id);
        }

        public void AddMany(ModelingModelRoleBulk bulk)
        {
            if (!this.IsReadOnly)
            {
                GeneralBulk generalBulk = this.Repository.BulkFactory.FromBulkCollection(bulk);
                var data = generalBulk.Execute(GetObjectType());

    // Only rows that pass BelongsToCollection become members of this collection.
    CreateMembers(data.Where(BelongsToCollection), DataLoadingType.NotSpecified);
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(), GetObjectType());
            }
        }

    
        /// <summary>
        /// Load fills the owning collection. LoadToCollection fills and returns a new collection,
        /// passing true as the extra LoadBulkData argument.
        /// </summary>
        private sealed class ModelingModelRolesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ModelingModelRoles>
        {
            private readonly ModelingModelRoles _collection;
        
            internal ModelingModelRolesBulkLoadFactory(BulkLoadType bulkLoadType, ModelingModelRoles collection, DataLoadingType loadingType, DataReturnType returnType)
                    : base(bulkLoadType, collection.Repository, ObjectDescriptors.ModelingModelRole, collection.SelectionSettings, loadingType, returnType)
            {
                this._collection = collection;
            }

            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ModelingModelRole.PropertiesOwner);
            }

            public ModelingModelRoles LoadToCollection()
            {
                ModelingModelRoles collection = Repository.Factory.CreateModelingModelRoles(null, true);

                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ModelingModelRole.PropertiesOwner, true);

                return collection;
            }
  }
              
        public IBulkGeneralLoad<ModelingModelRoles> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.NotSpecified, DataReturnType returnType = DataReturnType.FullCollection)
        {
            return new ModelingModelRolesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }
        
        /// <summary>
        /// Same factory as CreateBulkLoad, but created with BulkLoadType.ForLoading and returned as
        /// IBulkCollectionLoad.
        /// </summary>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.NotSpecified, DataReturnType returnType = DataReturnType.FullCollection)
        {
            return new ModelingModelRolesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }
    
    }

}
