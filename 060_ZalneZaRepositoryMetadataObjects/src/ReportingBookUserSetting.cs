#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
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
    #region ReportingBookUserSetting class

    /// <summary>Represents the 'ReportingBookUserSetting' object.</summary>
    public class ReportingBookUserSetting : DataObjectBase
    {
        #region Constructors/Destructors

        /// <summary>Initializes a new instance of the ReportingBookUserSetting class.</summary>
        protected internal ReportingBookUserSetting()
        {
        }
        #endregion Constructors/Destructors



        #region Methods

        /// <summary>Gets the object's type descriptor.</summary>
        /// <returns>A ObjectDescriptor object.</returns>
        public override ObjectDescriptor GetObjectType() { return ObjectType; }

        #region Internal methods

        /// <summary>
        /// The value 5 equals one slot for the id plus one for each of the four properties declared
        /// below.
        /// </summary>
        internal override int InitialCapacity
        {
            get { return 5; }
        }


        internal override void Cleanup()
        {
            #region Code
            RawData.Invalidate();
            #endregion Code
        }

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

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            #region Code
            var objectType = dataObject.GetObjectType();

            return false;
            #endregion Code
        }

        /// <summary>
        /// Only a valid object that is checked out or new is written. Otherwise true is returned
        /// without saving, and false is returned only when UpdateData reports failure.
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
        /// as read for the given user.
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

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            #region Code
            // The object is reparented under the book id as read for the given user.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDFolderReport));
            #endregion Code
        }


        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }
        #endregion Internal methods

        #endregion Methods

        #region ConcreteProperties

        /// <summary>Gets the history of the object.</summary>
        /// <value>A ReportingBookUserSettingHistories object.</value>
        public ReportingBookUserSettingHistories History { get { return Repository.Factory.CreateReportingBookUserSettingHistories(Repository, this); } }

        // IDFolderReport
        /// <summary>Gets or sets the value of the 'IDFolderReport' property.
        /// <para>ID of FolderReport</para></summary>
        /// <value>A ObjectId object.</value>
        public ObjectId IDFolderReport 
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDFolderReport); }
            // Unlike the permission type, this public id setter validates, stores the id, then
            // reparents, in that order. ApplyParentChanges must see the new id.
            set 
            {
 ValidatePropertyValue(ObjectType.Properties.IDFolderReport, value, "IDFolderReport");
                SetValue(ObjectType.Properties.IDFolderReport, value); OnObjectParentChanged(CurrentUser); }
        }

        /// <summary>Gets the value of the 'FolderReport' relation.</summary>
        /// <value>A ReportingBook object.</value>
        public ReportingBook FolderReport 
        {
            get 
            {
 // No empty-id check is made here, unlike Setting, and the lookup result is returned as is. This
 // relation has no setter, so the book is changed through IDFolderReport.
 return ReportingBooks.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDFolderReport)); 
            }


        }


        // IDAuthorizationUser
        /// <summary>Gets or sets the value of the 'IDAuthorizationUser' property.
        /// <para>ID of AccessControlUser</para></summary>
        /// <value>A ObjectId object.</value>
        public ObjectId AuthorizationUserID 
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationUser); }
            // This setter writes the id without validation.
            internal set { SetValue(ObjectType.Properties.IDAuthorizationUser, value); }
        }

        /// <summary>Gets or sets the value of the 'AuthorizationUser' relation, can be 'null'.</summary>
        /// <value>A AuthorizationObject object.</value>
        public AuthorizationObject AuthorizationUser 
        {
            get 
            {
                // This relation may be null, so an empty id is passed straight to the lookup
                // without throwing.
                return AuthorizationObjects.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationUser));
            }
            set 
            { 
                ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationUser, value, "AuthorizationUser");
                // A null user clears the stored id, and validation still runs first.
                var newId = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDAuthorizationUser, newId);         
            }
        }


        // IDSetting
        /// <summary>Gets or sets the value of the 'IDSetting' property.
        /// <para>ID of Setting</para></summary>
        /// <value>A ObjectId object.</value>
        public ObjectId SettingID 
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDSetting); }
            internal set { SetValue(ObjectType.Properties.IDSetting, value); }
        }

        /// <summary>Gets or sets the value of the 'Setting' relation.</summary>
        /// <value>A Setting object.</value>
        public Setting Setting 
        {
            get 
            {
                var id = GetValue<ObjectId>(ObjectType.Properties.IDSetting);
                // An empty id throws EmptyMemberPropertyException instead of returning null.
                if(ObjectId.IsNullOrEmpty(id)) throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Setting");
                return Settings.GetOrSelect(Repository, id); 
            }
            set 
            { 
                // Validation runs before the id is stored, so a rejected setting leaves the old id
                // in place.
                ValidateObjectPropertyValue(ObjectType.Properties.IDSetting, value, "Setting");
                SetValue(ObjectType.Properties.IDSetting, value.Id);
            }
        }


        // Value
        #region Attributes

        #endregion Attributes
        /// <summary>Gets or sets the value of the 'Value' property.
        /// <para>Value of Setting</para></summary>
        /// <value>A String object.</value>
        public string Value
        {
            get { return GetValue<string>(ObjectType.Properties.Value); }
            set 
            {
                // The value is validated before it is stored, so a rejected string leaves the old
                // value unchanged.
                ValidatePropertyValue(ObjectType.Properties.Value, value, "Value");
                SetValue(ObjectType.Properties.Value, value); 
            }
        }
        #endregion ConcreteProperties

        #region Static fields and methods

        #region ObjectType fields

        /// <summary>Gets the ReportingBookUserSetting type descriptor.</summary>
        /// <value>A ReportingBookUserSetting object.</value>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingBookUserSetting ObjectType = ObjectDescriptors.ReportingBookUserSetting;

        #endregion ObjectType fields

        #endregion Static fields and methods

        #region Private methods

        internal override void InitializeDefaultValues(ArrayList data)
        {
        }

        #endregion Private methods
    }

    #endregion ReportingBookUserSetting class


    #region ReportingBookUserSettingHistories class

    /// <summary>Represents a generic collection of ReportingBookUserSettingHistory objects.</summary>
    #region Attributes

    #endregion Attributes

    public class ReportingBookUserSettingHistories : HistoryCollectionBase<ReportingBookUserSettingHistory>
    {
        #region Methods

        #region Internal methods

        #endregion Internal methods
        #endregion Methods


        #region Methods

        #region Protected methods

        /// <summary>Creates a new history.</summary>
        /// <returns>A new ReportingBookUserSettingHistory object.</returns>
        protected override ReportingBookUserSettingHistory CreateHistory()
        {
            // Each history entry is bound to the collection's Parent object.
            return Repository.Factory.CreateReportingBookUserSettingHistory(Repository, Parent);
        }
        #endregion Protected methods

        #endregion Methods
    }
    #endregion ReportingBookUserSettingHistories class

    #region ReportingBookUserSettingHistory class

    /// <summary>Represents the ReportingBookUserSetting object history.</summary>
    public class ReportingBookUserSettingHistory : HistoryBase
    {
        #region Constructors/Destructors

        /// <summary>Initializes a new instance of the ReportingBookUserSettingHistory class.</summary>
        /// <param name="parent">The parent object.</param>
        internal ReportingBookUserSettingHistory(DataObjectBase parent) : base(parent)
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
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBookUserSetting.Properties.IDFolderReport);
            }
        }

        /// <summary>Gets the value of the 'IDAuthorizationUser' property.
        /// <para>ID of AccessControlUser</para></summary>
        /// <value>A ObjectId object.</value>
        public ObjectId IDAuthorizationUser
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBookUserSetting.Properties.IDAuthorizationUser);
            }
        }

        /// <summary>Gets the value of the 'IDSetting' property.
        /// <para>ID of Setting</para></summary>
        /// <value>A ObjectId object.</value>
        public ObjectId IDSetting
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBookUserSetting.Properties.IDSetting);
            }
        }

        /// <summary>Gets the value of the 'Value' property.
        /// <para>Value of Setting</para></summary>
        /// <value>A String object.</value>
        public string Value
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ReportingBookUserSetting.Properties.Value);
            }
        }
        #endregion ConcreteProperties
    }
    #endregion ReportingBookUserSettingHistory class
}
