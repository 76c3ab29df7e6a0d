using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using System.Collections.Generic;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Metadata.Exceptions;
using System;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Defines a synchronous collection. Provides a strongly typed view on data collections used
    /// by Reporting Extensions objects.
    /// </summary>
    public class ProjectContentUpdates : DataCollectionBase<ProjectContentUpdate>
    {
        /// <summary>
        /// Returns null for a null or empty id, so callers must handle a missing member without an
        /// exception. A cached object visible to the current repository user is returned without a
        /// round trip.
        /// </summary>
        internal static ProjectContentUpdate GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ProjectContentUpdate projectcontentupdate = default(ProjectContentUpdate);
                // Cache visibility is checked per user, so the active user is resolved from the
                // repository registration before the lookup.
                var activeUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(activeUser, id, out projectcontentupdate, checkTypeConsistency))
                {
                    return projectcontentupdate;
                }
                else
                {
                    // On a cache miss a detached collection with no parent is created and narrowed
                    // to this single id, and its one member is returned.
                    var members = repository.Factory.CreateProjectContentUpdates(null, true);
                    if (members != null)
                    {
                        members.Init(id);
                        
                        // The result comes from GetOnlyOne on a collection initialised with one
                        // id, so at most one member is expected here.
                        return members.GetOnlyOne();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectContentUpdates"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal ProjectContentUpdates(DataObjectBase parent) : base(parent)
        {
            
        }

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ProjectContentUpdate;
        }

        /// <summary>
        /// Builds a member from one raw row. The id is read from the row at the standard id index
        /// and parsed through its string form.
        /// </summary>
        internal override ProjectContentUpdate CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            var memberId = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

            ProjectContentUpdate member = Repository.Factory.CreateProjectContentUpdate(memberId);

            // The factory may hand back an instance that is already valid, for example one shared
            // through the cache. Only an invalid one is filled from the row, so loaded state is
            // never overwritten.
            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }
            return member;
        }

        /// <summary>
        /// Add a new Reporting Extensions Project Content Update object. Note that the Add command:
        /// 
        ///   - Does not save the new object to the repository,
        ///     
        ///   - Cannot be performed on any versions of the Reporting Extensions Project Content Update object, but only on the latest version.
        /// </summary>
        /// <returns>The newly added Reporting Extensions Project Content Update object if the operation is successful;
        /// <b>null</b> if the operation cannot be completed.</returns>
        public ProjectContentUpdate Add()
        {
            return Add(ObjectId.NewId());
        } 

        /// <summary>
        /// Add a new Reporting Extensions Project Content Update object. Note that the Add command:
        /// 
        ///   - Does not save the new object to the repository,
        ///     
        ///   - Cannot be performed on any versions of the Reporting Extensions Project Content Update object, but only on the latest version.
        /// </summary>
        /// <param name="id">The ID of the object to be added.</param>
        /// <returns>The newly added Reporting Extensions Project Content Update object if the operation is successful;
        /// <b>null</b> if the operation cannot be completed.</returns>
        public ProjectContentUpdate Add(ObjectId id)
        {
            // Stays null when the factory returns nothing or an already valid object, which gives
            // the documented null result.
            ProjectContentUpdate member = null;

            if (!IsReadOnly)
            {
                ProjectContentUpdate tmp = Repository.Factory.CreateProjectContentUpdate(id);
                if (tmp != null && !tmp.IsValid)
                {
                    // The parent link is set after InitNewObject, because initialising first would
                    // reset it to defaults.
                    tmp.InitNewObject();

                    // A new update always points at the collection's parent object as its project
                    // content.
                    tmp.IDProjectContent = ParentObject.Id;
                    AddMemberToCollection(tmp, true);
                    member = tmp;
                }               
            }
            else
            {
                // Read-only collections, such as filtered views, reject Add with an exception
                // instead of returning null.
                throw new CollectionIsReadOnlyException(GetType(), this.GetObjectType());
            }

            return member;
        }

        /// <summary>
        /// Adds members pushed by insert notifications. Read-only views and collections waiting for
        /// a refresh ignore them, because a refresh reloads them anyway.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

                ProjectContentUpdate projectcontentupdate = Repository.Factory.CreateProjectContentUpdate(id);
                // An already valid instance means the object is known already, so it is not added
                // a second time.
                if (projectcontentupdate != null && !projectcontentupdate.IsValid)
                {
                    projectcontentupdate.InitObjectData(notification);
                    AddMemberToCollection(projectcontentupdate, true);
                } 

            }

        }

        /// <summary>
        /// Returns an instance of the collection's view factory. Provides a way to explicitly create new
        /// collection view instances.
        /// </summary>
        public ProjectContentUpdatesViewFactory ViewFactory
        {
            get { return new ProjectContentUpdatesViewFactory(this); }
        }

        /// <summary>
        /// Provides easy to use functionality to create a new bulk operations collection for this collection class.
        /// </summary>
        /// <returns>A new instance of <see cref="ProjectContentUpdateBulk"/> type that inherits <see cref="BulkCollection"/> object.
        /// <remarks>See the Remarks section to get additional details regarding the features of the <see cref="BulkCollectionBase"/> class.</remarks>
        /// </returns>
        public ProjectContentUpdateBulk CreateBulk()
        {
            // The bulk supplies the parent id lazily through a delegate, so rows created later
            // still take the current parent id.
            return new ProjectContentUpdateBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Create multiple Reporting Extensions Project Content Update objects in the Repository with a single round trip.
        /// The method accepts a collection of bulk operations and more than one set of properties can be used to create members.
        /// </summary>
        /// <param name="bulk">The instance of the bulk operation collection that contains all the members to create.</param>
        public void AddMany(ProjectContentUpdateBulk bulk)
        {
            if (!IsReadOnly)
            {
                GeneralBulk baseBulk = Repository.BulkFactory.FromBulkCollection(bulk);

                List<ArrayList> res = baseBulk.Execute(this.GetObjectType());


                // Only created rows that pass BelongsToCollection become members. Rows meant for
                // other parents are created in the store but are not added here.
                CreateMembers(res.Where(BelongsToCollection), DataLoadingType.AsNeededWithReferences);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), this.GetObjectType());
            }
        }



        /// <summary>
        /// Creates the general (default) Bulk Load Object to use for requesting multiple objects at once from the Repository.
        /// </summary>
        /// <param name="loadingType">Defines the default loading that will be used by all bulk operations unless overriden for individual
        /// bulk operations. </param>
        /// <param name="returnType">Defines the return type of the Load operation, populating the collection with members or just returning
        /// the raw collection without any new collection members.</param>
        /// <returns>The general bulk load object for this collection.</returns>
        /// <remarks>The General Bulk Load allows for a mixture of different types of load operations in a single round trip.
        /// The Bulk Load Object is a general, reusable object that can be passed around the code in order to collect additional operations
        /// to be performed in a single round trip.</remarks>
        public IBulkGeneralLoad<ProjectContentUpdates> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.AsNeededWithReferences,
                                                                      DataReturnType returnType = DataReturnType.Collection)
        {
            // The general bulk load uses this collection's selection settings, so its filters
            // apply to the load.
            return new ProjectContentUpdatesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

		/// <summary>
		/// Creates the Bulk Load Object to use for loading a single collection object and loading its collection data.
		/// </summary>
		/// <param name="loadingType">Defines the default loading that will be used by all bulk operations unless overriden for individual
		/// bulk operations. </param>
		/// <param name="returnType">Defines the return type of the Load operation, populating the collection with members or just returning
		/// the raw collection without any new collection members.</param>
		/// <returns>The bulk load object for collection loading.</returns>
		/// <remarks>The Bulk Load Object for Collection Loading allows for loading a single collection.
		/// The Bulk Load Object is a reusable object that can be passed around the code in order to collect additional operations
		/// to be performed in a single round trip.</remarks>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.AsNeededWithReferences,
																   DataReturnType returnType = DataReturnType.Collection)
		{
			return new ProjectContentUpdatesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}


        /// <summary>
        /// Defines a Reporting Extensions Project Content Updates view factory class that extends the general <see cref="CollectionViewFactory{TCollection, TMember}"/>
        /// class and provide ability to explicitly create views of the collection that can be used to pre-process
        /// the collection data.
        /// </summary>
        public sealed class ProjectContentUpdatesViewFactory : CollectionViewFactory<ProjectContentUpdates, ProjectContentUpdate>
        {
            internal ProjectContentUpdatesViewFactory(ProjectContentUpdates collection) : base(collection) { }

            /// <summary>
            /// Creates the filtered view of the collection using the provided select filter expression object.
            /// </summary>
            /// <param name="filter">The filter expression object defining a custom object filter to use for the view operation.</param>
            /// <returns>A readonly collection view of the specified type of Reporting Extensions Project Content Updates objects.</returns>
            public ProjectContentUpdates CreateFilteredView(SelectionFilter filter)
            {
                // A null filter throws before any view is created.
                ArgumentValidator.IsNotNull("filter", filter, null);

                ProjectContentUpdates view = Collection.Repository.Factory.CreateProjectContentUpdates(null, true);

                if (view != null)
                {
                    // The view is initialised from the source collection and then narrowed by the
                    // filter text. It is marked read-only last, so Add and AddMany on it throw.
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }

                return view;
            }
        }

        private sealed class
         ProjectContentUpdatesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectContentUpdates>

        {
            private readonly ProjectContentUpdates _collection;

            internal ProjectContentUpdatesBulkLoadFactory(BulkLoadType bulkLoadType, ProjectContentUpdates collection, DataLoadingType loadingType, 
                DataReturnType returnType)
                :   base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectContentUpdate, collection.SelectionSettings, loadingType, returnType)
            { 
                _collection = collection;
            }


            public override void Load()
            {
                // Load fills the source collection. LoadToCollection below passes true and fills a
                // new detached collection, leaving the source untouched.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectContentUpdate.PropertiesOwner, false);
            }

						public ProjectContentUpdates LoadToCollection()
						{
							var collection = Repository.Factory.CreateProjectContentUpdates(null, true);

              LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectContentUpdate.PropertiesOwner, true);

							return collection;
						}
        }
    }
}
