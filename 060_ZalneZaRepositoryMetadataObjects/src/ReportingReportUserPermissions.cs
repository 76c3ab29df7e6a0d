using System;
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ObjectDescriptor = ZalneZa.Repository.Common.Metadata.ObjectDescriptor;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// ReportingReportUserPermission Data Collection base class. Represents the collection of a data object 
    /// defined in the repository metadata configuration.
    /// </summary>
    public class ReportingReportUserPermissions : DataCollectionBase<ReportingReportUserPermission>
    {
        /// <summary>
        /// Opens a detached instance of object in the application logic, according to the item reference given. Retrieving 
        /// the instance from the repository if not already present in the application logic.
        /// Retrieving only the single instance of this data object class represented by the given object item reference.
        /// </summary>
        /// <param name="repository">Repository.</param>
        /// <param name="id">Object item reference for the object.</param>
        /// <param name="checkTypeConsistency">Specifies whether to check that the object is explicitly of the same type of the descriptor that has been provided.</param>
        /// <exception cref="RepositoryException">Throws specific exception if the object can not be retrieved from repository
        /// if operation.</exception>
        /// <returns>A single object instance of this data class as specified by object item reference provided.</returns>
        internal static ReportingReportUserPermission GetOrSelect(Repository repository, ObjectId id, 
            bool checkTypeConsistency = true)
        {
            //If id is a valid id check cache or fetch from repository otherwise return a null value
            if (!ObjectId.IsNullOrEmpty(id))
            {
                //Verify if the object is already in cache and is valid for the repository user
                ReportingReportUserPermission result;
                // The cache check uses the repository user bound to this registration, so
                // visibility depends on the user.
                var repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // A cache hit returns at once and no repository query is made.
                if (repository.Cache.GetObjectIfVisible(repositoryUser, id, out result, checkTypeConsistency))
                    return result;

                //Otherwise, retrieve it the object
                var objects = repository.Factory.CreateReportingReportUserPermissions(null, true);
                // A null collection from the factory leads to a null result instead of an
                // exception.
                if (objects != null)
                {
                    objects.Init(id);
                    // Returns the single object selected by id; what this does when none or
                    // several come back is up to GetOnlyOne.
                    return objects.GetOnlyOne();
                }
            }

            //Return a nulll value at end
            return null;
        }

        /// <summary>
        /// Constructor for internal usage.
        /// </summary>
        /// <param name="parent">Parent object for the collection.</param>
        protected internal ReportingReportUserPermissions(DataObjectBase parent) : base(parent)
        {
        }

        /// <summary>
        /// Gets the object type descriptor for the data class.
        /// </summary>
        /// <returns>The object type descriptor instance for this data class.</returns>
        internal override ObjectDescriptor GetObjectType()
        {
            // Returns the same descriptor as ReportingReportUserPermission.ObjectType.
            return ObjectDescriptors.ReportingReportUserPermission;
        }

        /// <summary>
        /// Creates a new object instance of the type <see cref="ReportingReportUserPermission"/> from the data stored in the ArrayList
        /// given. This method is used internally to create object instances from a result set returned
        /// from the repository.
        /// If an instance of the <see cref="ReportingReportUserPermission"/> object is already present (in the application logic), returns
        /// the existing instance, otherwise creates the new object instance of type <see cref="ReportingReportUserPermission"/> from the data.
        /// </summary>
        /// <param name="data">Abstract serialized version of the retrieved object.</param>
        /// <param name="loadingType">Data loading option to control the creation of new objects. 
        /// See <see cref="DataLoadingType"/> enum type for detailed description.</param>
        /// <returns>A new created object instance, if new instances creation is allowed as specified by data loading option.</returns>
        internal override ReportingReportUserPermission CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is taken from its fixed column in the row, turned into text and parsed back
            // as an ObjectId.
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var result = Repository.Factory.CreateReportingReportUserPermission(id);
            // An instance the factory returns that is already valid is kept as is, so its loaded
            // data is not replaced by this row.
            if ((result != null) && !result.IsValid)
                result.InitObjectData(data, loadingType);

            return result;
        }

        #region Read Methods

        /// <summary>
        /// Adds a new data object of the <see cref="ReportingReportUserPermission"/> data class type. 
        /// This new data object instance is assigned to this collection of objects called <see cref="ReportingReportUserPermissions"/>.
        /// </summary>
        /// <returns>
        /// A new data object instance of the <see cref="ReportingReportUserPermission"/> data class type. .</returns>
        public ReportingReportUserPermission Add()
        {
            // Each call makes a fresh ObjectId, so repeated calls add distinct objects.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new data object of the <see cref="ReportingReportUserPermission"/> data class type, with the given item reference. 
        /// This new data object instance is assigned to the collection of objects called <see cref="ReportingReportUserPermissions"/>.
        /// </summary>
        /// <param name="id">Object reference of the new data object.</param>
        /// <returns>A new data object instance of the <see cref="ReportingReportUserPermission"/> data class type. </returns>        
        public ReportingReportUserPermission Add(ObjectId id)
        {
            // Stays null if the factory returns nothing or an object that is already valid, and
            // Add then returns null.
            ReportingReportUserPermission obj = null;
            
            //Only allow adding when collections is not readonly
            if (!IsReadOnly)
            {
                //Create it
                var result = Repository.Factory.CreateReportingReportUserPermission(id);
                // Only a new, not-yet-valid instance is set up; an id that already maps to a valid
                // object is not added again.
                if ((result != null) && !result.IsValid)
                {
                    // The object must be set up as new before the parent assignment, since that
                    // setter validates and writes raw data.
                    result.InitNewObject();

                    //Objects in the root collection do not have a parent
                    var parent = ParentObject as ReportingReport;
                    // In a root collection the parent is not a ReportingReport, so the report
                    // reference stays empty until set.
                    if (parent != null)
                        result.ReportingReport = parent;
                                                
                    // The member is added only after its parent reference is set, so it already
                    // points at its report when added.
                    AddMemberToCollection(result, true);
                    obj = result;
                }
            }
            else throw new CollectionIsReadOnlyException(GetType(), GetObjectType());

            return obj;
        }

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Skipped for read-only views and when a refresh is pending, since a refresh would
            // reload the members anyway.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // This cast expects the id column in the notification to hold an ObjectId and
                // fails on any other type.
                var id= (ObjectId) notification.Data[ObjectProperties.IdProperty.Index];
                var result = Repository.Factory.CreateReportingReportUserPermission(id);
                // A valid instance already exists for this id, so it is not added a second time.
                if ((result != null) && !result.IsValid)
                {
                    //Initialize new object with data from notification
                    result.InitObjectData(notification);
                    AddMemberToCollection(result, true);
                }
            }
        }

        #endregion
        
        #region View Members

        /// <summary>
        /// Gets a new view factory for this <see cref="ReportingReportUserPermissions"/> Data Collection.
        /// </summary>
        public ReportingReportUserPermissionsViewFactory ViewFactory
        {
            // Each read of this property gives a new factory bound to this collection.
            get { return new ReportingReportUserPermissionsViewFactory(this); }
        }

        /// <summary>
        /// <see cref="ReportingReportUserPermissions"/> Data Collection view factory.
        /// </summary>
        public sealed class ReportingReportUserPermissionsViewFactory : CollectionViewFactory<ReportingReportUserPermissions, ReportingReportUserPermission>
        {
            /// <summary>
            /// The factory keeps a reference to the source collection and creates views from it.
            /// </summary>
            internal ReportingReportUserPermissionsViewFactory(ReportingReportUserPermissions collection) : base(collection)
            {
            }

            /// <summary>
            /// Creates a new <see cref="ReportingReportUserPermissions"/> Data Collection filtered view, according to the provided 
            /// selection filter arguments.
            /// </summary>
            /// <param name="filter">To create a filtered view you must first create a predetermined filter expression that will be applied to the
            /// new collection when created. <see cref="SelectionFilter" /> instances used as filter argument for this method
            /// must refer <see cref="ReportingReportUserPermissions"/> as the target type of the underlying expression builder, otherwise an exception will be
            /// thrown. See <see cref="SelectionFilter" /> class for detailed information on the available filter methods/properties.</param>
            /// <returns><see cref="ReportingReportUserPermissions"/> Data Collection view instance that has the filtered view of the collection, as specified 
            /// in the filter expression.</returns>
            public ReportingReportUserPermissions CreateFilteredView(SelectionFilter filter)
            {
                //Validate the filter expression
                ArgumentValidator.IsNotNull("filter", filter);

                //Create the filtered view of the collection
                var result = Collection.Repository.Factory.CreateReportingReportUserPermissions(null, true);
                // A null collection from the factory is returned as null.
                if (result != null)
                {
                    //Copy this collection properties and cached values
                    result.Init(Collection);
                                        
                    //Change the filtered view flags
                    result.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Filtered views are read-only, so Add and AddMany on them throw
                    // CollectionIsReadOnlyException.
                    result.IsReadOnly = true;
                }
                // The filter is stored as its string form, added to the filters copied from the
                // source collection.
                return result;
            }
        }

        #endregion

        #region Create Bulk Members

        /// <summary>
        /// Creates a bulk of instances of <see cref="ReportingReportUserPermissionBulk"/> data class.
        /// </summary>
        /// <returns>New bulk instance of <see cref="ReportingReportUserPermissionBulk"/> data class.</returns>
        public ReportingReportUserPermissionBulk CreateBulk()
        {
            // The parent id is read lazily through the delegate, so ParentObject must exist when
            // the bulk reads it, not when it is created.
            return new ReportingReportUserPermissionBulk(1, ()=>ParentObject.Id);
        }

        /// <summary>
        /// Adds a bulk of data objects of the <see cref="ReportingReportUserPermission"/> data class type, 
        /// previously returned by a call to <see cref="CreateBulk"/>.
        /// </summary>
        /// <param name="bulk">Data object bulk of the <see cref="ReportingReportUserPermissionBulk"/> data class type</param>
        public void AddMany(ReportingReportUserPermissionBulk bulk)
        {
            //Only allow adding when collections is not readonly
            if (!IsReadOnly)
            {
                //Execute the bulk and wait for the results
                var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                // Execute runs the whole bulk and returns the resulting rows for this object type.
                var members = generalBulk.Execute(GetObjectType());

                //Create the collection members
                CreateMembers(members.Where(BelongsToCollection), DataLoadingType.None);
            }
            else throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
        }


        #endregion

    #region Bulk Loading Members

        /// <summary>
        /// <see cref="ReportingReportUserPermissions"/> Data Collection Bulk Load Factory.
        /// </summary>
        private sealed class ReportingReportUserPermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingReportUserPermissions>
        {
            /// <summary>
            /// Target collection for Load; LoadToCollection creates and fills a separate one
            /// instead.
            /// </summary>
            private readonly ReportingReportUserPermissions _collection;

            internal ReportingReportUserPermissionsBulkLoadFactory(BulkLoadType bulkLoadType, ReportingReportUserPermissions collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingReportUserPermission, collection.SelectionSettings, loadingType, returnType)
            {
                // Keeps the collection whose selection settings were passed to the base
                // constructor.
                _collection = collection;
            }

            /// <summary>
            /// Executes the bulk load and loads the resulting data into the collection that was used to create this 
            /// Bulk Load Factory, according to the provided loading and return types.
            /// </summary>                      
            public override void Load()
            {
                // Loads into the source collection, with the final flag false.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingReportUserPermission.PropertiesOwner, false);
            }

            /// <summary>
            /// Executes the bulk load and loads the resulting data into a new collection instance.
            /// </summary>
            /// <returns>A new <see cref="ReportingReportUserPermissions"/> collection instance.</returns>
            public  ReportingReportUserPermissions LoadToCollection()
            {
                //Create a new collection
                var result = Repository.Factory.CreateReportingReportUserPermissions(null, true);
                // Loads into a new root collection, with the final flag true, and leaves the
                // source collection unchanged.
                LoadBulkData(result.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingReportUserPermission.PropertiesOwner, true);
                // The new collection is returned even when the bulk load gave no rows.
                return result;
            }
        }

        /// <summary>
        /// Creates a new instance of <see cref="IBulkCollectionLoad" /> interface, as a specialized version of a BulkLoad Factory fit for the purpouse 
        /// of a BulkLoad that needs to return a new collection of type <see cref="ReportingReportUserPermission"/>, while detaching resulting instances 
        /// from the repository and cache.
        /// </summary>
        /// <param name="loadingType">Data loading type.</param>
        /// <param name="returnType">Data return type.</param>
        /// <returns>A bulk load factory instance that allows to configure the bulk and to request for the creation of a new collection.</returns>        
        public IBulkGeneralLoad<ReportingReportUserPermissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.DoNotLoadInstances, DataReturnType returnType = DataReturnType.CacheTempData)
        {
            // General bulk load, meant to return its results as a new collection.
            return new ReportingReportUserPermissionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }
        
        /// <summary>
        /// Creates a new instance of <see cref="IBulkCollectionLoad" /> interface, as a specialized version of a BulkLoad Factory fit for the purpouse 
        /// of a BulkLoad that is intended to be used only for updating data within a collection of type <see cref="ReportingReportUserPermissions"/>, 
        /// without having to return a new collection.
        /// </summary>
        /// <param name="loadingType">Data loading type.</param>
        /// <param name="returnType">Data return type.</param>
        /// <returns>A general bulk load factory instance that allows to configure the bulk and execute the loading of the data to the collection.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.DoNotLoadInstances, DataReturnType returnType = DataReturnType.CacheTempData)
        {
            // Loading bulk, meant to fill this collection in place rather than return a new one.
            return new ReportingReportUserPermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        #endregion
    }

}
