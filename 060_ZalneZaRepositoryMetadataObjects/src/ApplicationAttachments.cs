using System.Collections;
using System.Linq;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Collection providing access to models which represents documents, images and files attachements related to another object in the repository system.
    /// </summary>
	public class ApplicationAttachments : DataCollectionBase<ApplicationAttachment>
	{
        /// <summary>
        /// Returns the cached object when the current repository user can see it; otherwise selects
        /// it by id through a parentless collection. A null or empty id always yields null.
        /// </summary>
        internal static ApplicationAttachment GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ApplicationAttachment result;
                var userDescriptor = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(userDescriptor, id, out result, checkTypeConsistency))
                {
                    return result;
                }
                // The collection is created without a parent so the selection is restricted only
                // by the id passed to Init.
                var items = repository.Factory.CreateApplicationAttachments(null, true);
                if (items != null)
                {
                    items.Init(id);
                    // GetOnlyOne is expected to yield the single item selected by id.
                    return items.GetOnlyOne();
                }
            }
            return null;
        }

        /// <summary>
        /// Initialises a new instance of <see cref="ApplicationAttachments"/>.
        /// </summary>
        /// <param name="parent">Parent object.</param>
        protected internal ApplicationAttachments(DataObjectBase parent)
            : base(parent)
		{
		}

		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ApplicationAttachment;
		}

		/// <summary>
		/// Builds a member from a loaded data row; the id column is read by its descriptor index
		/// and converted through its string form.
		/// </summary>
		internal override ApplicationAttachment CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			var applicationattachment = Repository.Factory.CreateApplicationAttachment(id);

			// An object that is already valid, for example one shared from the cache, keeps its
			// data and is not initialised again from this row.
			if (applicationattachment != null && !applicationattachment.IsValid)
			{
				applicationattachment.InitObjectData(data, loadingType);
			}
			
			return applicationattachment;
		}

		/// <summary>
		/// Adds a new model to the collection.
		/// </summary>
		/// <returns>Added model.</returns>
		/// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">Is thrown when the collection is not editable.</exception>
		public ApplicationAttachment Add()
		{
			return Add(ObjectId.NewId());
		}

        /// <summary>
        /// Adds a new model to the collection.
        /// </summary>
        /// <param name="id">Id of a new document.</param>
        /// <returns>Added model.</returns>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">Is thrown when the collection is not editable.</exception>
        public ApplicationAttachment Add(ObjectId id)
		{
			// Returns null, without throwing, when the factory yields no object or an already
			// valid one for the id.
			ApplicationAttachment result = null;
			if (!IsReadOnly)
			{
				var applicationattachment = Repository.Factory.CreateApplicationAttachment(id);
				if (applicationattachment != null && !applicationattachment.IsValid)
				{
					applicationattachment.InitNewObject();
					// The parent type decides which link property gets the parent id: a booking
					// store parent sets IDApplicationBookingStore, any other parent sets
					// IDApplicationObject, never both.
					if (!(this.ParentObject is ApplicationBookingStore)) applicationattachment.IDApplicationObject = this.ParentObject.Id;
					if (this.ParentObject is ApplicationBookingStore) applicationattachment.IDApplicationBookingStore = this.ParentObject.Id;
					AddMemberToCollection(applicationattachment, true);
					result = applicationattachment;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
			return result;
		}

		/// <summary>
		/// Notification handler for objects inserted elsewhere; read-only views and collections
		/// awaiting refresh ignore it, the latter because a refresh reloads their members anyway.
		/// </summary>
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			if (!IsReadOnly && !IsRefreshRequested)
			{
				//// 1) get id of the new item from notification
				var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

				//// 2) create new item
				var applicationattachment = Repository.Factory.CreateApplicationAttachment(id);

				//// 3) call InitObjectData on created item
				if (applicationattachment != null && !applicationattachment.IsValid)
				{
					applicationattachment.InitObjectData(notification);
					AddMemberToCollection(applicationattachment, true);
				}
			}
		}

		/// <summary>
		/// Provides access to a set of factory methods for creating views on the collection.
		/// </summary>
		public ApplicationAttachmentsViewFactory ViewFactory
		{
			// A new factory is created on every access; it holds no state except the collection.
			get { return new ApplicationAttachmentsViewFactory(this); }
		}

		/// <summary>
		/// Creates the instance of the <see cref="ApplicationAttachmentBulk" /> object purposed for descriptive way of bulk inserting of <see cref="ApplicationAttachment" /> objects.
		/// </summary>
		/// <returns></returns>
		public ApplicationAttachmentBulk CreateBulk()
		{
			// The parent id is passed as a delegate, so it is read when the bulk needs it rather
			// than when the bulk is created.
			return new ApplicationAttachmentBulk(4, () => ParentObject.Id);
		}

		/// <summary>
		/// Adds new models to the collection in bulk manner.
		/// </summary>
		/// <param name="bulk">Bulk definition.</param>
		/// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">Is thrown when the collection is not editable.</exception>
		public void AddMany(ApplicationAttachmentBulk bulk)
		{
			if (!IsReadOnly)
			{
				var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
				var createdValues = generalBulk.Execute(GetObjectType());

				// Only created rows that pass BelongsToCollection become members; other rows from
				// the bulk insert are not added here.
				CreateMembers(createdValues.Where(BelongsToCollection), DataLoadingType.Eager);
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}	
		}

		/// <summary>
		/// Initializes instance for general bulk loading.
		/// </summary>
		/// <param name="loadingType">Loading type.</param>
		/// <param name="returnType">Objects return type.</param>
		public IBulkGeneralLoad<ApplicationAttachments> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Eager, DataReturnType returnType = DataReturnType.OwnedObjectsBulk)
		{
			return new ApplicationAttachmentsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		/// <summary>
		/// Initializes instance for bulk collection loading.
		/// </summary>
		/// <param name="loadingType">Loading type.</param>
		/// <param name="returnType">Objects return type.</param>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Eager, DataReturnType returnType = DataReturnType.OwnedObjectsBulk)
		{
			return new ApplicationAttachmentsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		/// <summary>
		/// Factory of <see cref="ApplicationAttachment"/> collection views.
		/// </summary>
		public sealed class ApplicationAttachmentsViewFactory : CollectionViewFactory<ApplicationAttachments, ApplicationAttachment>
		{
			internal ApplicationAttachmentsViewFactory(ApplicationAttachments collection)
				: base(collection)
			{
			}

			/// <summary>
			/// Creates collection view based on a given filter.
			/// </summary>
			/// <param name="filter">Filter to be used.</param>
			/// <returns>A filtered view of the collection.</returns>
			/// <exception cref="System.ArgumentNullException">
			/// Is thrown when <paramref name="filter"/> is null.
			/// </exception>
			public ApplicationAttachments CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);

				// The view has no parent and is initialised from the source collection, then gets
				// the filter text as a custom filter.
				var result = Collection.Repository.Factory.CreateApplicationAttachments(null,true);
				if (result != null)
				{
					result.Init(Collection);
					result.SelectionSettings.CustomFilters.Add(filter.ToString());
					// Views are read-only, so Add and AddMany on them throw
					// CollectionIsReadOnlyException.
					result.IsReadOnly = true;
				}
				return result;
			}
		}

		private sealed class ApplicationAttachmentsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ApplicationAttachments>
		{
			private readonly ApplicationAttachments _collection;

			internal ApplicationAttachmentsBulkLoadFactory(BulkLoadType bulkLoadType, ApplicationAttachments collection, DataLoadingType loadingType, DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.ApplicationAttachment, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			public override void Load()
			{
				// Loads into this collection; LoadToCollection below loads into a new parentless
				// collection instead, with the last flag set to true.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationAttachment.PropertiesOwner, false);
			}

			public ApplicationAttachments LoadToCollection()
			{
				var result = Repository.Factory.CreateApplicationAttachments(null, true);
				LoadBulkData(result.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationAttachment.PropertiesOwner, true);
				return result;
			}
		}
	}
}
