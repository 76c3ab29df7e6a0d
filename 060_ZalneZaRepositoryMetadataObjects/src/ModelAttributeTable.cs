using System.Collections;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Class which represents instances of object type <see cref="ModelAttributeTable"/> in the Repository Database.
    /// </summary>
    ///
    /// <remarks>
    /// Object ID = {99BA4427-E7C3-49B8-AB26-206BCF317A2E}, Application: Library, Object type: Internal object.
    /// </remarks>
    public class ModelAttributeTable : DataObjectBase
    {
        #region Members
        #region Property Descriptors
        /// <summary>
        /// The property descriptor of the property "Name" with inner name "Name", Index = 1, Type = String, Size = 30.
        /// </summary>
        public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 30);
        
        /// <summary>
        /// The property descriptor of the property "Description" with inner name "Description", Index = 2, Type = String, Size = 200, NULL = True.
        /// </summary>
        public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);
        
        /// <summary>
        /// The property descriptor of the property "IDModel" with inner name "IDModel", Index = 3, Type = ObjectId.
        /// </summary>
        public static readonly PropertyDescriptor IDModelProperty = new PropertyDescriptor("IDModel", 3, false, 0);
        #endregion
        
        #region Object Descriptor
        /// <summary>
        /// The object descriptor of the object "ModelAttributeTable" with Object ID = {99BA4427-E7C3-49B8-AB26-206BCF317A2E}, Module = Application, Attributes = None.
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelAttributeTable", "ModelAttributeTable", IDModelProperty, null);
        #endregion
        
        #region Other
        /// <summary>
        /// Created lazily by ModelAttributeTableMaps; null means not loaded. The overrides below
        /// check it for null so that they never trigger a load.
        /// </summary>
        private ModelAttributeTableMaps _collModelAttributeTableMaps;
        
        /// <summary>
        /// This array must list the descriptors in index order 1 to 3. Slot 0 belongs to the id,
        /// which is why InitialCapacity is 4.
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] { NameProperty, DescriptionProperty, IDModelProperty };
        #endregion
        
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ModelAttributeTable"/> class.
        /// </summary>
        protected internal ModelAttributeTable()
        {
        }
        #endregion
        
        
        #region Properties
        /// <summary>
        /// Gets an <see cref="ModelAttributeTableHistories"/> collection to access the history of this instance of <see cref="ModelAttributeTable"/>.
        /// </summary>
        public ModelAttributeTableHistories History
        {
            get
            {
                return this.Repository.Factory.CreateModelAttributeTableHistories(this.Repository, this);
            }
        }

        /// <summary>
        /// Gets the inner name of this object. This property is used internally by the Repository API and should not be used otherwise.
        /// </summary>
        public override string IdentificationName
        {
            get
            {
                return this.GetValue<string>(ModelAttributeTable.NameProperty);
            }
        }

        /// <summary>
        /// Gets or sets the Name [Name].
        /// </summary>
        ///
        /// <value>
        /// The Name [Name] (inner name Name).
        /// </value>
        ///
        /// <remarks>
        /// Max. Length = 30.
        /// </remarks>
        public string Name
        {
            get
            {
                return this.GetValue<string>(ModelAttributeTable.NameProperty);
            }
            set
            {
                this.ValidatePropertyValue(ModelAttributeTable.NameProperty, value, "Name");
                this.SetValue<string>(ModelAttributeTable.NameProperty, value);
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
        /// Max. Length = 200.
        /// </remarks>
        public string Description
        {
            get
            {
                return this.GetValue<string>(ModelAttributeTable.DescriptionProperty);
            }
            set
            {
                this.ValidatePropertyValue(ModelAttributeTable.DescriptionProperty, value, "Description");
                this.SetValue<string>(ModelAttributeTable.DescriptionProperty, value);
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
                return this.GetValue<ZalneZa.Common.ObjectId>(ModelAttributeTable.IDModelProperty);
            }
            set
            {
                this.ValidatePropertyValue(ModelAttributeTable.IDModelProperty, value, "IDModel");
                this.SetValue<ZalneZa.Common.ObjectId>(ModelAttributeTable.IDModelProperty, value);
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
                return ZalneZa.Repository.Metadata.Objects.Models.GetOrSelect(this.Repository, this.GetValue<ZalneZa.Common.ObjectId>(ModelAttributeTable.IDModelProperty));
            }
        }
        
        
        /// <summary>
        /// Gets the ModelAttributeTableMaps collection with all child elements of type ModelAttributeTableMap (IDModelAttribueTable = Id).
        /// </summary>
        public ModelAttributeTableMaps ModelAttributeTableMaps
        {
            get
            {
                return this.EnsureInitialized<ModelAttributeTableMaps>(ref this._collModelAttributeTableMaps, () =>
                {
                    ModelAttributeTableMaps collection = null;
                    
                    // A table without an id leaves the collection null; EnsureInitialized then
                    // decides whether the factory runs again on the next access.
                    if (this.Id != null)
                    {
                        collection = this.Repository.Factory.CreateModelAttributeTableMaps(this, false);
                        // Map rows are selected by this table's id in upper-case string form, the
                        // form the filter compares against.
                        collection.Init(ModelAttributeTableMap.IDModelAttribueTableProperty, this.Id.ToString().ToUpper());
                    }

                    return collection;
                });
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
                return ModelAttributeTable.ObjectType;
            }
        }
        
        /// <summary>
        /// Gets the property descriptors of this instance.
        /// </summary>
        internal override PropertyDescriptor[] PropertyDescriptors
        {
            get
            {
                return ModelAttributeTable.AllDescriptors;
            }
        }
        
        /// <summary>
        /// Gets the inital capacity of the property data array.
        /// </summary>
        internal override int InitialCapacity
        {
            get
            {
                // Three properties plus the id slot at index 0 make 4 entries.
                return 4;
            }
        }
        
        /// <summary>
        /// Cleans up the object instance before it will be deleted. This function should release all resources and events.
        /// </summary>
        internal override void Cleanup()
        {
            // Dropping the cached maps collection means a later access rebuilds it instead of
            // using a collection of a deleted object.
            this._collModelAttributeTableMaps = null;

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
            if (this._collModelAttributeTableMaps != null)
            {
                this._collModelAttributeTableMaps.Invalidate(recursive, keepPrivateData, invalidationType);
            }
        }

        /// <summary>
        /// Frees lazy properties that are initialized, not changed and therefore not stored.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
            if (this._collModelAttributeTableMaps != null)
            {
                this._collModelAttributeTableMaps.UnloadLazyProperties(true);
            }
        }

        /// <summary>
        /// A new child object was added 3rd party - make sure this instance is adding it to its collections.
        /// </summary>
        /// <param name="notification">The notification.</param>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // Only map inserts matter, and only when the collection is already loaded; an unloaded
            // collection picks them up when it first loads.
            if (this._collModelAttributeTableMaps != null && notification.ObjectType.ClassTypeEquals(ModelAttributeTableMap.ObjectType))
            {
                this._collModelAttributeTableMaps.OnObjectAdded(notification);
            }
        }
		
        /// <summary>
		/// Adds a child object.
        /// </summary>
        /// <param name="dataObject">The data object.</param>
        /// <param name="initializeCollection">if set to <c>true</c> [initialize collection].</param>
        /// <returns></returns>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
            // A map is added only if the collection is loaded or initializeCollection asks for it
            // to be loaded. Anything else returns false.
            return (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelAttributeTableMap.ObjectType) && ((this._collModelAttributeTableMaps != null || initializeCollection) && this.ModelAttributeTableMaps.Add(dataObject)));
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
                    // This instance is saved before its maps; if that save fails, the children are
                    // not touched.
                    if (!this.Update(throwException))
                    {
                        return false;
                    }
                }

                if (recursive)
                {
                    // Maps that were never loaded have no changes, so they are skipped.
                    if (this._collModelAttributeTableMaps != null && !this._collModelAttributeTableMaps.UpdateChilds(recursive, throwException))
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
            if (parentObject.Id == this.RawData.GetValue<ObjectId>(user, ModelAttributeTable.IDModelProperty))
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
            this.ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, ModelAttributeTable.IDModelProperty));
        }

        /// <summary>
        /// Initializes the data array with default values.
        /// </summary>
        /// <param name="data">The data array to initialize.</param>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Name must not be null, so new objects start with an empty string. Description and
            // IDModel stay unset.
            data[ModelAttributeTable.NameProperty.Index] = string.Empty;
        }
        #endregion
    }
}
