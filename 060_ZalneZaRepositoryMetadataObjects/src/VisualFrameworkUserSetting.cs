using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using C = ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Repository record holding one setting value for a visual framework, owned by the project or
    /// model whose id is stored in IDProjectOrModel.
    /// </summary>
    public class VisualFrameworkUserSetting : DataObjectBase
    {
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.VisualFrameworkUserSetting ObjectType = ObjectDescriptors.VisualFrameworkUserSetting;

		protected internal VisualFrameworkUserSetting()
		{
		}

        /// <summary>
        /// Get the type of the current instance for reflection 
		/// epurposes
        /// </summary>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

/////// BEGIN WRITABLE SECTION -->> Description: Put your code in this section (do not delete this comment)]

        /// <summary>
		/// Gets the number of properties contained in the object. This 
		/// value is used to optimize internal structures initialization.
        /// </summary>
		internal override int InitialCapacity
		{
			get 
			{
				// Eight matches the count of stored properties this class reads and writes: the id
				// plus the seven property descriptors used below.
				return 8;
			}
		}

        /// <summary>
        /// Invalidates the raw data contained in the object.
        /// </summary>
        internal override void Cleanup() 
        {
            RawData.Invalidate();
        }

		/// <summary>
		/// Invalidates and may refreshes the collections of Members.
		/// </summary>
		/// <param name="recursive">Try to refresh the collections that are
		/// loaded only. If Datareturn is Complete then this parameter is not used</param>
		/// <param name="keepPrivateData">Indicates if private data must be 
		/// preserved when collections are refreshed (may composition of centrals).</param>
		/// <param name="invalidationType">Indicates the reason why
        /// collections are invalidated.</param>
		internal override void InvalidateCollections( bool recursive, bool keepPrivateData, InvalidationType invalidationType) 
		{
								
		}

        /// <summary>
        /// Free all child-unchanged loaded lazy properties.
        /// Notes: composition member properties are skipped.
        // </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
            
        }

        /// <summary>
        /// Notify the object when on child object has been added.
        /// This operation perform parent-child synchronization when 
		/// child objects are added to the collections.
        /// </summary>
        /// <param name="notification">The new member notification.</param>
        /// <remarks>
        /// This allow the user to interact with the object collections in
        /// the same way he does when object graph is checked-out locally.
        /// </remarks>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The unwrapped type is not used; this record owns no child collections, so there is
            // nothing to synchronize.
            var objectType = notification.ObjectTypePacket.Unwrap();
		}
		
		/// <summary>
        /// Notify the object when a bulk of child objects has been added.
        /// This operation perform parent-child synchronization when child objects are added to the collections.
        /// </summary>
        /// <param name="childObjectType">The type of the added child objects.</param>
        /// <remarks>
        /// This allow the user to interact with the object collections in
        /// the same way he does when object graph is checked-out locally.
        /// </remarks>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {

        }
		        
		/// <summary>
        /// Add the object passed as argument to local collections and checks if parent is changed. 
		/// The method may also initializes the local Collection.
        /// </summary>
        /// <param name="dataObject">Child Member Data object.</param>
		/// <param name="initializeCollection">Indicates whether to initialize the collection.</param>
        /// <returns><c>True</c> if parent has been changed in the new object <c>False</c> otherwise.</returns>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            var objectType = dataObject.GetObjectType();
            // Never reports a parent change, because this type keeps no child collections to add
            // to.
            return false;
        }

        #region Persistence
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
			// An invalid object is skipped and still reports success, so callers treat it as
			// nothing to save.
			if (IsValid)
			{
				// If the object has been checkedout then it is dirty by definition
				if (IsCheckedout || IsNew)
				{
					// Checked-out or new objects are always written; a failed write stops the
					// update and returns false.
					if (!UpdateData(throwException, immediateCheckin))
						return false;
				}
			}

			return true;
        }
        #endregion

        #region IsMyParent
        /// <summary>
        /// Determines whether this instance is my parent on composition member 
		/// properties initialization VisualFramework.
        /// </summary>
        /// <param name="user">The session user.</param>
        /// <param name="parentObject">The parent property value.</param>
        /// <returns>
        ///   <c>True</c> if this instance is my parent; otherwise, <c>false</c>.
        /// </returns>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent always matches, so an object with no parent set is never rejected.
            if (parentObject == null)
                return true; // No parent set
            // The only other accepted parent is the one whose id equals the stored
            // IDProjectOrModel.
            if (parentObject.Id == RawData.GetValue<C.ObjectId>(user, ObjectType.Properties.IDProjectOrModel))
                return true; // Valid parent
			
			// Parent object is not valid for this property.
            return false;
        }

        /// <summary>
        /// This method is called when an object is about to be attached into one composition ownership.
        /// Call the ApplyParentChanges after this method call to update the ownership.
        /// </summary>
        /// <param name="user"></param>
        /// <remarks>
        /// This allow the user to interact with the object collections in
        /// the same way he does when object graph is checked-out locally.
        /// </remarks>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Ownership follows the stored IDProjectOrModel, so that value must be set before this
            // runs.
            ApplyParentChanges(RawData.GetValue<C.ObjectId>(user, ObjectType.Properties.IDProjectOrModel));
        }
		#endregion

		#region Bulk Loading

		/// <summary>
		/// Load into member availables data in cachedData.
		/// </summary>
		/// <param name="bulkData">The whole data of bulk loading.</param>
		/// <see cref="ObjectCacheAccess.LoadDataFromBulk" />
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{ }
		#endregion
		
/////// END WRITABLE SECTION <<-- Description: Put your code in this section (do not delete this comment)

		public VisualFrameworkUserSettingHistories History
		{
			get 
			{
				// A new history collection is built on every read, so callers should hold on to
				// the result instead of reading the property again.
				return Repository.Factory.CreateVisualFrameworkUserSettingHistories(Repository, this);
			}
		}


		public C.ObjectId IDProjectOrModel
		{
			get 
			{
			    return GetValue<C.ObjectId>(ObjectType.Properties.IDProjectOrModel);
			}
			set
			{
				// Validation runs before the store; the parent change is applied only after the
				// new id is in place.
				ValidatePropertyValue(ObjectType.Properties.IDProjectOrModel, value, "IDProjectOrModel");
				SetValue(ObjectType.Properties.IDProjectOrModel, value);
				// Keeps ownership in step with the new parent id as soon as it is assigned.
				OnObjectParentChanged(CurrentUser);
			}
		}
		public VisualFramework ProjectOrModel
		{
			get
			{
				// Resolves through the cache or a fresh select; an empty id resolves to null.
				return VisualFrameworks.GetOrSelect(Repository, GetValue<C.ObjectId>(ObjectType.Properties.IDProjectOrModel), true);
			}
		}
		public C.ObjectId AuthorizationObjectID
		{
			get 
			{
			    return GetValue<C.ObjectId>(ObjectType.Properties.IDAuthorizationObject);
			}
			internal set
			{
				SetValue(ObjectType.Properties.IDAuthorizationObject, value);
			}
		}

		public AuthorizationObject AuthorizationObject
		{
			get
			{
				return AuthorizationObjects.GetOrSelect(Repository, GetValue<C.ObjectId>(ObjectType.Properties.IDAuthorizationObject), true);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
				// Null clears the reference by storing a null id.
				C.ObjectId objectId = (value != null) ? value.Id : null;	
				SetValue(ObjectType.Properties.IDAuthorizationObject, objectId);
			}
		}
		public C.ObjectId SettingID
		{
			get 
			{
			    return GetValue<C.ObjectId>(ObjectType.Properties.IDSetting);
			}
			internal set
			{
				SetValue(ObjectType.Properties.IDSetting, value);
			}
		}

		public Setting Setting
		{
			get
			{
				var settingId = GetValue<C.ObjectId>(ObjectType.Properties.IDSetting);
				// Setting is required: an empty id throws instead of returning null, unlike the
				// other reference properties.
				if (C.ObjectId.IsNullOrEmpty(settingId))
					throw new EmptyMemberPropertyException(GetType(), VisualFrameworkUserSetting.ObjectType, Id, "Setting");
				
				return Settings.GetOrSelect(Repository, settingId, true);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDSetting, value, "Setting");
				// Unlike AuthorizationObject and ProjectContent, there is no null check here, so a
				// null value reaches value.Id after validation.
				SetValue(ObjectType.Properties.IDSetting, value.Id);
			}
		}
		public string Value
		{
			get 
			{
			    return GetValue<string>(ObjectType.Properties.Value);
			}
			set
			{	
				ValidatePropertyValue(ObjectType.Properties.Value, value, "Value");
				SetValue(ObjectType.Properties.Value, value);
				
			}
		}
        public C.ObjectId ProjectContentID
        {
            get 
            {
                return GetValue<C.ObjectId>(ObjectType.Properties.IDProjectContent);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDProjectContent, value);
            }
        }

        public ProjectContent ProjectContent
        {
            get
            {
                return ProjectContents.GetOrSelect(Repository, GetValue<C.ObjectId>(ObjectType.Properties.IDProjectContent), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                C.ObjectId objectId = (value != null) ? value.Id : null;	
                SetValue(ObjectType.Properties.IDProjectContent, objectId);
            }
        }

        public ProjectContentState ProjectContentState
        {
            get
            {
                // Stored as an int; values outside the enum are cast through unchanged.
                return (ProjectContentState) GetValue<int>(ObjectType.Properties.ProjectContentState);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int) value, "ProjectContentState");
                SetValue(ObjectType.Properties.ProjectContentState, (int) value);
            }
        }


        public bool IsProjectContentProtected
        {
            get
            {
                return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                SetValue(ObjectType.Properties.IsProjectContentProtected, value);
            }
        
        }

		internal override ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting ContentSetting
		{
			// A new snapshot is built on every read from the current content, state and protection
			// values.
			get { return new ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected); }
		}

		internal override void InitializeDefaultValues(ArrayList data)
		{
            // New records start with state 0 and unprotected content; other slots keep whatever
            // the base class put in them.
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
		}
	}
}
