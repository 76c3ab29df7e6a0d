using System;
using System.Linq;
using System.Collections;
using System.ComponentModel.DataAnnotations;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    #region ApplicationPlanningDefinitions class
    /// <summary>
    /// This type exposes <see cref="ApplicationPlanningDefinition">ApplicationPlanningDefinition</see> objects.
    /// It exposes methods to add new objects to the collection, to remove existing objects from the collection, or for searching
    /// and retrieving the collection members. <para/>
    /// The data is loaded from the Repository database when accessing the collection for the first time.
    /// For details concerning how to query data from the Repository database, and how to add, update, delete data, 
    /// please refer to Section 2.3.6.2 for datasets.<para/>
    /// </summary>
    /// <remarks>
    /// <para>
    /// If data is accessed using filters, the collection returns ONLY the objects that match the filter , even if
    /// <see cref="ApplicationPlanningDefinition">ApplicationPlanningDefinition</see> object instances are already loaded in the system.<para/>
    /// When an <see cref="ApplicationPlanningDefinition">ApplicationPlanningDefinition</see> can no longer be accessed through the collection, its references are removed from the cache as well.
    /// The next time the object must be accessed, it will be re-queried from the database.</para>
    /// </remarks>
    public class ApplicationPlanningDefinitions : DataCollectionBase<ApplicationPlanningDefinition>
    {
        #region Constructors

        /// <summary>
        /// <list>
        /// <item>When using Online Repository, this method contacts the Repository server to create or retrieve an object 
        /// with the specified identity (unique identifier).If the object does not exist, 
        /// it returns <b>null</b> (in C#) / <b>Nothing</b> (in Visual Basic).</item>
        /// <item>When using Disk Repository, this method queries the cache and retrieves the object, if already cached.
        /// If the object is not in the cache, that means that the object does not exist, 
        /// so it returns <b>null</b> (in C#) / <b>Nothing</b> (in Visual Basic).</item>
        /// </list><para/>
        /// If an attempt is made to retrieve an object with a different class (type), an exception will be thrown.
        /// This returns the simple metadata object.<para/>
        /// For advanced operations, similar to generic queries, see <see cref="ApplicationPlanningDefinition">ApplicationPlanningDefinition</see> 
        /// class constructor that accepts a query and filters parameters.
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="id"></param> 
        /// <param name="checkTypeConsistency"></param>
        /// <returns></returns>
        /// <exception cref="ZalneZa.Repository.Common.Exceptions.CacheEntryHasWrongTypeException">
        /// If the id was already in the cache, and it referred to an object with a different type than ApplicationPlanningDefinition.
        /// </exception>
        internal static ApplicationPlanningDefinition GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id short-circuits to null without touching the cache or creating a
            // collection.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ApplicationPlanningDefinition obj;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // Try to get the object from cache
                if (repository.Cache.GetObjectIfVisible(user, id, out obj, checkTypeConsistency))
                {
                    // A cache hit is returned as is; no database query is made for it.
                    return obj;
                }
                
                // On a cache miss a fresh collection restricted to this id is built, and
                // GetOnlyOne yields the single member it loads. If the factory yields no
                // collection, the method falls through to null.
                ApplicationPlanningDefinitions col = repository.Factory.CreateApplicationPlanningDefinitions();
                if (col != null)
                {
                    col.Init(id);
                    return col.GetOnlyOne();
                }
            }
            return null;
        }

        #endregion

        // Protected constructor
        protected internal ApplicationPlanningDefinitions(DataObjectBase parent)
            : base(parent)
        {
        }

        #region ApplicationPlanningDefinitions Specific members
        /// <summary>
        /// Returns null for an unknown name unless Repository.IndexerThrowsException is set, in
        /// which case a missing member raises an exception instead.
        /// </summary>
        public ApplicationPlanningDefinition this[string memberName]
        {
            get
            {
                var member = Name(memberName);
                if (member == null && Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), ContentTypeDescriptor,memberName);
                }
                return member;
            }
        }
        
        /// <summary>
        /// Same case-insensitive lookup as the indexer, but never throws.
        /// </summary>
        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }
        
        public bool TryGet(string name, out ApplicationPlanningDefinition item)
        {
            item = Name(name);
            return item != null;
        }
        
        public ApplicationPlanningDefinition TryGet (string name)
        { 
            return Name(name);
        }

        /// <summary>
        /// Matches names case-insensitively by upper-casing both sides, and returns the first match
        /// in enumeration order, so duplicate names resolve to whichever member enumerates first. A
        /// null name, or members with a null Name, never match. The scan is linear over the whole
        /// collection.
        /// </summary>
        private ApplicationPlanningDefinition Name(string membername)
        {
            if (membername == null)
            {
                return null;
            }
            foreach (ApplicationPlanningDefinition member in this)
            {
                if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return member;
                }
            }
            return null;
        }
        
        #endregion

        #region DataCollectionBase members

        internal override ObjectDescriptor ContentTypeDescriptor
        {
            get { return ApplicationPlanningDefinition.ObjectType; }
        }

        internal override ApplicationPlanningDefinition CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The member id is read from the row at IdProperty.Index and rebuilt from its string
            // form.
            ObjectId objId = new ObjectId(data[IdProperty.Index].ToString());
            var applicationPlanningDefinition = Repository.Factory.CreateApplicationPlanningDefinition(objId);
            // Data is loaded only into an instance that is not yet valid; an instance the factory
            // returns already valid keeps its current data and the row is ignored.
            if (applicationPlanningDefinition != null && !applicationPlanningDefinition.IsValid)
            {
                applicationPlanningDefinition.InitObjectData(data, loadingType);
            }

            return applicationPlanningDefinition;
        }

        #endregion

        #region Add

        /// <summary>
        /// Adds a new <see cref="ZalneZa.Repository.Metadata.Objects.ApplicationPlanningDefinition">ApplicationPlanningDefinition</see> 
        /// object to this collection and returns it. The collection will be saved and the new object will be inserted 
        /// into the repository only after the parent object is saved.
        /// </summary>
        /// <returns>A new ApplicationPlanningDefinition object instance.</returns>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">
        /// If the collection is read-only. For details, please refer to Section 2.3.6
        /// </exception>
        public ApplicationPlanningDefinition Add()
        {
            // Uses a freshly generated id, so the caller needs no uniqueness check.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new <see cref="ZalneZa.Repository.Metadata.Objects.ApplicationPlanningDefinition">ApplicationPlanningDefinition</see> object
        /// with the specified identity (unique identifier) to this collection and returns it. 
        /// The collection will be saved and the new object will be inserted into the repository only after the parent object is saved.
        /// When adding a new object with an user specified id, please assure the fact that the id is unique. The user is responsible
        /// for this new object's id unicity.
        /// </summary>
        /// <param name="id">Unique identifier for the new object.</param>
        /// <returns>A new ApplicationPlanningDefinition object instance.</returns>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">
        /// If the collection is read-only. For details, please refer to Section 2.3.6
        /// </exception>
        public ApplicationPlanningDefinition Add(ObjectId id)
        {
            ApplicationPlanningDefinition applicationPlanningDefinition = null;

            // A read-only collection, such as a filtered view, throws here rather than returning
            // null.
            if (!this.IsReadOnly)
            {
                var obj = this.Repository.Factory.CreateApplicationPlanningDefinition(id);
                // If the factory returns null or an already valid object, nothing is added and the
                // method returns null.
                if (obj != null && !obj.IsValid)
                {
                    obj.InitNewObject();
                    // The new definition is tied to the collection's parent by id before it joins
                    // the collection, so it is saved under that parent.
                    obj.IDApplicationPlanning = this.ParentObject.Id;
                    this.AddMemberToCollection(obj);
                    applicationPlanningDefinition = obj;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(), this.ContentTypeDescriptor);
            }
            return applicationPlanningDefinition;
        }

        /// <summary>
        /// This method is used for internal purposes and, when called, it inserts
        /// new object in the collection, if condition are met.
        /// </summary>
        /// <param name="notification"></param>
        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Inserts are ignored on read-only views and while a refresh is pending, since the
            // refresh reloads the members anyway.
            if (!this.IsReadOnly && !this.IsRefreshRequested)
            {
                // Unlike CreateMember, the id here is cast directly from the notification data, so
                // that slot must already hold an ObjectId.
                ObjectId objId = (ObjectId)notification.Data[IdProperty.Index];

                var obj = this.Repository.Factory.CreateApplicationPlanningDefinition(objId);
                if (obj != null && !obj.IsValid)
                {
                    obj.InitObjectData(notification);
                    this.AddMemberToCollection(obj);
                }
            }
        }

        #endregion

        #region ViewFactory

        /// <summary>
        /// Each access builds a new factory over this collection.
        /// </summary>
        public ApplicationPlanningDefinitionsViewFactory ViewFactory =>
            new ApplicationPlanningDefinitionsViewFactory(this);

        /// <summary>
        /// This type is used to create a filtered view of <see cref="ZalneZa.Repository.Metadata.Objects.ApplicationPlanningDefinitions">ApplicationPlanningDefinitions</see> collection. 
        /// </summary>
        public sealed class ApplicationPlanningDefinitionsViewFactory : CollectionViewFactory<ApplicationPlanningDefinitions, ApplicationPlanningDefinition>
        {
            internal ApplicationPlanningDefinitionsViewFactory(ApplicationPlanningDefinitions collection)
                : base(collection)
            {
            }

            /// <summary>
            /// This method creates a new filtered view of the source collection, by actually creating a new collection of the calling type,
            /// and by setting the specified filter on it (in addition to the filters that, already exists applied on this collection). <para/>
            /// For each object property (attribute) you can create a <see cref="SelectionFilter">SelectionFilter</see> restriction like <i>Equals</i>, <i>BeginsWith</i>, <i>Like</i>, etc. 
            /// All filters are then concatenated using the <i><b>AND</b></i> operator.  
            /// </summary>
            /// <param name="filter">This parameter specifies the filter to be applied when retrieving records from repository database.</param>
            /// <returns>Returns a new collection of the same type as the callee, and populated accordingly to the specified filter.</returns>
            public ApplicationPlanningDefinitions CreateFilteredView(SelectionFilter filter)
            {
                // A null filter throws before any collection is created.
                ArgumentValidator.IsNotNull(nameof(filter), filter);

                ApplicationPlanningDefinitions copy = Collection.Repository.Factory.CreateApplicationPlanningDefinitions();
                if (copy != null)
                {
                    // The copy starts from the source collection's settings; the extra filter is
                    // then added on top of the filters already in place.
                    copy.Init(Collection);
                    copy.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Views are read-only, so Add throws and insert notifications are ignored on
                    // them.
                    copy.IsReadOnly = true;
                }

                return copy;
            }
        }

        #endregion
    }
    #endregion
}
