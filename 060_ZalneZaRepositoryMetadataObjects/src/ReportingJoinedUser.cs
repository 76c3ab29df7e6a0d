namespace ZalneZa.Repository.Metadata.Objects {
    using System;
    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Resources;
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Generated;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Metadata.Objects.View;
    using Logging = ZalneZa.Log;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Represents a single reporting joined users.
    /// </summary>
    /// <remarks>
    /// To create a reporting joined users instance, use <see cref="ReportingJoinedUsers.Add()"/> method.
    /// </remarks>
    public class ReportingJoinedUser : DataObjectBase {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportingJoinedUser"/> class.
        /// </summary>
        protected internal ReportingJoinedUser() {
        }

        /// <summary>
        /// See <see cref="ZalneZa.Repository.Metadata.DataObjectBase.GetObjectType()" />.
        /// </summary>
        public override ObjectDescriptor GetObjectType() {
            return ObjectType;
        }

        /// <summary>
        /// See <see cref="ZalneZa.Repository.Metadata.Objects.DataObjectBase.InitialCapacity" />.
        /// </summary>
        internal override int InitialCapacity {
            // Initial capacity of the data storage for this object's stored values.
            get { return 4; }
        }

        /// <summary>
        /// See <see cref="ZalneZa.Repository.Metadata.Objects.DataObjectBase.Cleanup()" />.
        /// </summary>
        internal override void Cleanup() {
            // Clear UpdatableBag
            RawData.Invalidate();
        }

        /// <summary>
        /// Invalidates the child collections.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType) {
        }


        /// <summary>
        /// Frees child unchanged lazy properties related to relationships.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties() {
        }

        /// <summary>
        /// Event fires after notification is received from database that notifies
        /// about a new child object.
        /// </summary>
        /// <remarks>
        /// Do not require <paramref name="notification"/> check for null.
        /// </remarks>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification) {
            // The packet is unwrapped but not used; this type has no child collections to update.
            ObjectDescriptorPacket _packet = notification.ObjectTypePacket.Unwrap();
        }

        /// <summary>
        /// Called when multiple objects of the specified type are added to the repository.
        /// </summary>
        /// <param name="childObjectType">The object type of the child objects.</param>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType) {
        }


        /// <summary>
        /// See <see cref="ZalneZa.Repository.Metadata.DataObjectBase.AddChildObject(DataObjectBase, bool)"/>.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection) {
            var objectType = dataObject.GetObjectType();
            // Always false: this type takes no child objects, whatever the type of the object
            // passed in.
            return false;
        }

        /// <summary>
        /// See <see cref="ZalneZa.Repository.Metadata.Objects.DataObjectBase.PerformUpdate"/> method.
        /// </summary>
        /// <param name="recursive">If set to <c>true</c> perform recursive update.</param>
        /// <param name="throwException">If set to <c>true</c> an exception must be thrown in case update objects fail.</param>
        /// <returns>
        /// <c>true</c> if the object tree is successfully updated; otherwise, <c>false</c>.
        /// </returns>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin) {
            // update object data, if any
            if (IsValid) {
                // Only valid objects that are checked out or new are sent; an unchanged or invalid
                // object counts as updated and returns true.
                if (this.IsCheckedout || IsNew) {
                    if (!UpdateData(throwException, immediateCheckin)) {
                        // A failed update stops here with false; with throwException set,
                        // UpdateData is asked to throw instead.
                        return false;
                    }
                }
            }
            return true;
        }

        #region bag extension points

        /// <summary>
        /// Determines whether the parent has been changed.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="parentObject">The parent object.</param>
        /// <returns><c>true</c> if the parent has been changed; otherwise <c>false</c>.</returns>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject) {
            // A null parent means a top-level member, which always counts as belonging.
            if (parentObject == null) {
                // In case there is no parent - it is a root property and this instance is always a top-level
                // member of the property owned.
                return true;
            }

            // The stored reporting id is read for the given user, so parentage can differ per user
            // context.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReporting)) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Called when parent of the object has been changed.
        /// </summary>
        /// <param name="user">The user.</param>
        internal override void OnObjectParentChanged(UserDescriptor user) {
            // Parent changes are applied from the user's stored reporting id, not from any cached
            // Reporting instance.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReporting));
        }
        #endregion

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData) {
        }

        /// <summary>
        /// Provides history of the object.
        /// </summary>
        public ReportingJoinedUserHistories History {
            get {
                // A new history collection is built on each access; keep the result instead of
                // reading the property repeatedly.
                return this.Repository.Factory.CreateReportingJoinedUserHistories(this.Repository, this);
            }
        }

        #region Property members accessors

        /// <summary>
        /// Gets or sets the <c>Reporting</c> property.
        /// </summary>
        /// <value>
        /// The value of <c>Reporting</c>. Attribute may be null, if not initialized.
        /// </value>
        public ObjectId ReportingID {
            get {
                // Returns the raw identifier, which may be null when uninitialised; use it instead
                // of Reporting to avoid the exception and a possible select.
                return GetValue<ObjectId>(ObjectType.Properties.IDReporting);
            }
            internal set {
                SetValue(ObjectType.Properties.IDReporting, value);
            }
        }
        /// <summary>
        /// Provides the parent object instance for the current object.
        /// </summary>
        public Reporting Reporting {
            get {
                ObjectId value = GetValue<ObjectId>(ObjectType.Properties.IDReporting);
                if (ObjectId.IsNullOrEmpty(value)) {
                    // An empty reference throws instead of returning null, so check ReportingID
                    // first when the link may be unset.
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "Reporting");
                }
                // May select from the server when the reporting is not in the cache.
                return Reportings.GetOrSelect(this.Repository, value);
            }
            
            set {
                // The value is validated before storing; only its Id is kept, not the instance.
                ValidateObjectPropertyValue(ObjectType.Properties.IDReporting, value, "Reporting");
                // Set ObjectType.Properties.IDReporting to the identifier of the specified value
                SetValue(ObjectType.Properties.IDReporting, value.Id);
                
                // Unlike the user setters, this one also updates the parent structure, because
                // IDReporting is the property IsMyParent and OnObjectParentChanged read.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets or sets the <c>IDOriginalUser</c> property.
        /// </summary>
        /// <value>
        /// The value of <c>IDOriginalUser</c>. Attribute may be null, if not initialized.
        /// </value>
        public ObjectId IDOriginalUserID {
            get {
                return GetValue<ObjectId>(ObjectType.Properties.IDOriginalUser);
            }
            internal set {
                SetValue(ObjectType.Properties.IDOriginalUser, value);
            }
        }
        /// <summary>
        /// Provides an <see cref="Repository.AuthorizationObject"/> instance for the <c>IDOriginalUser</c> property.
        /// </summary>
        public AuthorizationObject IDOriginalUser {
            get {
                ObjectId value = GetValue<ObjectId>(ObjectType.Properties.IDOriginalUser);
                if (ObjectId.IsNullOrEmpty(value)) {
                    // As with Reporting, an unset user throws here; IDOriginalUserID gives the raw
                    // value without throwing.
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "IDOriginalUser");
                }
                return AuthorizationObjects.GetOrSelect(this.Repository, value);
            }
            
            set {
                // Setting the user does not change parentage, so no parent-changed call follows.
                ValidateObjectPropertyValue(ObjectType.Properties.IDOriginalUser, value, "IDOriginalUser");
                // Set ObjectType.Properties.IDOriginalUser to the identifier of the specified value
                SetValue(ObjectType.Properties.IDOriginalUser, value.Id);
            }
        }


        /// <summary>
        /// Gets or sets the <c>IDMappedUser</c> property.
        /// </summary>
        /// <value>
        /// The value of <c>IDMappedUser</c>. Attribute may be null, if not initialized.
        /// </value>
        public ObjectId IDMappedUserID {
            get {
                return GetValue<ObjectId>(ObjectType.Properties.IDMappedUser);
            }
            internal set {
                SetValue(ObjectType.Properties.IDMappedUser, value);
            }
        }
        /// <summary>
        /// Provides an <see cref="Repository.AuthorizationObject"/> instance for the <c>IDMappedUser</c> property.
        /// </summary>
        public AuthorizationObject IDMappedUser {
            get {
                ObjectId value = GetValue<ObjectId>(ObjectType.Properties.IDMappedUser);
                if (ObjectId.IsNullOrEmpty(value)) {
                    // An unset mapped user throws; read IDMappedUserID to test for an empty value
                    // first.
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "IDMappedUser");
                }
                return AuthorizationObjects.GetOrSelect(this.Repository, value);
            }
            
            set {
                ValidateObjectPropertyValue(ObjectType.Properties.IDMappedUser, value, "IDMappedUser");
                // Set ObjectType.Properties.IDMappedUser to the identifier of the specified value
                SetValue(ObjectType.Properties.IDMappedUser, value.Id);
            }
        }

        #endregion

        #region Extensions
        /// <summary>
        /// See <see cref="ZalneZa.Repository.Metadata.Objects.DataObjectBase.InitializeDefaultValues(ArrayList)"/> method.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data) {
        }
        #endregion

        /// <summary>
        /// Represents a static instance of an object descriptor class.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingJoinedUser ObjectType = ObjectDescriptors.ReportingJoinedUser;
    }

    /// <summary>
    /// Represents a collection of history objects belonging to a reporting joined users.
    /// </summary>
    public class ReportingJoinedUserHistories : HistoryCollectionBase<ReportingJoinedUserHistory> {
        /// <summary>
        /// Creates a history object (used to build a history collection).
        /// </summary>
        protected override ReportingJoinedUserHistory CreateHistory() {
            // Each history entry is created with the same parent, so all read that object's stored
            // data.
            return this.Repository.Factory.CreateReportingJoinedUserHistory(this.Repository, this.Parent);
        }
    }

    /// <summary>
    /// Provides history data of a reporting joined users.
    /// </summary>
    public class ReportingJoinedUserHistory : HistoryBase {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportingJoinedUserHistory"/> class.
        /// </summary>
        /// <param name="parent">The object whose history is provided.</param>
        internal ReportingJoinedUserHistory(DataObjectBase parent)
            : base(parent) {
        }

        #region Property members accessors

        /// <summary>
        /// Gets the value of <see cref="Repository.ReportingJoinedUser.ReportingID"/> property.
        /// </summary>
        public ObjectId IDReporting {
            get {
                OnAccess();
                // Reads the stored reporting id after OnAccess has prepared the history data.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingJoinedUser.Properties.IDReporting);
            }
        }

        /// <summary>
        /// Gets the value of <see cref="Repository.ReportingJoinedUser.IDOriginalUser"/> property.
        /// </summary>
        public ObjectId IDOriginalUser {
            get {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingJoinedUser.Properties.IDOriginalUser);
            }
        }

        /// <summary>
        /// Gets the value of <see cref="Repository.ReportingJoinedUser.IDMappedUser"/> property.
        /// </summary>
        public ObjectId IDMappedUser {
            get {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingJoinedUser.Properties.IDMappedUser);
            }
        }
        #endregion
    }
}
