using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Resources;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents the object type <see cref="ModelTable"/>
    /// </summary>
    public class ModelTable : DataObjectBase
    {
        #region descriptors
		/// <summary>
        /// Gets the unique type descriptor for the object
        /// </summary>
        internal override ZalneZa.Repository.Common.ObjectDescriptor ObjectTypeDescriptor { get { return ObjectType; } }

        /// <summary>
        /// Slots 1 to 5 follow the descriptor list below.
        /// </summary>
        internal override ZalneZa.Repository.Common.PropertyDescriptor[] PropertyDescriptors { get { return AllDescriptors; } }
        /// <summary>
        /// Gets the identification name of the object, the value of the <see cref="NameProperty"/>
        /// </summary>
        public override string IdentificationName { get { return GetValue<string>(NameProperty); } }

        #endregion 


        #region constructors
        /// <summary>
        /// Create a new instance of the <see cref="ModelTable"/> object
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected internal ModelTable()
        {
        }
        #endregion constructors

        #region lifetime methods
        /// <summary>
        /// Gets the initial capacity for the object 
        /// </summary>
        internal override int InitialCapacity { get { return 6; } }

        /// <summary>
        /// Drops the child collections so that later reads create them again, then invalidates the
        /// row data.
        /// </summary>
        internal override void Cleanup()
        {
            _collModelImportExports = null;

            _collModelFields = null;

            RawData.Invalidate();
        }
        #endregion

        #region collection invalidations

        /// <summary>
        /// Only collections that were actually loaded are invalidated; untouched lazy collections
        /// stay null.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            if (_collModelFields != null)
            {
                _collModelFields.Invalidate(recursive, keepPrivateData, invalidationType); 
            }

            if (_collModelImportExports != null)
            {
                _collModelImportExports.Invalidate(recursive, keepPrivateData, invalidationType); 
            }

        }

        #endregion

        #region child events
        /// <summary>
        /// Frees all child objects 
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
            if (_collModelImportExports != null)
            {
                _collModelImportExports.UnloadLazyProperties(true);
            }

            if (_collModelFields != null)
            {
                _collModelFields.UnloadLazyProperties(true);
            }

        }
        
        /// <summary>
        /// A notification is passed on only to a child collection that is already loaded. Unloaded
        /// collections will read the object when first opened.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            if (_collModelImportExports != null && notification.ObjectType.ClassTypeEquals(ModelImportExport.ObjectType))
            {
                _collModelImportExports.OnObjectAdded(notification);
                return;
            }

            if (_collModelFields != null && notification.ObjectType.ClassTypeEquals(ModelField.ObjectType))
            {
                _collModelFields.OnObjectAdded(notification);
                return;
            }

        }
       
        /// <summary>
        /// Adds to an unloaded collection only when initializeCollection is true; reading the
        /// property then loads the collection, which also happens to add the member.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelImportExport.ObjectType))
            {
                return (_collModelImportExports != null || initializeCollection) && ModelImportExports.Add(dataObject);
            }

            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelField.ObjectType))
            {
                return (_collModelFields != null || initializeCollection) && ModelFields.Add(dataObject);
            }

            return false;
        }


        /// <summary>
        /// Saves this table first, then the fields, then the import/export definitions, and stops
        /// at the first failure. Children are saved only when recursive is true and their
        /// collection is loaded.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                // make changes to this object persistent
                if (IsCheckedout || IsNew)
                {
                    if (Update(throwException) == false)
                    {
                        return false;
                    }
                }
                // update all child collections (and all child childs if recursive is true)
                if (recursive && _collModelFields != null)
                {
                    if (_collModelFields.UpdateChilds(recursive, throwException) == false)
                    {
                        return false;
                    }
                }
                // update all child collections (and all child childs if recursive is true)
                if (recursive && _collModelImportExports != null)
                {
                    if (_collModelImportExports.UpdateChilds(recursive, throwException) == false)
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        #endregion 


        #region parent changed
        /// <summary>
        /// A null parent always counts as a match; otherwise the parent must be the model stored in
        /// IDModel.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
            {
                return true;
            }

            if (parentObject.Id == this.RawData.GetValue<ObjectId>(user, IDModelProperty))
            {
                return true;
            }

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, IDModelProperty));
        }
        #endregion
        /// <summary>
        /// Gets a List of all <see cref="ModelTableHistory"/> entries for this object
        /// </summary>
        public ModelTableHistories History
        {
            get
            {
                return Repository.Factory.CreateModelTableHistories(Repository, this);
            }
        }

        #region properties
		/// <summary>
        /// Gets or sets the IDModel
        /// </summary>
        public ObjectId IDModel
        {
            get
            {
                return GetValue<ObjectId>(IDModelProperty);
            }
            set
            {
                ValidatePropertyValue(IDModelProperty, value, "IDModel");
                SetValue(IDModelProperty, value);
                // notify child objects (collections) about the parent change
                OnObjectParentChanged(CurrentUser);
            }
        }
        /// <summary>
        /// Returns an object reference to the <see cref="Model"/> instance the property <see cref="IDModel"/> references<br/>
        /// Again, the object will be attached to its owning collection if the property was not initialized
        /// </summary>
        public Model Model 
        {
            get
            {
                return Models.GetOrSelect(Repository, GetValue<ObjectId>(IDModelProperty));
            }
        }

        /// <summary>
        /// Gets or sets the IDDatabaseProvider
        /// </summary>
        public ObjectId DatabaseProviderID
        {
            get
            {
                return GetValue<ObjectId>(IDDatabaseProviderProperty);
            }
            internal set
            {
                SetValue(IDDatabaseProviderProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the object reference to the <see cref="ProjectDataSource"/> instance the property <see cref="DatabaseProviderID"/> references
        /// </summary>
        /// <exception cref="ObjectReferenceIsNullException">If assigned null or if the assigned object does not exist anymore and the object is operating in an interactive (offline or online) application status</exception> 
        /// <exception cref="PropertyCanNotBeEmptyException">Resulting empty when object is operating in an offline application status</exception> 
        /// <exception cref="PropertyCanNotBeSetException">Resulting empty when object is operating in an interactive (offline or online) application status</exception> 
        /// <exception cref="DeletedObjectCanNotBeModifiedException">Cannot change property on an object that has been deleated</exception>
        /// <exception cref="CheckedInObjectCanNotBeModifiedException">Cannot change property on a checked in object</exception>
        /// <exception cref="CheckedOutByAnotherUserException">Cannot change property on an object that has checked out by another user</exception>
        public ProjectDataSource DatabaseProvider 
        {
            // Throws instead of returning null when no provider is set, unlike the other reference
            // getters.
            get
            {
                ObjectId id = GetValue<ObjectId>(IDDatabaseProviderProperty);
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "DatabaseProvider");
                }

                return ProjectDataSources.GetOrSelect(Repository, id);
            }
            set
            {
                ValidateObjectPropertyValue(IDDatabaseProviderProperty, value, "DatabaseProvider");
                // A null value throws NullReferenceException on value.Id unless validation has
                // already rejected it.
                SetValue(IDDatabaseProviderProperty, value.Id);
            }
        }
        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        public string Name
        {
            get
            {
                return GetValue<string>(NameProperty);
            }
            set
            {
                ValidatePropertyValue(NameProperty, value, "Name");
                SetValue(NameProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Description
        /// </summary>
        public string Description
        {
            get
            {
                return GetValue<string>(DescriptionProperty);
            }
            set
            {
                ValidatePropertyValue(DescriptionProperty, value, "Description");
                SetValue(DescriptionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Classification
        /// </summary>
        public string Classification
        {
            get
            {
                return GetValue<string>(ClassificationProperty);
            }
            set
            {
                ValidatePropertyValue(ClassificationProperty, value, "Classification");
                SetValue(ClassificationProperty, value);
            }
        }
        #endregion

        #region references 
        private ModelImportExports _collModelImportExports;
        private ModelFields _collModelFields;

        /// <summary>
        /// Gets the list of related objects of type <see cref="ModelField"/> for this instance based on the foreign key field <see cref="ModelField.IDTableProperty"/>
        /// </summary>
        public ModelFields ModelFields
        {
            get
            {
                // Created on first access and kept in the field until Cleanup. If Id is null, null
                // is returned.
                return EnsureInitialized(ref _collModelFields, new Func<ModelFields>( 
                    () =>
                    {
                        ModelFields members = null;
                        if (Id != null)
                        {
                            members = Repository.Factory.CreateModelFields(this, false);
                            // Fields are selected by IDTable matched against the upper-cased
                            // string form of this table's id.
                            members.Init(ModelField.IDTableProperty, Id.ToString().ToUpper());
                        }
                        return members;
                    })
                );
            }
        }
        /// <summary>
        /// Gets the list of related objects of type <see cref="ModelImportExport"/> for this instance based on the foreign key field <see cref="ModelImportExport.IDModelTableProperty"/>
        /// </summary>
        public ModelImportExports ModelImportExports
        {
            get
            {
                return EnsureInitialized(ref _collModelImportExports, new Func<ModelImportExports>( 
                    () =>
                    {
                        ModelImportExports members = null;
                        if (Id != null)
                        {
                            members = Repository.Factory.CreateModelImportExports(this, false);
                            // Import/export definitions are selected by IDModelTable matched
                            // against the upper-cased string form of this table's id.
                            members.Init(ModelImportExport.IDModelTableProperty, Id.ToString().ToUpper());
                        }
                        return members;
                    })
                );
            }
        }
        #endregion

        #region property descriptors
		/// <summary>
        /// Represents the descriptor for the IDModel property
        /// </summary>
        public static readonly PropertyDescriptor IDModelProperty = new PropertyDescriptor("IDModel", 1, false, 0);
        /// <summary>
        /// Represents the descriptor for the IDDatabaseProvider property
        /// </summary>
        public static readonly PropertyDescriptor IDDatabaseProviderProperty = new PropertyDescriptor("IDDatabaseProvider", 2, false, 0);
        /// <summary>
        /// Represents the descriptor for the Name property
        /// </summary>
        public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 3, false, 50);
        /// <summary>
        /// Represents the descriptor for the Description property
        /// </summary>
        public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 4, true, 200);
        /// <summary>
        /// Represents the descriptor for the Classification property
        /// </summary>
        public static readonly PropertyDescriptor ClassificationProperty = new PropertyDescriptor("Classification", 5, true, 50);
        #endregion

        #region descriptor fields 
        /// <summary>
        /// Represents the list of all <see cref="PropertyDescriptor"/> of this class 
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] 
		{ 
	        IDModelProperty
            , IDDatabaseProviderProperty
            , NameProperty
            , DescriptionProperty
            , ClassificationProperty
        };

        /// <summary>
        /// Represents the values of the object type descriptor
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor( "ModelTable", "ModelTable", IDModelProperty, null);
        #endregion descriptor fields

        #region default values
        /// <summary>
        /// Name may not be null, so new tables start with an empty name.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            data[NameProperty.Index] = string.Empty;
        }

        #endregion

    }
}
