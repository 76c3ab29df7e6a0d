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
using ValidationException = ZalneZa.Common.Validation.ValidationException;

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
using ConfigurationLibrary = ZalneZa.Configuration.Configuration;



namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Collection class for data source.
    /// </summary>
    public partial class ModelImportExports : DataCollectionBase<ModelImportExport>
    {
        #region Constructor/Preload

        /// <summary>
        /// gets a new <see cref="ModelImportExport"/>, if the data source is already in the Cache, it is reused.
        /// </summary>
        /// <param name="repository">The repository.</param>
        /// <param name="id">The id.</param>
        /// <param name="checkTypeConsistency">if set to <c>true</c> check for type consistency.</param>
        /// <returns></returns>
        internal static ModelImportExport GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            
            // An empty id short-circuits to null.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ModelImportExport returnValue;
                ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                
                // A visible cached instance is returned without querying the database.
                if (repository.Cache.GetObjectIfVisible<ModelImportExport>(user, id, out returnValue, checkTypeConsistency))
                {
                    return returnValue;    
                }
                
                ModelImportExports items = repository.Factory.CreateModelImportExports(null, true);
                
                if (items != null)
                {
                    // The helper collection is initialised for this one id only.
                    items.Init(id);
                    
                    return items.GetOnlyOne();
                }
            }
            
            return null;
        }

        /// <summary>
        /// Internal constructor that Initiate the instance of ModelImportExports. 
        /// </summary>
        /// <param name="parent">
        /// Parent Metadata object to which this collection belongs.
        /// </param>
        protected internal ModelImportExports(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion
        #region Indexers
        /// <summary>
        /// The indexer on the object member's name
        /// </summary>
        /// <param name="memberName">The member's name</param>
        /// <returns>The instance of ModelImportExport found in the list</returns>
        /// <remarks>
        /// The member name must be unique in the table. If the member can not be found
        /// and the repository property IndexerThrowsException is true an exception is thrown
        /// otherwise a null value is returned.
        /// </remarks>
        public ModelImportExport this[string memberName]
        {
            get
            {
                ModelImportExport returnItem = this.Name(memberName);
                if (returnItem == null && this.Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), this.ContentTypeDescriptor, memberName);
                }

                return returnItem;
            }
        }

        /// <summary>
        /// Check if the collection contains an instance of ModelImportExport with this member's name
        /// </summary>
        /// <param name="name">the member's name</param>
        /// <returns>indicator if instance exists in collection</returns>
        public bool ContainsName(string name)
        {
            return this.Name(name) != null;
        }

        /// <summary>
        /// Tries the get a ModelImportExport based on its member's name. This method is provided
        /// for consistency with the .NET Dictionary collection.
        /// </summary>
        /// <param name="name">the member's name</param>
        /// <param name="item">the ModelImportExport return parameter</param>
        /// <returns>true if an instance is found otherwise false</returns>        
        public bool TryGet(string name, out ModelImportExport item)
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
        public ModelImportExport TryGet(string name)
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
        private ModelImportExport Name(string membername)
        {
            if (membername == null)
            {
                return null;
            }

            foreach (ModelImportExport item in this)
            {
                if (item != null && item.Name != null)
                {
                    // The comparison ignores case using the current culture, and the first
                    // matching item is returned.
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
        /// Gets the <see cref="ModelImportExport"/> object descriptor.
        /// </summary>
        internal override ObjectDescriptor ContentTypeDescriptor
        {
            get
            {
                return ModelImportExport.ObjectType;
            }
        }
        
        /// <summary>
        /// Creates the ModelImportExport object and initializes the data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="loadingType">Type of the loading.</param>
        /// <returns>The instance of the new <see cref="ModelImportExport"/></returns>
        internal override ModelImportExport CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ZalneZa.Common.ObjectId id = new ZalneZa.Common.ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
            ModelImportExport createdObject = this.Repository.Factory.CreateModelImportExport(id);

            // Rows for ids that already have a valid instance are not reapplied.
            if (createdObject != null && ! createdObject.IsValid)
            {
                createdObject.InitObjectData(data, loadingType);
            }

            return createdObject;
        }
        #endregion

        #region Creation Process

        /// <summary>
        /// Add a new ModelImportExport object to the collection
        /// </summary>
        /// <returns>the instance of the data source</returns>
        /// <remarks>
        /// This process generates an new unique id for the ModelImportExport object.
        /// The new instance is a involved in the Unit Of Work with a 'InContext' tag.
        /// </remarks>
        public ModelImportExport Add()
        {
            // A new id is generated for every call.
            return this.Add(ObjectId.NewId());
        }


        /// <summary>
        /// Add a new ModelImportExport object to the collection associating the object with a specified Id
        /// </summary>
        /// <param name="id">the identifier of the object</param>
        /// <returns>the instance of the data source</returns>
        /// <remarks>
        /// The method uses the specified id and creates a new ModelImportExport object.
        /// The new instance is a involved in the Unit Of Work with a 'InContext' tag.
        /// </remarks>
        public ModelImportExport Add(ObjectId id)
        {          
            ModelImportExport addedObject = null;

            // Read-only collections throw instead of returning null.
            if (! this.IsReadOnly)
            {
                ModelImportExport createObject = this.Repository.Factory.CreateModelImportExport(id);
                if (createObject != null && ! createObject.IsValid)
                {
                    createObject.InitNewObject();
                    // The new import/export is tied to the owning model table through this
                    // collection's parent object.
                    createObject.IDModelTable = this.ParentObject.Id;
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

        #region Usable properties for the end user
        #region ViewFactory

        /// <summary>
        /// Returns an intance of the ViewFactory, used to create custom views
        /// </summary>
        public ModelImportExportsViewFactory ViewFactory
        {
            get
            {
                return new ModelImportExportsViewFactory(this);
            }        
        }
        
        /// <summary>
        /// The factory class to create different views (filtered, sorted, ...) based on the same collection
        /// </summary>
        public sealed class ModelImportExportsViewFactory : ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory<ModelImportExports, ModelImportExport>
        {
            /// <summary>
            /// Internal constructor providing a reference to the collection for which this view factory is created
            /// </summary>
            /// <param name="collection">the collection on which to generate views</param>
            internal ModelImportExportsViewFactory(ModelImportExports collection) : base(collection) {}

            
            /// <summary>
            /// Creates a new filtered view based on the current collection
            /// The filtered view shares the same unit of work as the original collection
            /// </summary>
            /// <param name="filter">the filter to apply <see cref="ZalneZa.Repository.Common.SelectionFilter"/></param>
            /// <returns>The new collection view filtered</returns>
            public ModelImportExports CreateFilteredView(ZalneZa.Repository.Common.SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);
                                
                ModelImportExports item = this.Collection.Repository.Factory.CreateModelImportExports(null, true);
                
                if (item != null)
                {
                    item.Init(this.Collection);
                    // The filter is stored as its string form, and the view is then made
                    // read-only.
                    item.SelectionSettings.CustomFilters.Add(filter.ToString());
                    item.IsReadOnly = true;
                }

                return item;
            }        
        }
        
        #endregion
        #endregion
    }
}
