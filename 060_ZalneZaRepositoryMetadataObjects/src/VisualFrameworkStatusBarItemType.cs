using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects;

using ZalneZa.Log;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a VisualFrameworkStatusBarItemType object.
    /// </summary>
    [DataMemberType(DataMemberTypeAttribute.DataMemberType.Generated)]
    public class VisualFrameworkStatusBarItemType : DataObjectBase
	{
        protected internal VisualFrameworkStatusBarItemType() {}

        /// <summary>
        /// A string that is the best suited to identify an object to a user.
        /// Usually it is a string that is visible in applications UI.
        /// </summary>
        public override string IdentificationName {
            get {
                // The display name is the Name property, which new objects default to an empty
                // string.
                return GetValue<string>(ObjectType.Properties.Name);
            }
        }

        /// <summary>
        /// Meta data related methods, Returns <see cref="T:ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.VisualFrameworkStatusBarItemType" />.
        /// </summary>
        /// <returns><see cref="T:ZalneZa.Repository.Common.Metadata.ObjectDescriptor" /></returns>
        public override ObjectDescriptor GetObjectType() {
            return ObjectType;
        }
        /// <summary>
        /// Will be used to create initialize dictionary in derived objects.
        /// </summary>
        /// <value>Initial capacity size.</value>
        internal override int InitialCapacity {
            get {
                // Presumably sized to the few properties this type holds, such as Name,
                // Description and Enum.
                return 4;
            }
        }

        internal override void Cleanup() {
            RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType) {
		}

        protected override void FreeChildUnchangedLazyProperties() {
		}

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification) {
			var childObjectType = notification.ObjectTypePacket.Unwrap();
          }  

        /// <summary>
        /// This method relays message from BulkObjectsCreated to parent.		
        /// </summary>
        /// <param name="childObjectType">The object descriptor of child that received bulk message.</param>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {

        }


        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection) {

            // Get object descriptor for a child object.
            var childObjectType = dataObject.GetObjectType();

		    // This type never takes child objects, so any child offered is rejected.
		    return false;
        }				        

        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin) {
            if (IsValid) {
                // Only new or checked-out objects are written; otherwise the update counts as
                // done.
                if (IsCheckedout || IsNew) {
                    if (!UpdateData(throwException, immediateCheckin)) {
                        return false;
                    }
                }
            }

            return true;
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject) {

            // If parent is not set return true. Even though this
            // object is not really working when parent IS the owner.
            if (parentObject == null) return true;

            // Check for all possible parents. 
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user) {
            // Check for all possible parents. 
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, Bulk.BulkLoadData> bulkData)
        {
        }

        /// <summary>
        /// Gets or sets the Name property.
        /// </summary>
        /// <value><see cref="string"/></value>
        [UserData]
        public string Name
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Name);
            }

            set
            {
				ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                SetValue<string>(ObjectType.Properties.Name, value);
            }
        }

        /// <summary>
        /// Gets or sets the Description property.
        /// </summary>
        /// <value><see cref="string"/></value>
        [UserData]
        public string Description
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Description);
            }

            set
            {
				ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                SetValue<string>(ObjectType.Properties.Description, value);
            }
        }

        /// <summary>
        /// Strongly typed property that gets and sets enumeration value.
        /// </summary>
        /// <value><see cref="EVisualFrameworkStatusBarItemType" />.</value>
        public int Enum
        {
            get
            {
                return GetValue<int>(ObjectType.Properties.Enum);
            }

            set
            {
				// The value is validated against the property before it is stored, so an invalid
				// value is not written.
				ValidatePropertyValue<int>(ObjectType.Properties.Enum, value, "Enum");
                SetValue<int>(ObjectType.Properties.Enum, value);
            }
        }


        internal override void InitializeDefaultValues(ArrayList data) {
			// New objects start with an empty name and the Unknown enum value rather than null.
			data[ObjectType.Properties.Name.Index] = string.Empty;
			data[ObjectType.Properties.Enum.Index] = (int) EVisualFrameworkStatusBarItemType.Unknown;
        }

        /// <summary>
        /// Gets a Core.Repository.Extensions.VisualFramework.VisualFrameworkStatusBarItemType object.
        /// </summary>
        /// <value><see cref="ObjectDescriptors.VisualFrameworkStatusBarItemType" /></value>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.VisualFrameworkStatusBarItemType ObjectType = ObjectDescriptors.VisualFrameworkStatusBarItemType;
    }
}
