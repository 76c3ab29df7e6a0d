using System.Collections.Generic;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// The repository class that represent the 'ReportingBookFolderUserSetting' business object.
    /// </summary>

    public class ReportingBookFolderUserSetting : DataObjectBase
    {
        #region Constructors

        /// <summary>
        /// Creates an instance of object
        /// </summary>
        protected internal ReportingBookFolderUserSetting() { }
 
        #endregion

        #region ReportingBookFolderUserSetting base properties

        /// <summary>
        /// Gets the object type
        /// </summary>
        /// <returns>The metadata knowledge</returns>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        /// <summary>
        /// Gets initial capacity for object
        /// </summary>
        internal override int InitialCapacity
        {
            // Room for five values: id, folder, user, setting and value.
            get { return 5; }
        }

        /// <summary>
        /// Clears all instance props
        /// </summary>
        internal override void Cleanup() 
        {
            // Invalidating the raw data is all the cleanup this object needs, since it holds no
            // child collections.
            RawData.Invalidate();
        }

        /// <summary>
        /// Carefully clears bag object collections and their instances
        /// </summary>
        /// <param name="recursive">Specifies whether the clearing must be recursive</param>
        /// <param name="keepPrivateData">Specifies whether the private data must be kept or not</param>
        /// <param name="invalidationType">Inicates the type of invalidation</param>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType) {}

        /// <summary>
        /// Crefully clears unchanged lazy child properties
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties() { }

        /// <summary>
        /// Called when a child object is added and the parent is not new
        /// </summary>
        /// <param name="notification"></param>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // Only unwraps the packet; this object keeps no child collections, so nothing is
            // added.
            notification.ObjectTypePacket.Unwrap();
        }

        /// <summary>
        /// Called when child objects are added in bulk and the parent is not new
        /// </summary>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        /// <summary>
        /// Links the child object to the parent
        /// </summary>
        /// <param name="dataObject"></param>
        /// <param name="initializeCollection"></param>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // Retrieving the object type does the checking
            dataObject.GetObjectType();

            // Always false: this object never links child objects, and GetObjectType above is
            // called only for its check.
            return false;
        }

        /// <summary>
        /// It performs the Update operation on the instance of the object
        /// </summary>
        /// <param name="recursive">Not used for this business object</param>
        /// <param name="immediateCheckin"></param>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // A failed update is reported only when the object is valid and either checked out or
            // new; any other state counts as success without calling UpdateData.
            if (IsValid && (IsCheckedout || IsNew) && !UpdateData(throwException, immediateCheckin))
                return false;

            // Reached also when nothing was written, so true means "no failure", not "saved".
            return true;
        }

        /// <summary>
        /// Decides parent membership from the stored folder id read for the given user, not from
        /// the current user.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent is treated as a match, so callers without a parent context accept
            // every setting.
            if (parentObject == null)
            {
                return true;
            }
            // The folder id is the only link to a parent, so a setting whose folder id is null or
            // empty matches no non-null parent.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDFolderReport))
            {
                return true;
            }

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Re-reads the folder id for the given user so the parent change follows the value
            // just stored.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDFolderReport));
        }

        /// <summary>
        /// References some information to initialize the object with the data
        /// </summary>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }
 
        #endregion
 
        #region ReportingBookFolderUserSetting class constants

        /// <summary>
        /// Gets the business object descriptor
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingBookFolderUserSetting ObjectType = ObjectDescriptors.ReportingBookFolderUserSetting;

        #endregion

        #region ReportingBookFolderUserSetting object specifics

        #region ReportingBookFolderUserSetting child objects

        /// <summary>
        /// Gets the histories associated to this object
        /// </summary>
        /// <value>The class that represents the object histories</value>
        public ReportingBookFolderUserSettingHistories History
        {
            // A new histories object is built on each read, so callers should keep the result
            // rather than re-read the property in a loop.
            get { return this.Repository.Factory.CreateReportingBookFolderUserSettingHistories(this.Repository, this); }
        }
		#endregion

		#region IDFolderReport implementation

		/// <summary>
        /// Gets or sets IDFolderReport value (Identifies this record with a particular report folder. (From table 'DL_REGISTRATION'))
        /// </summary>
        public ObjectId IDFolderReport
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDFolderReport);
            }
            set
            {
				// Validation runs before the value is stored, so a rejected folder id leaves the
				// old parent in place.
				ValidatePropertyValue(ObjectType.Properties.IDFolderReport, value, "IDFolderReport");
                SetValue<ObjectId>(ObjectType.Properties.IDFolderReport, value);
                // Must follow SetValue: the parent change reads the folder id back from the raw
                // data.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets the object associated to IDFolderReport
        /// </summary>
        public ReportingBookFolder FolderReport
        {
            // Null or empty folder id is passed straight to lookup; with an empty id the shown
            // GetOrSelect pattern returns null.
            get { return ReportingBookFolders.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDFolderReport), true); }	
        }

        #endregion

        #region AuthorizationUserId implementation

        /// <summary>
        /// Gets or sets AuthorizationUserID value (Defines the authorization user ID to which this record is associated. (From table 'DL_ACCESS'))
        /// </summary>
        public ObjectId AuthorizationUserID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationUser);
            }
            internal set
            {
				// Internal setter skips validation, unlike the AuthorizationUser object setter
				// below.
				SetValue<ObjectId>(ObjectType.Properties.IDAuthorizationUser, value);
            }
        }

        /// <summary>
        /// Gets or sets AuthorizationUserID object value (Defines the authorization user ID to which this record is associated. (From table 'DL_ACCESS'))
        /// </summary>
        /// <value>The object represented by AuthorizationUser</value>
        public AuthorizationObject AuthorizationUser
        {
            get
            {
                ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationUser);
                return AuthorizationObjects.GetOrSelect(this.Repository, id, true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationUser, value, "AuthorizationUser");
                // A null user clears the id instead of throwing, so the link can be removed.
                ObjectId id = (value != null ? value.Id : null);
                SetValue<ObjectId>(ObjectType.Properties.IDAuthorizationUser, id);
            }
        }

		#endregion

		#region SettingId implementation

		/// <summary>
        /// Gets or sets SettingID value (Associates the setting record to a setting name. (From table 'DL_SETTING'))
        /// </summary>
        public ObjectId SettingID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDSetting);
            }
            internal set
            {
				SetValue<ObjectId>(ObjectType.Properties.IDSetting, value);
            }
        }

        /// <summary>
        /// Gets or sets SettingID object value (Associates the setting record to a setting name. (From table 'DL_SETTING'))
        /// </summary>
        /// <value>The object represented by Setting</value>
        public Setting Setting
        {
            get
            {
				ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDSetting);
                // Unlike FolderReport and AuthorizationUser, an empty setting id throws rather
                // than returning null.
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(this.GetType(), ObjectType, Id, "Setting");
                }
                return Settings.GetOrSelect(this.Repository, id, true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDSetting, value, "Setting");
                // Reads value.Id without a null check, so a null setting relies on the validation
                // above to reject it first.
                SetValue<ObjectId>(ObjectType.Properties.IDSetting, value.Id);
            }
        }
		#endregion

		#region Value implementation

		/// <summary>
        /// Gets or sets Value value (The value of the setting record. (From table 'DL_REPORTING_BOOK_FLDR_USR_SETTINGS'))
        /// </summary>
        public string Value
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Value);
            }
            set
            {
				// Validated before storing, so an invalid value never reaches the raw data.
				ValidatePropertyValue(ObjectType.Properties.Value, value, "Value");
                SetValue<string>(ObjectType.Properties.Value, value);
            }
        }
		#endregion

        #region ReportingBookFolderUserSetting extended properties


        /// <summary>
        /// Initializes the default values for the business object in metadata
        /// </summary>
        /// <param name="data">A generic array carrying business object properties</param>
        internal override void InitializeDefaultValues(ArrayList data) {}

		#endregion

        #endregion //end of ReportingBookFolderUserSetting object specifics
    }
}
