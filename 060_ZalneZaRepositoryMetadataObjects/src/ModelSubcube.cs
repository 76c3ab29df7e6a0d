/*
 * Represents a subcube record with seven stored fields and a lazily built child collection of
 * ModelSubcubeStep objects, linked to its ModelCube parent through IDModelCube. Field values sit
 * in RawData and are read and written through the static PropertyDescriptor fields. The step
 * collection is held in _collModelSubcubeSteps and is created only when the ModelSubcubeSteps
 * property is read. The overrides that use it test the field for null first, so invalidation, lazy
 * unloading, insert notifications and recursive saves reach the steps only once the collection
 * exists. A save writes this object first and its steps second.
 */
using System;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
    // ReSharper disable once InheritdocConsiderUsage
    /// <inheritdoc />
    public class ModelSubcube : DataObjectBase
    {
		#region Attributes
		
        /// <summary>
        /// Null until ModelSubcubeSteps is first read and set back to null by Cleanup. The
        /// structural methods treat null as meaning no steps are loaded.
        /// </summary>
        private ModelSubcubeSteps _collModelSubcubeSteps;
        #endregion
		
		#region ctor
		
        /// <summary>
        /// Use it for creation of new ModelSubcube
        /// </summary>
        protected internal ModelSubcube() : base() {}

        #endregion

        #region implement abstract members
        
		/// <inheritdoc />
        public override string IdentificationName => GetValue<string>(NameProperty);

        /// <inheritdoc />
        internal override ObjectDescriptor ObjectTypeDescriptor => ObjectType;

        /// <inheritdoc />
        internal override PropertyDescriptor[] PropertyDescriptors => AllDescriptors;

        /// <inheritdoc />
        internal override int InitialCapacity => 7;
        
        #endregion

        #region structural methods

        /// <inheritdoc />
        internal override int InitialLazyCapacity => 1;

        /// <inheritdoc />
        internal override void Cleanup()
        {
   		    // The collection reference is dropped together with the raw data, so no loaded steps
   		    // stay attached to this object after cleanup.
   		    _collModelSubcubeSteps = null;
   		    RawData.Invalidate();
        }

        /// <inheritdoc />
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            // Invalidate private collections
            if (_collModelSubcubeSteps != null)
            		_collModelSubcubeSteps.Invalidate(recursive, keepPrivateData, invalidationType);
        }

        /// <inheritdoc />
        protected override void FreeChildUnchangedLazyProperties()
        {
            // Free child properties
            if (_collModelSubcubeSteps != null)
                _collModelSubcubeSteps.UnloadLazyProperties(true);
        }

        /// <inheritdoc />
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // Notify all child collections so they can add its members
            if (_collModelSubcubeSteps != null && notification.ObjectType.ClassTypeEquals(ModelSubcubeStep.ObjectType))
                    _collModelSubcubeSteps.OnObjectAdded(notification);
        }

        /// <inheritdoc />
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // Only ModelSubcubeStep objects are accepted. If the step collection is not built yet,
            // the child is added only when initializeCollection is true, because reading
            // ModelSubcubeSteps builds it. For example, initializeCollection false with no
            // collection yet returns false without loading anything.
            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelSubcubeStep.ObjectType) && (_collModelSubcubeSteps != null || initializeCollection))
                return ModelSubcubeSteps.Add(dataObject);
            // Any other object type, or a missing collection without permission to build it, is
            // rejected.
            return false;
        }
		
        /// <inheritdoc />
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // An invalid subcube skips both its own save and its steps and still returns true.
            if (IsValid)
            {
                // Only checked-out or new objects are written, but an unchanged subcube still lets
                // its steps be saved below.
                if (IsCheckedout || IsNew)
                {
                    // A failed self-save returns false before any step is written, so steps are
                    // never saved after their parent failed.
                    if (!Update(throwException))
                        return false;
				}

                // Steps are saved only on recursive calls, and a null collection is skipped rather
                // than built.
                if (recursive && _collModelSubcubeSteps != null)
                {
                    // recursive and throwException are passed on unchanged, and a false result
                    // from the steps is returned as is.
                    if(!_collModelSubcubeSteps.UpdateChilds(recursive, throwException))
                        return false;
				}
            }

            // Reached when every attempted save succeeded or none was needed.
            return true;
        }
		
        /// <inheritdoc />
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // No parent was passed -> Return true only if there is no parent, false otherwise
            if (parentObject == null)
                return true;

            // Compared with the stored IDModelCube as read for the given user. A null parentObject
            // has already been accepted above.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDModelCubeProperty))
                return true;

            return false;
        }

        /// <inheritdoc />
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // The IDModelCube setter calls this after writing a new id, so the base class receives
            // the updated parent id.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDModelCubeProperty));
        }

        #endregion

        /// <summary>
		/// Container for the history records of the ModelSubcube object. 
        /// </summary>
        public ModelSubcubeHistories History => Repository.Factory.CreateModelSubcubeHistories(Repository, this);

        #region Properties

        /// <summary>
		/// Parent object identifier
        /// </summary>
        public static readonly PropertyDescriptor IDModelCubeProperty = new PropertyDescriptor("IDModelCube", 1, false, 0);

        /// <summary>
		/// Object name
        /// </summary>
        public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);

        /// <summary>
		/// Object description
        /// </summary>
        public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);

        /// <summary>
		/// Whether to use Fct_SubcubeZeroOut
        /// </summary>
        public static readonly PropertyDescriptor UseZeroOutProperty = new PropertyDescriptor("UseZeroOut", 4, false, 0);

        /// <summary>
		/// Whether to use fct.Hierarchy_Fill_>SubcubeK<
        /// </summary>
        public static readonly PropertyDescriptor FactFillProperty = new PropertyDescriptor("FactFill", 5, false, 0);

        /// <summary>
		/// Whether to use fct.Hierarchy_FillCheck_>SubcubeK<
        /// </summary>
        public static readonly PropertyDescriptor FillCheckProperty = new PropertyDescriptor("FillCheck", 6, false, 0);

        /// <summary>
		/// Definition Entries by Block reference
        /// </summary>
        public static readonly PropertyDescriptor DefinitionProperty = new PropertyDescriptor("Definition", 15, true, 1073741823);

        #endregion

        #region Champs

        /// <inheritdoc />
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelSubcube", "ModelSubcube", IDModelCubeProperty, null);

        /// <summary>
        /// Returned by PropertyDescriptors. The Definition descriptor carries index 15, while the
        /// others carry 1 to 6.
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = new[] {
            IDModelCubeProperty,
            NameProperty,
            DescriptionProperty,
            UseZeroOutProperty,
            FactFillProperty,
            FillCheckProperty,
            DefinitionProperty };

        #endregion

        #region Relations
        /// <summary>
		/// Parent object identifier
        /// </summary>
        /// <seealso cref="IDModelCubeProperty"/>
        public ObjectId IDModelCube
        {
            // Raw parent id; the ModelCube property resolves the same value through
            // ModelCubes.GetOrSelect.
            get => GetValue<ObjectId>(IDModelCubeProperty);

            set
            {
                ValidatePropertyValue(IDModelCubeProperty, value, "IDModelCube");

                // SetValue must run before OnObjectParentChanged, which reads the id back from
                // RawData instead of receiving it.
                SetValue(IDModelCubeProperty, value);
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
		/// Parent object
        /// </summary>
        /// <seealso cref="IDModelCubeProperty"/>
        public ModelCube ModelCube => ModelCubes.GetOrSelect(Repository, GetValue<ObjectId>(IDModelCubeProperty));

        /// <summary>
        /// Child collection of ModelSubcubeStep objects
        /// </summary>
        /// <seealso cref="ModelSubcubeStep.IDModelSubcubeProperty"/>
        public ModelSubcubeSteps ModelSubcubeSteps => EnsureInitialized(ref _collModelSubcubeSteps, 
                                                                        () =>
                                                                        {
                                                                            // Factory passed to EnsureInitialized. It returns
                                                                            // null when this subcube has no Id.
                                                                            ModelSubcubeSteps coll = null;
																			if (Id != null)
                                                                            {
                                                                                // Passes the subcube as parent with false as the
                                                                                // second argument, unlike the null and true pair
                                                                                // that GetOrSelect and CreateFilteredView use for
                                                                                // standalone collections.
                                                                                coll = Repository.Factory.CreateModelSubcubeSteps(this, false);
                                                                                // Steps are selected where IDModelSubcube equals the
                                                                                // upper-cased text of this Id, so the filter value
                                                                                // does not depend on the casing ObjectId.ToString
                                                                                // produces.
                                                                                coll.Init(ModelSubcubeStep.IDModelSubcubeProperty, Id.ToString().ToUpper());
                                                                            }
                                                                            return coll;
                                                                        });

        #endregion

        #region Members

        /// <summary>
		/// Object name
        /// </summary>
        public string Name
        {
            get => GetValue<string>(NameProperty);

            set
            {
                // Name is also returned as IdentificationName.
                ValidatePropertyValue(NameProperty, value, "Name");

                SetValue(NameProperty, value);
            }
        }

        /// <summary>
		/// Object description
        /// </summary>
        public string Description
        {
            get => GetValue<string>(DescriptionProperty);

            set
            {
                ValidatePropertyValue(DescriptionProperty, value, "Description");

                SetValue(DescriptionProperty, value);
            }
        }

        /// <summary>
		/// Whether to use Fct_SubcubeZeroOut
        /// </summary>
        public bool UseZeroOut
        {
            get => GetValue<bool>(UseZeroOutProperty);

            set
            {
                // UseZeroOut, FactFill and FillCheck are plain flags that InitializeDefaultValues
                // sets to false for new subcubes.
                ValidatePropertyValue(UseZeroOutProperty, value, "UseZeroOut");

                SetValue(UseZeroOutProperty, value);
            }
        }

        /// <summary>
		/// Whether to use fct.Hierarchy_Fill_>SubcubeK<
        /// </summary>
        public bool FactFill
        {
            get => GetValue<bool>(FactFillProperty);

            set
            {
                ValidatePropertyValue(FactFillProperty, value, "FactFill");

                SetValue(FactFillProperty, value);
            }
        }

        /// <summary>
		/// Whether to use fct.Hierarchy_FillCheck_>SubcubeK<
        /// </summary>
        public bool FillCheck
        {
            get => GetValue<bool>(FillCheckProperty);

            set
            {
                ValidatePropertyValue(FillCheckProperty, value, "FillCheck");

                SetValue(FillCheckProperty, value);
            }
        }

        /// <summary>
		/// Definition Entries by Block reference
        /// </summary>
        public string Definition
        {
            get => GetValue<string>(DefinitionProperty);

            set
            {
                // Like Description, Definition is built with true as the third descriptor argument
                // and gets no default value.
                ValidatePropertyValue(DefinitionProperty, value, "Definition");

                SetValue(DefinitionProperty, value);
            }
        }

        #endregion

        #region default values
        
		/// <inheritdoc />
        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
            // Defaults for a new subcube are placed by each descriptor's Index: an empty name and
            // all three flags false. IDModelCube, Description and Definition are left unset.
            data[NameProperty.Index] = string.Empty;
            data[UseZeroOutProperty.Index] = false;
            data[FactFillProperty.Index] = false;
            data[FillCheckProperty.Index] = false;
        }
        
        #endregion
    }
}
