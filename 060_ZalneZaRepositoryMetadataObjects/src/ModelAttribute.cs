using System.Collections;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Class which represents instances of object type <see cref="ModelAttribute"/> in the Repository Database.
    /// </summary>
    ///
    /// <remarks>
    /// Object ID = {250C604E-E17E-4AE0-ABF1-673CEC18422D}, Application: Library, Object type: Internal object.
    /// </remarks>
    public class ModelAttribute : DataObjectBase
    {
        #region Members
        #region Property Descriptors
        /// <summary>
        /// The property descriptor of the property "Name" with inner name "Name", Index = 1, Type = String, Size = 11.
        /// </summary>
        public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 11);
        
        /// <summary>
        /// The property descriptor of the property "Description" with inner name "Description", Index = 2, Type = String, Size = 48, NULL = True.
        /// </summary>
        public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 48);
        
        /// <summary>
        /// The property descriptor of the property "DefaultValue" with inner name "DefaultValue", Index = 3, Type = String, Size = 255, NULL = True.
        /// </summary>
        public static readonly PropertyDescriptor DefaultValueProperty = new PropertyDescriptor("DefaultValue", 3, true, 255);
        
        /// <summary>
        /// The property descriptor of the property "IDModel" with inner name "IDModel", Index = 4, Type = ObjectId.
        /// </summary>
        public static readonly PropertyDescriptor IDModelProperty = new PropertyDescriptor("IDModel", 4, false, 0);
        
        /// <summary>
        /// The property descriptor of the property "OnlyOffline" with inner name "OnlyOffline", Index = 5, Type = Boolean.
        /// </summary>
        public static readonly PropertyDescriptor OnlyOfflineProperty = new PropertyDescriptor("OnlyOffline", 5, false, 0);
        
        /// <summary>
        /// The property descriptor of the property "IsNumeric" with inner name "IsNumeric", Index = 6, Type = Boolean.
        /// </summary>
        public static readonly PropertyDescriptor IsNumericProperty = new PropertyDescriptor("IsNumeric", 6, false, 0);
        
        /// <summary>
        /// The property descriptor of the property "Length" with inner name "Length", Index = 7, Type = Int, NULL = True.
        /// </summary>
        public static readonly PropertyDescriptor LengthProperty = new PropertyDescriptor("Length", 7, true, 0);
        #endregion
        
        #region Object Descriptor
        /// <summary>
        /// The object descriptor of the object "ModelAttribute" with Object ID = {250C604E-E17E-4AE0-ABF1-673CEC18422D}, Module = Application, Attributes = None.
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelAttribute", "ModelAttribute", IDModelProperty, null);
        #endregion
        
        #region Other
        
        /// <summary>
        /// This array must list the descriptors in index order 1 to 7; with the id at slot 0 that
        /// makes 8 entries, the value of InitialCapacity.
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] { NameProperty, DescriptionProperty, DefaultValueProperty, IDModelProperty, OnlyOfflineProperty, IsNumericProperty, LengthProperty };
        #endregion
        
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ModelAttribute"/> class.
        /// </summary>
        protected internal ModelAttribute()
        {
        }
        #endregion
        
        
        #region Properties
        /// <summary>
        /// Gets an <see cref="ModelAttributeHistories"/> collection to access the history of this instance of <see cref="ModelAttribute"/>.
        /// </summary>
        public ModelAttributeHistories History
        {
            get
            {
                return this.Repository.Factory.CreateModelAttributeHistories(this.Repository, this);
            }
        }

		/// <summary>
		/// Gets the inner name of this object. This property is used internally by the Repository API and should not be used otherwise.
		/// </summary>
		public override string IdentificationName
		{
			get
			{
				return this.GetValue<string>(ModelAttribute.NameProperty);
			}
		}

        /// <summary>
        /// Gets or sets the Attribute Name [Name].
        /// </summary>
        ///
        /// <value>
        /// The Attribute Name [Name] (inner name Name).
        /// </value>
        ///
        /// <remarks>
        /// Max. Length = 11.
        /// </remarks>
        public string Name
        {
            get
            {
                return this.GetValue<string>(ModelAttribute.NameProperty);
            }
            set
            {
                this.ValidatePropertyValue(ModelAttribute.NameProperty, value, "Name");
                // Name is at most 11 characters and must not be null. The lookup in
                // ModelAttributes also compares it case-insensitively.
                this.SetValue<string>(ModelAttribute.NameProperty, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the Description [Description].
        /// </summary>
        ///
        /// <value>
        /// The Description [Description] (inner name Description).
        /// </value>
        ///
        /// <remarks>
        /// Max. Length = 48.
        /// </remarks>
        public string Description
        {
            get
            {
                return this.GetValue<string>(ModelAttribute.DescriptionProperty);
            }
            set
            {
                this.ValidatePropertyValue(ModelAttribute.DescriptionProperty, value, "Description");
                this.SetValue<string>(ModelAttribute.DescriptionProperty, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the Default Value [DefaultValue].
        /// </summary>
        ///
        /// <value>
        /// The Default Value [DefaultValue] (inner name DefaultValue).
        /// </value>
        ///
        /// <remarks>
        /// Max. Length = 255.
        /// </remarks>
        public string DefaultValue
        {
            get
            {
                return this.GetValue<string>(ModelAttribute.DefaultValueProperty);
            }
            set
            {
                this.ValidatePropertyValue(ModelAttribute.DefaultValueProperty, value, "DefaultValue");
                this.SetValue<string>(ModelAttribute.DefaultValueProperty, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the Model ID [IDModel].
        /// </summary>
        ///
        /// <value>
        /// The Model ID [IDModel] (inner name IDModel).
        /// </value>
        public ZalneZa.Common.ObjectId IDModel
        {
            get
            {
                return this.GetValue<ZalneZa.Common.ObjectId>(ModelAttribute.IDModelProperty);
            }
            set
            {
                this.ValidatePropertyValue(ModelAttribute.IDModelProperty, value, "IDModel");
                this.SetValue<ZalneZa.Common.ObjectId>(ModelAttribute.IDModelProperty, value);
                // The parent change is applied after the value is stored, because
                // OnObjectParentChanged reads IDModel back from RawData.
                OnObjectParentChanged(this.CurrentUser);
            }
        }

        /// <summary>
        /// Gets the Model [IDModel].
        /// </summary>
        ///
        /// <value>
        /// The Model [IDModel] (inner name IDModel).
        /// </value>
        public ZalneZa.Repository.Metadata.Objects.Model Model
        {
            get
            {
                // An unset or empty IDModel gives null here, because GetOrSelect returns null for
                // such ids.
                return ZalneZa.Repository.Metadata.Objects.Models.GetOrSelect(this.Repository, this.GetValue<ZalneZa.Common.ObjectId>(ModelAttribute.IDModelProperty));
            }
        }
        
        /// <summary>
        /// Gets or sets the Offline [OnlyOffline].
        /// </summary>
        ///
        /// <value>
        /// The Offline [OnlyOffline] (inner name OnlyOffline).
        /// </value>
        public bool OnlyOffline
        {
            get
            {
                return this.GetValue<bool>(ModelAttribute.OnlyOfflineProperty);
            }
            set
            {
                this.ValidatePropertyValue(ModelAttribute.OnlyOfflineProperty, value, "OnlyOffline");
                this.SetValue<bool>(ModelAttribute.OnlyOfflineProperty, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the Numeric [IsNumeric].
        /// </summary>
        ///
        /// <value>
        /// The Numeric [IsNumeric] (inner name IsNumeric).
        /// </value>
        public bool IsNumeric
        {
            get
            {
                return this.GetValue<bool>(ModelAttribute.IsNumericProperty);
            }
            set
            {
                this.ValidatePropertyValue(ModelAttribute.IsNumericProperty, value, "IsNumeric");
                this.SetValue<bool>(ModelAttribute.IsNumericProperty, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the Length [Length].
        /// </summary>
        ///
        /// <value>
        /// The Length [Length] (inner name Length).
        /// </value>
        public int? Length
        {
            get
            {
                // Length may be null; the other scalar properties are not nullable and get
                // defaults in InitializeDefaultValues.
                return this.GetValue<int?>(ModelAttribute.LengthProperty);
            }
            set
            {
                this.ValidatePropertyValue(ModelAttribute.LengthProperty, value, "Length");
                this.SetValue<int?>(ModelAttribute.LengthProperty, value);
            }
        }
        #endregion

        #region DataObjectBase Overrides
        /// <summary>
        /// Gets the object type descriptor of this instance.
        /// </summary>
        internal override ObjectDescriptor ObjectTypeDescriptor
        {
            get
            {
                return ModelAttribute.ObjectType;
            }
        }
        
        /// <summary>
        /// Gets the property descriptors of this instance.
        /// </summary>
        internal override PropertyDescriptor[] PropertyDescriptors
        {
            get
            {
                return ModelAttribute.AllDescriptors;
            }
        }
        
        /// <summary>
        /// Gets the inital capacity of the property data array.
        /// </summary>
        internal override int InitialCapacity
        {
            get
            {
                // Seven properties plus the id slot at index 0 make 8 entries.
                return 8;
            }
        }
        
        /// <summary>
        /// Cleans up the object instance before it will be deleted. This function should release all resources and events.
        /// </summary>
        internal override void Cleanup()
        {
            // An attribute has no child collections, so only its raw data is invalidated.
            this.RawData.Invalidate();
        }

        /// <summary>
        /// Recursively invalidates all collection childs.
        /// </summary>
        /// <param name="recursive">if set to <c>true</c> invalidates recursively.</param>
        /// <param name="keepPrivateData">if set to <c>true</c> keeps private data.</param>
        /// <param name="invalidationType">Type of the invalidation.</param>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        /// <summary>
        /// Frees lazy properties that are initialized, not changed and therefore not stored.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        /// <summary>
        /// A new child object was added 3rd party - make sure this instance is adding it to its collections.
        /// </summary>
        /// <param name="notification">The notification.</param>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
        }
		
        /// <summary>
		/// Adds a child object.
        /// </summary>
        /// <param name="dataObject">The data object.</param>
        /// <param name="initializeCollection">if set to <c>true</c> [initialize collection].</param>
        /// <returns></returns>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
            // An attribute has no child collections, so it never takes a child.
            return false;
		}

        /// <summary>
        /// Update all child collections and also this instance in an atomic transaction.
        /// </summary>
        /// <param name="recursive">if set to <c>true</c> updates recursively.</param>
        /// <param name="throwException">if set to <c>true</c> throws exception.</param>
        /// <returns></returns>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (this.IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    // A save is tried only for checked-out or new objects; an invalid object
                    // counts as success without being saved.
                    if (!this.Update(throwException))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        
        /// <summary>
        /// Determines whether the user is the parent of this instance.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
            {
                // A null parent is taken as a match.
                return true;
            }
            // The parent is read for the given user, because RawData values can differ between
            // users.
            if (parentObject.Id == this.RawData.GetValue<ObjectId>(user, ModelAttribute.IDModelProperty))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Stores nessecary informations if the parent of this instance changes.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            this.ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, ModelAttribute.IDModelProperty));
        }

        /// <summary>
        /// Initializes the data array with default values.
        /// </summary>
        /// <param name="data">The data array to initialize.</param>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // The non-nullable fields get defaults: Name empty, both flags false. Description,
            // DefaultValue, Length and IDModel stay unset.
            data[ModelAttribute.NameProperty.Index] = string.Empty;
            data[ModelAttribute.OnlyOfflineProperty.Index] = false;
            data[ModelAttribute.IsNumericProperty.Index] = false;
        }
        #endregion
    }
}
