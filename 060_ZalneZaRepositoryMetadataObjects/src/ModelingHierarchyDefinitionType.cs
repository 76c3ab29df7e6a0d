using System;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Class to define the properties and behavior of a ModelingHierarchyDefinitionType object
    /// </summary>
    public class ModelingHierarchyDefinitionType : DataObjectBase
    {

        #region ModelingHierarchyDefinitionType PropertiesDescriptors

        /// <summary>
        /// Property to describe the Name of a ModelingHierarchyDefinitionType
        /// </summary>
        public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 50);

        /// <summary>
        /// Property to describe the Description of a ModelingHierarchyDefinitionType
        /// </summary>
        public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);

        /// <summary>
        /// Property to describe the Enum of a ModelingHierarchyDefinitionType
        /// </summary>
        public static readonly PropertyDescriptor EnumProperty = new PropertyDescriptor("Enum", 3, false, 0);

        #endregion

        #region ModelingHierarchyDefinitionType Construction

        protected internal ModelingHierarchyDefinitionType()
        {
        }

        #endregion

        #region ModelingHierarchyDefinitionType Identification

        public override string IdentificationName
        {
            get
            {
                return GetValue<string>(NameProperty);
            }
        }

        #endregion

        #region DataObjectBase relevant

        internal override ObjectDescriptor ObjectTypeDescriptor
        {
            get { return ObjectType; }
        }

        internal override PropertyDescriptor[] PropertyDescriptors
        {
            get { return AllDescriptors; }
        }

        internal override int InitialCapacity
        {
            // Four slots: the three descriptors at indices 1 to 3 plus the one at index 0,
            // presumably the object id.
            get { return 4; }
        }

        internal override void Cleanup()
        {
            RawData.Invalidate();
        }

        /// <summary>
        /// This type has no child collections, so the invalidation, unload, notification and add
        /// overrides are all empty.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        /// <summary>
        /// Gets called if a child of this object is added by the another client.
        /// </summary>
        /// <param name="notification">The notification that indicates that a child object is added.</param>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
        }

        /// <summary>
        /// This type owns no children, so any child handed in is rejected.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {

            return false;
        }


        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                #region Update ModelingHierarchyDefinitionType

                if ((IsCheckedout || IsNew) && !Update(throwException))
                {
                    return false;
                }

                #endregion
            }

            // Everything has been done successfully.
            return true;
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // This type has no parent key, so only a null parent counts as its parent.
            if (ReferenceEquals(parentObject, null))
            {
                return true;
            }

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {

        }

        /// <summary>
        /// Gets or sets the value for property Name.
        /// </summary>
        public string Name
        {
            get { return GetValue<string>(NameProperty); }
            set
            {
                ValidatePropertyValue(NameProperty, value, "Name");
                SetValue(NameProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value for property Description.
        /// </summary>
        public string Description
        {
            get { return GetValue<string>(DescriptionProperty); }
            set
            {
                ValidatePropertyValue(DescriptionProperty, value, "Description");
                SetValue(DescriptionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value for property Enum.
        /// </summary>
        public int Enum
        {
            get { return GetValue<int>(EnumProperty); }
            set
            {
                ValidatePropertyValue(EnumProperty, value, "Enum");
                SetValue(EnumProperty, value);
            }
        }


        #endregion

        #region DataObjectBase support methods for mapping to database requests

        /// <summary>
        /// Initialize the data array (the class objects contains) with the objectbase default values.
        /// </summary>
        /// <param name="data">Data array.</param>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            data[NameProperty.Index] = string.Empty;
            data[EnumProperty.Index] = 0;
        }

        #endregion

        #region ModelingHierarchyDefinitionType Object Descriptor

        /// <summary>
        /// Static class member to identify the object type ModelingHierarchyDefinitionType
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelingHierarchyDefinitionType", "ModelingHierarchyDefinitionType", null, null);

        /// <summary>
        /// Static array structure to the list of all Property Descriptors
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = {NameProperty, DescriptionProperty, EnumProperty};

        #endregion
    }
}
