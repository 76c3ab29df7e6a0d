/*
 * Keeps a collection of VisualFrameworkIconSubsystemLink objects and the ways to fill it.
 * GetOrSelect resolves one link by id, from the repository cache or from a one-id query.
 * CreateMember and OnObjectAdded turn loaded rows and insert notifications into members, and Add
 * creates a new link tied to the owning VisualFrameworkSubSystem or VisualFrameworkAction. Add,
 * AddMany and OnObjectAdded all check IsReadOnly first, and views made by the nested view factory
 * are read-only. Bulk inserts go through Repository.BulkFactory, and the private bulk-load factory
 * fills either this collection or a fresh one.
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
	public class VisualFrameworkIconSubsystemLinks : DataCollectionBase<VisualFrameworkIconSubsystemLink>
	{
        /// <summary>
        /// Returns null when the id is null or empty, or when the factory yields no collection.
        /// Otherwise a cached object visible to this registration's repository user is returned. On
        /// a cache miss, a standalone collection is initialised with just this id and GetOnlyOne
        /// supplies the result.
        /// </summary>
        internal static VisualFrameworkIconSubsystemLink GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                VisualFrameworkIconSubsystemLink item;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out item, checkTypeConsistency))
                {
                    return item;
                }

                var col = repository.Factory.CreateVisualFrameworkIconSubsystemLinks(null, true);
                if (col != null)
                {
                    col.Init(id);
                    return col.GetOnlyOne();
                }
            }
            
            return null;
        }

		protected internal VisualFrameworkIconSubsystemLinks(DataObjectBase parent) : base(parent)
		{
        }

		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.VisualFrameworkIconSubsystemLink;
		}

		/// <summary>
		/// The id is rebuilt from the row's Id column through its string form. Row data is applied
		/// only when the factory returns an object that is not yet valid, so an already valid
		/// instance comes back unchanged.
		/// </summary>
		internal override VisualFrameworkIconSubsystemLink CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			VisualFrameworkIconSubsystemLink newMember = Repository.Factory.CreateVisualFrameworkIconSubsystemLink(id);
			if (newMember != null && !newMember.IsValid)
			{
				newMember.InitObjectData(data, loadingType);
			}
			return newMember;
		}

		public VisualFrameworkIconSubsystemLink Add()
		{
			return Add(ObjectId.NewId());
		}
		/// <summary>
		/// Throws CollectionIsReadOnlyException on a read-only collection or view. If the factory
		/// returns null or an object that is already valid, the method returns null and adds
		/// nothing.
		/// </summary>
		public VisualFrameworkIconSubsystemLink Add(ObjectId id)
		{
			VisualFrameworkIconSubsystemLink result = null;
			if (!IsReadOnly)
			{
				VisualFrameworkIconSubsystemLink newMember = Repository.Factory.CreateVisualFrameworkIconSubsystemLink(id);
				if (newMember != null && !newMember.IsValid)
				{
					newMember.InitNewObject();

					// The back-reference is set only for the owner type that matches ParentObject;
					// under any other parent neither property is assigned here.
					if (ParentObject is VisualFrameworkSubSystem)
					{
						newMember.VisualFrameworkSubSystem = (VisualFrameworkSubSystem)ParentObject;
					}

					if (ParentObject is VisualFrameworkAction)
					{
						newMember.VisualFrameworkAction = (VisualFrameworkAction)ParentObject;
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

		/// <summary>
		/// Insert notifications are silently skipped while the collection is read-only or a refresh
		/// is pending. Here the id arrives already typed and is cast directly, unlike the string
		/// parsing in CreateMember.
		/// </summary>
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			if (!IsReadOnly && !IsRefreshRequested)
			{
				var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				VisualFrameworkIconSubsystemLink newMember = Repository.Factory.CreateVisualFrameworkIconSubsystemLink(id);
				if (newMember != null && !newMember.IsValid)
				{
					newMember.InitObjectData(notification);
					AddMemberToCollection(newMember, true);
				}
			}
		}

        /// <summary>
        /// Each read builds a new factory bound to this collection.
        /// </summary>
        public VisualFrameworkIconSubsystemLinksViewFactory ViewFactory
        {
            get { return new VisualFrameworkIconSubsystemLinksViewFactory(this); }
        }

		public sealed class VisualFrameworkIconSubsystemLinksViewFactory : CollectionViewFactory<VisualFrameworkIconSubsystemLinks, VisualFrameworkIconSubsystemLink>
		{
			internal VisualFrameworkIconSubsystemLinksViewFactory(VisualFrameworkIconSubsystemLinks collection) : base(collection)
			{
			}

			/// <summary>
			/// A null filter fails validation before anything is created. The view is a new
			/// collection initialised from this one and restricted by the filter's string form.
			/// Because it is marked read-only, Add and AddMany on it throw.
			/// </summary>
			public VisualFrameworkIconSubsystemLinks CreateFilteredView(SelectionFilter filter)
			{
				ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);

				VisualFrameworkIconSubsystemLinks view = Collection.Repository.Factory.CreateVisualFrameworkIconSubsystemLinks(null, true);
				if (view != null)
				{
					view.Init(Collection);
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					view.IsReadOnly = true;
				}
				return view;
			}
		}

		public VisualFrameworkIconSubsystemLinkBulk CreateBulk()
		{
			// Passes -1 and no delegate, unlike VisualFrameworkMainMenus.CreateBulk, which
			// supplies the owner's id lazily.
			return new VisualFrameworkIconSubsystemLinkBulk(-1, null);
		}

		public void AddMany(VisualFrameworkIconSubsystemLinkBulk bulk)
		{
			if (!IsReadOnly)
			{
				GeneralBulk convertedBulk = Repository.BulkFactory.FromBulkCollection(bulk);
				var loadedData = convertedBulk.Execute(GetObjectType());
				// The bulk runs in full, but only rows that BelongsToCollection accepts become
				// members of this collection.
				CreateMembers(loadedData.Where(BelongsToCollection));
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
		}

        /// <summary>
        /// The two entry points build the same factory type and differ only in BulkLoadType.
        /// </summary>
        public IBulkGeneralLoad<VisualFrameworkIconSubsystemLinks> CreateBulkLoad(
				DataLoadingType loadingType = DataLoadingType.FromCache, DataReturnType returnType = DataReturnType.All)
        {
            return new VisualFrameworkIconSubsystemLinksBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }
        public IBulkCollectionLoad CreateBulkForCollectionLoading(
			DataLoadingType loadingType = DataLoadingType.FromCache, DataReturnType returnType = DataReturnType.All)
        {
            return new VisualFrameworkIconSubsystemLinksBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        private sealed class VisualFrameworkIconSubsystemLinksBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<VisualFrameworkIconSubsystemLinks>
        {
            private readonly VisualFrameworkIconSubsystemLinks _collection;

            internal VisualFrameworkIconSubsystemLinksBulkLoadFactory(BulkLoadType bulkLoadType, VisualFrameworkIconSubsystemLinks collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.VisualFrameworkIconSubsystemLink, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Load fills this collection through BulkLoadingCollectionAccess with false as the
            /// last argument. LoadToCollection fills a fresh standalone collection with true and
            /// returns it.
            /// </summary>
            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkIconSubsystemLink.PropertiesOwner, false);
            }

            public VisualFrameworkIconSubsystemLinks LoadToCollection()
            {
                VisualFrameworkIconSubsystemLinks coll = Repository.Factory.CreateVisualFrameworkIconSubsystemLinks(null, true);
                LoadBulkData(coll.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkIconSubsystemLink.PropertiesOwner, true);
                return coll;
            }
        }
    }
}
