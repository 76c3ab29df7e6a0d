namespace ZalneZa.Repository.Metadata.Objects {
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using ZalneZa.Common;
    using ZalneZa.Common.Collections;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.Objects.Bulk;


    /// <summary>
    /// Represents a full <see cref="SsoProvider"/> (data object).
    /// </summary>
    public class SsoProvider : DataObjectBase {

        /// <summary>
        /// Creates a handler for the operations permitted over a <see cref="SsoProvider"/> instance.
        /// </summary>
        protected internal SsoProvider() {}

        /// <summary>
        /// Returns an <see cref="ObjectDescriptor"/> for the <see cref="Navigation.SsoProvider"/> class.
        /// </summary>
        /// <returns>The object descriptor.</returns>
        public override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType() {
            return ObjectType;
        }

        /// <summary>
        /// The number of object properties when initializing an Entity.
        /// </summary>
        internal override int InitialCapacity { get { return 6; } }

        /// <summary>
        /// The number of object properties of an Entity not loaded on-demand.
        /// </summary>
        internal override int InitialLazyCapacity { get { return 1; } }

        /// <summary>
        /// Cleanup resources.
        /// </summary>
        /// <remarks>This method is intended for internal use only.</remarks>
        internal override void Cleanup() {
            RawData.Invalidate();
        }

        /// <summary>
        /// Invalidates any child collection.  
        /// </summary>
        /// <param name="recursive">Indicates whether or not the method's implementation is recursive.</param>
        /// <remarks>
        /// This method is intended for internal use only.
        /// When <paramref name="keepPrivateData"/> is true, the relationships are not cleared.
        /// </remarks>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType) {
        }

        /// <summary>
        /// Perfoms a for each object if the object is in a steady state and sets it to loaded.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties() {
        }

        /// <summary>
        /// A child object was print into the hierarchy.
        /// </summary>
        /// <param name="notification">The notification with the child data.</param>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification) {
            // The entity has no child collections, so the packet is only unwrapped and nothing is
            // added.
            notification.ObjectTypePacket.Unwrap();
        }

        /// <summary>
        /// Processes bulk child update notifications.
        /// </summary>
        /// <param name="childObjectType">The child object type.</param>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType) {
        }
        
        /// <summary>
        /// Adds the child object. Entity doesn't have child objects.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject,bool initializeCollection) {
            // This type has no children, so it always returns false.
            dataObject.GetObjectType();
            return false;
        }

        /// <summary>
        /// Only valid objects that are new or checked out are written. Every other state counts as
        /// success, and false comes only from a failed UpdateData.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin) {
            if (IsValid) {
                if (IsCheckedout || IsNew) {
                    if (!UpdateData(throwException, immediateCheckin)){
                        return false; 
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The entity is top-level, so only a null parent counts as its parent.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject) {
            // no parent
            if (parentObject == null) return true;
            
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user) {
            return;
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData) {
        }

        #region Attribute Accessors

        /// <summary>
        /// Provides access to the object history.
        /// </summary>
        public SsoProviderHistories History { get {
            // A new history collection is created on each access, so callers should cache it if
            // they use it repeatedly.
            return this.Repository.Factory.CreateSsoProviderHistories(this.Repository, this);
        } }


        /// <summary>
        /// The SSOType property value.
        /// </summary>
        public ObjectId SSOType {
            get { return this.GetValue<ObjectId>(ObjectType.Properties.SSOType); }
            set {
                // Every setter validates against the property descriptor before storing the value,
                // so an invalid value leaves the stored field unchanged.
                ValidatePropertyValue(ObjectType.Properties.SSOType, value, "SSOType");
                this.SetValue<ObjectId>(ObjectType.Properties.SSOType, value);
            }
        }

        /// <summary>
        /// The Path property value.
        /// </summary>
        public String Path {
            get { return this.GetValue<String>(ObjectType.Properties.Path); }
            set {
                ValidatePropertyValue(ObjectType.Properties.Path, value, "Path");
                this.SetValue<String>(ObjectType.Properties.Path, value);
            }
        }

        /// <summary>
        /// The Version property value.
        /// </summary>
        public String Version {
            get { return this.GetValue<String>(ObjectType.Properties.Version); }
            set {
                ValidatePropertyValue(ObjectType.Properties.Version, value, "Version");
                this.SetValue<String>(ObjectType.Properties.Version, value);
            }
        }

        /// <summary>
        /// The Parameter property value.
        /// </summary>
        public String Parameter {
            get { return this.GetValue<String>(ObjectType.Properties.Parameter); }
            set {
                ValidatePropertyValue(ObjectType.Properties.Parameter, value, "Parameter");
                this.SetValue<String>(ObjectType.Properties.Parameter, value);
            }
        }

        /// <summary>
        /// The Information property value.
        /// </summary>
        public byte[] Information {
            get { return this.GetValue<byte[]>(ObjectType.Properties.Information); }
            set {
                ValidatePropertyValue(ObjectType.Properties.Information, value, "Information");
                this.SetValue<byte[]>(ObjectType.Properties.Information, value);
            }
        }

        /// <summary>
        /// The Assembly property value.
        /// </summary>
        public byte[] Assembly {
            get { return this.GetValue<byte[]>(ObjectType.Properties.Assembly); }
            set {
                ValidatePropertyValue(ObjectType.Properties.Assembly, value, "Assembly");
                this.SetValue<byte[]>(ObjectType.Properties.Assembly, value);
            }
        }
        #endregion


        /// <summary>
        /// Initializes the default values.
        /// </summary>
        internal override void InitializeDefaultValues(System.Collections.ArrayList data) {
				// New objects start with empty Path and Version and null Information. SSOType,
				// Parameter and Assembly are left to whatever the base initialisation put in the
				// row.
				data[ObjectType.Properties.Path.Index] = string.Empty;
				data[ObjectType.Properties.Version.Index] = string.Empty;
				data[ObjectType.Properties.Information.Index] = null;
        }

        /// <summary>
        /// A static accessor for object type information.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.SsoProvider ObjectType = ZalneZa.Repository.Common.Metadata.ObjectDescriptors.SsoProvider;
    }

}
