#pragma warning disable 162
#pragma warning disable 219
#pragma warning disable 414

using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Linq;
using ZalneZa.Common.Validation;

using ZalneZa.Log;
using ZalneZa.Common.Database;
using ZalneZa.Common.Content;
using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.Metadata.Objects;



namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents model import export columns
    /// </summary>
    public partial class ModelImportExportColumn : DataObjectBase
    {
        #region Internal Attributes
        
        /// <summary>
        /// PropertyDescriptor for IDModelImportExport.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor IDModelImportExportProperty = new ZalneZa.Repository.Common.PropertyDescriptor
        (
            "IDModelImportExport", 1, false, 0
        );
        
        /// <summary>
        /// PropertyDescriptor for Name.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor NameProperty = new ZalneZa.Repository.Common.PropertyDescriptor
        (
            "Name", 2, false, 50
        );
        
        /// <summary>
        /// PropertyDescriptor for Description.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor DescriptionProperty = new ZalneZa.Repository.Common.PropertyDescriptor
        (
            "Description", 3, true, 200
        );
        
        /// <summary>
        /// PropertyDescriptor for Starting.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor StartingProperty = new ZalneZa.Repository.Common.PropertyDescriptor
        (
            "Starting", 4, true, 0
        );
        
        /// <summary>
        /// PropertyDescriptor for Width.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor WidthProperty = new ZalneZa.Repository.Common.PropertyDescriptor
        (
            "Width", 5, true, 0
        );
        
        /// <summary>
        /// Object type descriptor.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.ObjectDescriptor ObjectType = new ZalneZa.Repository.Common.ObjectDescriptor
        (
            "ModelImportExportColumn", "ModelImportExportColumn", IDModelImportExportProperty, null
        );
        
        /// <summary>
        /// Array of property descriptors.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor[] AllDescriptors = {IDModelImportExportProperty, NameProperty, DescriptionProperty, StartingProperty, WidthProperty};


        #endregion
        #region Properties
        
        /// <summary>
        /// Gets the IdentificationName property.
        /// </summary>
        public override string IdentificationName
        {
            get
            {
                return this.GetValue<string>(NameProperty);
            }        
        }        
        
        /// <summary>
        /// Gets the Object Type descriptor.
        /// </summary>
        internal override ObjectDescriptor ObjectTypeDescriptor
        {
            get
            {
                return ObjectType;
            }        
        }        
        
        /// <summary>
        /// Gets the property descriptors.
        /// </summary>
        internal override ZalneZa.Repository.Common.PropertyDescriptor[] PropertyDescriptors
        {
            get
            {
                return AllDescriptors;
            }        
        }        
        
        /// <summary>
        /// Gets the initial capacity of the byte storage.
        /// </summary>
        internal override int InitialCapacity
        {
            get
            {
                // The value is 6, one more than the five descriptors; keep it in step with
                // AllDescriptors.
                return 6;
            }        
        }
        #endregion
        #region Cascaded properties

        /// <summary>
        /// Gets or sets IDModelImportExport.       
        /// Id of the parent Source
        /// </summary>
        public ZalneZa.Common.ObjectId IDModelImportExport
        {
            get
            {
                return this.GetValue<ZalneZa.Common.ObjectId>(IDModelImportExportProperty);
            }
            set
            {
                // Setting the parent id triggers OnObjectParentChanged after the value is stored,
                // so the parent link follows the new id.
                this.ValidatePropertyValue(IDModelImportExportProperty, value, "IDModelImportExport");
                this.SetValue<ZalneZa.Common.ObjectId>(IDModelImportExportProperty, value);
                this.OnObjectParentChanged(this.CurrentUser);
            }
        }
        
        /// <summary>
        /// Gets or sets Name.       
        /// Name of the column
        /// </summary>
        public string Name
        {
            get
            {
                return this.GetValue<string>(NameProperty);
            }
            set
            {
                this.ValidatePropertyValue(NameProperty, value, "Name");
                this.SetValue<string>(NameProperty, value);
            }
        }
        
        /// <summary>
        /// Gets or sets Description.       
        /// Description of the source column
        /// </summary>
        public string Description
        {
            get
            {
                return this.GetValue<string>(DescriptionProperty);
            }
            set
            {
                this.ValidatePropertyValue(DescriptionProperty, value, "Description");
                this.SetValue<string>(DescriptionProperty, value);
            }
        }
        
        /// <summary>
        /// Gets or sets Starting.       
        /// Starting position of the first character (starting with 1) for the selected column
        /// </summary>
        public System.Nullable<int> Starting
        {
            get
            {
                return this.GetValue<System.Nullable<int>>(StartingProperty);
            }
            set
            {
                // Validation uses the int overload while the stored value stays nullable; Starting
                // counts from 1, so the first character is position 1.
                this.ValidatePropertyValue<int>(StartingProperty, value, "Starting");
                this.SetValue<System.Nullable<int>>(StartingProperty, value);
            }
        }
        
        /// <summary>
        /// Gets or sets Width.       
        /// Length of the column in Characters (not necessarily equal to database length)
        /// </summary>
        public System.Nullable<int> Width
        {
            get
            {
                return this.GetValue<System.Nullable<int>>(WidthProperty);
            }
            set
            {
                // Width is a count of characters; for example, Starting 5 with Width 3 covers
                // positions 5 to 7. It is nullable and not checked against Starting.
                this.ValidatePropertyValue<int>(WidthProperty, value, "Width");
                this.SetValue<System.Nullable<int>>(WidthProperty, value);
            }
        }
        #endregion

        #region History Property
        
        /// <summary>
        /// Gets the History for this data object
        /// </summary>
        public ModelImportExportColumnHistories History
        {
            get
            {
                return this.Repository.Factory.CreateModelImportExportColumnHistories(this.Repository, this);
            }
        }
        #endregion

        #region Usable properties for the end user
        #region ModelImportExport

        /// <summary>
        /// Returns a valid instance of a linked ModelImportExport object.
        /// </summary>
        public ModelImportExport ModelImportExport
        {
            get
            {
                // The parent import/export is looked up again on every access and is null when the
                // parent id is empty.
                return ModelImportExports.GetOrSelect(this.Repository, this.GetValue<ZalneZa.Common.ObjectId>(IDModelImportExportProperty), true);
            }
        }
        #endregion
        #endregion

        #region Methods
       
        #region Constructor
        
        /// <summary>
        /// Internal constructor creates the instance of the ModelImportExportColumn.
        /// </summary>
        protected internal ModelImportExportColumn()
        {
        }
        #endregion 
       
        #region Cleanup
        
        /// <summary>
        /// Cleans the object.
        /// </summary>
        internal override void Cleanup()
        {
            // A column holds no child collections, so only its raw data needs invalidating.
            this.RawData.Invalidate();
        }
        #endregion 

        #region Invalidate

        /// <summary>
        /// Invalidates the collections refered by the properties. This method is used typically to keep attached objects in context.
        /// </summary>
        /// <param name="recursive">Indicator to invalidate also childs</param>
        /// <param name="keepPrivateData">If true, private collections are kept in the cache</param>
        /// <param name="invalidationType">Type of the invalidation.</param>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }          
        #endregion
        
        #region FreeChildUnchangedLazyProperties

        /// <summary>
        /// Free from cache the properties which have not been changed or 
        /// if changed but have become fault.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
        }
        #endregion

        #region OnChildObjectAdded
        
        /// <summary>
        /// Called when a child object has been added by the editor.
        /// </summary>
        /// <param name="notification">The notification.</param>
        internal override void OnChildObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
        {
        }
        #endregion

        #region AddChildObject
        
        /// <summary>
        /// Adds the child object in the relevant collection if the parent is not new 
        /// and initialize the collection is initializeCollection is set to true.
        /// </summary>
        /// <param name="dataObject">The child object to be added.</param>
        /// <param name="initializeCollection">If true, initializes the collection in case it was not initialized.</param>
        /// <returns><c>true</c> if the object was added to the collection; otherwise, <c>false</c>.</returns>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)        
        {            
            // Columns have no children, so every child offered here is refused.
            return false;
        }        
        #endregion
        #region UpdateWithChildCollections

        /// <summary>
        /// Update object modifications with child collections recursively
        /// </summary>
        /// <param name="recursive">if true also update childs of childs</param>
        /// <param name="throwException">if true, an exception is thrown in case the operation did not complete successfully.</param>
        /// <returns><c>true</c> if object and all child objects have been updated successfully; otherwise returns <c>false</c>.</returns>
        /// <remarks>
        /// The Update with childs will update the object and call the UpdateChilds
        /// on the collections to update the childs.
        /// </remarks>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (this.IsValid)
            {
                // Save first the object if it worth
                if (this.IsCheckedout || this.IsNew)
                {
                    // With no child collections, this override only saves the column itself when
                    // it is checked out or new.
                    if (!this.Update(throwException))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        #endregion
        #region IsMyParent

        /// <summary>
        /// Indicates if the specified parent object is the parent of the current instance.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="parentObject">The parent object.</param>
        /// <returns>
        /// <c>true</c> if the specified parent object is the parent; otherwise, <c>false</c>.
        /// </returns>
        internal override bool IsMyParent(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent counts as a match, the same as for the other objects.
            if (parentObject == null)
            {
                return true;
            }
            
            if (parentObject.Id == this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, IDModelImportExportProperty))
            {
                return true;
            }

            return false;
        }
        #endregion

        #region OnObjectParentChanged

        /// <summary>
        /// Called when the parent of the object changed and invalidates (resets to null) the relevant fault reference if it was set.
        /// </summary>
        /// <param name="user">Information about the user.</param>
        /// <remarks>
        /// For instance if this Parents collection contains a Project object and the user sets the IDProject to another 
        /// value, this method will reset the Project object to null.
        /// </remarks>
        internal override void OnObjectParentChanged(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user)
        {
            this.ApplyParentChanges(this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, IDModelImportExportProperty));
        }
        #endregion
        #region InitializeDefaultValues
        
        /// <summary>
        /// Initializes the default values of properties.
        /// </summary>
        /// <param name="data">The data.</param>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Only Name is given a default; Starting and Width start unset, which means null.
            data[NameProperty.Index] = string.Empty;
        }
        #endregion
        #endregion
    }
}
