using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.ContentPackages;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Collection of VisualFrameworkRoles.
    /// </summary>
    public class VisualFrameworkRoles : DataCollectionBase<VisualFrameworkRole>
    {
        /// <summary>
        /// Looks up a role by id, checking the repository cache first and only then querying the
        /// store. Returns null for a null or empty id, and also when the factory yields no
        /// collection.
        /// </summary>
        internal static VisualFrameworkRole GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                // The cache check is per user, so an object hidden from this repository user falls
                // through to a fresh query instead of being returned.
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                VisualFrameworkRole itemInCache;
                if (repository.Cache.GetObjectIfVisible(user, id, out itemInCache, checkTypeConsistency))
                {
                    return itemInCache;
                }

                // Cache miss: build a throwaway collection restricted to this single id and take
                // its only member.
                var collection = repository.Factory.CreateVisualFrameworkRoles(null, true);

                if (collection != null)
                {
                    collection.Init(id);

                    var result = collection.GetOnlyOne();

                    return result;
                }
            }

            return null;
        }

        #region Constructor & Cleanup

        /// <summary>
        /// Instantiates a new object of type <see cref="VisualFrameworkRoles"/>.
        /// </summary>
        protected internal VisualFrameworkRoles(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion

        #region Indexer

        /// <summary>
        /// Returns an object of type <see cref="VisualFrameworkRole"/>.
        /// </summary>
        /// <param name="memberName">Name of the member.</param>
        /// <returns><see cref="VisualFrameworkRole"/></returns>
        public VisualFrameworkRole this[string memberName]
        {
            get
            {
                // Name lookup is case-insensitive. A missing name returns null unless the
                // repository is set to throw from indexers.
                var member = this.Name(memberName);
                if (member == null && this.Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), this.GetObjectType(), memberName);
                }
                return member;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Determines whether the collection contains an element with the specified name.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <returns>True if the collection contains an element with the specified name; otherwise, false.</returns>
        public bool ContainsName(string name)
        {
            return this.Name(name) != null;
        }

        /// <summary>
        /// Tries to get the item with the specified name from the collection.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="item">Found item.</param>
        /// <returns>True if the collection contains an element with the specified name; otherwise, false.</returns>
        public bool TryGet(string name, out VisualFrameworkRole item)
        {
            item = this.Name(name);
            return item != null;
        }

        /// <summary>
        /// Tries to get the item with the specified name from the collection.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <returns>Found item if collection contains an element with the specified name; otherwise, null.</returns>
        public VisualFrameworkRole TryGet(string name)
        {
            return this.Name(name);
        }

        #endregion

        #region Incapsulalted Methods

        /// <summary>
        /// Linear scan that returns the first item whose name matches ignoring case. Null names
        /// never match, and a null argument returns null without scanning.
        /// </summary>
        private VisualFrameworkRole Name(string membername)
        {
            if (membername == null)
            {
                return null;
            }

            foreach (var item in this)
            {
                // Both sides are upper-cased with the current culture, so matching follows culture
                // casing rules rather than ordinal comparison. If names differ only by case, the
                // first one in enumeration order wins.
                if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return item;
                }
            }

            return null;
        }

        #endregion

        #region Overriden methods

        /// <summary>
		/// Returns <see cref="VisualFrameworkRole"/> object type.
		/// </summary>
		/// <returns>Object descriptor of the <see cref="VisualFrameworkRole"/> type.</returns>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.VisualFrameworkRole;
        }

		/// <summary>
		/// Creates a <see cref="VisualFrameworkRole"/> collection member object from an array of data and a loading type.
		/// </summary>
		/// <param name="data">Array with the member's data.</param>
		/// <param name="loadingType">Loading type of the member.</param>
		/// <returns>VisualFrameworkRole</returns>
        internal override VisualFrameworkRole CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is read from the slot at the shared Id property index and rebuilt from its
            // string form.
            var id = new ObjectId(data[ZalneZa.Repository.Common.Metadata.ObjectProperties.IdProperty.Index].ToString());

            VisualFrameworkRole result = this.Repository.Factory.CreateVisualFrameworkRole(id);

            // The factory may hand back an object that is already valid. Its data is only
            // initialised when it is not yet valid, so existing state is never overwritten.
            if (result != null && !result.IsValid)
            {
                result.InitObjectData(data, loadingType);
            }

            return result;
        }

        #endregion

        #region Add

        /// <summary>
        /// Adds a new member to the VisualFrameworkRoles collection.
        /// </summary>
        /// <returns>VisualFrameworkRole</returns>
        public VisualFrameworkRole Add()
        {
            // Convenience overload that adds a member under a freshly generated id.
            return this.Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new member to the VisualFrameworkRoles collection.
        /// </summary>
        /// <param name="id">Identifier of the VisualFrameworkRole to add.</param>
        /// <returns>VisualFrameworkRole</returns>
        public VisualFrameworkRole Add(ObjectId id)
        {
            VisualFrameworkRole result = null;

            // Read-only collections, such as filtered views, reject additions with an exception
            // rather than ignoring them.
            if (!this.IsReadOnly)
            {
                var member = this.Repository.Factory.CreateVisualFrameworkRole(id);

                // When the factory returns null or an already-valid object, nothing is added and
                // null is returned, even though the collection is writable.
                if (member != null && !member.IsValid)
                {
                    member.InitNewObject();

					// The back-reference is set only when the owner really is a VisualFramework.
					// Under any other parent the new role has no framework assigned.
					if (this.ParentObject is VisualFramework)
					{
						member.VisualFramework = (VisualFramework)this.ParentObject;
					}

                    AddMemberToCollection(member, true);
                    result = member;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }

            return result;
        }

		/// <summary>
		/// Handles when a new object is added to the repository.
		/// </summary>
		/// <param name="notification">Notification the change.</param>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Repository insert notifications are ignored by read-only views and by collections
            // that are waiting to be refreshed, since the refresh will reload them anyway.
            if (!this.IsReadOnly && !this.IsRefreshRequested)
            {
                // The id here is cast directly from the notification data, whereas CreateMember
                // parses it from a string.
                var id = (ObjectId)notification.Data[ZalneZa.Repository.Common.Metadata.ObjectProperties.IdProperty.Index];

                VisualFrameworkRole member = this.Repository.Factory.CreateVisualFrameworkRole(id);

                if (member != null && !member.IsValid)
                {
                    member.InitObjectData(notification);

                    AddMemberToCollection(member, true);
                }
            }
        }

        #endregion

		#region ViewFactory

		/// <summary>
		/// Object that helps in creation of the views of the <see cref="VisualFrameworkRoles"/> collection.
		/// </summary>
		public VisualFrameworkRolesViewFactory ViewFactory
		{
			get
			{
				// Each access creates a new factory bound to this collection; no state is kept
				// between calls.
				return new VisualFrameworkRolesViewFactory(this);
			}
		}

		/// <summary>
		/// Class that helps in creating the views of the <see cref="VisualFrameworkRoles"/> collection.
		/// </summary>
		public sealed class VisualFrameworkRolesViewFactory : CollectionViewFactory<VisualFrameworkRoles, VisualFrameworkRole>
		{
			internal VisualFrameworkRolesViewFactory(VisualFrameworkRoles collection) : base(collection)
			{
			}

			/// <summary>
			/// Creates a view with a custom filter applied to it.
			/// </summary>
			/// <param name="filter">Custom filter to apply to the view.</param>
			/// <returns>View with filter applied to it.</returns>
			/// <exception cref="ArgumentNullException"><paramref name="filter"/> is null.</exception>
			public VisualFrameworkRoles CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);

				VisualFrameworkRoles resultView = this.Collection.Repository.Factory.CreateVisualFrameworkRoles(null, true);

				if (resultView != null)
				{
					// The view is initialised from the source collection and then narrowed by the
					// filter's string form. It is marked read-only, so Add and AddMany on it will
					// throw.
					resultView.Init(this.Collection);
					resultView.SelectionSettings.CustomFilters.Add(filter.ToString());
					resultView.IsReadOnly = true;
				}

				return resultView;
			}
		}
		#endregion

        #region Bulk Insert VisualFrameworkRole

        /// <summary>
        /// Returns a bulk generator for new VisualFrameworkRoles objects only with the Name property.
        /// </summary>
        public VisualFrameworkRoleBulk CreateBulk()
        {
			// The parent id is passed as a delegate, so it is read when the bulk needs it rather
			// than when the bulk is created.
			return new VisualFrameworkRoleBulk(1, () => this.ParentObject.Id);
        }

        /// <summary>
        /// Adds all the VisualFrameworkRoles from a bulk to the VisualFrameworkRoles collection.
        /// </summary>
        /// <param name="bulk">Bulk with VisualFrameworkRoles to add.</param>
        public void AddMany(VisualFrameworkRoleBulk bulk)
        {
            // Items are inserted through the repository bulk mechanism.
            if (!this.IsReadOnly)
            {
                GeneralBulk generalBulk = this.Repository.BulkFactory.FromBulkCollection(bulk);

                List<ArrayList> bulkResult = generalBulk.Execute(this.GetObjectType());

                // Only the rows that BelongsToCollection accepts become members of this
                // collection; the other inserted rows are left out.
                this.CreateMembers(bulkResult.Where(BelongsToCollection));
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }
        }
        #endregion

        #region Bulk Loads

        #region BulkLoadFactory Implementation

        /// <summary>
        /// Supports two modes: Load fills this collection, while LoadToCollection fills a new,
        /// separate collection.
        /// </summary>
        private sealed class VisualFrameworkRolesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<VisualFrameworkRoles>
        {
            private readonly VisualFrameworkRoles _collection;

            internal VisualFrameworkRolesBulkLoadFactory(BulkLoadType bulkLoadType, VisualFrameworkRoles collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.VisualFrameworkRole, collection.SelectionSettings, loadingType, returnType)
            {
                this._collection = collection;
            }

            public override void Load()
            {
                // The false flag goes with loading into the owning collection; LoadToCollection
                // passes true for its fresh collection.
                base.LoadBulkData(this._collection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkRole.PropertiesOwner, false);
            }

            public VisualFrameworkRoles LoadToCollection()
            {
                // The result collection is created without the source collection, but the
                // selection settings passed to the constructor still decide which rows are loaded.
                var resultCollection = this.Repository.Factory.CreateVisualFrameworkRoles(null, true);

                base.LoadBulkData(resultCollection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkRole.PropertiesOwner, true);

                return resultCollection;
            }
        }

        #endregion

        #region Create Bulk Factory method
        /// <summary>
        /// Returns a new bulk load where VisualFrameworkRoles are directly loaded into the parent collection.
        /// </summary>
        /// <param name="loadingType">Determines if properties are loaded all at once or selectively.</param>
        /// <param name="returnType">Determines if middle objects should be retrieved or not.</param>
        public IBulkGeneralLoad<VisualFrameworkRoles> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.All, DataReturnType returnType = DataReturnType.Single)
        {
            // General mode loads directly into this collection.
            return new VisualFrameworkRolesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

		/// <summary>
		/// Returns a new bulk load where VisualFrameworkRoles must be loaded to a helper collection with one of the methods made available by the bulk load.
		/// </summary>
		/// <param name="loadingType">Determines if properties are loaded all at once or selectively.</param>
		/// <param name="returnType">Determines if middle objects should be retrieved or not.</param>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.All, DataReturnType returnType = DataReturnType.Single)
		{
			// ForLoading mode is exposed only through IBulkCollectionLoad; the caller must pull
			// the results into a helper collection.
			return new VisualFrameworkRolesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}
		#endregion
        #endregion
    }
}
