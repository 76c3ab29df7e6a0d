/*
 * Holds one model dimension as a row of property slots described by seven static descriptors, and
 * lazily exposes four child collections (attribute tables, steps, members, sets) that are filtered
 * by this dimension's Id. The base class calls the overrides in the middle region: it reads the
 * descriptors and capacity, routes child-insert notifications and added children to the matching
 * loaded collection, and cascades invalidation, unloading and saving to whichever child
 * collections have been created. The parent is the model whose id is stored in IDModel, and
 * changing that id re-links the object through ApplyParentChanges. The type, model and cube
 * accessors turn stored ids into objects through the owning collections' GetOrSelect.
 */
using System;
using System.Collections;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    #region ModelDimension
    /// <summary>
    /// Represents the Model Dimension Object.
    /// </summary>
    public class ModelDimension : DataObjectBase
    {
        #region Properties
        /// <summary>
        /// The second argument is the slot index: InitializeDefaultValues writes
        /// data[descriptor.Index], and AllDescriptors lists these seven in the same 1-to-7 order.
        /// </summary>
        public static readonly PropertyDescriptor IDDimensionTypeProperty = new PropertyDescriptor("IDDimensionType", 1, true, 0);
        public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 8);
        public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);
        public static readonly PropertyDescriptor IDModelProperty = new PropertyDescriptor("IDModel", 4, false, 0);
        public static readonly PropertyDescriptor FlatEntryProperty = new PropertyDescriptor("FlatEntry", 5, false, 0);
        public static readonly PropertyDescriptor UseOfflineProperty = new PropertyDescriptor("UseOffline", 6, false, 0);
        public static readonly PropertyDescriptor IDDACCubeProperty = new PropertyDescriptor("IDDACCube", 7, true, 0);
        #endregion

        #region Object
        /// <summary>
        /// IDModelProperty is passed here as the third argument, and it is the same property that
        /// IsMyParent and OnObjectParentChanged read as the parent id.
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelDimension", "ModelDimension", IDModelProperty);
        #endregion

        #region Fields
        /// <summary>
        /// Handed to the base class through PropertyDescriptors; it holds all seven descriptors.
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = { IDDimensionTypeProperty, NameProperty, DescriptionProperty, IDModelProperty, FlatEntryProperty, UseOfflineProperty, IDDACCubeProperty, };
        /// <summary>
        /// These four fields stay null until the matching accessor is first read, and every
        /// override below tests them for null, so a collection that was never read is skipped
        /// rather than created.
        /// </summary>
        private ModelDimensionAttributeTables _collModelDimensionAttributeTables;
        private ModelDimensionSteps _collModelDimensionSteps;
        private ModelMembers _collModelMembers;
        private ModelSets _collModelSets;
        #endregion

        #region Constructor
        protected internal ModelDimension()
        {
        }
        #endregion

        public override string IdentificationName
        {
            get { return GetValue<String>(NameProperty); }
        }

        #region BaseDataObject Implementation
        internal override ObjectDescriptor ObjectTypeDescriptor
        {
            get { return ObjectType; }
        }
        internal override PropertyDescriptor[] PropertyDescriptors
        {
            get { return AllDescriptors; }
        }
        /// <summary>
        /// One more than the seven descriptors declared above.
        /// </summary>
        internal override int InitialCapacity
        {
            get { return 8; }
        }

        /// <summary>
        /// Dropping the collection references makes the next accessor read build fresh collections
        /// through EnsureInitialized; the raw property data is then invalidated.
        /// </summary>
        internal override void Cleanup()
        {
            _collModelDimensionAttributeTables = null;
            _collModelDimensionSteps = null;
            _collModelMembers = null;
            _collModelSets = null;
            RawData.Invalidate();
        }

        /// <summary>
        /// Passes the arguments unchanged to each loaded child collection, in the order members,
        /// attribute tables, sets, steps; a null field is simply skipped.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            if (_collModelMembers != null)
                _collModelMembers.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collModelDimensionAttributeTables != null)
                _collModelDimensionAttributeTables.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collModelSets != null)
                _collModelSets.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collModelDimensionSteps != null)
                _collModelDimensionSteps.Invalidate(recursive, keepPrivateData, invalidationType);
        }

        /// <summary>
        /// Only collections that have already been created are asked to unload, each with true;
        /// reading the accessors here would create them instead.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
            if (_collModelDimensionAttributeTables != null)
                _collModelDimensionAttributeTables.UnloadLazyProperties(true);
            if (_collModelDimensionSteps != null)
                _collModelDimensionSteps.UnloadLazyProperties(true);
            if (_collModelMembers != null)
                _collModelMembers.UnloadLazyProperties(true);
            if (_collModelSets != null)
                _collModelSets.UnloadLazyProperties(true);
        }

        /// <summary>
        /// The else-if chain picks the collection by the notification's content type. If that
        /// collection is not loaded, the later branches test other types and fail too, so the
        /// notification is dropped; for example, a ModelMember insert while _collModelMembers is
        /// null reaches no collection.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            if (_collModelDimensionAttributeTables != null && notification.ObjectType.ClassTypeEquals(ModelDimensionAttributeTable.ObjectType))
                _collModelDimensionAttributeTables.OnObjectAdded(notification);
            else
            if (_collModelDimensionSteps != null && notification.ObjectType.ClassTypeEquals(ModelDimensionStep.ObjectType))
                _collModelDimensionSteps.OnObjectAdded(notification);
            else
            if (_collModelMembers != null && notification.ObjectType.ClassTypeEquals(ModelMember.ObjectType))
                _collModelMembers.OnObjectAdded(notification);
            else
            if (_collModelSets != null && notification.ObjectType.ClassTypeEquals(ModelSet.ObjectType))
                _collModelSets.OnObjectAdded(notification);
        }

        /// <summary>
        /// Returns false for an unknown type, or when the target collection is not loaded and
        /// initializeCollection is false. Because of short-circuiting, the accessor (which builds
        /// the collection) is read only when the field is already set or initializeCollection is
        /// true, and the result then comes from that collection's Add.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelDimensionAttributeTable.ObjectType))
                return ((_collModelDimensionAttributeTables != null || initializeCollection) && ModelDimensionAttributeTables.Add(dataObject));
            else
            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelDimensionStep.ObjectType))
                return ((_collModelDimensionSteps != null || initializeCollection) && ModelDimensionSteps.Add(dataObject));
            else
            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelMember.ObjectType))
                return ((_collModelMembers != null || initializeCollection) && ModelMembers.Add(dataObject));
            else
            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelSet.ObjectType))
                return ((_collModelSets != null || initializeCollection) && ModelSets.Add(dataObject));
            return false;
        }

        /// <summary>
        /// An invalid object returns true without saving anything. Otherwise the dimension itself
        /// is saved first, but only when it is checked out or new, and then each loaded child
        /// collection is saved, when recursive is set, in the order members, attribute tables,
        /// sets, steps. The first false stops the walk, so the collections after it are not saved.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if ((IsCheckedout || IsNew) && Update(throwException) == false)
                    return false;
                if (recursive && _collModelMembers != null)
                    if (_collModelMembers.UpdateChilds(recursive, throwException) == false)
                        return false;
                if (recursive && _collModelDimensionAttributeTables != null)
                    if (_collModelDimensionAttributeTables.UpdateChilds(recursive, throwException) == false)
                        return false;
                if (recursive && _collModelSets != null)
                    if (_collModelSets.UpdateChilds(recursive, throwException) == false)
                        return false;
                if (recursive && _collModelDimensionSteps != null)
                    if (_collModelDimensionSteps.UpdateChilds(recursive, throwException) == false)
                        return false;
            }
            return true;
        }
        /// <summary>
        /// A null parent counts as a match for any parent.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
                return true;
            // Reads IDModel through RawData for the given user rather than through GetValue, and
            // compares it with the candidate parent's Id.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDModelProperty))
                return true;
            return false;
        }
        /// <summary>
        /// Re-links the object to the model id that the given user sees in RawData.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDModelProperty));
        }
        #endregion

        #region Accessors
        /// <summary>
        /// A new history collection is built on every read.
        /// </summary>
        public ModelDimensionHistories History { get { return Repository.Factory.CreateModelDimensionHistories(Repository, this); } }
        public EModelDimensionType DimensionTypeEnum
        {
            // A null stored id maps to Unknown; any other id goes through Convert.
            get { var value = GetValue<ObjectId>(IDDimensionTypeProperty); return value == null ? EModelDimensionType.Unknown : ExtenderEModelDimensionType.Convert(value); }
            // Stores the id that corresponds to the enum value, so this setter and DimensionTypeID
            // write the same slot.
            set { SetValue(IDDimensionTypeProperty, ExtenderEModelDimensionType.Id(value)); }
        }

        public ObjectId DimensionTypeID
        {
            get { return GetValue<ObjectId>(IDDimensionTypeProperty); }
            // Unlike the DimensionType setter, this internal setter writes the id without calling
            // ValidateObjectPropertyValue.
            internal set { SetValue(IDDimensionTypeProperty, value); }
        }

        public ModelDimensionType DimensionType
        {
            get { return ModelDimensionTypes.GetOrSelect(Repository, GetValue<ObjectId>(IDDimensionTypeProperty)); }
            set
            {
                // Validation runs before anything is stored; a null value then stores a null id
                // and clears the type.
                ValidateObjectPropertyValue(IDDimensionTypeProperty, value, "DimensionType");
                var newValue = value == null ? null : value.Id;
                SetValue(IDDimensionTypeProperty, newValue);
            }
        }

        public String Name
        {
            get { return GetValue<String>(NameProperty); }
            set
            {
                // Name is the IdentificationName of this object; the value is validated before it
                // is stored.
                ValidatePropertyValue(NameProperty, value, "Name");
                SetValue(NameProperty, value);
            }
        }

        public String Description
        {
            get { return GetValue<String>(DescriptionProperty); }
            set
            {
                ValidatePropertyValue(DescriptionProperty, value, "Description");
                SetValue(DescriptionProperty, value);
            }
        }

        public ObjectId IDModel
        {
            get { return GetValue<ObjectId>(IDModelProperty); }
            set
            {
                // SetValue must run before OnObjectParentChanged, because that method reads
                // IDModel back from RawData to decide the new parent.
                ValidatePropertyValue(IDModelProperty, value, "IDModel");
                SetValue(IDModelProperty, value);
                OnObjectParentChanged(CurrentUser);
            }
        }

        public Model Model
        {
            // Read-only here; the parent model can only be changed through the IDModel id setter.
            get { return Models.GetOrSelect(Repository, GetValue<ObjectId>(IDModelProperty)); }
        }

        public Boolean FlatEntry
        {
            get { return GetValue<Boolean>(FlatEntryProperty); }
            set
            {
                ValidatePropertyValue(FlatEntryProperty, value, "FlatEntry");
                SetValue(FlatEntryProperty, value);
            }
        }

        public Boolean UseOffline
        {
            get { return GetValue<Boolean>(UseOfflineProperty); }
            set
            {
                ValidatePropertyValue(UseOfflineProperty, value, "UseOffline");
                SetValue(UseOfflineProperty, value);
            }
        }

        public ObjectId DACCubeID
        {
            get { return GetValue<ObjectId>(IDDACCubeProperty); }
            // Writes the cube id without the validation that the DACCube setter performs.
            internal set { SetValue(IDDACCubeProperty, value); }
        }

        public ModelCube DACCube
        {
            get { return ModelCubes.GetOrSelect(Repository, GetValue<ObjectId>(IDDACCubeProperty)); }
            set
            {
                // Same pattern as DimensionType: validate first, and store null when the value is
                // null.
                ValidateObjectPropertyValue(IDDACCubeProperty, value, "DACCube");
                var newValue = value == null ? null : value.Id;
                SetValue(IDDACCubeProperty, newValue);
            }
        }

        public ModelSets ModelSets
        {
            get
            {
                // EnsureInitialized receives a builder. While Id is null the builder returns null,
                // so no collection is created. Otherwise the collection is filtered on
                // ModelSet.IDModelDimensionProperty, using this dimension's Id text in upper case.
                return EnsureInitialized(ref _collModelSets, () =>
                {
                    ModelSets result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateModelSets(this);
                        result.Init(ModelSet.IDModelDimensionProperty, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }

        public ModelDimensionSteps ModelDimensionSteps
        {
            get
            {
                // Same lazy pattern as ModelSets, keyed on
                // ModelDimensionStep.IDModelDimensionProperty.
                return EnsureInitialized(ref _collModelDimensionSteps, () =>
                {
                    ModelDimensionSteps result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateModelDimensionSteps(this);
                        result.Init(ModelDimensionStep.IDModelDimensionProperty, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }

        public ModelMembers ModelMembers
        {
            get
            {
                // Same lazy pattern, keyed on ModelMember.IDModelDimensionProperty; AddChildObject
                // and UpdateWithChildCollections reach members through this accessor or its field.
                return EnsureInitialized(ref _collModelMembers, () =>
                {
                    ModelMembers result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateModelMembers(this);
                        result.Init(ModelMember.IDModelDimensionProperty, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }

        public ModelDimensionAttributeTables ModelDimensionAttributeTables
        {
            get
            {
                // Same lazy pattern, keyed on
                // ModelDimensionAttributeTable.IDModelDimensionProperty, which is that type's
                // parent property.
                return EnsureInitialized(ref _collModelDimensionAttributeTables, () =>
                {
                    ModelDimensionAttributeTables result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateModelDimensionAttributeTables(this);
                        result.Init(ModelDimensionAttributeTable.IDModelDimensionProperty, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }
        #endregion

        #region Initialization
        /// <summary>
        /// Sets defaults for new objects: Name becomes an empty string and both flags become false.
        /// The type, description, model and cube slots keep whatever value the list already holds.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            data[NameProperty.Index] = String.Empty;
            data[FlatEntryProperty.Index] = false;
            data[UseOfflineProperty.Index] = false;
        }
        #endregion
    }
    #endregion
}
