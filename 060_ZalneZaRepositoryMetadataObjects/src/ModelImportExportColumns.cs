#pragma warning disable 162
#pragma warning disable 219
#pragma warning disable 414

using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Collections;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using ZalneZa.Common.Validation;

using ZalneZa.Log;
using ZalneZa.Common.Database;
using ZalneZa.Common.Content;
using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.Metadata.Objects;



namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Collection class for mdx import export columns.
    /// </summary>
    public partial class ModelImportExportColumns : DataCollectionBase<ModelImportExportColumn>
    {
        #region Constructor/Preload

        /// <summary>
        /// gets a new <see cref="ModelImportExportColumn"/>, if the mdx import export column is already in the Cache, it is reused.
        /// </summary>
        /// <param name="repository">The repository.</param>
        /// <param name="id">The id.</param>
        /// <param name="checkTypeConsistency">if set to <c>true</c> check for type consistency.</param>
        /// <returns></returns>
        internal static ModelImportExportColumn GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            
            // A null or empty id returns null without touching the cache or the database.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ModelImportExportColumn returnValue;
                ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                
                // Cache visibility is checked for the repository user of this registration before
                // any query runs.
                if (repository.Cache.GetObjectIfVisible<ModelImportExportColumn>(user, id, out returnValue, checkTypeConsistency))
                {
                    return returnValue;    
                }
                
                ModelImportExportColumns items = repository.Factory.CreateModelImportExportColumns(null, true);
                
                if (items != null)
                {
                    // The lookup is by id alone and not limited to one parent, so a column from
                    // any import/export can be returned.
                    items.Init(id);
                    
                    return items.GetOnlyOne();
                }
            }
            
            return null;
        }

        /// <summary>
        /// Internal constructor that Initiate the instance of ModelImportExportColumns. 
        /// </summary>
        /// <param name="parent">
        /// Parent Metadata object to which this collection belongs.
        /// </param>
        protected internal ModelImportExportColumns(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion
        #region Indexers
        /// <summary>
        /// The indexer on the object member's name
        /// </summary>
        /// <param name="memberName">The member's name</param>
        /// <returns>The instance of ModelImportExportColumn found in the list</returns>
        /// <remarks>
        /// The member name must be unique in the table. If the member can not be found
        /// and the repository property IndexerThrowsException is true an exception is thrown
        /// otherwise a null value is returned.
        /// </remarks>
        public ModelImportExportColumn this[string memberName]
        {
            get
            {
                ModelImportExportColumn returnItem = this.Name(memberName);
                // A missing name throws only when IndexerThrowsException is set; otherwise null is
                // returned.
                if (returnItem == null && this.Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), this.ContentTypeDescriptor, memberName);
                }

                return returnItem;
            }
        }

        /// <summary>
        /// Check if the collection contains an instance of ModelImportExportColumn with this member's name
        /// </summary>
        /// <param name="name">the member's name</param>
        /// <returns>indicator if instance exists in collection</returns>
        public bool ContainsName(string name)
        {
            return this.Name(name) != null;
        }

        /// <summary>
        /// Tries the get a ModelImportExportColumn based on its member's name. This method is provided
        /// for consistency with the .NET Dictionary collection.
        /// </summary>
        /// <param name="name">the member's name</param>
        /// <param name="item">the ModelImportExportColumn return parameter</param>
        /// <returns>true if an instance is found otherwise false</returns>        
        public bool TryGet(string name, out ModelImportExportColumn item)
        {
            item = this.Name(name);
            return item != null;
        }

        /// <summary>
        /// Tries the get method that return the member instance if it exists or a null
        /// reference otherwise.
        /// </summary>
        /// <param name="name">the member's name</param>
        /// <returns>the memeber instance or null</returns>        
        public ModelImportExportColumn TryGet(string name)
        {
        	return this.Name(name);
        }



        /// <summary>
        /// Helper process to retrieve a member of the collection based on its name
        /// </summary>
        /// <param name="membername">
        /// The member name uniquely identifying a collection instance
        /// </param>
        /// <returns> The instance of the collection member. The instance is null if it is not found</returns>
        /// <remarks>
        /// As the member name is unique in the collection, we usually do not check whether the correct item type is not returned 
        /// </remarks>
        private ModelImportExportColumn Name(string membername)
        {
            if (membername == null)
            {
                return null;
            }

            foreach (ModelImportExportColumn item in this)
            {
                if (item != null && item.Name != null)
                {
                    // Column names are matched after culture-sensitive ToUpper, so names that
                    // differ only by case are not told apart, and the first match wins.
                    if (item.Name.ToUpper().Equals(membername.ToUpper()))
                    {
                        return item;
                    }
                }
            }

            return null;
        }

        #endregion
        #region Virtual methods overriding

        /// <summary>
        /// Gets the <see cref="ModelImportExportColumn"/> object descriptor.
        /// </summary>
        internal override ObjectDescriptor ContentTypeDescriptor
        {
            get
            {
                return ModelImportExportColumn.ObjectType;
            }
        }
        
        /// <summary>
        /// Creates the ModelImportExportColumn object and initializes the data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="loadingType">Type of the loading.</param>
        /// <returns>The instance of the new <see cref="ModelImportExportColumn"/></returns>
        internal override ModelImportExportColumn CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is parsed from the string form of the Id slot; an already valid instance is
            // returned as it is.
            ZalneZa.Common.ObjectId id = new ZalneZa.Common.ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
            ModelImportExportColumn createdObject = this.Repository.Factory.CreateModelImportExportColumn(id);

            if (createdObject != null && ! createdObject.IsValid)
            {
                createdObject.InitObjectData(data, loadingType);
            }

            return createdObject;
        }
        #endregion

        #region Creation Process

        /// <summary>
        /// Add a new ModelImportExportColumn object to the collection
        /// </summary>
        /// <returns>the instance of the mdx import export column</returns>
        /// <remarks>
        /// This process generates an new unique id for the ModelImportExportColumn object.
        /// The new instance is a involved in the Unit Of Work with a 'InContext' tag.
        /// </remarks>
        public ModelImportExportColumn Add()
        {
            return this.Add(ObjectId.NewId());
        }


        /// <summary>
        /// Add a new ModelImportExportColumn object to the collection associating the object with a specified Id
        /// </summary>
        /// <param name="id">the identifier of the object</param>
        /// <returns>the instance of the mdx import export column</returns>
        /// <remarks>
        /// The method uses the specified id and creates a new ModelImportExportColumn object.
        /// The new instance is a involved in the Unit Of Work with a 'InContext' tag.
        /// </remarks>
        public ModelImportExportColumn Add(ObjectId id)
        {          
            ModelImportExportColumn addedObject = null;

            if (! this.IsReadOnly)
            {
                ModelImportExportColumn createObject = this.Repository.Factory.CreateModelImportExportColumn(id);
                if (createObject != null && ! createObject.IsValid)
                {
                    // Defaults are set first and the parent link second, so the new column points
                    // at this collection's parent import/export.
                    createObject.InitNewObject();
                    // This needs a parent object; a view built with a null parent is read-only
                    // anyway and throws before reaching this line.
                    createObject.IDModelImportExport = this.ParentObject.Id;
                    this.AddMemberToCollection(createObject, true);
                    addedObject = createObject;
                }
            }
            else
            {
                // Create exception
                throw new CollectionIsReadOnlyException(this.GetType(), this.ContentTypeDescriptor);
            }

            return addedObject;
        }

        #endregion

        #region Notifications

        /// <summary>
        /// Called when a ModelImportExportColumn object has been inserted; adds it to the collection.
        /// </summary>
        /// <param name="notification">The notification.</param>
        internal void OnObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
        {
            if (! this.IsReadOnly && ! this.IsRefreshRequested)
            {
                // The direct cast expects an ObjectId in the notification's Id slot.
                ZalneZa.Common.ObjectId id = (ZalneZa.Common.ObjectId)notification.Data[DataObjectBase.IdProperty.Index];
                ModelImportExportColumn createdObject = this.Repository.Factory.CreateModelImportExportColumn(id);

                // An instance that is already valid is not added again, which avoids duplicates
                // when a local Add is followed by its notification.
                if (createdObject != null && ! createdObject.IsValid)
                {
                    createdObject.InitObjectData(notification);
                    this.AddMemberToCollection(createdObject, true);
                }
            }
        }

        #endregion

        #region Usable properties for the end user
        #region ViewFactory

        /// <summary>
        /// Returns an intance of the ViewFactory, used to create custom views
        /// </summary>
        public ModelImportExportColumnsViewFactory ViewFactory
        {
            get
            {
                return new ModelImportExportColumnsViewFactory(this);
            }        
        }
        
        /// <summary>
        /// The factory class to create different views (filtered, sorted, ...) based on the same collection
        /// </summary>
        public sealed class ModelImportExportColumnsViewFactory : ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory<ModelImportExportColumns, ModelImportExportColumn>
        {
            /// <summary>
            /// Internal constructor providing a reference to the collection for which this view factory is created
            /// </summary>
            /// <param name="collection">the collection on which to generate views</param>
            internal ModelImportExportColumnsViewFactory(ModelImportExportColumns collection) : base(collection) {}

            
            /// <summary>
            /// Creates a new filtered view based on the current collection
            /// The filtered view shares the same unit of work as the original collection
            /// </summary>
            /// <param name="filter">the filter to apply <see cref="ZalneZa.Repository.Common.SelectionFilter"/></param>
            /// <returns>The new collection view filtered</returns>
            public ModelImportExportColumns CreateFilteredView(ZalneZa.Repository.Common.SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);
                                
                // The filtered view is its own collection with no parent and shares only the
                // source it is initialised from.
                ModelImportExportColumns item = this.Collection.Repository.Factory.CreateModelImportExportColumns(null, true);
                
                if (item != null)
                {
                    item.Init(this.Collection);
                    item.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Marking the view read-only blocks Add and makes it ignore inserted
                    // notifications.
                    item.IsReadOnly = true;
                }

                return item;
            }        
        }
        
        #endregion
        #endregion
    }
}
