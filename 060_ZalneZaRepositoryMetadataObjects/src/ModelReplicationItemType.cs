/*
 * Holds one record with three stored properties, Name, Description and Enum, each read and written
 * in RawData through its PropertyDescriptor. The descriptors are gathered in AllDescriptors and
 * handed to the base class through PropertyDescriptors, and InitializeDefaultValues fills Name and
 * Enum when a new record is created. The object type declares no parent property and no child
 * collections, so the parent, child and invalidation hooks do nothing or return fixed answers.
 * Saving goes through UpdateWithChildCollections, which writes only this object.
 */
using System;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Log;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
    ///<summary>
    /// Object to hold a Model Replication Item Type.
    ///</summary>
    ///<value />
    ///<example>
    /// <code>
    /// // Get a Repository object
    /// var repository = MyApplication.GetRepositoryConnection();
    /// 
    /// // Get an MetadataObject.
    /// var myObject = repository.XXXX[ObjectId.FromString("3c91026f-de88-4ed9-8c86-09ee501e0eee")];
    /// </code>
    /// </example>
    public class ModelReplicationItemType : DataObjectBase
    {
       #region Public Properties

        #region Managed Properties

        ///<summary>
        /// Represents Name
        ///</summary>
        public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 50);
        ///<summary>
        /// Represents Description
        ///</summary>
        public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);
        ///<summary>
        /// Represents Enum
        ///</summary>
        public static readonly PropertyDescriptor EnumProperty = new PropertyDescriptor("Enum", 3, false, 0);
        #endregion Managed Properties

        #region ObjectType

        /// <summary>
        /// Represents the <see cref="ObjectDescriptor"/> for this object type.
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelReplicationItemType", "ModelReplicationItemType", null, null);

        #endregion ObjectType

        #endregion Public Properties

        #region Internal Methods

        /// <summary>
        /// Initialize a new <see cref="ModelReplicationItemType"/>.
        /// </summary>
        protected internal ModelReplicationItemType()
        {
        }


        #endregion Internal Methods

        /// <summary>
        /// Lists every managed descriptor, and PropertyDescriptors returns this array; a descriptor
        /// left out of it is not part of what the base class sees for this type.
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] 
        {
            NameProperty,
            DescriptionProperty, 
            EnumProperty
        };

        #region DataObjectBase Members

        ///<summary>
        /// Returns the identifying member value of the object.
        ///</summary>
        public override string IdentificationName
        {
            // Returns Name, which InitializeDefaultValues sets to an empty string on new objects
            // rather than leaving it null.
            get { return GetValue<string>(NameProperty); }
        }


        #region EditableMetaObject members

        internal override ObjectDescriptor ObjectTypeDescriptor
        {
            get { return ObjectType; }
        }

        internal override PropertyDescriptor[] PropertyDescriptors
        {
            get { return AllDescriptors; }
        }

        /// <summary>
        /// Fixed at 4, one more than the three entries in AllDescriptors; ModelReplicationVariable
        /// computes its capacity from AllDescriptors.Length instead, so this number does not change
        /// when a descriptor is added here.
        /// </summary>
        internal override int InitialCapacity
        {
            get { return 4; }
        }

        /// <summary>
        /// Only the raw data is invalidated, since this type holds no child collections or lazy
        /// properties to release.
        /// </summary>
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

        }

        /// <summary>
        /// Always returns false, so no child object is ever attached to this type.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            return false;
        }

        /// <summary>
        /// The recursive flag is ignored because there are no children. An invalid object, or one
        /// that is neither checked out nor new, returns true without calling Update; false comes
        /// back only when Update itself fails.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Only a null parent counts as a match, because the ObjectDescriptor passes null where a
        /// parent property would go; any real parent object gives false.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            //Does this object have a required parent?
            if (parentObject == null)
                return true;

            return false;
        }

        /// <summary>
        /// Left empty because there is no parent id property whose change would move this object
        /// between views.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {

        }


        #endregion EditableMetaObject members


        #endregion //DataObjectBase Members

        #region Class Methods

        /// <summary>
        /// Description is not seeded here and stays unset on a new object; it is the only
        /// descriptor built with true as its third argument.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {

            data[NameProperty.Index] = string.Empty;
            // A new record starts with Enum equal to 0.
            data[EnumProperty.Index] = ((int)(0));

        }


        #endregion Class Methods

        #region Property Definitions

        #region Public Properties

        #region Common Properties

        #region Name

        ///<summary>
        /// Gets or sets a <see cref="System.String"/> value that represents the Name.
        ///</summary>
        public string Name
        {
            get
            {
                return (GetValue<string>(NameProperty));
            }
            set
            {
                // Validation runs before SetValue, so a value that fails the Name descriptor's
                // check stops before anything is stored.
                ValidatePropertyValue(NameProperty, value, "Name");
                SetValue<string>(NameProperty, value);
            }

        }
        #endregion Name
        #region Description

        ///<summary>
        /// Gets or sets a <see cref="System.String"/> value that represents the Description.
        ///</summary>
        public string Description
        {
            get
            {
                return (GetValue<string>(DescriptionProperty));
            }
            set
            {
                ValidatePropertyValue(DescriptionProperty, value, "Description");
                SetValue<string>(DescriptionProperty, value);
            }

        }
        #endregion Description
        #region Enum

        ///<summary>
        /// Gets or sets a <see cref="int"/> value that represents the Enum.
        ///</summary>
        public Int32 Enum
        {
            get
            {
                return (GetValue<Int32>(EnumProperty));
            }
            set
            {
                // Enum goes through the same validate-then-store order as the string properties,
                // even though its descriptor was built with a length of 0.
                ValidatePropertyValue(EnumProperty, value, "Enum");
                SetValue<Int32>(EnumProperty, value);
            }

        }
        #endregion Enum

        #endregion Common Properties

        #endregion Public Properties

        #region Children Properties

        #endregion Children Properties

        #endregion Property Definitions
    }
}
