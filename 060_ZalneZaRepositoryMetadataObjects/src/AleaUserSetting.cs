using System.Xml.Serialization;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects {
  /// <summary>
  /// A user setting attached to a project or model through IDProjectOrModel. It has no child
  /// collections, so the child and collection hooks below do nothing.
  /// </summary>
  public class AleaUserSetting : DataObjectBase {
      /// <summary> Type definition object. </summary>
      public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.AleaUserSetting ObjectType = ObjectDescriptors.AleaUserSetting;

      #region Object initialization

      /// <summary> Constructor. </summary>
      protected internal AleaUserSetting() {
      }

      public override ObjectDescriptor GetObjectType() {
          return ObjectType;
      }

      /// <summary> Gets the size of allocation table for data. </summary>
      internal override int InitialCapacity { get { return 8; } }

      internal override void Cleanup() {
          RawData.Invalidate();
      }

      #endregion

      #region Child object operations

      /// <summary> Invalidates all loaded collections within the object. </summary>
      /// <param name="recursive">If True to recursive.</param>
      /// <param name="keepPrivateData">If True keep invalidation.</param>
      /// <param name="invalidationType">Type of the invalidation.</param>
      internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType) {
      }

      protected override void FreeChildUnchangedLazyProperties() {
          // We have no complex lazy properties loaded, so nothing to release.
      }

      internal override void OnChildObjectAdded(ObjectInsertedNotification notification) {
          // Only unwraps the type packet; no child is stored, because this type has no child
          // collections.
          ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
      }

      internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType) {
          // Well, we don't have any child object properties at all ...
      }

      /// <summary>
      /// Always returns false, so no child object is ever attached to a setting.
      /// </summary>
      internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection) {
          dataObject.GetObjectType();

          return false;
      }

      #endregion

      internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin) {
          // Only objects that are valid and checked out or new are sent; anything else counts as
          // already up to date and returns true.
          if(IsValid && (IsCheckedout || IsNew)) {
              if(!UpdateData(throwException, immediateCheckin)) {
                  return false; // Someone else changed our data ...
              }
          }

          return true;
      }

      /// <summary>
      /// A null parent means the object is being saved on creation and is accepted; otherwise the
      /// parent must match the stored IDProjectOrModel.
      /// </summary>
      internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject) {
          // Save on create from core
          if(parentObject == null) {
              return true;
          }

          // Check if parent is OK
          if(parentObject.Id == RawData.GetValue<ObjectId>(user, AleaUserSetting.ObjectType.Properties.IDProjectOrModel)) {
              return true;
          }

          return false;
      }

      internal override void OnObjectParentChanged(UserDescriptor user) {
          ApplyParentChanges(RawData.GetValue<ObjectId>(user, AleaUserSetting.ObjectType.Properties.IDProjectOrModel));
      }

      internal override void LoadDataFromBulk(System.Collections.Generic.Dictionary<ObjectDescriptor, Bulk.BulkLoadData> bulkData) {
          // Well, we don't have any collection objecttype members.
      }

      #region Property access

      /// <summary> Access to AleaUserSettingHistory objects collection. </summary>
      public AleaUserSettingHistories History { get { return this.Repository.Factory.CreateAleaUserSettingHistories(this.Repository, this); } }

      /// <summary> Gets or sets the AleaUserSetting IDProjectOrModel property value. </summary>
      public ObjectId IDProjectOrModel {
          get {
              return GetValue<ObjectId>(AleaUserSetting.ObjectType.Properties.IDProjectOrModel);
          }
          set {
              ValidatePropertyValue(AleaUserSetting.ObjectType.Properties.IDProjectOrModel, value, "IDProjectOrModel");
              
              SetValue(AleaUserSetting.ObjectType.Properties.IDProjectOrModel, value);
              // Changing the parent id moves the object to the new parent right away, so parent
              // collections stay consistent.
              OnObjectParentChanged(CurrentUser);
          }
      }

      /// <summary> Access to member Alea object. </summary>
      public Alea ProjectOrModel {
          get {
              return Aleas.GetOrSelect(this.Repository, GetValue<ObjectId>(AleaUserSetting.ObjectType.Properties.IDProjectOrModel));
          }
      }

      /// <summary> Gets or sets the AleaUserSetting IDAuthorizationObject property value. </summary>
      public ObjectId AuthorizationObjectID {
          get {
              return GetValue<ObjectId>(AleaUserSetting.ObjectType.Properties.IDAuthorizationObject);
          }
          internal set {
              SetValue(AleaUserSetting.ObjectType.Properties.IDAuthorizationObject, value);
          }
      }

      /// <summary> Access to member AuthorizationObject object. </summary>
      public AuthorizationObject AuthorizationObject {
          get {
              return AuthorizationObjects.GetOrSelect(this.Repository, GetValue<ObjectId>(AleaUserSetting.ObjectType.Properties.IDAuthorizationObject));
          }
          set {
              ValidateObjectPropertyValue(AleaUserSetting.ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
              // Null clears the link, storing a null id.
              var valueId = value != null ? value.Id : null;
              SetValue(AleaUserSetting.ObjectType.Properties.IDAuthorizationObject, valueId);
          }
      }

      /// <summary> Gets or sets the AleaUserSetting IDSetting property value. </summary>
      public ObjectId SettingID {
          get {
              return GetValue<ObjectId>(AleaUserSetting.ObjectType.Properties.IDSetting);
          }
          internal set {
              SetValue(AleaUserSetting.ObjectType.Properties.IDSetting, value);
          }
      }

      /// <summary> Access to member Setting object. </summary>
      public Setting Setting {
          get {
              var id = GetValue<ObjectId>(AleaUserSetting.ObjectType.Properties.IDSetting);

              if(ObjectId.IsNullOrEmpty(id)) {
                  // Setting is required: an empty id throws instead of returning null like the
                  // other member lookups.
                  throw new EmptyMemberPropertyException(GetType(), AleaUserSetting.ObjectType, Id, "Setting");
              }
              return Settings.GetOrSelect(this.Repository, id);
          }
          set {
              ValidateObjectPropertyValue(AleaUserSetting.ObjectType.Properties.IDSetting, value, "Setting");
              
              // value is dereferenced here, so a null Setting throws instead of clearing the link.
              SetValue(AleaUserSetting.ObjectType.Properties.IDSetting, value.Id);
          }
      }

      /// <summary> Gets or sets the AleaUserSetting Value property value. </summary>
      public string Value {
          get {
              return GetValue<string>(AleaUserSetting.ObjectType.Properties.Value);
          }
          set {
              ValidatePropertyValue(AleaUserSetting.ObjectType.Properties.Value, value, "Value");
              
              SetValue(AleaUserSetting.ObjectType.Properties.Value, value);
          }
      }

      /// <summary> Gets or sets the AleaUserSetting IDProjectContent property value. </summary>
      public ObjectId ProjectContentID {
          get {
              return GetValue<ObjectId>(AleaUserSetting.ObjectType.Properties.IDProjectContent);
          }
          internal set {
              SetValue(AleaUserSetting.ObjectType.Properties.IDProjectContent, value);
          }
      }

      /// <summary> Access to member ProjectContent object. </summary>
      public ProjectContent ProjectContent {
          get {
              return ProjectContents.GetOrSelect(this.Repository, GetValue<ObjectId>(AleaUserSetting.ObjectType.Properties.IDProjectContent));
          }
          set {
              ValidateObjectPropertyValue(AleaUserSetting.ObjectType.Properties.IDProjectContent, value, "ProjectContent");
              var valueId = value != null ? value.Id : null;
              SetValue(AleaUserSetting.ObjectType.Properties.IDProjectContent, valueId);
          }
      }

      /// <summary> Gets or sets the AleaUserSetting ProjectContentState property value. </summary>
      public ProjectContentState ProjectContentState {
          get {
              // Stored as an int; values outside the enum pass through the cast unchecked.
              return (ProjectContentState)GetValue<int>(AleaUserSetting.ObjectType.Properties.ProjectContentState);
          }
          set {
              ValidatePropertyValue(AleaUserSetting.ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
              
              SetValue(AleaUserSetting.ObjectType.Properties.ProjectContentState, (int)value);
          }
      }

      /// <summary> Gets or sets the AleaUserSetting IsProjectContentProtected property value. </summary>
      public bool IsProjectContentProtected {
          get {
              return GetValue<bool>(AleaUserSetting.ObjectType.Properties.IsProjectContentProtected);
          }
          set {
              ValidatePropertyValue(AleaUserSetting.ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
              
              SetValue(AleaUserSetting.ObjectType.Properties.IsProjectContentProtected, value);
          }
      }

        internal override ContentObjectSetting ContentSetting {
            // Built anew on every read from the current three properties, so there is no cached
            // state to refresh.
            get { return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected); }
        }

      #endregion

        #region Class Initialization

        /// <summary>
        /// New objects start with state 0 and unprotected content; the other columns keep the
        /// values the caller supplies.
        /// </summary>
        internal override void InitializeDefaultValues(System.Collections.ArrayList data) {
            data[AleaUserSetting.ObjectType.Properties.ProjectContentState.Index] = 0;
            data[AleaUserSetting.ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }

        #endregion

  } // AleaUserSetting class

} // namespace ZalneZa.Repository.Metadata.Objects
