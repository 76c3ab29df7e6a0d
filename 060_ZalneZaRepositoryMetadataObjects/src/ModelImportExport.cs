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
    /// Represents a data source of a dataset source
    /// </summary>
    public partial class ModelImportExport : DataObjectBase
    {
        #region Internal Attributes
        
        /// <summary>
        /// Internal attribute for the collection ModelImportExportColumn.
        /// </summary>
        private ModelImportExportColumns _collModelImportExportColumns;
        
        /// <summary>
        /// PropertyDescriptor for Name.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor NameProperty = new ZalneZa.Repository.Common.PropertyDescriptor
        (
            "Name", 1, false, 50
        );
        
        /// <summary>
        /// PropertyDescriptor for Description.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor DescriptionProperty = new ZalneZa.Repository.Common.PropertyDescriptor
        (
            "Description", 2, true, 200
        );
        
        /// <summary>
        /// PropertyDescriptor for IDModelTable.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor IDModelTableProperty = new ZalneZa.Repository.Common.PropertyDescriptor
        (
            "IDModelTable", 3, false, 0
        );
        
        /// <summary>
        /// Object type descriptor.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.ObjectDescriptor ObjectType = new ZalneZa.Repository.Common.ObjectDescriptor
        (
            "ModelImportExport", "ModelImportExport", IDModelTableProperty, null
        );
        
        /// <summary>
        /// Array of property descriptors.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor[] AllDescriptors = {NameProperty, DescriptionProperty, IDModelTableProperty};


        #endregion
        #region Properties
        
        /// <summary>
        /// Gets the IdentificationName property.
        /// </summary>
        public override string IdentificationName
        {
            get
            {
                // The identification name is the same stored value as Name.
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
                // The value is 4, one more than the three descriptors, presumably with room for
                // the id slot; it must change if descriptors are added.
                return 4;
            }        
        }
        #endregion
        #region Cascaded properties

        /// <summary>
        /// Gets or sets Name.       
        /// Name of the source.
        /// </summary>
        public string Name
        {
            get
            {
                return this.GetValue<string>(NameProperty);
            }
            set
            {
                // The value is validated against the descriptor, for example the maximum length of
                // 50, before it is stored, so an invalid value never reaches RawData.
                this.ValidatePropertyValue(NameProperty, value, "Name");
                this.SetValue<string>(NameProperty, value);
            }
        }
        
        /// <summary>
        /// Gets or sets Description.       
        /// Description of the source.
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
        /// Gets or sets IDModelTable.       
        /// Id of the Table
        /// </summary>
        public ZalneZa.Common.ObjectId IDModelTable
        {
            get
            {
                return this.GetValue<ZalneZa.Common.ObjectId>(IDModelTableProperty);
            }
            set
            {
                // The parent id is validated and stored first, and then OnObjectParentChanged
                // applies the change using the newly stored id.
                this.ValidatePropertyValue(IDModelTableProperty, value, "IDModelTable");
                this.SetValue<ZalneZa.Common.ObjectId>(IDModelTableProperty, value);
                this.OnObjectParentChanged(this.CurrentUser);
            }
        }
        #endregion

        #region History Property
        
        /// <summary>
        /// Gets the History for this data object
        /// </summary>
        public ModelImportExportHistories History
        {
            get
            {
                return this.Repository.Factory.CreateModelImportExportHistories(this.Repository, this);
            }
        }
        #endregion

        #region Usable properties for the end user
        #region ModelTable

        /// <summary>
        /// Returns a valid instance of a linked ModelTable object.
        /// </summary>
        public ModelTable ModelTable
        {
            get
            {
                // A new lookup runs on every access, through the cache and then the database, and
                // null is returned if the id is empty.
                return ModelTables.GetOrSelect(this.Repository, this.GetValue<ZalneZa.Common.ObjectId>(IDModelTableProperty), true);
            }
        }
        #endregion
        #region ModelImportExportColumns

        /// <summary>
        /// Gets the ModelImportExportColumns collection.
        /// </summary>
        public ModelImportExportColumns ModelImportExportColumns
        {
            get
            {
                // The column collection is created on first access and cached in
                // _collModelImportExportColumns; Cleanup clears it.
                return this.EnsureInitialized<ModelImportExportColumns>(ref this._collModelImportExportColumns,
                        delegate()                           
                        {
                            ModelImportExportColumns items = null;

                            // Without an Id the delegate returns null, and the result then depends
                            // on how EnsureInitialized handles null.
                            if (this.Id != null)
                            {
                                items = this.Repository.Factory.CreateModelImportExportColumns(this, false);
                                // Columns are selected by the parent id in upper case, so the
                                // comparison does not depend on how the id is cased in storage.
                                items.Init(ModelImportExportColumn.IDModelImportExportProperty, this.Id.ToString().ToUpper());
                            }

                            return items;
                        }
                    );
            }
        }
        #endregion
        #endregion

        #region Methods
       
        #region Constructor
        
        /// <summary>
        /// Internal constructor creates the instance of the ModelImportExport.
        /// </summary>
        protected internal ModelImportExport()
        {
        }
        #endregion 
       
        #region Cleanup
        
        /// <summary>
        /// Cleans the object.
        /// </summary>
        internal override void Cleanup()
        {
            // The column collection is dropped before the data is invalidated, so the next access
            // builds it again from storage.
            this._collModelImportExportColumns = null;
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
            // A column collection that was never loaded has nothing to invalidate, and it is not
            // created just for this.
            if (this._collModelImportExportColumns != null)
            {
                this._collModelImportExportColumns.Invalidate(recursive, keepPrivateData, invalidationType);
            }
        }          
        #endregion
        
        #region FreeChildUnchangedLazyProperties

        /// <summary>
        /// Free from cache the properties which have not been changed or 
        /// if changed but have become fault.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
            if (this._collModelImportExportColumns != null)
            {
                this._collModelImportExportColumns.UnloadLazyProperties(true);
            }
        }
        #endregion

        #region OnChildObjectAdded
        
        /// <summary>
        /// Called when a child object has been added by the editor.
        /// </summary>
        /// <param name="notification">The notification.</param>
        internal override void OnChildObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
        {
            // Only column inserts are forwarded, and only when the collection is already loaded;
            // otherwise the next load picks them up.
            if (this._collModelImportExportColumns != null && notification.ObjectType.ClassTypeEquals(ModelImportExportColumn.ObjectType))
            {
                this._collModelImportExportColumns.OnObjectAdded(notification);
            }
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
            // When the collection is not loaded and initializeCollection is false, the child is
            // not added; when it is true, reading the property loads the collection first.
            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelImportExportColumn.ObjectType) && 
                (this._collModelImportExportColumns != null || initializeCollection) &&
                this.ModelImportExportColumns.Add(dataObject))
            {
                return true;
            }
                        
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
            // An invalid object is treated as a success with nothing to save, and its children are
            // skipped too.
            if (this.IsValid)
            {
                // Save first the object if it worth
                if (this.IsCheckedout || this.IsNew)
                {
                    // The parent is saved before its columns, so new columns refer to a parent row
                    // that already exists; if this save fails, the children are not saved.
                    if (!this.Update(throwException))
                    {
                        return false;
                    }
                }

                // And then update the collection childs with objects that are also in the context
                if (recursive && this._collModelImportExportColumns != null && !this._collModelImportExportColumns.UpdateChilds(recursive, throwException))
                {
                    return false;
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
            // A null parent counts as a match, so any object passes when no parent filter is
            // given.
            if (parentObject == null)
            {
                return true;
            }
            
            // The comparison uses the parent id as seen by the given user, not the shared current
            // value.
            if (parentObject.Id == this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, IDModelTableProperty))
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
            this.ApplyParentChanges(this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, IDModelTableProperty));
        }
        #endregion
        #region InitializeDefaultValues
        
        /// <summary>
        /// Initializes the default values of properties.
        /// </summary>
        /// <param name="data">The data.</param>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Name starts as an empty string because its descriptor does not allow null;
            // Description and IDModelTable are left unset.
            data[NameProperty.Index] = string.Empty;
        }
        #endregion
        #endregion
    }
}
