/*
 * Keeps a collection of VisualFrameworkMainMenu objects. GetOrSelect resolves one menu by id, from
 * the cache or from a one-id query. CreateMember and OnObjectAdded build members from rows and
 * insert notifications, and Add creates a menu attached to an owning VisualFramework. Mutating
 * calls check IsReadOnly first: Add and AddMany throw, while OnObjectAdded quietly ignores the
 * notification. The nested view factory produces filtered read-only copies, and the private
 * bulk-load factory loads either into this collection or into a new one.
 */
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class VisualFrameworkMainMenus : DataCollectionBase<VisualFrameworkMainMenu>
	{
        /// <summary>
        /// Null or empty ids short-circuit to null. A cached object visible to the registration's
        /// repository user is returned first. On a miss, a standalone collection restricted to the
        /// id is loaded and GetOnlyOne picks the result; a null factory result also yields null.
        /// </summary>
        internal static VisualFrameworkMainMenu GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                VisualFrameworkMainMenu item;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out item, checkTypeConsistency))
                {
                    return item;
                }

                var col = repository.Factory.CreateVisualFrameworkMainMenus(null, true);
                if (col != null)
                {
                    col.Init(id);
                    return col.GetOnlyOne();
                }
            }
            
            return null;
        }

		protected internal VisualFrameworkMainMenus(DataObjectBase parent) : base(parent)
		{
        }

		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.VisualFrameworkMainMenu;
		}

		/// <summary>
		/// Builds the id from the row's Id column through its string form. The row is applied only
		/// when the factory's object is not yet valid, so an already valid instance keeps its data.
		/// </summary>
		internal override VisualFrameworkMainMenu CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			VisualFrameworkMainMenu newMember = Repository.Factory.CreateVisualFrameworkMainMenu(id);
			if (newMember != null && !newMember.IsValid)
			{
				newMember.InitObjectData(data, loadingType);
			}
			return newMember;
		}

		public VisualFrameworkMainMenu Add()
		{
			return Add(ObjectId.NewId());
		}
		/// <summary>
		/// Read-only collections throw. A null or already valid factory result makes the method
		/// return null without adding anything.
		/// </summary>
		public VisualFrameworkMainMenu Add(ObjectId id)
		{
			VisualFrameworkMainMenu result = null;
			if (!IsReadOnly)
			{
				VisualFrameworkMainMenu newMember = Repository.Factory.CreateVisualFrameworkMainMenu(id);
				if (newMember != null && !newMember.IsValid)
				{
					newMember.InitNewObject();

					// Only a VisualFramework parent is copied onto the menu. It goes through the
					// property setter, which also runs OnObjectParentChanged. Under any other
					// parent the new menu's framework is left unassigned here.
					if (ParentObject is VisualFramework)
					{
						newMember.VisualFramework = (VisualFramework)ParentObject;
					}



					AddMemberToCollection(newMember, true);

					result = newMember;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}

			return result;
		}

		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Read-only views and collections awaiting a refresh both skip the notification.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				VisualFrameworkMainMenu newMember = Repository.Factory.CreateVisualFrameworkMainMenu(id);
				if (newMember != null && !newMember.IsValid)
				{
					newMember.InitObjectData(notification);
					AddMemberToCollection(newMember, true);
				}
			}
		}

        public VisualFrameworkMainMenusViewFactory ViewFactory
        {
            get { return new VisualFrameworkMainMenusViewFactory(this); }
        }

		public sealed class VisualFrameworkMainMenusViewFactory : CollectionViewFactory<VisualFrameworkMainMenus, VisualFrameworkMainMenu>
		{
			internal VisualFrameworkMainMenusViewFactory(VisualFrameworkMainMenus collection) : base(collection)
			{
			}

			/// <summary>
			/// Validates the filter first. It then creates a new collection initialised from the
			/// source and restricted by the filter's string form, and marks the result read-only.
			/// </summary>
			public VisualFrameworkMainMenus CreateFilteredView(SelectionFilter filter)
			{
				ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);

				VisualFrameworkMainMenus view = Collection.Repository.Factory.CreateVisualFrameworkMainMenus(null, true);
				if (view != null)
				{
					view.Init(Collection);
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					view.IsReadOnly = true;
				}
				return view;
			}
		}

		public VisualFrameworkMainMenuBulk CreateBulk()
		{
			// The lambda captures this collection and reads ParentObject.Id when the bulk invokes
			// it, not when CreateBulk runs.
			return new VisualFrameworkMainMenuBulk(1, () => ParentObject.Id);
		}

		public void AddMany(VisualFrameworkMainMenuBulk bulk)
		{
			if (!IsReadOnly)
			{
				GeneralBulk convertedBulk = Repository.BulkFactory.FromBulkCollection(bulk);
				var loadedData = convertedBulk.Execute(GetObjectType());
				// Only rows accepted by BelongsToCollection become members; the rest of the
				// executed bulk is not added here.
				CreateMembers(loadedData.Where(BelongsToCollection));
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
		}

        /// <summary>
        /// Both entry points share one factory type and differ only in BulkLoadType.
        /// </summary>
        public IBulkGeneralLoad<VisualFrameworkMainMenus> CreateBulkLoad(
				DataLoadingType loadingType = DataLoadingType.FromCache, DataReturnType returnType = DataReturnType.All)
        {
            return new VisualFrameworkMainMenusBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }
        public IBulkCollectionLoad CreateBulkForCollectionLoading(
			DataLoadingType loadingType = DataLoadingType.FromCache, DataReturnType returnType = DataReturnType.All)
        {
            return new VisualFrameworkMainMenusBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        private sealed class VisualFrameworkMainMenusBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<VisualFrameworkMainMenus>
        {
            private readonly VisualFrameworkMainMenus _collection;

            internal VisualFrameworkMainMenusBulkLoadFactory(BulkLoadType bulkLoadType, VisualFrameworkMainMenus collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.VisualFrameworkMainMenu, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkMainMenu.PropertiesOwner, false);
            }

            /// <summary>
            /// Loads into a fresh standalone collection, passing true, whereas Load targets this
            /// collection's BulkLoadingCollectionAccess with false.
            /// </summary>
            public VisualFrameworkMainMenus LoadToCollection()
            {
                VisualFrameworkMainMenus coll = Repository.Factory.CreateVisualFrameworkMainMenus(null, true);
                LoadBulkData(coll.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkMainMenu.PropertiesOwner, true);
                return coll;
            }
        }
    }
}
