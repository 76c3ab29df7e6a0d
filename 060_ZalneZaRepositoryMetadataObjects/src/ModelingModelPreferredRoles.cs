using System;
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// The collection of <see cref="ModelingModelPreferredRole"/> objects.
	/// </summary>
	/// <seealso cref="ModelingModelPreferredRole"/>
	public class ModelingModelPreferredRoles : DataCollectionBase<ModelingModelPreferredRole>
	{
        #region Instance factory

        /// <summary>
        /// Returns the cached object when visible to the repository user, else loads it by ID; an
        /// empty ID or a failed load yields null.
        /// </summary>
        internal static ModelingModelPreferredRole GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ModelingModelPreferredRole onlyOne;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // The cache is tried first to avoid a repository round trip; checkTypeConsistency
                // is passed through to the cache lookup.
                if (repository.Cache.GetObjectIfVisible<ModelingModelPreferredRole>(user, id, out onlyOne, checkTypeConsistency))
                {
                    return onlyOne;
                }

                // A parentless collection is built just to load this one ID.
                ModelingModelPreferredRoles collection = repository.Factory.CreateModelingModelPreferredRoles(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    // The collection is initialised with a single ID, so GetOnlyOne returns that
                    // object or nothing.
                    return collection.GetOnlyOne();
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <remarks>
        /// This constructor should be used by Repository Factory only.
        /// </remarks>
        protected internal ModelingModelPreferredRoles(DataObjectBase parent) : base(parent)
		{
		}

        /// <summary>
        /// See the base method for more information.
        /// </summary>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ModelingModelPreferredRole;
        }

        /// <summary>
        /// See the base method for more information.
        /// </summary>
        internal override ModelingModelPreferredRole CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The ID is read from the fixed ID column of the row and rebuilt from its string form.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            ModelingModelPreferredRole member = this.Repository.Factory.CreateModelingModelPreferredRole(id);
            // Only a fresh, not yet valid instance is filled, so an object the factory returns
            // already loaded keeps its data.
            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }
            return member;
        }

        /// <summary>
        /// Adds a new object to the current collection. 
        /// </summary>
        /// <returns>The added object.</returns>
        /// <exception cref="CollectionIsReadOnlyException">The current collection has been loaded as read-only.</exception>
        /// <remarks>
        /// The calling object must be checked out before the method is called.
        /// Collection is extended and added object returned after all specified initializations have been completed.
        /// New object is empty, may be properly defined by the <see cref="ModelingModelPreferredRole"/> class properties;
        /// otherwise, <see cref="DataObjectBase.Checkin()"/> method will fail.
        /// </remarks>
        public ModelingModelPreferredRole Add() 
        {
			// A fresh ID is generated for each new link.
			return Add(ObjectId.NewId());
		}

        /// <summary>
        /// Adds a new object to the current collection. 
        /// </summary>
        /// <param name="id">The <see cref="ObjectId"/> to use for the new object.</param>
        /// <returns>The added object.</returns>
        /// <exception cref="CollectionIsReadOnlyException">The current collection has been loaded as read-only.</exception>
        /// <remarks>
        /// The calling object must be checked out before the method is called.
        /// Collection is extended and added object returned after all specified initializations have been completed.
        /// New object is empty, may be properly defined by the <see cref="ModelingModelPreferredRole"/> class properties;
        /// otherwise, <see cref="DataObjectBase.Checkin()"/> method will fail.
        /// </remarks>
        public ModelingModelPreferredRole Add(ObjectId id)
        {
            ModelingModelPreferredRole member = null; 
            if (!this.IsReadOnly)
            {
                ModelingModelPreferredRole role = this.Repository.Factory.CreateModelingModelPreferredRole(id);
                // If the factory returns null or an already valid object, nothing is added and
                // null is returned.
                if (role != null && !role.IsValid)
                {
                    role.InitNewObject();

                    // Inside a model's collection the new link is tied to that model, which also
                    // sets its parent; elsewhere the reference stays empty.
                    if (this.ParentObject is ModelingModel)
                        role.ModelingModel = (ModelingModel) this.ParentObject;

                    // The member is added only after initialisation and parent assignment.
                    this.AddMemberToCollection(role, true);
                    member = role;
                }
            }
			else
			{
				// Read-only collections, such as filtered views, reject additions.
				throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
			}
            return member;
        }

        /// <summary>
        /// Handles an ObjectAdded notification. See the base method for more information.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Read-only views and collections awaiting refresh ignore the notification; a refresh
            // reloads them.
            if (!this.IsReadOnly && !this.IsRefreshRequested)
            {
                // The notification carries the new ID at the same column index as loaded rows.
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                ModelingModelPreferredRole member = this.Repository.Factory.CreateModelingModelPreferredRole(id);
                // Objects that are already valid are not added again.
                if (member != null && !member.IsValid)
                {
                    member.InitObjectData(notification);
                    this.AddMemberToCollection(member, true);
                }
            }
        }

        #region Views

        /// <summary>
        /// Gets a factory that creates filterable views of the current collection.
        /// </summary>
        public ModelingModelPreferredRolesViewFactory ViewFactory
        {
            // A new factory is returned on each read, wrapping this collection.
            get { return new ModelingModelPreferredRolesViewFactory(this); }
        }

		#region Filterable view

        /// <summary>
        /// Represents a filterable collection view factory for the <see cref="ModelingModelPreferredRoles"/>.
        /// </summary>
        /// <seealso cref="ViewFactoryBase"/>
        public sealed class ModelingModelPreferredRolesViewFactory : CollectionViewFactory<ModelingModelPreferredRoles, ModelingModelPreferredRole>
        {
            internal ModelingModelPreferredRolesViewFactory(ModelingModelPreferredRoles collection) : base(collection) {}

            /// <summary>
            /// Creates a filterable collection view.
            /// </summary>
            /// <param name="filter">The selection filter used to filter the collection view.</param>
            /// <returns>The <see cref="ModelingModelPreferredRoles"/> object containing the filtered content.</returns>
            /// <exception cref="ZalneZa.Common.Validation.ArgumentException">the filter is <b>null</b>.</exception> 
            public ModelingModelPreferredRoles CreateFilteredView(SelectionFilter filter)
            {
                // A null filter throws before any view is built.
                ArgumentValidator.IsNotNull("filter", filter);
              
                // Views are parentless collections based on the source.
                ModelingModelPreferredRoles view = this.Collection.Repository.Factory.CreateModelingModelPreferredRoles(null, true);
                if (view != null)
                {
                    view.Init(this.Collection);
                    // The filter is stored as its string form among the custom filters.
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Views are read-only, so Add and AddMany on them throw.
                    view.IsReadOnly = true;
                }
                return view;
            }
        }
        #endregion

        #endregion

        #region Bulk support

        #region Load

        /// <summary>
        /// Represents a bulk load factory for the <see cref="ModelingModelPreferredRoles"/>, 
        /// </summary>
        /// <seealso cref="BulkLoadFactory"/>
        private sealed class ModelingModelPreferredRolesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ModelingModelPreferredRoles>
        {
            private readonly ModelingModelPreferredRoles _collection;

            internal ModelingModelPreferredRolesBulkLoadFactory(BulkLoadType bulkLoadType, ModelingModelPreferredRoles collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ModelingModelPreferredRole, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // Loads into the collection that created the factory.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ModelingModelPreferredRole.PropertiesOwner);
            }

            public ModelingModelPreferredRoles LoadToCollection()
            {
                // LoadToCollection loads into a new parentless collection and leaves the source
                // collection untouched.
                ModelingModelPreferredRoles collection = this.Repository.Factory.CreateModelingModelPreferredRoles(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ModelingModelPreferredRole.PropertiesOwner, true);
                return collection;
            }
        }
        #endregion

        /// <summary>
        /// Creates an instance of the <see cref="ModelingModelPreferredRoleBulk"/> class. 
        /// </summary>
        /// <returns>An instance of bulk insert factory class.</returns>
        public ModelingModelPreferredRoleBulk CreateBulk()
        {
            // The parent ID is read lazily when the bulk needs it, so a parentless collection
            // fails only at that point.
            return new ModelingModelPreferredRoleBulk(1, () => this.ParentObject.Id);
        }

        /// <summary>
        /// Adds objects defined by the bulk to the current collection.
        /// </summary>
        /// <param name="bulk">The <see cref="ModelingModelPreferredRoleBulk"/> that determines objects to add to the current collection.</param>
        /// <exception cref="CollectionIsReadOnlyException">The current collection has been loaded as read-only.</exception>
        public void AddMany(ModelingModelPreferredRoleBulk bulk)
        {
            if (!this.IsReadOnly)
            {
                GeneralBulk generalBulk = this.Repository.BulkFactory.FromBulkCollection<ModelingModelPreferredRole>(bulk);
                // The bulk is executed in the store before members are created locally.
                var members = generalBulk.Execute(this.GetObjectType());
                // Only executed objects that belong to this collection become members; the rest
                // are not added here.
                this.CreateMembers(members.Where(this.BelongsToCollection));
            }
			else
			{
				throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
			}
        }

        /// <summary>
        /// Creates an instance of the bulk load for this data collection.  
        /// </summary>
        /// <param name="loadingType">Determines work mode of the collection which is loaded in the bulk.</param>
        /// <param name="returnType">Determines how the selection is to be performed. Cached mode will return ids of all the objects currently in the repository metadata cache.</param>
        /// <returns>An instance of the bulk load factory which implements the <see cref="ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadFactory"/> class.</returns>
        public IBulkGeneralLoad<ModelingModelPreferredRoles> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.NotLoadedIfIdentified, DataReturnType returnType = DataReturnType.NotCachedOrModified)
        {
            // A general bulk load fills this collection itself.
            return new ModelingModelPreferredRolesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates an instance of the bulk load for this data collection.  
        /// The returned read-only collection contains all loaded objects and is stored only temporarily in the internal metadata cache to boost performance. 
        /// Use it for passive view purposes.
        /// </summary>
        /// <param name="loadingType">Determines work mode of the collection which is loaded in the bulk.</param>
        /// <param name="returnType">Determines how the selection is to be performed. Cached mode will return ids of all the objects currently in the repository metadata cache.</param>
        /// <returns>An instance of the bulk load factory which implements the <see cref="ZalneZa.Repository.Metadata.Objects.Bulk.IBulkCollectionLoad"/> interface.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.NotLoadedIfIdentified, DataReturnType returnType = DataReturnType.NotCachedOrModified)
        {
            // The loading variant is created the same way with BulkLoadType.ForLoading; its result
            // is the read-only, temporarily cached collection described above.
            return new ModelingModelPreferredRolesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        #endregion

    }
}
