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

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Defines a synchronous collection. Provides a strongly typed view on data collections used
    /// by Reporting Extensions objects.
    /// </summary>
    public class ReportingBookFolderRolePermissions : DataCollectionBase<ReportingBookFolderRolePermission>
    {
        /// <summary>
        /// Returns null for a null or empty id. Otherwise it uses the per-user cache first and
        /// falls back to loading a single-id detached collection.
        /// </summary>
        internal static ReportingBookFolderRolePermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingBookFolderRolePermission reportingbookfolderrolepermission = default(ReportingBookFolderRolePermission);
                var activeUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(activeUser, id, out reportingbookfolderrolepermission, checkTypeConsistency))
                {
                    return reportingbookfolderrolepermission;
                }
                else
                {
                    var members = repository.Factory.CreateReportingBookFolderRolePermissions(null, true);
                    if (members != null)
                    {
                        members.Init(id);
                        
                        // The collection was initialised with one id, so GetOnlyOne returns that
                        // member or nothing.
                        return members.GetOnlyOne();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportingBookFolderRolePermissions"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal ReportingBookFolderRolePermissions(DataObjectBase parent) : base(parent)
        {
            
        }

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingBookFolderRolePermission;
        }

        internal override ReportingBookFolderRolePermission CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is parsed from the row's string form at the standard id index.
            var memberId = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

            ReportingBookFolderRolePermission member = Repository.Factory.CreateReportingBookFolderRolePermission(memberId);

            // Already valid instances from the factory keep their state and are not refilled from
            // the row.
            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }
            return member;
        }

        /// <summary>
        /// Add a new Reporting Extensions Reporting Book Folder Role Permission object. Note that the Add command:
        /// 
        ///   - Does not save the new object to the repository,
        ///     
        ///   - Cannot be performed on any versions of the Reporting Extensions Reporting Book Folder Role Permission object, but only on the latest version.
        /// </summary>
        /// <returns>The newly added Reporting Extensions Reporting Book Folder Role Permission object if the operation is successful;
        /// <b>null</b> if the operation cannot be completed.</returns>
        public ReportingBookFolderRolePermission Add()
        {
            return Add(ObjectId.NewId());
        } 

        /// <summary>
        /// Add a new Reporting Extensions Reporting Book Folder Role Permission object. Note that the Add command:
        /// 
        ///   - Does not save the new object to the repository,
        ///     
        ///   - Cannot be performed on any versions of the Reporting Extensions Reporting Book Folder Role Permission object, but only on the latest version.
        /// </summary>
        /// <param name="id">The ID of the object to be added.</param>
        /// <returns>The newly added Reporting Extensions Reporting Book Folder Role Permission object if the operation is successful;
        /// <b>null</b> if the operation cannot be completed.</returns>
        public ReportingBookFolderRolePermission Add(ObjectId id)
        {
            ReportingBookFolderRolePermission member = null;

            if (!IsReadOnly)
            {
                ReportingBookFolderRolePermission tmp = Repository.Factory.CreateReportingBookFolderRolePermission(id);
                if (tmp != null && !tmp.IsValid)
                {
                    tmp.InitNewObject();
                    // The folder is linked only when the parent is a folder. With any other
                    // parent, or none, the new member has no folder, and reading its
                    // ReportingBookFolder throws until it is set.
                    if (ParentObject is ReportingBookFolder)
                    {
                        // Setting it through the property validates the folder and updates the
                        // parent link.
                        tmp.ReportingBookFolder = (ReportingBookFolder) ParentObject;
                    }
                    AddMemberToCollection(tmp, true);
                    member = tmp;
                }               
            }
            else
            {
                // Filtered views are read-only, so Add throws here.
                throw new CollectionIsReadOnlyException(GetType(), this.GetObjectType());
            }

            return member;
        }

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notifications are ignored by read-only views and by collections awaiting a refresh.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

                ReportingBookFolderRolePermission reportingbookfolderrolepermission = Repository.Factory.CreateReportingBookFolderRolePermission(id);
                if (reportingbookfolderrolepermission != null && !reportingbookfolderrolepermission.IsValid)
                {
                    reportingbookfolderrolepermission.InitObjectData(notification);
                    AddMemberToCollection(reportingbookfolderrolepermission, true);
                } 

            }

        }

        /// <summary>
        /// Returns an instance of the collection's view factory. Provides a way to explicitly create new
        /// collection view instances.
        /// </summary>
        public ReportingBookFolderRolePermissionsViewFactory ViewFactory
        {
            get { return new ReportingBookFolderRolePermissionsViewFactory(this); }
        }

        /// <summary>
        /// Provides easy to use functionality to create a new bulk operations collection for this collection class.
        /// </summary>
        /// <returns>A new instance of <see cref="ReportingBookFolderRolePermissionBulk"/> type that inherits <see cref="BulkCollection"/> object.
        /// <remarks>See the Remarks section to get additional details regarding the features of the <see cref="BulkCollectionBase"/> class.</remarks>
        /// </returns>
        public ReportingBookFolderRolePermissionBulk CreateBulk()
        {
            // Every entry gets this collection's folder id, as the folder's own bulk gives it.
            return new ReportingBookFolderRolePermissionBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Create multiple Reporting Extensions Reporting Book Folder Role Permission objects in the Repository with a single round trip.
        /// The method accepts a collection of bulk operations and more than one set of properties can be used to create members.
        /// </summary>
        /// <param name="bulk">The instance of the bulk operation collection that contains all the members to create.</param>
        public void AddMany(ReportingBookFolderRolePermissionBulk bulk)
        {
            if (!IsReadOnly)
            {
                GeneralBulk baseBulk = Repository.BulkFactory.FromBulkCollection(bulk);

                List<ArrayList> res = baseBulk.Execute(this.GetObjectType());


                // Rows that do not pass BelongsToCollection are still created in the store but do
                // not join this collection.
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
        public IBulkGeneralLoad<ReportingBookFolderRolePermissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.AsNeededWithReferences,
                                                                                   DataReturnType returnType = DataReturnType.Collection)
        {
            return new ReportingBookFolderRolePermissionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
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
			return new ReportingBookFolderRolePermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}


        /// <summary>
        /// Defines a Reporting Extensions Reporting Book Folder Role Permissions view factory class that extends the general <see cref="CollectionViewFactory{TCollection, TMember}"/>
        /// class and provide ability to explicitly create views of the collection that can be used to pre-process
        /// the collection data.
        /// </summary>
        public sealed class ReportingBookFolderRolePermissionsViewFactory : CollectionViewFactory<ReportingBookFolderRolePermissions, ReportingBookFolderRolePermission>
        {
            internal ReportingBookFolderRolePermissionsViewFactory(ReportingBookFolderRolePermissions collection) : base(collection) { }

            /// <summary>
            /// Creates the filtered view of the collection using the provided select filter expression object.
            /// </summary>
            /// <param name="filter">The filter expression object defining a custom object filter to use for the view operation.</param>
            /// <returns>A readonly collection view of the specified type of Reporting Extensions Reporting Book Folder Role Permissions objects.</returns>
            public ReportingBookFolderRolePermissions CreateFilteredView(SelectionFilter filter)
            {
                // A null filter throws before any view is created.
                ArgumentValidator.IsNotNull("filter", filter, null);

                ReportingBookFolderRolePermissions view = Collection.Repository.Factory.CreateReportingBookFolderRolePermissions(null, true);

                if (view != null)
                {
                    // The view is narrowed by the filter text and then locked read-only, so
                    // members cannot be added through it.
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }

                return view;
            }
        }

        private sealed class
         ReportingBookFolderRolePermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingBookFolderRolePermissions>

        {
            private readonly ReportingBookFolderRolePermissions _collection;

            internal ReportingBookFolderRolePermissionsBulkLoadFactory(BulkLoadType bulkLoadType, ReportingBookFolderRolePermissions collection, DataLoadingType loadingType, 
                DataReturnType returnType)
                :   base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingBookFolderRolePermission, collection.SelectionSettings, loadingType, returnType)
            { 
                _collection = collection;
            }


            public override void Load()
            {
                // Fills this collection. LoadToCollection passes true and fills a new detached
                // collection instead.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingBookFolderRolePermission.PropertiesOwner, false);
            }

						public ReportingBookFolderRolePermissions LoadToCollection()
						{
							var collection = Repository.Factory.CreateReportingBookFolderRolePermissions(null, true);

              LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingBookFolderRolePermission.PropertiesOwner, true);

							return collection;
						}
        }
    }
}
