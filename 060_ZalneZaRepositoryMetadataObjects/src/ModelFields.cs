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
    /// Collection class for field.
    /// </summary>
    public partial class ModelFields : DataCollectionBase<ModelField>
    {
        #region Constructor/Preload

        /// <summary>
        /// gets a new <see cref="ModelField"/>, if the field is already in the Cache, it is reused.
        /// </summary>
        /// <param name="repository">The repository.</param>
        /// <param name="id">The id.</param>
        /// <param name="checkTypeConsistency">if set to <c>true</c> check for type consistency.</param>
        /// <returns></returns>
        internal static ModelField GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            
            // A null or empty id skips both the cache and the database query, and the method
            // returns null.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ModelField returnValue;
                // The cache lookup is scoped to the repository user for this registration, so an
                // object cached for another user does not count as found.
                ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                
                // A cache hit returns at once; the database query below runs only on a miss or
                // when the object is not visible to this user.
                if (repository.Cache.GetObjectIfVisible<ModelField>(user, id, out returnValue, checkTypeConsistency))
                {
                    return returnValue;    
                }
                
                // The temporary collection has no parent and is passed true as its second
                // argument; it is used only to load this single id.
                ModelFields items = repository.Factory.CreateModelFields(null, true);
                
                if (items != null)
                {
                    // Init(id) limits the selection to one object, and GetOnlyOne then returns
                    // that object, or whatever the base returns when nothing is found.
                    items.Init(id);
                    
                    return items.GetOnlyOne();
                }
            }
            
            return null;
        }

        /// <summary>
        /// Internal constructor that Initiate the instance of ModelFields. 
        /// </summary>
        /// <param name="parent">
        /// Parent Metadata object to which this collection belongs.
        /// </param>
        protected internal ModelFields(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion
        #region Indexers
        /// <summary>
        /// The indexer on the object member's name
        /// </summary>
        /// <param name="memberName">The member's name</param>
        /// <returns>The instance of ModelField found in the list</returns>
        /// <remarks>
        /// The member name must be unique in the table. If the member can not be found
        /// and the repository property IndexerThrowsException is true an exception is thrown
        /// otherwise a null value is returned.
        /// </remarks>
        public ModelField this[string memberName]
        {
            get
            {
                // Lookup by name is a linear scan in which case is ignored; see Name.
                ModelField returnItem = this.Name(memberName);
                // Whether a missing name throws or returns null depends on the repository-wide
                // IndexerThrowsException flag, so callers must handle both.
                if (returnItem == null && this.Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), this.ContentTypeDescriptor, memberName);
                }

                return returnItem;
            }
        }

        /// <summary>
        /// Check if the collection contains an instance of ModelField with this member's name
        /// </summary>
        /// <param name="name">the member's name</param>
        /// <returns>indicator if instance exists in collection</returns>
        public bool ContainsName(string name)
        {
            return this.Name(name) != null;
        }

        /// <summary>
        /// Tries the get a ModelField based on its member's name. This method is provided
        /// for consistency with the .NET Dictionary collection.
        /// </summary>
        /// <param name="name">the member's name</param>
        /// <param name="item">the ModelField return parameter</param>
        /// <returns>true if an instance is found otherwise false</returns>        
        public bool TryGet(string name, out ModelField item)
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
        public ModelField TryGet(string name)
        {
        	// Unlike the indexer, this overload never throws on a missing name; it returns null.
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
        private ModelField Name(string membername)
        {
            // A null name matches nothing instead of throwing, so ContainsName(null) is false.
            if (membername == null)
            {
                return null;
            }

            foreach (ModelField item in this)
            {
                // Members with a null Name are skipped, so they can never be found by name.
                if (item != null && item.Name != null)
                {
                    // The names are compared after ToUpper, which uses the current culture; "abc"
                    // and "ABC" match, and the first match in enumeration order wins.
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
        /// Gets the <see cref="ModelField"/> object descriptor.
        /// </summary>
        internal override ObjectDescriptor ContentTypeDescriptor
        {
            get
            {
                return ModelField.ObjectType;
            }
        }
        
        /// <summary>
        /// Creates the ModelField object and initializes the data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="loadingType">Type of the loading.</param>
        /// <returns>The instance of the new <see cref="ModelField"/></returns>
        internal override ModelField CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is rebuilt from the string form of the Id slot, so the raw value only needs a
            // ToString that ObjectId can parse.
            ZalneZa.Common.ObjectId id = new ZalneZa.Common.ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
            // The factory may return an instance that already exists for this id.
            ModelField createdObject = this.Repository.Factory.CreateModelField(id);

            // An instance that is already valid keeps its data, and the loaded row is ignored;
            // only an invalid instance is filled from it.
            if (createdObject != null && ! createdObject.IsValid)
            {
                createdObject.InitObjectData(data, loadingType);
            }

            return createdObject;
        }
        #endregion

        #region Creation Process

        /// <summary>
        /// Add a new ModelField object to the collection
        /// </summary>
        /// <returns>the instance of the Model Field</returns>
        /// <remarks>
        /// This process generates an new unique id for the ModelField object.
        /// The new instance is a involved in the Unit Of Work with a 'InContext' tag.
        /// </remarks>
        public ModelField Add()
        {
            // Each call generates a fresh id, so two calls always create two distinct fields.
            return this.Add(ObjectId.NewId());
        }


        /// <summary>
        /// Add a new ModelField object to the collection associating the object with a specified Id
        /// </summary>
        /// <param name="id">the identifier of the object</param>
        /// <returns>the instance of the Model Field</returns>
        /// <remarks>
        /// The method uses the specified id and creates a new ModelField object.
        /// The new instance is a involved in the Unit Of Work with a 'InContext' tag.
        /// </remarks>
        public ModelField Add(ObjectId id)
        {          
            ModelField addedObject = null;

            // A read-only collection, such as a filtered view, throws instead of creating
            // anything.
            if (! this.IsReadOnly)
            {
                ModelField createObject = this.Repository.Factory.CreateModelField(id);
                // If the factory returns null or an already valid object, nothing is added and the
                // method returns null.
                if (createObject != null && ! createObject.IsValid)
                {
                    // InitNewObject must run before IDTable is set so the default values do not
                    // overwrite the parent link.
                    createObject.InitNewObject();
                    // The new field takes the owning table's id, so this Add assumes the
                    // collection has a non-null parent object.
                    createObject.IDTable = this.ParentObject.Id;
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
        /// Called when a ModelField object has been inserted; adds it to the collection.
        /// </summary>
        /// <param name="notification">The notification.</param>
        internal void OnObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
        {
            // Read-only views and collections waiting for a refresh ignore the notification; the
            // refresh reloads them anyway.
            if (! this.IsReadOnly && ! this.IsRefreshRequested)
            {
                // This is a direct cast, so the Id slot in the notification must already hold an
                // ObjectId, not a string as in CreateMember.
                ZalneZa.Common.ObjectId id = (ZalneZa.Common.ObjectId)notification.Data[DataObjectBase.IdProperty.Index];
                ModelField createdObject = this.Repository.Factory.CreateModelField(id);

                // An instance that is already valid, for example one added locally, is not added
                // again.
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
        public ModelFieldsViewFactory ViewFactory
        {
            get
            {
                // A new factory is created on every access; it keeps only the collection
                // reference.
                return new ModelFieldsViewFactory(this);
            }        
        }
        
        /// <summary>
        /// The factory class to create different views (filtered, sorted, ...) based on the same collection
        /// </summary>
        public sealed class ModelFieldsViewFactory : ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory<ModelFields, ModelField>
        {
            /// <summary>
            /// Internal constructor providing a reference to the collection for which this view factory is created
            /// </summary>
            /// <param name="collection">the collection on which to generate views</param>
            internal ModelFieldsViewFactory(ModelFields collection) : base(collection) {}

            
            /// <summary>
            /// Creates a new filtered view based on the current collection
            /// The filtered view shares the same unit of work as the original collection
            /// </summary>
            /// <param name="filter">the filter to apply <see cref="ZalneZa.Repository.Common.SelectionFilter"/></param>
            /// <returns>The new collection view filtered</returns>
            public ModelFields CreateFilteredView(ZalneZa.Repository.Common.SelectionFilter filter)
            {
                // A null filter throws here, before any collection is created.
                ArgumentValidator.IsNotNull("filter", filter);
                                
                // The view is a separate collection with no parent, passed true as its second
                // argument.
                ModelFields item = this.Collection.Repository.Factory.CreateModelFields(null, true);
                
                if (item != null)
                {
                    // The view is initialised from the source collection first, and only then is
                    // the filter added to its custom filters as a string.
                    item.Init(this.Collection);
                    item.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // The view is marked read-only, so calling Add on it throws
                    // CollectionIsReadOnlyException.
                    item.IsReadOnly = true;
                }

                return item;
            }        
        }
        
        #endregion
        #endregion
    }
}
