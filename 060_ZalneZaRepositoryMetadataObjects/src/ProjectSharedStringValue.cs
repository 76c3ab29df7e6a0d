using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Log;
using ZalneZa.Service.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Common.Security;

namespace ZalneZa.Repository.Metadata.Objects {
    /// <summary>
    /// Represents a string localization record.
    /// </summary>
    public class ProjectSharedStringValue : DataObjectBase {
        #region Constructors

        protected internal ProjectSharedStringValue()
        { 
        }
 
        #endregion

        #region Overridden Methods

        /// <summary>
        /// Returns the object type.
        /// </summary>
        /// <returns>The object type descriptor.</returns>
        public override ObjectDescriptor GetObjectType() {
            // Returns the shared static descriptor, so all instances report the same type object.
            return ObjectType;
        }
        
        /// <summary>
        /// Returns initial capacity used in creating of value arrays for data objects.
        /// </summary>
        internal override int InitialCapacity {
            get {
                return 6;
            }
        }

        /// <summary>
        /// Returns initial capacity used in creating of lazy load value sets.
        /// </summary>
        internal override int InitialLazyCapacity {
            get {
                // Only one lazily loaded value set is expected for this type.
                return 1;
            }
        }

        /// <summary>
        /// Cleans up object references.
        /// </summary>
        internal override void Cleanup() {

            // This type has no child collections, so clean-up only needs to invalidate its own raw
            // data.
            RawData.Invalidate();
        }

        /// <summary>
        /// Invalidates already initialized collections.
        /// </summary>
        /// <param name="recursive">When set to true it will invalidate the loaded data recursively.</param>
        /// <param name="keepPrivateData">If set to true then the object's private data is kept regardless of its state.</param>
        /// <param name="invalidationType">Type of the invalidation.</param>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType) {
        }
        
        /// <summary>
        /// Frees child unchanged lazy properties.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties() {
        }
        
        /// <summary>
        /// Called when a child object is added.
        /// </summary>
        /// <param name="notification">The notification containing data about insertion.</param>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification) {
            // This object has no child collections; notifications about children have no effect.
            ObjectDescriptor dataObjectType = notification.ObjectTypePacket.Unwrap();
            
        }

        /// <summary>
        /// Called when objects are inserted in bulk as children of this object.
        /// </summary>
        /// <param name="childObjectType">Child object type.</param>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType) {
            
        }

        /// <summary>
        /// Adds the specified child object to the object hierarchy.
        /// </summary>
        /// <param name="dataObject">The child object to be added to the hierarchy.</param>
        /// <param name="initializeCollection">When set to true, the object's collection will be initialized if not already.</param>
        /// <returns>Returns true if the child has been added.</returns>
        internal override Boolean AddChildObject(DataObjectBase dataObject, Boolean initializeCollection) {
            ObjectDescriptor dataObjectType = dataObject.GetObjectType();
            
            // No child types are accepted, so adding a child always reports false.
            return false;
        }
        
        
        /// <summary>
        /// Performs the update.
        /// </summary>
        /// <param name="recursive">Specifies whether to include children into operation.</param>
        /// <param name="throwException">if set to <c>true</c> then exception will be thrown in case of data validation error.</param>
        /// <param name="immediateCheckin">if set to <c>true</c> then bulk updated data will be immediately checked in.</param>
        /// <returns>Returns a boolean indicating success or failure.</returns>
        internal override Boolean PerformUpdate(Boolean recursive, Boolean throwException, Boolean immediateCheckin) {
            if (IsValid) {
                if (IsCheckedout || IsNew) { 
                    // There are no children to update, so only the object's own data is saved.
                    if (!UpdateData(throwException, immediateCheckin)) return false; //Note: cannot use IsNew in case of create unique name conflict attempt
                }
                
            }
            
            return true;
        }

        /// <summary>
        /// Determines whether specified object is my parent by data.
        /// </summary>
        /// <param name="user">An instance of <see cref="UserDescriptor"/> representing the current user identity.</param>
        /// <param name="parentObject">The parent object.</param>
        /// <returns>Returns true, if the specified parent is parent by data.</returns>
        internal override Boolean IsMyParent(UserDescriptor user, DataObjectBase parentObject) {
            // A null parent is treated as matching, as for other data objects.
            if (parentObject == null) {
                return true;
            }

            
            // The parent is the shared string whose id is stored on this value, read as seen by
            // the given user.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectSharedString))
                return true;

            return false;
        }

        /// <summary>
        /// Called when a values of a property that refers to a parent object has changed.
        /// </summary>
        /// <param name="user">An instance of <see cref="UserDescriptor"/> representing the current user identity.</param>
        internal override void OnObjectParentChanged(UserDescriptor user) {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectSharedString));
        }
        
        /// <summary>
        /// Loads data from preloaded dictionary of bulk child objects.
        /// </summary>
        /// <param name="bulkData">Preloaded object data.</param>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData) {
        }
        #endregion

        #region Public Properties

        public ProjectSharedStringValueHistories History { 
            get {
                return Repository.Factory.CreateProjectSharedStringValueHistories(Repository, this);
            }
        }
        /// <summary>
        /// Gets the identifier of the parent object (<see cref="ProjectSharedString"/>).
        /// </summary>
        public ObjectId IDProjectSharedString { 
            get {
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectSharedString);
            }       
            set {
                // Unlike most reference setters here this one is public and takes a raw id, so
                // callers can move a value to another shared string.
                ValidatePropertyValue(ObjectType.Properties.IDProjectSharedString, value, "IDProjectSharedString");
                
                SetValue<ObjectId>(ObjectType.Properties.IDProjectSharedString, value);
                
                // Moving to another shared string changes the parent, so the hierarchy is updated
                // right away.
                OnObjectParentChanged(CurrentUser);
            }
        }
        /// <summary>
        /// Gets the parent object (<see cref="ProjectSharedString"/>).
        /// </summary>
        public ProjectSharedString ProjectSharedString { 
            get {
                // No empty-id check; the lookup receives the stored id even when unset.
                return ProjectSharedStrings.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectSharedString), true);
            }
        }
        /// <summary>
        /// Returns the object reference to the underlying <see cref="ProjectLanguage"/>.
        /// </summary>
        public ObjectId ProjectLanguageID { 
            get {
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectLanguage);
            }
            internal set {
                SetValue<ObjectId>(ObjectType.Properties.IDProjectLanguage, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the underlying <see cref="ProjectLanguage"/>.
        /// </summary>
        public ProjectLanguage ProjectLanguage { 
            get {
				var cachedValue = GetValue<ObjectId>(ObjectType.Properties.IDProjectLanguage);
                // Fails with a descriptive exception when no language is assigned instead of
                // looking up an empty id.
                if (ObjectId.IsNullOrEmpty(cachedValue)) {
                    throw new EmptyMemberPropertyException(this.GetType(), ObjectType, Id, "ProjectLanguage");
                }
                return ProjectLanguages.GetOrSelect(Repository, cachedValue, true);
            }
            set {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectLanguage, value, "ProjectLanguage"); 
                
                // Dereferences value.Id, so a null language is only stopped if validation above
                // rejects it.
                SetValue<ObjectId>(ObjectType.Properties.IDProjectLanguage, value.Id);
                
            }
        }
        /// <summary>
        /// Gets the foreign key of the parent <see cref="Objects.ProjectContent"/> object which owns this instance.
        /// </summary>
        public ObjectId ProjectContentID { 
            get {
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);
            }
            internal set {
                SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, value);
            }
        }
    
        /// <summary>
        /// Gets or sets the project content the current object belongs to.
        /// </summary>
        public ProjectContent ProjectContent { 
            get {
                return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true);
            }
            set {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent"); 
                // A null content detaches the value from project content by storing a null id.
                var projectContentID = value != null ? value.Id : null;
                SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, projectContentID);
            }
        }

        /// <summary>
        /// Gets or sets the value of state for the current object. 
        /// </summary>
        public ProjectContentState ProjectContentState {
            get {
                return (ProjectContentState)GetValue<Int32>(ObjectType.Properties.ProjectContentState); 
            }   	
            set {
                ValidatePropertyValue<Int32>(ObjectType.Properties.ProjectContentState, (Int32)value, "ProjectContentState"); 
                SetValue<Int32>(ObjectType.Properties.ProjectContentState, (Int32)value); 
            }         
        }
        
        /// <summary>
        /// Gets or sets the value which indicates whether the current object is protected from any changes. 
        /// </summary>
        public Boolean IsProjectContentProtected {
            get {
                return GetValue<Boolean>(ObjectType.Properties.IsProjectContentProtected); 
            }   	
            set {
                ValidatePropertyValue<Boolean>(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected"); 
                SetValue<Boolean>(ObjectType.Properties.IsProjectContentProtected, value); 
            }         
        }
        
        /// <summary>
        /// Gets the local content settings.
        /// </summary>
        /// <value>The local content settings.</value>
        internal override ContentObjectSetting ContentSetting { 
            get {
                return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
            }
        }
        
        public String Content {
            get {
                // Reads never return null; a missing value appears as an empty string.
                return GetValue<String>(ObjectType.Properties.Content) ?? String.Empty; 
            }   	
            set {
                // Null is normalized to empty before both validation and storage, so the stored
                // value is never null through this setter.
                ValidatePropertyValue(ObjectType.Properties.Content, value ?? String.Empty, "Content"); 
                SetValue<String>(ObjectType.Properties.Content, value ?? String.Empty); 
            }         
        }
        
    
        #endregion

        /// <summary>
        /// Allows to set the translated value atomically.
        /// </summary>
        /// <param name="value">The translated text to set.</param>
        /// <remarks>For unit tests only.</remarks>
        public void SetContentAtom(string value) {
            // Sets the content in one step with empty string as the fallback, bypassing the normal
            // setter.
            SetValueAtomically(ObjectType.Properties.Content, value, string.Empty);
        }
        
        #region Protected Methods
        /// <summary>
        /// Initializes default values array for the object usually by setting them or leaving null.
        /// </summary>
        /// <param name="data">The array of raw values storage.</param>
        internal override void InitializeDefaultValues(System.Collections.ArrayList data) {
            
            // Defaults match ProjectRolePermission: state 0 and not protected.
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }
        
        #endregion
        #region Static Data
        /// <summary>
        /// Stores static object descriptor for the current type.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ProjectSharedStringValue ObjectType = ObjectDescriptors.ProjectSharedStringValue;
        #endregion 
    }
}
