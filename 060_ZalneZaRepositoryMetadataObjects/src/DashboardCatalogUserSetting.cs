using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Common.Metadata.Generated;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// One user's stored value for a setting, held under a dashboard catalog; the catalog id in
	/// IDProjectOrModel is the parent key used for collection membership.
	/// </summary>
	public class DashboardCatalogUserSetting : DataObjectBase
	{

        /// <summary>
        /// Descriptor shared by every instance; its Properties supply the column indexes used by
        /// all getters and setters below.
        /// </summary>
        public static readonly ObjectDescriptorClasses.DashboardCatalogUserSetting ObjectType= ObjectDescriptors.DashboardCatalogUserSetting;

		#region " Constructors "

		/// <summary />
		protected internal DashboardCatalogUserSetting()
            : base()
        {

        }
    
		#endregion

		#region " Overrideable methods & properties "
		
		public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            get
            {
                // Starting size for the raw value list of one record.
                return 8;
            }
        }

        internal override void Cleanup()
        {
			// Drops the loaded raw values, so the next read has to load them again.
			RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {            
        }

        protected override void FreeChildUnchangedLazyProperties()
        {

        }

        /// <summary>
        /// No child collections exist here, so the notification is unwrapped and otherwise ignored.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            var objectPacket = notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }   
  
		/// <summary>
		/// Add member to collection.
		/// </summary>
		/// <param name="dataObject">New member.</param>
		/// <param name="initializeCollection">If <B>True</B> collection will be initialized from database.</param>
		/// <returns>True if this member object was recognized as child and 
		/// was added straightly to the collection.</returns>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			var objectType = dataObject.GetObjectType();
		    return false;
		}
        
	    /// <summary>
	    /// Writes only a loaded record that is checked out or new; anything else counts as success
	    /// without touching the data source. A false from UpdateData is passed on only when
	    /// throwException let it return instead of throwing.
	    /// </summary>
	    internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {

            if (IsValid)
            {
                if (IsCheckedout || IsNew) // Object in data source
                {
					if (!UpdateData(throwException, immediateCheckin))
						return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A null parent cannot be compared and so counts as a match; otherwise the parent's id
        /// must equal the stored catalog id read for the given user.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
                return true; // We are not able to verify, so we'll return true
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel))
                return true;
            return false;
        }

        /// <summary>
        /// Passes the current catalog id on so parent bookkeeping follows a reassignment.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }
        #endregion

		#region " Properties "

		#region " Child collection - Important properties "

		#region " Collection of DashboardCatalogUserSettingHistory objects "

        /// <summary>
		/// Collection of DashboardCatalogUserSettingHistory objects.
		/// </summary>
        public DashboardCatalogUserSettingHistories History
		{ 
		    // A new history collection is built on every read, so callers should keep a reference
		    // instead of reading the property repeatedly.
		    get
            {
                return Repository.Factory.CreateDashboardCatalogUserSettingHistories(Repository, this);
            }
		}
		#endregion

		#endregion // Child collection - Important properties
		#region " Public properties "
#region " ZalneZa.Common.ObjectId "
        /// <summary>
		/// Guid of object in key column. .
		/// </summary> 
		public ObjectId IDProjectOrModel 
		{ 
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel); } 
            // The value is validated before it is stored, and parent bookkeeping runs after it is
            // stored, so ApplyParentChanges sees the new catalog id.
            set 
            { 
                ValidatePropertyValue(ObjectType.Properties.IDProjectOrModel, value, "IDProjectOrModel");
                SetValue(ObjectType.Properties.IDProjectOrModel, value);
                OnObjectParentChanged(this.CurrentUser);

            } 
		}

#endregion //ZalneZa.Common.ObjectId

#region " DashboardCatalog "
        /// <summary>
		/// Dashboard catalogue is reference/parent object of person authorization. .
		/// </summary> 
		public DashboardCatalog ProjectOrModel 
		{             
			
				get 
				{ 
					ZalneZa.Common.ObjectId id =
GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectOrModel);
					// A null or empty id yields null instead of an exception.
					return DashboardCatalogs.GetOrSelect(Repository, id);
                }            
		}
#endregion // DashboardCatalog


#region " ZalneZa.Common.ObjectId "
        /// <summary>
		/// Identifier of authorization object (person, role or process).
		/// </summary> 
		public ObjectId AuthorizationObjectID 
		{ 
            get { return GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject); } 
            internal set { SetValue(ObjectType.Properties.IDAuthorizationObject, value); } 
		}
#endregion //ZalneZa.Common.ObjectId

#region " AuthorizationObject "
        /// <summary>
		/// ID of the authorization object (person, role or process). Could be ID of catalog if catalog is an authorization object.  This field is used when the copy of Incoming project or model is checked in. . 
		/// </summary> 
		public AuthorizationObject AuthorizationObject 
		{             
			
				get 
				{ 
					
					ZalneZa.Common.ObjectId id = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDAuthorizationObject);
					return AuthorizationObjects.GetOrSelect(Repository, id);
                }             set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
                var objId = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDAuthorizationObject, objId);
            }
		}
#endregion // AuthorizationObject


#region " ZalneZa.Common.ObjectId "
        /// <summary>
		/// Id of author to whom user setting belongs.
		/// </summary> 
		public ObjectId SettingID 
		{ 
            get { return GetValue<ObjectId>(ObjectType.Properties.IDSetting); } 
            internal set { SetValue(ObjectType.Properties.IDSetting, value); } 
		}
#endregion //ZalneZa.Common.ObjectId

#region " Setting "
        /// <summary>
		/// Id of author to whom user setting belongs.  User setting contained by project or model. . 
		/// </summary> 
		public Setting Setting 
		{             
			
				get 
				{ 
					
					ZalneZa.Common.ObjectId id = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDSetting);
					// The setting is required, so an empty id throws here instead of returning
					// null.
					if (ZalneZa.Common.ObjectId.IsNullOrEmpty(id)) 
					    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Setting");
					return Settings.GetOrSelect(Repository, id);
                }             set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDSetting, value, "Setting");
                SetValue(ObjectType.Properties.IDSetting, value.Id);
            }
		}
#endregion // Setting


#region " String "
        /// <summary>
		/// Setting value. .
		/// </summary> 
		public String Value 
		{ 
            get { return GetValue<String>(ObjectType.Properties.Value); } 
            set 
            { 
                ValidatePropertyValue(ObjectType.Properties.Value, value, "Value");
                SetValue(ObjectType.Properties.Value, value);
            } 
		}
#endregion //String

#region " ZalneZa.Common.ObjectId "
        /// <summary>
		/// Identifier of exported object (content). .
		/// </summary> 
		public ObjectId ProjectContentID 
		{ 
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent); } 
            internal set { SetValue(ObjectType.Properties.IDProjectContent, value); } 
		}
#endregion //ZalneZa.Common.ObjectId

#region " ProjectContent "
        /// <summary>
		/// Container of exported authorization setting (see description of ContentParentID). . 
		/// </summary> 
		public ProjectContent ProjectContent 
		{             
			
				get 
				{ 
					ZalneZa.Common.ObjectId id =
GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectContent);
					return ProjectContents.GetOrSelect(Repository, id);
                }             set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                var objId = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDProjectContent, objId);
            }
		}
#endregion // ProjectContent

#region " ProjectContentState " 
		/// <summary>
		/// Indicator of state of exported authorization setting. Values:  0 - New   1 - Incoming copy    2 - Unsatisfied reference .
		/// </summary> 
		public ProjectContentState ProjectContentState 
		{ 
			// The stored column is an integer and is cast to the enum on every read, so values
			// outside the enum pass through unchanged.
			get { return (ProjectContentState)GetValue<Int32>(ObjectType.Properties.ProjectContentState); }
			set 
            { 
                ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (Int32)value, "ProjectContentState");
                SetValue(ObjectType.Properties.ProjectContentState, (Int32)value);
            } 
		}
#endregion //Int32

#region " Boolean " 
		/// <summary>
		/// Flag indicating the exported authorization setting is protected.
		/// </summary> 
		public Boolean IsProjectContentProtected 
		{ 
			get { return GetValue<Boolean>(ObjectType.Properties.IsProjectContentProtected); }
			set 
            { 
                ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                SetValue(ObjectType.Properties.IsProjectContentProtected, value);
            } 
		}
		
#endregion //Boolean

        /// <summary>
        /// A new snapshot is built on each read and is not updated by later property changes.
        /// </summary>
        internal override ContentObjectSetting ContentSetting
        {
            get
            {
                return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
			}
		}
		#endregion


        /// <summary>
        /// New records start with content state 0 and are unprotected; the two entries must match
        /// the column types the getters cast to.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }
        #endregion

	}
}
