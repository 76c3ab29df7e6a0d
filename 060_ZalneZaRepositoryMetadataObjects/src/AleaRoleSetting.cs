using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Exceptions;

#pragma warning disable 649

namespace ZalneZa.Repository.Metadata.Objects
{
	#region Class AleaRoleSetting
    /// <summary>
    /// Represents role-based settings of the specified alea, such as font, text size and navigation depth.
    /// </summary>
    public  class AleaRoleSetting : DataObjectBase
    {
        #region Predefined Objects

        public static readonly ObjectDescriptorClasses.AleaRoleSetting ObjectType = ObjectDescriptors.AleaRoleSetting;

        #endregion Predefined Objects

        #region Constructors
        protected internal AleaRoleSetting()
        {
        }
        #endregion Constructors

        #region Metadata Methods
        public override ObjectDescriptor GetObjectType()
		{ 
			return ObjectType; 
		}
        #endregion Metadata Methods

		#region Overriden Mehtods

		/// <summary>
		/// The capacity counts only this object's own properties, because it owns no child
		/// collections.
		/// </summary>
		internal override int InitialCapacity      // How much space do we need for childobjects?
        {
            get 
            {
				int baseCapacity= 7; // size for 'us own properties'
                
                return baseCapacity;
            }
        }
		internal override void Cleanup()
        {
            RawData.Invalidate();
        }
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType) 
        {
        }
        protected override void FreeChildUnchangedLazyProperties()
        {
        }
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
			ObjectDescriptor objType = notification.ObjectTypePacket.Unwrap();
			
        }
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor objType = dataObject.GetObjectType();
			return false;
        }
        /// <summary>
        /// Writes data only for a valid object that is checked out or new. Any other state counts
        /// as success without writing. The recursive flag is unused because there are no children.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid && (IsCheckedout || IsNew))
            {
                if (!this.UpdateData(throwException, immediateCheckin))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// The parent is the role referenced by IDRole. A null candidate parent is always accepted.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if(parentObject == null) { return true; } 
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole) )
            {
                return true; 
            }
			return false;
        }
        internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// The stored IDRole is reapplied as the parent, so the IDRole setter must write the
			// value before calling this.
			this.ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole));
        }
		
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}

		#endregion Overriden Methods

        #region Properties
		/// <summary>
		/// Each read builds a new history collection from the factory.
		/// </summary>
		public AleaRoleSettingHistories History { get { return this.Repository.Factory.CreateAleaRoleSettingHistories(this.Repository, this); } }

		/// <summary>
		/// GUID of the appropriate role.
		/// </summary> 
		public ObjectId IDRole
		{
			get { return this.GetValue<ObjectId>(ObjectType.Properties.IDRole); }
			set
			{
				this.ValidatePropertyValue(ObjectType.Properties.IDRole, value, "IDRole");
				this.SetValue<ObjectId>(ObjectType.Properties.IDRole, value);
				// Runs after SetValue so that the parent lookup sees the new role id.
				this.OnObjectParentChanged(this.CurrentUser);
			}
		}

		/// <summary>
		/// Role.
		/// </summary> 
		public AleaRole Role
		{
			// Resolves the role through AleaRoles.GetOrSelect. An empty id gives null, unlike
			// Setting, which throws.
			get { return AleaRoles.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDRole), true); }
		}

		/// <summary>
		/// GUID of the appropriate setting.
		/// </summary> 
		public ObjectId SettingID
		{
			get { return this.GetValue<ObjectId>(ObjectType.Properties.IDSetting); } 
			internal set { this.SetValue<ObjectId>(ObjectType.Properties.IDSetting, value); }
		}

		/// <summary>
		/// Setting.
		/// </summary> 
		public Setting Setting
		{
			get
			{
				ObjectId id = this.GetValue<ObjectId>(ObjectType.Properties.IDSetting);
				// An empty setting id throws rather than returning null.
				if(ObjectId.IsNullOrEmpty(id)) { throw new EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "Setting"); }
				return Objects.Settings.GetOrSelect(this.Repository, id, true);
			}
			set
			{
				this.ValidateObjectPropertyValue(ObjectType.Properties.IDSetting, value, "Setting");
				// value.Id is read without a null check, so a null value throws here unless
				// validation rejects it first.
				this.SetValue<ObjectId>(ObjectType.Properties.IDSetting, value.Id);
			}
		}

		/// <summary>
		/// Role-based setting value.
		/// </summary> 
		public string Value
		{
			get { return this.GetValue<string>(ObjectType.Properties.Value); }
			set
			{
				this.ValidatePropertyValue(ObjectType.Properties.Value, value, "Value");
				this.SetValue<string>(ObjectType.Properties.Value, value);
			}
		}

        /// <summary>
        /// Gets or sets the reference between current object and another object in the repository that was registered as a source of content for Admin Console.
        /// </summary> 
        /// <seealso cref="Repository.RegisterPackageContent"/>
        /// <seealso cref="ProjectContentState"/>
        public ObjectId ProjectContentID
        { 
            get { return this.GetValue<ObjectId>(ObjectType.Properties.IDProjectContent); } 
            internal set { this.SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, value); }
        }

        /// <summary>
        /// Gets or sets the reference between current object and another object in the repository that was registered as a source of content for Admin Console.
        /// </summary> 
        /// <seealso cref="Repository.RegisterPackageContent"/>
        /// <seealso cref="ProjectContentState"/>
        public ProjectContent ProjectContent 
        { 
            get { return ProjectContents.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true); } 
            set 
            { 
                this.ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                // A null content object clears the reference.
                ObjectId id = value != null ? value.Id : null; 
                this.SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, id); 
            } 
        }

        /// <summary>
        /// State of the current object with regards to its functioning in Admin Console.
        /// </summary> 
        /// <seealso cref="Repository.RegisterPackageContent"/>
        /// <seealso cref="ProjectContent"/>
        public ProjectContentState ProjectContentState
        {
            // Stored as an int and cast to the enum on read. An unmapped number passes through
            // without a check.
            get { return (ProjectContentState)this.GetValue<int>(ObjectType.Properties.ProjectContentState); }
            set 
            {
                this.ValidatePropertyValue<int>(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                this.SetValue<int>(ObjectType.Properties.ProjectContentState, (int)value); 
            }
        }

        /// <summary>
        /// Indication whether following content of the current object can be changed after its importing by Admin Console.
        /// </summary> 
        /// <seealso cref="Repository.RegisterPackageContent"/>
        /// <seealso cref="ProjectContentState"/>
        public bool IsProjectContentProtected 
        { 
            get { return this.GetValue<bool>(ObjectType.Properties.IsProjectContentProtected); } 
            set 
            {
                this.ValidatePropertyValue<bool>(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                this.SetValue<bool>(ObjectType.Properties.IsProjectContentProtected, value);  
            } 
        }

        #endregion Properties

        #region Package Content Management

        /// <summary>
        /// Builds a new snapshot on each read, which triggers a ProjectContent lookup.
        /// </summary>
        internal override Metadata.ContentPackages.ContentObjectSetting ContentSetting { get { return new Metadata.ContentPackages.ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected); } }

        #endregion Package Content Management

        #region Init Default Values
        internal override void InitializeDefaultValues(ArrayList data)
        {
			// New objects start with state 0 and are unprotected.
			data[ObjectType.Properties.ProjectContentState.Index] = 0;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false; 
		}
		#endregion
	}
    #endregion Class AleaRoleSetting
    
}
