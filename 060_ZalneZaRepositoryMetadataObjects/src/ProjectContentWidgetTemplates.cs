using System;
using System.Linq;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Common.Validation;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	#region ProjectContentWidgetTemplates
	
	/// <summary>
	/// Handles a collection of ProjectContentWidgetTemplate metadata objects.
	/// </summary>
	public class ProjectContentWidgetTemplates : DataCollectionBase<ProjectContentWidgetTemplate>
	{
		#region Constructors

		/// <summary>
		/// Returns null for a null or empty id, or when the factory yields no collection; otherwise
		/// returns the visible cached instance or loads it by id.
		/// </summary>
		internal static ProjectContentWidgetTemplate GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
			    ProjectContentWidgetTemplate returnItem;

                // Cache visibility is checked against the repository user registered for this
                // repository, so one user can miss another user's cached object.
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out returnItem, checkTypeConsistency))
                    return returnItem;

                // On a cache miss a temporary collection is initialised for just this id, and
                // GetOnlyOne gives back its single member.
                ProjectContentWidgetTemplates collection = repository.Factory.CreateProjectContentWidgetTemplates(null, true);
			    if (collection != null)
			    {
			        collection.Init(id);
			        return collection.GetOnlyOne();
			    }
            }
			return null;
		}

        protected internal ProjectContentWidgetTemplates(DataObjectBase parent)
			: base(parent)
		{
		}

		#endregion

		#region Protected methods

		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ProjectContentWidgetTemplate;
		}

		internal override ProjectContentWidgetTemplate CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
		{
			// The id column is read by its fixed index and converted through its string form,
			// whatever type the raw row holds there.
			var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			var returnValue = Repository.Factory.CreateProjectContentWidgetTemplate(id);
			// The factory can return an instance that is already valid, such as a shared one; its
			// data is only filled in when not yet valid, so loaded state is never overwritten.
			if (returnValue != null && !returnValue.IsValid)
				returnValue.InitObjectData(data, loadingType);
			
			return returnValue;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Adds a new instance of ProjectContentWidgetTemplate metadata object.
		/// </summary>
		/// <returns>The created instance of ProjectContentWidgetTemplate metadata object.</returns>
		public ProjectContentWidgetTemplate Add()
		{
		    return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Adds a new instance of ProjectContentWidgetTemplate metadata object with the given id. throws an exception if another ProjectContentWidgetTemplate instance is already has the given id.
		/// </summary>
		/// <param name="id">the id of the new ProjectContentWidgetTemplate to be added to the collection</param>
		/// <returns>The created instance of ProjectContentWidgetTemplate metadata object.</returns>
		public ProjectContentWidgetTemplate Add(ObjectId id)
		{
			// Stays null when the factory returns nothing or an instance that is already valid, so
			// callers can get null without an exception.
			ProjectContentWidgetTemplate returnObject = null;

			if (!IsReadOnly)
			{
				var newObject = Repository.Factory.CreateProjectContentWidgetTemplate(id);
				if (newObject != null && !newObject.IsValid)
				{					
					// InitNewObject must run before the parent id is set, or the default values
					// could overwrite the link.
					newObject.InitNewObject();
					
					// Ties the new template to the connection that owns this collection.
					newObject.IDProjectContentConnection = ParentObject.Id;
					
					AddMemberToCollection(newObject, true);
					returnObject = newObject;
				}
			}
			else
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());

			return returnObject;
		}

		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Notifications are ignored on read-only views and while a refresh is pending, because
			// the reload will bring the object in anyway.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				// The notification row uses the same column layout as the loaded data, and its id
				// column already holds an ObjectId.
				var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				var newObject = Repository.Factory.CreateProjectContentWidgetTemplate(id);
				// An instance that is already valid, such as one added locally through Add, is
				// skipped so it is not added twice.
				if (newObject != null && !newObject.IsValid)
				{
					newObject.InitObjectData(notification);
					
					AddMemberToCollection(newObject, true);
				}
			}
		}

		/// <summary>
		/// Gets a factory object which can create objects that are different observable view of the original ProjectContentWidgetTemplates object.
		/// </summary>
		public ProjectContentWidgetTemplatesViewFactory ViewFactory
		{
			get
			{
				// A new factory is built on each access; it holds only a reference to this
				// collection.
				return new ProjectContentWidgetTemplatesViewFactory(this);
			}
		}

		#endregion
		#region Bulk operations

		/// <summary>
		/// Creates ProjectContentWidgetTemplate bulk for massive inserts of ProjectContentWidgetTemplate objects into the ProjectContentWidgetTemplates collection.
		/// </summary>
		/// <returns>The created ProjectContentWidgetTemplate bulk object.</returns>
		public ProjectContentWidgetTemplateBulk CreateBulk()
		{
			// The parent id is passed as a delegate, so it is read when the bulk needs it rather
			// than when the bulk is created.
			return new  ProjectContentWidgetTemplateBulk(1, () => ParentObject.Id);
		}

        /// <summary>
        /// Inserts all the ProjectContentWidgetTemplate objects contained in the passed ProjectContentWidgetTemplate bulk to the ProjectContentWidgetTemplates collection.
        /// </summary>
        /// <param name="bulk">The ProjectContentWidgetTemplate bulk containing the objects to be added to the ProjectContentWidgetTemplates collection.</param>
		public void AddMany(ProjectContentWidgetTemplateBulk bulk)
		{			
			if (!IsReadOnly)
			{
				var bulkCollection = Repository.BulkFactory.FromBulkCollection(bulk);				
				// Execute runs the inserts and returns the rows of the inserted objects.
				var insertedObjectsData = bulkCollection.Execute(GetObjectType());

				// Only rows whose parent matches this collection become members; other inserted
				// rows are left out of it.
				CreateMembers(insertedObjectsData.Where(BelongsToCollection));
			}
			else
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
		}

		#endregion
		
		/// <param name="loadingType">The loading type.</param>
		/// <param name="returnType">The return type of the objects based on their delete state.</param>
		/// <returns>An object on which general bulk load related to this collection can be executed.</returns>
		public IBulkGeneralLoad<ProjectContentWidgetTemplates> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.IncludeLazyLoadingProperties, DataReturnType returnType = DataReturnType.NotDeletedOnly)
		{
			return new ProjectContentWidgetTemplatesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}
		
		/// <param name="loadingType">The loading type.</param>
		/// <param name="returnType">The return type of the objects based on their delete state.</param>
		/// <returns>An object on which bulk load, exclusively for collection initialization, related to this collection can be executed.</returns>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.IncludeLazyLoadingProperties, DataReturnType returnType = DataReturnType.NotDeletedOnly)
		{
			return new ProjectContentWidgetTemplatesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		#region Nested classes
		#region View factory

		/// <summary>
		/// Handles the creation of the different observable views of ProjectContentWidgetTemplates objects.
		/// </summary>
		public sealed class ProjectContentWidgetTemplatesViewFactory : CollectionViewFactory<ProjectContentWidgetTemplates, ProjectContentWidgetTemplate>
		{
			internal ProjectContentWidgetTemplatesViewFactory(ProjectContentWidgetTemplates collection)
                : base(collection)
			{
			}

			/// <summary>
			/// Creates a filtered view of the original ProjectContentWidgetTemplates object. 
			/// </summary>
			/// <param name="filter">The filter the new view should use.</param>
			/// <returns>The created view.</returns>
			public ProjectContentWidgetTemplates CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);
				
				var view = Collection.Repository.Factory.CreateProjectContentWidgetTemplates(null, true);
				if (view != null)
				{
				    // The view starts from the source collection and then adds the filter on top
				    // of its selection settings.
				    view.Init(Collection);
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					// A view is read-only, so Add and AddMany throw and insert notifications are
					// ignored on it.
					view.IsReadOnly = true;
				}

				return view;
			}


		}
		#endregion
		#region Bulk factory

		private sealed class ProjectContentWidgetTemplatesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectContentWidgetTemplates>
		{
		    private readonly ProjectContentWidgetTemplates _collection;

            internal ProjectContentWidgetTemplatesBulkLoadFactory(BulkLoadType bulkLoadType, ProjectContentWidgetTemplates collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectContentWidgetTemplate, collection.SelectionSettings, loadingType, returnType)
			{
                _collection = collection;
			}

			public override void Load()
			{
                // Load fills this same collection; the final false marks it as not a separate
                // target collection.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectContentWidgetTemplate.PropertiesOwner, false);
			}

			public ProjectContentWidgetTemplates LoadToCollection()
			{
                // LoadToCollection fills a new collection and leaves this one unchanged, using
                // this one's selection settings.
                var collection = Repository.Factory.CreateProjectContentWidgetTemplates(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectContentWidgetTemplate.PropertiesOwner, true);

				return collection;
			}
		}
		#endregion
		#endregion
	}
	#endregion ProjectContentWidgetTemplates
}
