/*
 * Holds one setting value for a reporting project or model, with links to a Setting, an optional
 * authorization object and optional project content. Every property reads and writes the object's
 * raw data, keyed by the static ObjectType descriptor's properties. Reference properties keep only
 * an id and resolve the related object on each get through that type's static GetOrSelect, which
 * checks the cache first and then loads. Changing IDProjectOrModel moves the object to a new
 * parent, and IsMyParent matches parents by that same id. PerformUpdate sends data only for a
 * valid object that is new or checked out.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Log;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.Export;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Setting value stored for a reporting project or model.
    /// </summary>    
    public class ReportingUserSetting : DataObjectBase
    {
        /// <summary>
        /// Static and shared by every instance; its Properties entries are the keys and indexes for
        /// every value this object stores in its raw data.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingUserSetting ObjectType = ObjectDescriptors.ReportingUserSetting;
        
        /// <summary>
        /// Only for internal use. Use factory for new instances.
        /// </summary>
        protected internal ReportingUserSetting()
        {
        }
    
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }
    
        internal override int InitialCapacity => 8;
        
        /// <summary>
        /// Only the raw data is invalidated, because no child collection is held in a field of this
        /// class.
        /// </summary>
        internal override void Cleanup()
        {
            RawData.Invalidate();            
        }
        
        /// <summary>
        /// Empty because this class keeps no collection in a field; History builds a new collection
        /// on each access.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }    
        
        protected override void FreeChildUnchangedLazyProperties()
        {
        }
        
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            var objectDescriptor = notification.ObjectTypePacket.Unwrap();
        }
    
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }
        
        /// <summary>
        /// No child type is attached to this object, so this returns false whatever object is
        /// passed in.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            var childObjectType = dataObject.GetObjectType();
                        
            return false;
        }
    
        /// <summary>
        /// An invalid object is skipped but still reports success. For example, a valid object that
        /// is neither checked out nor new returns true without calling UpdateData. The result is
        /// false only when UpdateData returns false.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin)) return false;
                }
            }
            return true;
        }
    
        /// <summary>
        /// A null parent counts as a match. Otherwise the parent's Id is compared with the
        /// IDProjectOrModel stored for the given user: a parent with Id X matches only a stored
        /// value of X.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
            {
                return true;
            }
            
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel))
            {
                return true;
            }
            
            return false;
        }
        
        /// <summary>
        /// Reads the parent id as the given user sees it and re-homes the object under that parent.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel));
        }
            
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }
        
        #region Collections
    
        /// <summary>
        /// Each access asks the factory for a history collection bound to this object; nothing is
        /// cached here.
        /// </summary>
        public ReportingUserSettingHistories History => Repository.Factory.CreateReportingUserSettingHistories(this.Repository, this);
        
        #endregion Collections
    
        #region Properties
        /// <summary>
        /// The setter validates, stores and only then calls OnObjectParentChanged. If the call came
        /// before SetValue, it would re-home the object under the old parent id.
        /// </summary>
        public ObjectId IDProjectOrModel 
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel); }
            set {                                
                ValidatePropertyValue(ObjectType.Properties.IDProjectOrModel, value, "IDProjectOrModel");                                 
                SetValue(ObjectType.Properties.IDProjectOrModel, value);                                
                OnObjectParentChanged(CurrentUser);
            }
        }
                   
        /// <summary>
        /// Read-only: the parent can only be changed through IDProjectOrModel. The getter looks the
        /// parent up again on every call and returns null when the stored id is empty.
        /// </summary>
        public Reporting ProjectOrModel
        {
            get { return Reportings.GetOrSelect(this.Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel)); }
        }
                     
        /// <summary>
        /// The internal setter writes the id without validation; callers outside the assembly
        /// change this link through AuthorizationObject.
        /// </summary>
        public ObjectId AuthorizationObjectID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject); }
            internal set
            {
                SetValue(ObjectType.Properties.IDAuthorizationObject, value);
            }
        }
                   
        public AuthorizationObject AuthorizationObject
        {
            get { return AuthorizationObjects.GetOrSelect(this.Repository, GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject)); }
            // Assigning null stores a null id, which clears the link; the getter then returns null
            // because GetOrSelect skips empty ids.
            set 
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
                var id = value == null ? (ObjectId)null : value.Id;
                SetValue(ObjectType.Properties.IDAuthorizationObject, id);
            }
        }
                     
        public ObjectId SettingID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDSetting); }
            internal set
            {
                SetValue(ObjectType.Properties.IDSetting, value);
            }
        }
                   
        /// <summary>
        /// Setting is treated as required. Unlike the other reference getters, which return null
        /// for an empty id, this getter throws EmptyMemberPropertyException.
        /// </summary>
        public Setting Setting
        {
            get { 
                var id = GetValue<ObjectId>(ObjectType.Properties.IDSetting);
                if (ObjectId.IsNullOrEmpty(id)) throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Setting");
                return Settings.GetOrSelect(this.Repository, id); 
            }
            set 
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDSetting, value, "Setting");
                // value.Id is read after validation, without the null branch the optional
                // references use.
                SetValue(ObjectType.Properties.IDSetting, value.Id);
            }
        }
                   
        public string Value 
        {
            get { return GetValue<string>(ObjectType.Properties.Value); }
            set {                                
                ValidatePropertyValue(ObjectType.Properties.Value, value, "Value");                                 
                SetValue(ObjectType.Properties.Value, value);                                
            }
        }
                     
        public ObjectId ProjectContentID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent); }
            internal set
            {
                SetValue(ObjectType.Properties.IDProjectContent, value);
            }
        }
                   
        public ProjectContent ProjectContent
        {
            get { return ProjectContents.GetOrSelect(this.Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent)); }
            set 
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                var id = value == null ? (ObjectId)null : value.Id;
                SetValue(ObjectType.Properties.IDProjectContent, id);
            }
        }
                   
        /// <summary>
        /// Stored as an int and cast to the enum on read, so any stored number comes back as that
        /// enum value, even one with no named member.
        /// </summary>
        public ProjectContentState ProjectContentState 
        {
            get { return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState); }
            set {                                
                ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");                                 
                SetValue(ObjectType.Properties.ProjectContentState, (int)value);                                
            }
        }
                   
        public bool IsProjectContentProtected 
        {
            get { return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected); }
            set {                                
                ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");                                 
                SetValue(ObjectType.Properties.IsProjectContentProtected, value);                                
            }
        }
                   
        /// <summary>
        /// Built anew on each access from the three content properties, so reading it resolves
        /// ProjectContent through GetOrSelect every time.
        /// </summary>
        internal override ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting ContentSetting => new ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
        
        /// <summary>
        /// Writes defaults straight into the new object's data list by property index:
        /// ProjectContentState becomes Unknown and IsProjectContentProtected becomes false. All
        /// other entries are left as they are.
        /// </summary>
        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
            data[ObjectType.Properties.ProjectContentState.Index] = (int)ProjectContentState.Unknown;
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }
            
        #endregion Properties
    }
}
