using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ObjectDescriptorClasses = ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using System.Collections;
using ZalneZa.Common.Validation;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a permission object in the repository.
    /// </summary>
    public class Permission : DataObjectBase
    {
        public static readonly ObjectDescriptorClasses.Permission ObjectType = ObjectDescriptors.Permission;

        protected internal Permission()
        {
        }

        /// <summary>
        /// Returns the name of the permission object identified by the specified <paramref name="culture">Culture</paramref>
        /// </summary>
        /// <param name="culture">Culture that identifies the name that will be retrieved</param>
        /// <returns>The name of the permission identified by <paramref name="culture"/> if found; otherwise the default name</returns>
        /// <exception cref="ArgumentNullException"><paramref name="culture"/> is <c>null</c> or empty</exception>
        public string NameByCulture(String culture)
        {
            // Null or empty culture is rejected before the XML lookup.
            ArgumentValidator.IsNotNullOrEmpty("culture", culture);

            // try to get the XML value for the culture
            return XmlDefinition.GetName(XMLDefinition, culture) ?? Name;
        }

        /// <summary>
        /// Returns the name of the permission object identified by the specified <paramref name="culture">Culture</paramref>
        /// </summary>
        /// <param name="culture">Culture that identifies the name that will be retrieved</param>
        /// <returns>The name of the permission identified by <paramref name="culture"/> if found; otherwise the default name</returns>
        /// <exception cref="ArgumentNullException"><paramref name="culture"/> is <c>null</c> or empty</exception>
        public string NameByCulture(System.Globalization.CultureInfo culture)
        {
            ArgumentValidator.IsNotNull("culture", culture);
            // Uses the culture's name, such as "de-DE", as the key into the XML definition.
            return XmlDefinition.GetName(XMLDefinition, culture.Name) ?? Name;
        }

        /// <summary>
        /// Returns the description of the permission object identified by the specified <paramref name="culture">Culture</paramref>
        /// </summary>
        /// <param name="culture">Culture that identifies the name that will be retrieved</param>
        /// <returns>The description of the permission identified by <paramref name="culture"/> if found; otherwise the default description</returns>
        /// <exception cref="ArgumentNullException"><paramref name="culture"/> is <c>null</c> or empty</exception>
        public string DescriptionByCulture(String culture)
        {
            ArgumentValidator.IsNotNullOrEmpty("culture", culture);
            // Falls back to the plain Description when the XML holds no text for this culture.
            return XmlDefinition.GetDescription(XMLDefinition, culture) ?? Description;
        }

        /// <summary>
        /// Returns the description of the permission object identified by the specified <paramref name="culture">Culture</paramref>
        /// </summary>
        /// <param name="culture">Culture that identifies the name that will be retrieved</param>
        /// <returns>The description of the permission identified by <paramref name="culture"/> if found; otherwise the default description</returns>
        /// <exception cref="ArgumentNullException"><paramref name="culture"/> is <c>null</c> or empty</exception>
        public string DescriptionByCulture(System.Globalization.CultureInfo culture)
        {
            ArgumentValidator.IsNotNull("culture", culture);
            
            // Uses the culture's name as the key, falling back to the plain Description.
            return XmlDefinition.GetDescription(XMLDefinition, culture.Name) ?? Description;
        }

        public override string IdentificationName { get { return this.GetValue<string>(ObjectType.Properties.Name); } }

        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        /// <summary>
        /// Capacity of the raw property list for this type; the lazy list starts with room for one
        /// value.
        /// </summary>
        internal override int InitialCapacity { get { return 5; } }

        internal override int InitialLazyCapacity { get { return 1; } }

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
            // The packet is unwrapped but nothing is added, because a permission keeps no child
            // collections.
            notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            dataObject.GetObjectType();
            // Always false: a permission never accepts child objects.
            return false;
        }

        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // Writes only valid objects that are checked out or new; anything else counts as
            // success without a write.
            if (IsValid && (IsCheckedout || IsNew) && !UpdateData(throwException, immediateCheckin))
            {
                return false;
            }
            return true;
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // Top-level object: only a null parent counts as its parent.
            return parentObject == null;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

        public PermissionHistories History { get { return this.Repository.Factory.CreatePermissionHistories(this.Repository, this); } }

        public string Name
        {
            get { return this.GetValue<string>(ObjectType.Properties.Name); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                this.SetValue<string>(ObjectType.Properties.Name, value);
            }
        }

        public string Description
        {
            get { return this.GetValue<string>(ObjectType.Properties.Description); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                this.SetValue<string>(ObjectType.Properties.Description, value);
            }
        }

        public EPermissionType TypeEnum
        {
            get
            {
                ObjectId typeId = this.GetValue<ObjectId>(ObjectType.Properties.Type);
                // A null type id maps to Unknown, while an empty but non-null id is still passed
                // to Convert.
                if (typeId != null)
                {
                    return ExtenderEPermissionType.Convert(typeId);
                }
                return EPermissionType.Unknown;
            }
            // Stores only the id mapped from the enum value, the same field that Type and TypeID
            // read.
            set { this.SetValue<ObjectId>(ObjectType.Properties.Type, ExtenderEPermissionType.Id(value)); }
        }

        public ObjectId TypeID
        {
            get { return this.GetValue<ObjectId>(ObjectType.Properties.Type); }
            internal set { this.SetValue<ObjectId>(ObjectType.Properties.Type, value); }
        }

        public PermissionType Type
        {
            get
            {
                ObjectId typeId = this.GetValue<ObjectId>(ObjectType.Properties.Type);
                if (ObjectId.IsNullOrEmpty(typeId))
                {
                    // Unlike TypeEnum, this throws on a null or empty id instead of returning a
                    // fallback.
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Type");
                }
                return PermissionTypes.GetOrSelect(this.Repository, typeId, true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.Type, value, "Type");
                this.SetValue<ObjectId>(ObjectType.Properties.Type, value.Id);
            }
        }

        public ObjectId IDXMLDefinitionID
        {
            get { return this.GetValue<ObjectId>(ObjectType.Properties.IDXMLDefinition); }
            internal set { this.SetValue<ObjectId>(ObjectType.Properties.IDXMLDefinition, value); }
        }

        public XMLType IDXMLDefinition
        {
            // The stored id is passed unchecked, even when it is null.
            get { return XMLTypes.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDXMLDefinition), true); }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDXMLDefinition, value, "IDXMLDefinition");
                // Null is allowed here and clears the reference by storing a null id.
                ObjectId xmlTypeId = value != null ? value.Id : null;
                this.SetValue<ObjectId>(ObjectType.Properties.IDXMLDefinition, xmlTypeId);
            }
        }

        public string XMLDefinition
        {
            get { return this.GetValue<string>(ObjectType.Properties.XMLDefinition); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.XMLDefinition, value, "XMLDefinition");
                this.SetValue<string>(ObjectType.Properties.XMLDefinition, value);
            }
        }

        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Only Name gets a default; the other values start as they come from the raw list.
            data[ObjectType.Properties.Name.Index] = string.Empty;
        }
    }
}
