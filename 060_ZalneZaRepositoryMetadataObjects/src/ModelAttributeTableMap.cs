namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using System.Collections;
    using ZalneZa.Common;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.
Contracts;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Metadata.Exceptions;

    /// <summary>
    /// ModelAttributeTableMap
    /// </summary>
    [@CodeGenSync("1.0", "2.0")]
    public class ModelAttributeTableMap : DataObjectBase
    {
        #region constructors

        /// <summary>
        /// Creation with valid negative Id ( 0 )
        /// </summary>
        protected internal ModelAttributeTableMap()
            : base()
        {
        }
        #endregion

        #region DataObject base overrides

        /// <summary>
        /// get the Metadata object type information of content class.
        /// </summary>
        internal override ObjectDescriptor ObjectTypeDescriptor { get { return ModelAttributeTableMap.ObjectType; } }

        /// <summary>
        /// Property Descriptors of the BO Class
        /// </summary>
        internal override PropertyDescriptor[] PropertyDescriptors { get { return ModelAttributeTableMap.AllDescriptors; } }

        /// <summary>
        /// Capacity of the data
        /// </summary>
        internal override int InitialCapacity { get { return 4; } }

        /// <summary>
        /// cleanup all contained children and data;
        /// children collection itself, DataCollections parent and repository reference itself remains
        /// </summary>
        internal override void Cleanup ()
        {
            // Only the raw property data is invalidated here, because a map owns no child
            // collections that would need to be cleared.
            RawData.Invalidate();
        }

        /// <summary>
        /// Invalidate the collections of child objects.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        /// <summary>
        /// Frees all unchanged lazy properties of the BO's childs (if any).
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        /// <summary>
        /// Called when child object has been added
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
        }

        /// <summary>
        /// Add a child object. 
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // A map has no child object types, so every child offered to it is refused and false
            // is returned.
            return false;
        }

        /// <summary>
        /// Updates the database.
        /// </summary>
        /// <param name="recursive">True if all unsaved graph should be saved as well, false otherwise. Defaults to false.</param>
        /// <param name="throwException">Whether the update operation should throw the first exception occured.</param>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // An object that is not valid is skipped and still counts as success, so true is
            // returned without any save.
            if (IsValid)
            {
                // Only checked-out or new objects are written, and an unchanged object leaves the
                // store untouched.
                if (IsCheckedout || IsNew)
                {
                    // A failed save stops here with false; when throwException is set, the failure
                    // surfaces as an exception from Update instead.
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Method is called before RepositoryObject's Parent property is about to be modified.
        /// Allows own implementation to handle validation and post-parent actions.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent is always accepted, so detaching from a parent never fails this check.
            if (parentObject == null)
            {
                return true;
            }

            // The parent is taken to be the attribute table, matched by its id against the stored
            // IDModelAttribueTable value, and the attribute id plays no part in this check.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDModelAttribueTableProperty))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Has to be overridden in case any of the additional parent objects in the hierarchy were changed
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // The parent chain is rebuilt from the attribute table id only, which matches the
            // parent key given in ObjectType.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDModelAttribueTableProperty));
        }
        #endregion

        #region metadata


        /// <summary>
        /// Static metadata property descriptor.
        /// Describes the IDModelAttribute property of the ModelAttributeTableMap standard metadata object type
        /// </summary>
        public static readonly PropertyDescriptor IDModelAttributeProperty = new PropertyDescriptor("IDModelAttribute", 1, false, 0);

        /// <summary>
        /// Static metadata property descriptor.
        /// Describes the IDModelAttribueTable property of the ModelAttributeTableMap standard metadata object type
        /// </summary>
        public static readonly PropertyDescriptor IDModelAttribueTableProperty = new PropertyDescriptor("IDModelAttribueTable", 2, false, 0);

        /// <summary>
        /// Static metadata property descriptor.
        /// Describes the Ordinal property of the ModelAttributeTableMap standard metadata object type
        /// </summary>
        public static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor("Ordinal", 3, false, 0);

        /// <summary>
        /// Static metadata object type descriptor.
        /// Describes the ModelAttributeTableMap standard metadata object type
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelAttributeTableMap", "ModelAttributeTableMap", IDModelAttribueTableProperty, null);

        /// <summary>
        /// All property descriptors of the ModelAttributeTableMap standard metadata object type
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] { IDModelAttributeProperty, IDModelAttribueTableProperty, OrdinalProperty };
        #endregion

        #region properties

        /// <summary>
        /// History of ModelAttributeTableMap object.
        /// </summary>
        public ModelAttributeTableMapHistories History
        {
            get
            {
                // Each read builds a fresh history collection through the factory, so callers
                // should keep a reference rather than read this property again and again.
                return Repository.Factory.CreateModelAttributeTableMapHistories(this.Repository, this);
            }
        }


        /// <summary>
        /// Gets or sets the IDModelAttribute property value of the ModelAttributeTableMap standard metadata object type
        /// </summary>
        public ObjectId ModelAttributeID
        {
            get
            {
                return GetValue<ObjectId>(IDModelAttributeProperty);
            }
            internal set
            {
                SetValue(IDModelAttributeProperty, value);
            }
        }

        /// <summary>
        /// Gets the owning ZalneZa.Repository.Metadata.Objects.ModelAttribute object based on ModelAttributeID property.
        /// </summary>
        public ModelAttribute ModelAttribute
        {
            get 
            {
        // The owning attribute is resolved lazily on every read through the cache, and the server
        // is asked only if the object is not already cached.
        ObjectId objectId = GetValue<ObjectId>(IDModelAttributeProperty);
                // An empty id throws here instead of returning null, so callers must make sure the
                // id is set before reading this property.
                if (ObjectId.IsNullOrEmpty(objectId))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ModelAttribute");
                }
                return Metadata.Objects.ModelAttributes.GetOrSelect(this.Repository, objectId);
            }
            
            set
            {
                // The object is validated before its Id is read, so a null value is expected to be
                // rejected at this point and never reach value.Id.
                ValidateObjectPropertyValue(IDModelAttributeProperty, value, "ModelAttribute");
                SetValue(IDModelAttributeProperty, value.Id);
            }
        }


        /// <summary>
        /// Gets or sets the IDModelAttribueTable property value of the ModelAttributeTableMap standard metadata object type
        /// </summary>
        public ObjectId ModelAttributeTableID
        {
            get
            {
                return GetValue<ObjectId>(IDModelAttribueTableProperty);
            }
            internal set
            {
                SetValue(IDModelAttribueTableProperty, value);
            }
        }

        /// <summary>
        /// Gets the owning ZalneZa.Repository.Metadata.Objects.ModelAttributeTable object based on ModelAttributeTableID property.
        /// </summary>
        public ModelAttributeTable ModelAttributeTable
        {
            get 
            {
        ObjectId objectId = GetValue<ObjectId>(IDModelAttribueTableProperty);
                // This follows the same rule as ModelAttribute: reading the property with an empty
                // table id throws instead of returning null.
                if (ObjectId.IsNullOrEmpty(objectId))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ModelAttributeTable");
                }
                return Metadata.Objects.ModelAttributeTables.GetOrSelect(this.Repository, objectId);
            }
            
            set
            {
                ValidateObjectPropertyValue(IDModelAttribueTableProperty, value, "ModelAttributeTable");
                // The id has to be stored before the parent change is raised, because
                // OnObjectParentChanged reads the new value back from RawData.
                SetValue(IDModelAttribueTableProperty, value.Id);
                // Only the table setter raises a parent change, because the table is the parent
                // key of this type; setting ModelAttribute does not raise one.
                OnObjectParentChanged(CurrentUser);
            }
        }


        /// <summary>
        /// Gets or sets the Ordinal property value of the ModelAttributeTableMap standard metadata object type
        /// </summary>
        public int Ordinal
        {
            get
            {
                return GetValue<int>(OrdinalProperty);
            }
            set
            {
                ValidatePropertyValue(OrdinalProperty, value, "Ordinal");
                SetValue(OrdinalProperty, value);
            }
        }
        #endregion

        #region Data naturals

        /// <summary>
        /// initialize default values.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Ordinal starts at 0 on new objects, and the id properties keep whatever the base
            // class puts there.
            data[OrdinalProperty.Index] = 0;
        }


        #endregion
    }
}
