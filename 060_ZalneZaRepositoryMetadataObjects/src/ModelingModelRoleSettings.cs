/*
 * Holds the role settings that belong to one parent object and handles lookup, creation, filtered
 * views and bulk operations. GetOrSelect first asks the repository cache for a visible object;
 * otherwise it builds a one-member collection from the id and returns that member. Add creates an
 * object through the factory, initialises it, points its IDRole at the collection's parent and
 * adds it. OnObjectAdded does the same for objects announced by insert notifications unless the
 * collection is read-only or awaiting refresh. Bulk creation and loading go through GeneralBulk
 * and the nested BulkLoadFactory.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using System.Linq;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Metadata.Objects.View;

    public class ModelingModelRoleSettings : DataCollectionBase<ModelingModelRoleSetting>
    {
        /// <summary>
        /// A null or empty id returns null without touching the cache. Visibility is checked for
        /// the user tied to the repository registration, and checkTypeConsistency is passed to the
        /// cache unchanged. A null factory result also yields null.
        /// </summary>
        internal static ModelingModelRoleSetting GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
            {
                ModelingModelRoleSetting objFromCache;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible<ModelingModelRoleSetting>(user, id, out objFromCache, checkTypeConsistency))
                {
                    return objFromCache;
                }
                else
                {
                    var collWithOne = repository.Factory.CreateModelingModelRoleSettings(null, true);
                    if (collWithOne != null)
                    {
                        collWithOne.Init(id);
                        return collWithOne.GetOnlyOne();
                    }
                }
            }

            return null;
        }

        protected internal ModelingModelRoleSettings(DataObjectBase parent)
            : base(parent)
        { }

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ModelingModelRoleSetting;
        }

        internal override ModelingModelRoleSetting CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
        {

			// The id is rebuilt from the string form of the Id slot in the raw row.
			ZalneZa.Common.ObjectId memberId = new ZalneZa.Common.ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

            ModelingModelRoleSetting member = this.Repository.Factory.CreateModelingModelRoleSetting(memberId);
        
            // Only a member that is not yet valid receives the row data, so an already valid
            // object from the factory keeps its current data.
            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }

            return member;
        }

        public ModelingModelRoleSetting Add()
        {
            return this.Add(ZalneZa.Common.ObjectId.NewId());
        }

        public ModelingModelRoleSetting Add(ZalneZa.Common.ObjectId id)
        {
            ModelingModelRoleSetting member = null;

            if (!this.IsReadOnly)
            {
                ModelingModelRoleSetting newMember = this.Repository.Factory.CreateModelingModelRoleSetting(id);
            
                // If the factory returns null or an already valid object, nothing is added and
                // null is returned; only a read-only collection throws.
                if (newMember != null && !newMember.IsValid)
                {
                    newMember.InitNewObject();

            // Assigning IDRole also runs the member's parent-change handling, which ties the new
            // setting to the role that owns this collection.
            newMember.IDRole = this.ParentObject.Id;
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
                // Here the id is cast directly from the notification data, whereas CreateMember
                // parses the string form of its row.
                ZalneZa.Common.ObjectId memberId = (ZalneZa.Common.ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

                ModelingModelRoleSetting member = this.Repository.Factory.CreateModelingModelRoleSetting(memberId);

                if (member != null && !member.IsValid)
                {
                    member.InitObjectData(notification);

                    this.AddMemberToCollection(member);
                }
            }
        }
        
      
        public sealed class ModelingModelRoleSettingsViewFactory : CollectionViewFactory<ModelingModelRoleSettings, ModelingModelRoleSetting>
        {
            internal ModelingModelRoleSettingsViewFactory(ModelingModelRoleSettings collection)
                : base(collection)
            { }

            /// <summary>
            /// Returns a new read-only collection initialised from the source, with the filter's
            /// string form added as a custom filter. A null filter is rejected by
            /// ArgumentValidator, and a null factory result is returned as is.
            /// </summary>
            public ModelingModelRoleSettings CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                ModelingModelRoleSettings view = Collection.Repository.Factory.CreateModelingModelRoleSettings(null, true);
                if (view != null)
                {
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }

                return view;        
            }
      }

        public ModelingModelRoleSettingsViewFactory ViewFactory
        {
            get {  return new ModelingModelRoleSettingsViewFactory(this); }
        }

        public ModelingModelRoleSettingBulk CreateBulk()
        {
            // The parent id is supplied as a delegate, so it is read only when the bulk calls it,
            // not at the moment the bulk is created.
            return new ModelingModelRoleSettingBulk(1, () => ParentObject.Id);
        }

        public void AddMany(ModelingModelRoleSettingBulk bulk)
        {
            if (!this.IsReadOnly)
            {
                GeneralBulk generalBulk = this.Repository.BulkFactory.FromBulkCollection(bulk);
                var data = generalBulk.Execute(GetObjectType());

    // Only executed rows that pass BelongsToCollection become members; other returned rows are not
    // added here.
    CreateMembers(data.Where(BelongsToCollection), DataLoadingType.NotSpecified);
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(), GetObjectType());
            }
        }

    
        /// <summary>
        /// Load fills the owning collection. LoadToCollection instead fills a fresh collection from
        /// the factory, passing true as the extra LoadBulkData argument, and returns it.
        /// </summary>
        private sealed class ModelingModelRoleSettingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ModelingModelRoleSettings>
        {
            private readonly ModelingModelRoleSettings _collection;
        
            internal ModelingModelRoleSettingsBulkLoadFactory(BulkLoadType bulkLoadType, ModelingModelRoleSettings collection, DataLoadingType loadingType, DataReturnType returnType)
                    : base(bulkLoadType, collection.Repository, ObjectDescriptors.ModelingModelRoleSetting, collection.SelectionSettings, loadingType, returnType)
            {
                this._collection = collection;
            }

            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ModelingModelRoleSetting.PropertiesOwner);
            }

            public ModelingModelRoleSettings LoadToCollection()
            {
                ModelingModelRoleSettings collection = Repository.Factory.CreateModelingModelRoleSettings(null, true);

                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ModelingModelRoleSetting.PropertiesOwner, true);

                return collection;
            }
  }
              
        /// <summary>
        /// CreateBulkLoad and CreateBulkForCollectionLoading build the same factory and differ only
        /// in the BulkLoadType they pass.
        /// </summary>
        public IBulkGeneralLoad<ModelingModelRoleSettings> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.NotSpecified, DataReturnType returnType = DataReturnType.FullCollection)
        {
            return new ModelingModelRoleSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }
        
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.NotSpecified, DataReturnType returnType = DataReturnType.FullCollection)
        {
            return new ModelingModelRoleSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }
    
    }

}
