#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Sso;

#endregion

namespace ZalneZa.Repository.Metadata.Objects {
    /// <summary>
    /// Object class describing metadata object 'AuthorizationObjectType'
    /// </summary>    
    public partial class AuthorizationObjectType : DataObjectBase {

        /// <summary>
        /// The object type for this class - can be used as the first parameter in calls to GetObject
        /// </summary>
        public static readonly Common.Metadata.Generated.ObjectDescriptorClasses.AuthorizationObjectType ObjectType = Common.Metadata.ObjectDescriptors.AuthorizationObjectType;

        /// <summary>
        /// Gets or sets the value of Kind for this object.<br/>
        /// </summary>        
        public AuthenticationKind Kind {
            // Kind and Type share the Type property, so setting one changes the other; the cast
            // does not check that the stored int is a defined AuthenticationKind value.
            get {
                int value = GetValue<int>(ObjectType.Properties.Type);
                return (AuthenticationKind)value;
            }
            set {
                // The value is validated and stored as an int, exactly as through Type.
                int intValue = (int)value;
                ValidatePropertyValue(ObjectType.Properties.Type, intValue, "Type");
                SetValue(ObjectType.Properties.Type, intValue);
            }
        }

        #region Construction

        /// <summary>
        /// Default constructor
        /// Do not call; provided for persistence support only.
        /// </summary>
        protected internal AuthorizationObjectType () {
        }

        #endregion

        #region Identification

        #region Implementation of IIdentifiable

        /// <summary>
        /// Gets the Name that can be used to identify this DataObject.<br/>
        /// </summary>
        public override string IdentificationName {
            // The identification name is the Name property, so renaming changes how this object is
            // identified.
            get { return GetValue<string>(ObjectType.Properties.Name); }
        }
        #endregion
        #endregion

        /// <summary>
        /// Gets the Object Type of this object.
        /// </summary>
        /// <returns></returns>
        public override ObjectDescriptor GetObjectType() {
            return ObjectType;
        }
        /// <summary>
        /// Six slots hold the values of this type object.
        /// </summary>
        internal override int InitialCapacity {
            get { return 6; }
        }
        internal override void Cleanup() {
            RawData.Invalidate();
        }
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType) {
        }
        protected override void FreeChildUnchangedLazyProperties() {
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification) {
            // The unwrapped type is discarded because this type keeps no child collections.
            ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType) {
        }

        /// <summary>
        /// This type never accepts children, so false is always returned.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection) {
            ObjectDescriptor dataObjectType = dataObject.GetObjectType();
            return false;
        }

        /// <summary>
        /// Objects that are invalid, or neither checked out nor new, are skipped and count as
        /// success.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin) {
            // Only save if necessary
            if ((IsValid) && (IsCheckedout || IsNew)) {
                bool updated = UpdateData(throwException, immediateCheckin);
                if (!updated)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// This type is top-level: it matches only a null parent.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject) {
            if (parentObject == null)
                return true;
            return false;
        }

        /// <summary>
        /// Nothing to do here, because there is no parent reference.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user) {
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData) {
        }

        public AuthorizationObjectTypeHistories History {
            get { return Repository.Factory.CreateAuthorizationObjectTypeHistories(Repository, this); }
        }

        /// <summary>
        /// Gets or sets the value of Name for this object.<br/>
        /// </summary>        
        public string Name {
            get { return GetValue<string>(ObjectType.Properties.Name); }
            set {
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                SetValue(ObjectType.Properties.Name, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of Description for this object.<br/>
        /// </summary>        
        public string Description {
            get { return GetValue<string>(ObjectType.Properties.Description); }
            set {
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                SetValue(ObjectType.Properties.Description, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of Enum for this object.<br/>
        /// </summary>        
        public int Enum {
            get { return GetValue<int>(ObjectType.Properties.Enum); }
            set {
                ValidatePropertyValue(ObjectType.Properties.Enum, value, "Enum");
                SetValue(ObjectType.Properties.Enum, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of Sso Type for this object.<br/>
        /// </summary>        
        public ObjectId SsoType {
            get { return GetValue<ObjectId>(ObjectType.Properties.SsoType); }
            set {
                ValidatePropertyValue(ObjectType.Properties.SsoType, value, "SsoType");
                SetValue(ObjectType.Properties.SsoType, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of Type for this object.<br/>
        /// </summary>        
        public int Type {
            // Raw view of the same value that Kind exposes as an enum.
            get { return GetValue<int>(ObjectType.Properties.Type); }
            set {
                ValidatePropertyValue(ObjectType.Properties.Type, value, "Type");
                SetValue(ObjectType.Properties.Type, value);
            }
        }

        /// <summary>
        /// New objects start with an empty name and with Enum and Type set to 0; Description and
        /// SsoType are left unset.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data) {
            data[ObjectType.Properties.Name.Index] = String.Empty;
            data[ObjectType.Properties.Enum.Index] = 0;
            data[ObjectType.Properties.Type.Index] = 0;
        }
    }
}
