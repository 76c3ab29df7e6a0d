#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Resources;
using System.Collections.Generic;

#endregion Using Directives

/// <summary>Represents a member of the ZalneZa.Repository.Metadata.Objects namespace.</summary>
namespace ZalneZa.Repository.Metadata.Objects
{
    #region ReportingBookUserPermission class

    /// <summary>Represents the 'ReportingBookUserPermission' object.</summary>
    public class ReportingBookUserPermission : DataObjectBase
    {
        #region Constructors/Destructors

        /// <summary>Initializes a new instance of the ReportingBookUserPermission class.</summary>
        protected internal ReportingBookUserPermission()
        {
        }
        #endregion Constructors/Destructors



        #region Methods

        /// <summary>Gets the object's type descriptor.</summary>
        /// <returns>A ObjectDescriptor object.</returns>
        public override ObjectDescriptor GetObjectType() { return ObjectType; }

        #region Internal methods

        /// <summary>
        /// The value 4 equals one slot for the id plus one for each of the three properties
        /// declared below.
        /// </summary>
        internal override int InitialCapacity
        {
            get { return 4; }
        }


        /// <summary>
        /// Only the raw property data is invalidated, because this type holds no child collections
        /// to release.
        /// </summary>
        internal override void Cleanup()
        {
            #region Code
            RawData.Invalidate();
            #endregion Code
        }

        /// <summary>
        /// This is left empty because this type owns no child collections.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            #region Code
            #endregion Code
        }

        /// <summary>Free the child''s collections that are not checked-out and without modifications.</summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
            #region Code
            #endregion Code
        }

        /// <summary>
        /// This type keeps no child collections, so an inserted child object changes nothing here.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            #region Code
            var type = notification.ObjectTypePacket.Unwrap();
            #endregion Code
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
            #region Code
            #endregion Code
        }

        /// <summary>
        /// This always returns false: this type accepts no child objects, whatever their type.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            #region Code
            var objectType = dataObject.GetObjectType();

            return false;
            #endregion Code
        }

        /// <summary>
        /// Only a valid object that is checked out or new is written. In every other state nothing
        /// is saved and true is returned, so nothing to save counts as success. The recursive flag
        /// has no effect because there are no children. False is returned only when UpdateData
        /// reports failure.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            #region Code

            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
            }

            return true;
            #endregion Code
        }

        /// <summary>
        /// A null parent always matches. Otherwise the parent's id is compared with IDFolderReport
        /// as read for the given user, so the value that user sees decides the result.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            #region Code

            if (parentObject == null)
            {
                return true;
            }

            else if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDFolderReport))
            {
                return true;
            }

            return false;
            #endregion Code
        }

        /// <summary>
        /// The object is reparented under the book id as read for the given user.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            #region Code
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDFolderReport));
            #endregion Code
        }


        /// <summary>
        /// Nothing is taken from bulk data, because this type has no child collections to fill.
        /// </summary>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }
        #endregion Internal methods

        #endregion Methods

        #region ConcreteProperties

        /// <summary>Gets the history of the object.</summary>
        /// <value>A ReportingBookUserPermissionHistories object.</value>
        public ReportingBookUserPermissionHistories History { get { return Repository.Factory.CreateReportingBookUserPermissionHistories(Repository, this); } }

        // IDFolderReport
        /// <summary>Gets or sets the value of the 'IDFolderReport' property.
        /// <para>ID of FolderReport</para></summary>
        /// <value>A ObjectId object.</value>
        public ObjectId ReportingBookID 
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDFolderReport); }
            // This setter writes the id without calling OnObjectParentChanged. Only the
            // ReportingBook relation setter reparents the object.
            internal set { SetValue(ObjectType.Properties.IDFolderReport, value); }
        }

        /// <summary>Gets or sets the value of the 'ReportingBook' relation.</summary>
        /// <value>A ReportingBook object.</value>
        public ReportingBook ReportingBook 
        {
            // An empty id throws EmptyMemberPropertyException instead of returning null. Check
            // ReportingBookID first if a missing book is possible.
            get 
            {
                var id = GetValue<ObjectId>(ObjectType.Properties.IDFolderReport);
                if(ObjectId.IsNullOrEmpty(id)) throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ReportingBook");
                return ReportingBooks.GetOrSelect(Repository, id); 
            }
            set 
            { 
                // Validation runs before the id is stored, so a rejected book leaves the old id in
                // place.
                ValidateObjectPropertyValue(ObjectType.Properties.IDFolderReport, value, "ReportingBook");
                SetValue(ObjectType.Properties.IDFolderReport, value.Id);
                // This call must follow SetValue, because ApplyParentChanges reads the id just
                // written.
                OnObjectParentChanged(CurrentUser);
            }
        }


        // IDAuthorizationObject
        /// <summary>Gets or sets the value of the 'IDAuthorizationObject' property.
        /// <para>ID of AccessControlObject</para></summary>
        /// <value>A ObjectId object.</value>
        public ObjectId AuthorizationObjectID 
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject); }
            internal set { SetValue(ObjectType.Properties.IDAuthorizationObject, value); }
        }

        /// <summary>Gets or sets the value of the 'AuthorizationObject' relation.</summary>
        /// <value>A AuthorizationObject object.</value>
        public AuthorizationObject AuthorizationObject 
        {
            get 
            {
                var id = GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);
                if(ObjectId.IsNullOrEmpty(id)) throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "AuthorizationObject");
                return AuthorizationObjects.GetOrSelect(Repository, id); 
            }
            set 
            { 
                // Unlike ReportingBook, changing the authorization object does not move this
                // object to another parent.
                ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
                SetValue(ObjectType.Properties.IDAuthorizationObject, value.Id);
            }
        }


        // IDPermission
        /// <summary>Gets or sets the value of the 'IDPermission' property.
        /// <para>ID of Permission</para></summary>
        /// <value>A ObjectId object.</value>
        public ObjectId PermissionID 
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDPermission); }
            internal set { SetValue(ObjectType.Properties.IDPermission, value); }
        }

        /// <summary>Gets or sets the value of the 'Permission' relation.</summary>
        /// <value>A Permission object.</value>
        public Permission Permission 
        {
            get 
            {
                var id = GetValue<ObjectId>(ObjectType.Properties.IDPermission);
                if(ObjectId.IsNullOrEmpty(id)) throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Permission");
                return Permissions.GetOrSelect(Repository, id); 
            }
            set 
            { 
                ValidateObjectPropertyValue(ObjectType.Properties.IDPermission, value, "Permission");
                SetValue(ObjectType.Properties.IDPermission, value.Id);
            }
        }
        #endregion ConcreteProperties

        #region Static fields and methods

        #region ObjectType fields

        /// <summary>Gets the ReportingBookUserPermission type descriptor.</summary>
        /// <value>A ReportingBookUserPermission object.</value>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingBookUserPermission ObjectType = ObjectDescriptors.ReportingBookUserPermission;

        #endregion ObjectType fields

        #endregion Static fields and methods

        #region Private methods

        internal override void InitializeDefaultValues(ArrayList data)
        {
        }

        #endregion Private methods
    }

    #endregion ReportingBookUserPermission class

    #region ReportingBookUserPermissions class

    /// <summary>Represents a generic collection of ReportingBookUserPermission objects.</summary>
    #region Attributes

    #endregion Attributes

    public class ReportingBookUserPermissions : DataCollectionBase<ReportingBookUserPermission>
    {
        /// <summary>
        /// A null or empty id returns null without touching the cache or the repository. Otherwise
        /// a cached object visible to the repository user is preferred, and only on a miss is a
        /// collection initialised and queried for that id.
        /// </summary>
        internal static ReportingBookUserPermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (ObjectId.IsNullOrEmpty(id))
            {
                return null;
            }

            ReportingBookUserPermission dataObject;
            // Visibility is judged for the repository user registered under this repository's id,
            // not for CurrentUser.
            var repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

            if(repository.Cache.GetObjectIfVisible(repositoryUser, id, out dataObject, checkTypeConsistency))
            {
                return dataObject;
            }

            var objects = repository.Factory.CreateReportingBookUserPermissions(null, true);
            if (objects != null)
            {
                objects.Init(id);
                return objects.GetOnlyOne();
            }

            // Null is returned when the factory supplies no collection.
            return null;
        }

        #region Constructors/Destructors

        /// <summary>Initializes a new instance of the ReportingBookUserPermissions class.</summary>
        /// <param name="parent">A DataBaseObject object.</param>
        protected internal ReportingBookUserPermissions(DataObjectBase parent) : base(parent)
        {
        }

        #endregion Constructors/Destructors

        #region Methods

        #region Internal methods

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingBookUserPermission;
        }


        internal override ReportingBookUserPermission CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is rebuilt from the text of the row's id column, so each row must carry the
            // id at IdProperty.Index.
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var member = Repository.Factory.CreateReportingBookUserPermission(id);
            // An instance that is already valid keeps its current data. Only an uninitialised one
            // is filled from the row.
            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }

            return member;
        }

        #endregion Internal methods

        /// <summary>Creates a new object of ReportingBookUserPermission type.</summary>
        /// <returns>A new ReportingBookUserPermission object.</returns>
        #region Attributes

        #endregion Attributes

        public ReportingBookUserPermission Add()
        {
            // Each call uses a freshly generated id.
            return Add(ObjectId.NewId());
        }
        /// <summary>Creates a new object of ReportingBookUserPermission type with the specified identification.</summary>
        /// <param name="id">The identification of the new object.</param>
        /// <returns>A new ReportingBookUserPermission object.</returns>
        #region Attributes

        #endregion Attributes

        public ReportingBookUserPermission Add(ObjectId id)
        {
            // Null is returned and nothing is added when the factory gives null or an already
            // valid object for this id. A read-only collection throws instead.
            ReportingBookUserPermission obj = null;
            if (!IsReadOnly)
            {
                ReportingBookUserPermission member = Repository.Factory.CreateReportingBookUserPermission(id);
                if (member != null && !member.IsValid)
                {
                    member.InitNewObject();

                    // Inside a book's collection, the new permission is linked to that book
                    // through the relation setter, which also reparents it.
                    if (ParentObject is ReportingBook)
                    {
                        member.ReportingBook = (ReportingBook)ParentObject;
                    }
                    AddMemberToCollection(member, true);
                    obj = member;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return obj;
        }

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Inserts are ignored by read-only views and while a refresh is requested.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // The notification carries the id as an ObjectId, so it is cast here, whereas
                // CreateMember parses it from text.
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var member = Repository.Factory.CreateReportingBookUserPermission(id);
                if (member != null && !member.IsValid)
                {
                    member.InitObjectData(notification);
                    AddMemberToCollection(member, true);
                }
            }
        }

        /// <summary>Gets a factory that creates views of the collection.</summary>
        /// <value>A ReportingBookUserPermissionsViewFactory object.</value>
        public ReportingBookUserPermissionsViewFactory ViewFactory
        {
            get { return new ReportingBookUserPermissionsViewFactory(this); }
        }

        #region View factory class

        /// <summary>Represents a ReportingBookUserPermission collection view factory.</summary>
        public sealed class ReportingBookUserPermissionsViewFactory : CollectionViewFactory<ReportingBookUserPermissions, ReportingBookUserPermission>
        {
            internal ReportingBookUserPermissionsViewFactory(ReportingBookUserPermissions collection)
                : base(collection)
            {
            }

            /// <summary>Creates a new filtered view for the members that are part of the original collection.</summary>
            /// <param name="filter">The filter to be applied in the view.</param>
            /// <returns>A new ReportingBookUserPermissionsView object.</returns>
            #region Attributes

            #endregion Attributes

            public ReportingBookUserPermissions CreateFilteredView(SelectionFilter filter)
            {
                // A null filter throws before any view is created.
                ArgumentValidator.IsNotNull("filter", filter);

                var view = Collection.Repository.Factory.CreateReportingBookUserPermissions(null, true);
                if (view != null)
                {
                    view.Init(Collection);
                    // The filter is stored in its string form as a custom selection filter.
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // The view is read-only, so Add and AddMany on it throw
                    // CollectionIsReadOnlyException.
                    view.IsReadOnly = true;
                }

                return view;
            }
        }
        #endregion View factory class

        /// <summary>Creates a new ReportingBookUserPermissionBulk object based on the collection and configures it with the current selection settings.</summary>
        /// <returns>A new ReportingBookUserPermissionBulk object.</returns>
        #region Attributes

        #endregion Attributes

        public ReportingBookUserPermissionBulk CreateBulk()
        {
            return new ReportingBookUserPermissionBulk(1, () => ParentObject.Id);
        }


        /// <summary>Add many objects to the collection.</summary>
        /// <param name="bulk">A buil collection object.</param>
        public void AddMany(ReportingBookUserPermissionBulk bulk)
        {
            if (!IsReadOnly)
            {
            var bulkManager = Repository.BulkFactory.FromBulkCollection(bulk);
                var members = bulkManager.Execute(GetObjectType());

                // Only the executed members that pass BelongsToCollection join this collection, as
                // fully loaded objects.
                CreateMembers(members.Where(BelongsToCollection), DataLoadingType.FullyLoaded);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

        }
        /// <summary>Creates a bulk load object that has been configured with the default behavior for collections.</summary>
        /// <param name="loadingType">The loading type of the collection objects.</param>
        /// <param name="returnType">The type of objects to be returned by the query.</param>
        /// <returns>A IBulkGeneralLoad[ReportingBookUserPermissions,ReportingBookUserPermission] object.</returns>
        public IBulkGeneralLoad<ReportingBookUserPermissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.FullyLoaded, DataReturnType returnType = DataReturnType.CommitedData)
        {
            // This shares its factory class with CreateBulkForCollectionLoading; only the
            // BulkLoadType differs.
            return new ReportingBookUserPermissionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>Creates a bulk load object to populate the collection.</summary>
        /// <param name="loadingType">The loading type of the collection objects.</param>
        /// <param name="returnType">The type of objects to be returned by the query.</param>
        /// <returns>A IBulkCollectionLoad object.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.FullyLoaded, DataReturnType returnType = DataReturnType.CommitedData)
        {
            return new ReportingBookUserPermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }
        #region General Bulk Load

        private sealed class ReportingBookUserPermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingBookUserPermissions>
        {
            private readonly ReportingBookUserPermissions _collection;

            internal ReportingBookUserPermissionsBulkLoadFactory(BulkLoadType bulkLoadType, ReportingBookUserPermissions collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingBookUserPermission, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>Loads the objects returned by the query on the repository.</summary>
            #region Attributes

            #endregion Attributes

            public override void Load()
            {
                // Load fills the collection this factory was created from.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingBookUserPermission.PropertiesOwner);
            }
            /// <summary>Loads the objects returned by the query on the repository to a ReportingBookUserPermissions collection class.</summary>
            /// <returns>A ReportingBookUserPermissions object.</returns>
            #region Attributes

            #endregion Attributes

            public ReportingBookUserPermissions LoadToCollection()
            {
                var collection = Repository.Factory.CreateReportingBookUserPermissions(null, true);
                // This fills a new collection from the factory instead of the source collection.
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingBookUserPermission.PropertiesOwner, true);

                return collection;
            }
        }

        #endregion General Bulk Load
    }
        #endregion Methods
    #endregion ReportingBookUserPermissions class

    #region ReportingBookUserPermissionHistories class

    /// <summary>Represents a generic collection of ReportingBookUserPermissionHistory objects.</summary>
    #region Attributes

    #endregion Attributes

    public class ReportingBookUserPermissionHistories : HistoryCollectionBase<ReportingBookUserPermissionHistory>
    {
        #region Methods

        #region Internal methods

        #endregion Internal methods
        #endregion Methods


        #region Methods

        #region Protected methods

        /// <summary>Creates a new history.</summary>
        /// <returns>A new ReportingBookUserPermissionHistory object.</returns>
        protected override ReportingBookUserPermissionHistory CreateHistory()
        {
            // Each history entry is bound to the collection's Parent object.
            return Repository.Factory.CreateReportingBookUserPermissionHistory(Repository, Parent);
        }
        #endregion Protected methods

        #endregion Methods
    }
    #endregion ReportingBookUserPermissionHistories class

    #region ReportingBookUserPermissionHistory class

    /// <summary>Represents the ReportingBookUserPermission object history.</summary>
    public class ReportingBookUserPermissionHistory : HistoryBase
    {
        #region Constructors/Destructors

        /// <summary>Initializes a new instance of the ReportingBookUserPermissionHistory class.</summary>
        /// <param name="parent">The parent object.</param>
        internal ReportingBookUserPermissionHistory(DataObjectBase parent) : base(parent)
        {
        }

        #endregion Constructors/Destructors

        #region ConcreteProperties

        /// <summary>Gets the value of the 'IDFolderReport' property.
        /// <para>ID of FolderReport</para></summary>
        /// <value>A ObjectId object.</value>
        public ObjectId IDFolderReport
        {
            get
            {
                // OnAccess runs before RawData is read; every history getter keeps that order.
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBookUserPermission.Properties.IDFolderReport);
            }
        }

        /// <summary>Gets the value of the 'IDAuthorizationObject' property.
        /// <para>ID of AccessControlObject</para></summary>
        /// <value>A ObjectId object.</value>
        public ObjectId IDAuthorizationObject
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBookUserPermission.Properties.IDAuthorizationObject);
            }
        }

        /// <summary>Gets the value of the 'IDPermission' property.
        /// <para>ID of Permission</para></summary>
        /// <value>A ObjectId object.</value>
        public ObjectId IDPermission
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBookUserPermission.Properties.IDPermission);
            }
        }
        #endregion ConcreteProperties
    }
    #endregion ReportingBookUserPermissionHistory class
}
