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
    #region ApplicationPlanningRegisterredRolePermissions class
    /// <summary>
    /// This type exposes <see cref="ApplicationPlanningRegisterredRolePermission">ApplicationPlanningRegisterredRolePermission</see> objects.
    /// It exposes methods to add new objects to the collection, to remove existing objects from the collection, or for searching
    /// and retrieving the collection members. <para/>
    /// The data is loaded from the Repository database when accessing the collection for the first time.
    /// For details concerning how to query data from the Repository database, and how to add, update, delete data, 
    /// please refer to Section 2.3.6.2 for datasets.<para/>
    /// </summary>
    /// <remarks>
    /// <para>
    /// If data is accessed using filters, the collection returns ONLY the objects that match the filter , even if
    /// <see cref="ApplicationPlanningRegisterredRolePermission">ApplicationPlanningRegisterredRolePermission</see> object instances are already loaded in the system.<para/>
    /// When an <see cref="ApplicationPlanningRegisterredRolePermission">ApplicationPlanningRegisterredRolePermission</see> can no longer be accessed through the collection, its references are removed from the cache as well.
    /// The next time the object must be accessed, it will be re-queried from the database.</para>
    /// </remarks>
    public class ApplicationPlanningRegisterredRolePermissions : DataCollectionBase<ApplicationPlanningRegisterredRolePermission>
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
        /// For advanced operations, similar to generic queries, see <see cref="ApplicationPlanningRegisterredRolePermission">ApplicationPlanningRegisterredRolePermission</see> 
        /// class constructor that accepts a query and filters parameters.
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="id"></param> 
        /// <param name="checkTypeConsistency"></param>
        /// <returns></returns>
        /// <exception cref="ZalneZa.Repository.Common.Exceptions.CacheEntryHasWrongTypeException">
        /// If the id was already in the cache, and it referred to an object with a different type than ApplicationPlanningRegisterredRolePermission.
        /// </exception>
        internal static ApplicationPlanningRegisterredRolePermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id short-circuits to null without touching the cache or creating a
            // collection.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ApplicationPlanningRegisterredRolePermission obj;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // Try to get the object from cache
                if (repository.Cache.GetObjectIfVisible(user, id, out obj, checkTypeConsistency))
                {
                    return obj;
                }
                
                // On a cache miss a fresh collection restricted to this id is built, and
                // GetOnlyOne yields the single member it loads. If the factory yields no
                // collection, the method falls through to null.
                ApplicationPlanningRegisterredRolePermissions col = repository.Factory.CreateApplicationPlanningRegisterredRolePermissions();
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
        protected internal ApplicationPlanningRegisterredRolePermissions(DataObjectBase parent)
            : base(parent)
        {
        }

        #region DataCollectionBase members

        internal override ObjectDescriptor ContentTypeDescriptor
        {
            get { return ApplicationPlanningRegisterredRolePermission.ObjectType; }
        }

        internal override ApplicationPlanningRegisterredRolePermission CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId objId = new ObjectId(data[IdProperty.Index].ToString());
            var applicationPlanningRegisterredRolePermission = Repository.Factory.CreateApplicationPlanningRegisterredRolePermission(objId);
            // Data is loaded only into an instance that is not yet valid; an instance the factory
            // returns already valid keeps its current data and the row is ignored.
            if (applicationPlanningRegisterredRolePermission != null && !applicationPlanningRegisterredRolePermission.IsValid)
            {
                applicationPlanningRegisterredRolePermission.InitObjectData(data, loadingType);
            }

            return applicationPlanningRegisterredRolePermission;
        }

        #endregion

        #region Add

        /// <summary>
        /// Adds a new <see cref="ZalneZa.Repository.Metadata.Objects.ApplicationPlanningRegisterredRolePermission">ApplicationPlanningRegisterredRolePermission</see> 
        /// object to this collection and returns it. The collection will be saved and the new object will be inserted 
        /// into the repository only after the parent object is saved.
        /// </summary>
        /// <returns>A new ApplicationPlanningRegisterredRolePermission object instance.</returns>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">
        /// If the collection is read-only. For details, please refer to Section 2.3.6
        /// </exception>
        public ApplicationPlanningRegisterredRolePermission Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new <see cref="ZalneZa.Repository.Metadata.Objects.ApplicationPlanningRegisterredRolePermission">ApplicationPlanningRegisterredRolePermission</see> object
        /// with the specified identity (unique identifier) to this collection and returns it. 
        /// The collection will be saved and the new object will be inserted into the repository only after the parent object is saved.
        /// When adding a new object with an user specified id, please assure the fact that the id is unique. The user is responsible
        /// for this new object's id unicity.
        /// </summary>
        /// <param name="id">Unique identifier for the new object.</param>
        /// <returns>A new ApplicationPlanningRegisterredRolePermission object instance.</returns>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">
        /// If the collection is read-only. For details, please refer to Section 2.3.6
        /// </exception>
        public ApplicationPlanningRegisterredRolePermission Add(ObjectId id)
        {
            ApplicationPlanningRegisterredRolePermission applicationPlanningRegisterredRolePermission = null;

            // A read-only collection, such as a filtered view, throws here rather than returning
            // null.
            if (!this.IsReadOnly)
            {
                var obj = this.Repository.Factory.CreateApplicationPlanningRegisterredRolePermission(id);
                // If the factory returns null or an already valid object, nothing is added and the
                // method returns null.
                if (obj != null && !obj.IsValid)
                {
                    obj.InitNewObject();
                    // The owner is set only when the parent is an
                    // ApplicationPlanningRolePermission; assigning it through the property also
                    // applies the parent change.
                    if (this.ParentObject is ApplicationPlanningRolePermission)
                    {
                        obj.ApplicationPlanningRolePermission = (ApplicationPlanningRolePermission)this.ParentObject;
                    }
                    this.AddMemberToCollection(obj);
                    applicationPlanningRegisterredRolePermission = obj;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(), this.ContentTypeDescriptor);
            }
            return applicationPlanningRegisterredRolePermission;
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

                var obj = this.Repository.Factory.CreateApplicationPlanningRegisterredRolePermission(objId);
                if (obj != null && !obj.IsValid)
                {
                    obj.InitObjectData(notification);
                    this.AddMemberToCollection(obj);
                }
            }
        }

        #endregion

        #region ViewFactory

        public ApplicationPlanningRegisterredRolePermissionsViewFactory ViewFactory =>
            new ApplicationPlanningRegisterredRolePermissionsViewFactory(this);

        /// <summary>
        /// This type is used to create a filtered view of <see cref="ZalneZa.Repository.Metadata.Objects.ApplicationPlanningRegisterredRolePermissions">ApplicationPlanningRegisterredRolePermissions</see> collection. 
        /// </summary>
        public sealed class ApplicationPlanningRegisterredRolePermissionsViewFactory : CollectionViewFactory<ApplicationPlanningRegisterredRolePermissions, ApplicationPlanningRegisterredRolePermission>
        {
            internal ApplicationPlanningRegisterredRolePermissionsViewFactory(ApplicationPlanningRegisterredRolePermissions collection)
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
            public ApplicationPlanningRegisterredRolePermissions CreateFilteredView(SelectionFilter filter)
            {
                // A null filter throws before any collection is created.
                ArgumentValidator.IsNotNull(nameof(filter), filter);

                ApplicationPlanningRegisterredRolePermissions copy = Collection.Repository.Factory.CreateApplicationPlanningRegisterredRolePermissions();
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
