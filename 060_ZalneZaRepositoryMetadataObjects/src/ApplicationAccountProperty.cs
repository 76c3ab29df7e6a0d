using System.Xml.Serialization;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects {
  /// <summary> Represents an application account property. </summary>
  public class ApplicationAccountProperty : DataObjectBase {
      /// <summary> Type definition object. </summary>
      public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ApplicationAccountProperty ObjectType = ObjectDescriptors.ApplicationAccountProperty;

      #region Object initialization

      /// <summary> Constructor. </summary>
      protected internal ApplicationAccountProperty() {
      }

      /// <summary> Gets the identification name used for identifying the object instance. </summary>
      public override string IdentificationName {
          // The Name value identifies the instance, so renaming changes its identification.
          get {
              return GetValue<string>(ApplicationAccountProperty.ObjectType.Properties.Name);
          }
      }

      public override ObjectDescriptor GetObjectType() {
          return ObjectType;
      }

      /// <summary> Gets the size of allocation table for data. </summary>
      internal override int InitialCapacity { get { return 4; } }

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
          ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
      }

      internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType) {
          // Well, we don't have any child object properties at all ...
      }

      /// <summary>
      /// Returns false and attaches nothing, because account properties have no children.
      /// </summary>
      internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection) {
          dataObject.GetObjectType();

          return false;
      }

      #endregion

      internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin) {
          // Only valid objects that are checked out or new are sent; a concurrent change makes
          // this return false.
          if(IsValid && (IsCheckedout || IsNew)) {
              if(!UpdateData(throwException, immediateCheckin)) {
                  return false; // Someone else changed our data ...
              }
          }

          return true;
      }

      /// <summary>
      /// Accepted only when there is no parent, which is the save on create; any real parent is
      /// rejected.
      /// </summary>
      internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject) {
          // Save on create from core
          if(parentObject == null) {
              return true;
          }

          return false;
      }

      /// <summary>
      /// Nothing to do: this type stores no parent id.
      /// </summary>
      internal override void OnObjectParentChanged(UserDescriptor user) {
      }

      internal override void LoadDataFromBulk(System.Collections.Generic.Dictionary<ObjectDescriptor, Bulk.BulkLoadData> bulkData) {
          // Well, we don't have any collection objecttype members.
      }

      #region Property access

      /// <summary> Gets or sets the ApplicationAccountProperty Name property value. </summary>
      public string Name {
          get {
              return GetValue<string>(ApplicationAccountProperty.ObjectType.Properties.Name);
          }
          set {
              ValidatePropertyValue(ApplicationAccountProperty.ObjectType.Properties.Name, value, "Name");
              
              SetValue(ApplicationAccountProperty.ObjectType.Properties.Name, value);
          }
      }

      /// <summary> Gets or sets the ApplicationAccountProperty Description property value. </summary>
      public string Description {
          get {
              return GetValue<string>(ApplicationAccountProperty.ObjectType.Properties.Description);
          }
          set {
              ValidatePropertyValue(ApplicationAccountProperty.ObjectType.Properties.Description, value, "Description");
              
              SetValue(ApplicationAccountProperty.ObjectType.Properties.Description, value);
          }
      }

      /// <summary> Gets or sets the ApplicationAccountProperty Enum property value. </summary>
      public int Enum {
          get {
              return GetValue<int>(ApplicationAccountProperty.ObjectType.Properties.Enum);
          }
          set {
              ValidatePropertyValue(ApplicationAccountProperty.ObjectType.Properties.Enum, value, "Enum");
              
              SetValue(ApplicationAccountProperty.ObjectType.Properties.Enum, value);
          }
      }

      #endregion

        #region Class Initialization

        /// <summary>
        /// New properties start with an empty Name and Enum 0; Description has no default.
        /// </summary>
        internal override void InitializeDefaultValues(System.Collections.ArrayList data) {
            data[ApplicationAccountProperty.ObjectType.Properties.Name.Index] = string.Empty;
            data[ApplicationAccountProperty.ObjectType.Properties.Enum.Index] = 0;
        }

        #endregion

  } // ApplicationAccountProperty class

} // namespace ZalneZa.Repository.Metadata.Objects
