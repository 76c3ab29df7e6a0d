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
    /// ModelCube
    /// </summary>
    [@CodeGenSync("1.0", "2.0")]
    public class ModelCube : DataObjectBase
    {
        #region fields

        /// <summary>
        /// These child collections stay null until their property is first read; every override
        /// below checks for null so that it does not force a load.
        /// </summary>
        private ModelCubeDimensions _collModelCubeDimensions;
        private ModelCubeRules _collModelCubeRules;
        private ModelCubeSteps _collModelCubeSteps;
        private ModelSubcubes _collModelSubcubes;
        #endregion

        #region constructors

        /// <summary>
        /// Creation with valid negative Id ( 0 )
        /// </summary>
        protected internal ModelCube()
            : base()
        {
        }
        #endregion

        /// <summary>
        ///  Get the Identification for logging and exception messages
        /// </summary>
        public override string IdentificationName { get { return GetValue<string>(NameProperty); } }

        #region DataObject base overrides

        /// <summary>
        /// get the Metadata object type information of content class.
        /// </summary>
        internal override ObjectDescriptor ObjectTypeDescriptor { get { return ModelCube.ObjectType; } }

        /// <summary>
        /// Property Descriptors of the BO Class
        /// </summary>
        internal override PropertyDescriptor[] PropertyDescriptors { get { return ModelCube.AllDescriptors; } }

        /// <summary>
        /// Capacity of the data
        /// </summary>
        internal override int InitialCapacity { get { return 9; } }

        /// <summary>
        /// cleanup all contained children and data;
        /// children collection itself, DataCollections parent and repository reference itself remains
        /// </summary>
        internal override void Cleanup ()
        {
            // The collection fields are dropped rather than invalidated, so the next property read
            // builds them again from the current Id.
            _collModelCubeDimensions = null;
            _collModelCubeRules = null;
            _collModelCubeSteps = null;
            _collModelSubcubes = null;
            RawData.Invalidate();
        }

        /// <summary>
        /// Invalidate the collections of child objects.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {            if (_collModelCubeSteps != null)
            {
                // Only collections that have already been loaded are invalidated, so invalidation
                // never triggers a load.
                _collModelCubeSteps.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collModelCubeDimensions != null)
            {
                _collModelCubeDimensions.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collModelCubeRules != null)
            {
                _collModelCubeRules.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collModelSubcubes != null)
            {
                _collModelSubcubes.Invalidate(recursive, keepPrivateData, invalidationType);
            }
        }

        /// <summary>
        /// Frees all unchanged lazy properties of the BO's childs (if any).
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
            // Lazy properties are freed only in collections that are already loaded, and true is
            // passed to each UnloadLazyProperties call.
            if (_collModelCubeDimensions != null)
            {
                _collModelCubeDimensions.UnloadLazyProperties(true);
            }
            if (_collModelCubeRules != null)
            {
                _collModelCubeRules.UnloadLazyProperties(true);
            }
            if (_collModelCubeSteps != null)
            {
                _collModelCubeSteps.UnloadLazyProperties(true);
            }
            if (_collModelSubcubes != null)
            {
                _collModelSubcubes.UnloadLazyProperties(true);
            }
        }

        /// <summary>
        /// Called when child object has been added
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {            if (_collModelCubeDimensions != null && notification.ObjectType.ClassTypeEquals(ModelCubeDimension.ObjectType))
            {
                // A notification reaches only the matching collection, and only if it is loaded;
                // otherwise it is dropped, because a later load reads the current state.
                _collModelCubeDimensions.OnObjectAdded(notification);
            }
            else
                if (_collModelCubeRules != null && notification.ObjectType.ClassTypeEquals(ModelCubeRule.ObjectType))
            {
                _collModelCubeRules.OnObjectAdded(notification);
            }
            else
                if (_collModelCubeSteps != null && notification.ObjectType.ClassTypeEquals(ModelCubeStep.ObjectType))
            {
                _collModelCubeSteps.OnObjectAdded(notification);
            }
            else
                if (_collModelSubcubes != null && notification.ObjectType.ClassTypeEquals(ModelSubcube.ObjectType))
            {
                _collModelSubcubes.OnObjectAdded(notification);
            }
        }

        /// <summary>
        /// Add a child object. 
        /// Inherited objects should override this method and support adding their own subobjects.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelCubeDimension.ObjectType))
            {
                // An unloaded collection takes the child only when initializeCollection is set;
                // without it, false is returned and nothing is loaded.
                return ((_collModelCubeDimensions != null || initializeCollection) && this.ModelCubeDimensions.Add(dataObject));
            }
            else
            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelCubeRule.ObjectType))
            {
                return ((_collModelCubeRules != null || initializeCollection) && this.ModelCubeRules.Add(dataObject));
            }
            else
            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelCubeStep.ObjectType))
            {
                return ((_collModelCubeSteps != null || initializeCollection) && this.ModelCubeSteps.Add(dataObject));
            }
            else
            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelSubcube.ObjectType))
            {
                return ((_collModelSubcubes != null || initializeCollection) && this.ModelSubcubes.Add(dataObject));
            }

            // Child types other than the four listed are refused.
            return false;
        }

        /// <summary>
        /// Updates the database.
        /// The object will be saved by its commitstate and by parents tree state. 
        /// This can involve a full save with childs if they are not saved yet (in a tree with unsaved nodes root first).
        /// </summary>
        /// <param name="recursive">True if all unsaved graph should be saved as well, false otherwise. Defaults to false.</param>
        /// <param name="throwException">Whether the update operation should throw the first exception occured.</param>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)        {
            // An invalid cube is skipped, its children are not saved, and the call still returns
            // true.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    // The cube is saved before its children so that a new parent row exists before
                    // the rows that refer to it.
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }if (recursive && _collModelCubeSteps != null)
                {
                    // Only collections that are already loaded are saved, and the first failure
                    // stops the rest from being saved, so earlier saves stay in place.
                    if (!_collModelCubeSteps.UpdateChilds(recursive, throwException))
                    {
                        return false;
                    }
                }
                if (recursive && _collModelCubeDimensions != null)
                {
                    if (!_collModelCubeDimensions.UpdateChilds(recursive, throwException))
                    {
                        return false;
                    }
                }
                if (recursive && _collModelCubeRules != null)
                {
                    if (!_collModelCubeRules.UpdateChilds(recursive, throwException))
                    {
                        return false;
                    }
                }
                if (recursive && _collModelSubcubes != null)
                {
                    if (!_collModelSubcubes.UpdateChilds(recursive, throwException))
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
            // A null parent is always accepted.
            if (parentObject == null)
            {
                return true;
            }

            // The parent is the model whose id matches the stored IDModel.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDModelProperty))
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
            // The parent chain is rebuilt from IDModel, which is the parent key given in
            // ObjectType.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDModelProperty));
        }
        #endregion

        #region metadata


        /// <summary>
        /// Static metadata property descriptor.
        /// Describes the Name property of the ModelCube standard metadata object type
        /// </summary>
        public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 8);

        /// <summary>
        /// Static metadata property descriptor.
        /// Describes the Description property of the ModelCube standard metadata object type
        /// </summary>
        public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);

        /// <summary>
        /// Static metadata property descriptor.
        /// Describes the UseZeroOut property of the ModelCube standard metadata object type
        /// </summary>
        public static readonly PropertyDescriptor UseZeroOutProperty = new PropertyDescriptor("UseZeroOut", 3, false, 0);

        /// <summary>
        /// Static metadata property descriptor.
        /// Describes the UseAleaProtocol property of the ModelCube standard metadata object type
        /// </summary>
        public static readonly PropertyDescriptor UseAleaProtocolProperty = new PropertyDescriptor("UseAleaProtocol", 4, false, 0);

        /// <summary>
        /// Static metadata property descriptor.
        /// Describes the UseAleaTableRight property of the ModelCube standard metadata object type
        /// </summary>
        public static readonly PropertyDescriptor UseAleaTableRightProperty = new PropertyDescriptor("UseAleaTableRight", 5, false, 0);

        /// <summary>
        /// Static metadata property descriptor.
        /// Describes the IsAleaDAC property of the ModelCube standard metadata object type
        /// </summary>
        public static readonly PropertyDescriptor IsAleaDACProperty = new PropertyDescriptor("IsAleaDAC", 6, false, 0);

        /// <summary>
        /// Static metadata property descriptor.
        /// Describes the IDModel property of the ModelCube standard metadata object type
        /// </summary>
        public static readonly PropertyDescriptor IDModelProperty = new PropertyDescriptor("IDModel", 7, false, 0);

        /// <summary>
        /// Static metadata property descriptor.
        /// Describes the FactFill property of the ModelCube standard metadata object type
        /// </summary>
        public static readonly PropertyDescriptor FactFillProperty = new PropertyDescriptor("FactFill", 8, false, 0);

        /// <summary>
        /// Static metadata object type descriptor.
        /// Describes the ModelCube standard metadata object type
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelCube", "ModelCube", IDModelProperty, null);

        /// <summary>
        /// All property descriptors of the ModelCube standard metadata object type
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] { NameProperty, DescriptionProperty, UseZeroOutProperty, UseAleaProtocolProperty, UseAleaTableRightProperty, IsAleaDACProperty, IDModelProperty, FactFillProperty };
        #endregion

        #region properties

        /// <summary>
        /// History of ModelCube object.
        /// </summary>
        public ModelCubeHistories History
        {
            get
            {
                // Each read creates a new history collection.
                return Repository.Factory.CreateModelCubeHistories(this.Repository, this);
            }
        }


        /// <summary>
        /// Gets or sets the Name property value of the ModelCube standard metadata object type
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
        /// Gets or sets the Description property value of the ModelCube standard metadata object type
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
        /// Gets or sets the UseZeroOut property value of the ModelCube standard metadata object type
        /// </summary>
        public bool UseZeroOut
        {
            get
            {
                return GetValue<bool>(UseZeroOutProperty);
            }
            set
            {
                ValidatePropertyValue(UseZeroOutProperty, value, "UseZeroOut");
                SetValue(UseZeroOutProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the UseAleaProtocol property value of the ModelCube standard metadata object type
        /// </summary>
        public bool UseAleaProtocol
        {
            get
            {
                return GetValue<bool>(UseAleaProtocolProperty);
            }
            set
            {
                ValidatePropertyValue(UseAleaProtocolProperty, value, "UseAleaProtocol");
                SetValue(UseAleaProtocolProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the UseAleaTableRight property value of the ModelCube standard metadata object type
        /// </summary>
        public bool UseAleaTableRight
        {
            get
            {
                return GetValue<bool>(UseAleaTableRightProperty);
            }
            set
            {
                ValidatePropertyValue(UseAleaTableRightProperty, value, "UseAleaTableRight");
                SetValue(UseAleaTableRightProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the IsAleaDAC property value of the ModelCube standard metadata object type
        /// </summary>
        public bool IsAleaDAC
        {
            get
            {
                return GetValue<bool>(IsAleaDACProperty);
            }
            set
            {
                ValidatePropertyValue(IsAleaDACProperty, value, "IsAleaDAC");
                SetValue(IsAleaDACProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the IDModel property value of the ModelCube standard metadata object type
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
                // The value must be stored before the parent change is raised, because the handler
                // reads IDModel back from RawData.
                SetValue(IDModelProperty, value);
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets the owning ZalneZa.Repository.Metadata.Objects.Model object based on IDModel property.
        /// </summary>
        public Model Model
        {
            get 
            {
        ObjectId objectId = GetValue<ObjectId>(IDModelProperty);
                // Unlike the map's lookups, an empty IDModel does not throw here; GetOrSelect
                // returns null for it.
                return Metadata.Objects.Models.GetOrSelect(this.Repository, objectId);
            }
            
        }


        /// <summary>
        /// Gets or sets the FactFill property value of the ModelCube standard metadata object type
        /// </summary>
        public bool FactFill
        {
            get
            {
                return GetValue<bool>(FactFillProperty);
            }
            set
            {
                ValidatePropertyValue(FactFillProperty, value, "FactFill");
                SetValue(FactFillProperty, value);
            }
        }

        /// <summary>
        /// Gets the owning ZalneZa.Repository.Metadata.Objects.ModelSubcubes object based on ModelSubcube.IDModelCube child member property.
        /// </summary>
        public ModelSubcubes ModelSubcubes
        {
            get
            {
                // The collection is built once and then cached in the field until Cleanup clears
                // it.
                return EnsureInitialized<ModelSubcubes>(ref _collModelSubcubes, () =>
                {
                    ModelSubcubes collModelSubcube = null;
                    // Without an Id the factory is never called, so null is passed back to
                    // EnsureInitialized.
                    if (this.Id != null)
                    {
                        collModelSubcube = Repository.Factory.CreateModelSubcubes(this, false);
                        // Children are selected by IDModelCube equal to the upper-case string of
                        // this cube's id, so the key is case-normalised.
                        collModelSubcube.Init(ModelSubcube.IDModelCubeProperty, Id.ToString().ToUpper());
                    }
                    return collModelSubcube;
                });
            }
        }

        /// <summary>
        /// Gets the owning ZalneZa.Repository.Metadata.Objects.ModelCubeSteps object based on ModelCubeStep.IDModelCube child member property.
        /// </summary>
        public ModelCubeSteps ModelCubeSteps
        {
            get
            {
                return EnsureInitialized<ModelCubeSteps>(ref _collModelCubeSteps, () =>
                {
                    ModelCubeSteps collModelCubeStep = null;
                    if (this.Id != null)
                    {
                        collModelCubeStep = Repository.Factory.CreateModelCubeSteps(this, false);
                        // As with subcubes, the steps are filtered on the upper-cased cube id.
                        collModelCubeStep.Init(ModelCubeStep.IDModelCubeProperty, Id.ToString().ToUpper());
                    }
                    return collModelCubeStep;
                });
            }
        }

        /// <summary>
        /// Gets the owning ZalneZa.Repository.Metadata.Objects.ModelCubeDimensions object based on ModelCubeDimension.IDModelCube child member property.
        /// </summary>
        public ModelCubeDimensions ModelCubeDimensions
        {
            get
            {
                return EnsureInitialized<ModelCubeDimensions>(ref _collModelCubeDimensions, () =>
                {
                    ModelCubeDimensions collModelCubeDimension = null;
                    if (this.Id != null)
                    {
                        collModelCubeDimension = Repository.Factory.CreateModelCubeDimensions(this, false);
                        // Dimensions are filtered on the upper-cased cube id in the same way.
                        collModelCubeDimension.Init(ModelCubeDimension.IDModelCubeProperty, Id.ToString().ToUpper());
                    }
                    return collModelCubeDimension;
                });
            }
        }

        /// <summary>
        /// Gets the owning ZalneZa.Repository.Metadata.Objects.ModelCubeRules object based on ModelCubeRule.IDModelCube child member property.
        /// </summary>
        public ModelCubeRules ModelCubeRules
        {
            get
            {
                return EnsureInitialized<ModelCubeRules>(ref _collModelCubeRules, () =>
                {
                    ModelCubeRules collModelCubeRule = null;
                    if (this.Id != null)
                    {
                        collModelCubeRule = Repository.Factory.CreateModelCubeRules(this, false);
                        // Rules are filtered on the upper-cased cube id in the same way.
                        collModelCubeRule.Init(ModelCubeRule.IDModelCubeProperty, Id.ToString().ToUpper());
                    }
                    return collModelCubeRule;
                });
            }
        }
        #endregion

        #region Data naturals

        /// <summary>
        /// initialize default values.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Name starts as an empty string instead of null, so IdentificationName is never null
            // for a new cube; Description and IDModel are given no default here.
            data[NameProperty.Index] = string.Empty;
            data[UseZeroOutProperty.Index] = false;
            data[UseAleaProtocolProperty.Index] = false;
            data[UseAleaTableRightProperty.Index] = false;
            data[IsAleaDACProperty.Index] = false;
            data[FactFillProperty.Index] = false;
        }


        #endregion
    }
}
