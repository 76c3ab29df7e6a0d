/*
 * Holds one link between a model dimension and a model attribute table, with an ordinal, in three
 * property slots. Its parent is the dimension stored in IDModelDimension. It lazily exposes two
 * child collections, attribute table steps and member attribute values, both filtered by this
 * record's Id. It follows the same protocol as ModelDimension: the base class routes notifications
 * and added children to loaded collections, and cascades invalidation, unloading and saving only
 * to collections that have been created. The object accessors refuse to resolve an empty id and
 * throw instead.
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
    #region ModelDimensionAttributeTable
    /// <summary>
    /// Represents the Model Dimension Attribute Table Object.
    /// </summary>
    public class ModelDimensionAttributeTable : DataObjectBase
    {
        #region Properties
        /// <summary>
        /// Slot indices 1 to 3; the history class declares its own descriptors with the same
        /// indices.
        /// </summary>
        public static readonly PropertyDescriptor IDModelDimensionProperty = new PropertyDescriptor("IDModelDimension", 1, false, 0);
        public static readonly PropertyDescriptor IDModelAttributeTableProperty = new PropertyDescriptor("IDModelAttributeTable", 2, false, 0);
        public static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor("Ordinal", 3, false, 0);
        #endregion

        #region Object
        /// <summary>
        /// The parent property passed here is IDModelDimensionProperty, the one IsMyParent and
        /// OnObjectParentChanged read.
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelDimensionAttributeTable", "ModelDimensionAttributeTable", IDModelDimensionProperty);
        #endregion

        #region Fields
        private static readonly PropertyDescriptor[] AllDescriptors = { IDModelDimensionProperty, IDModelAttributeTableProperty, OrdinalProperty, };
        /// <summary>
        /// Stays null until the accessor is first read, and the overrides below skip it while it is
        /// null.
        /// </summary>
        private ModelDimensionAttributeTableSteps _collModelDimensionAttributeTableSteps;
        private ModelMemberAttributeValues _collModelMemberAttributeValues;
        #endregion

        #region Constructor
        protected internal ModelDimensionAttributeTable()
        {
        }
        #endregion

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
        /// One more than the three descriptors declared above.
        /// </summary>
        internal override int InitialCapacity
        {
            get { return 4; }
        }

        /// <summary>
        /// Clearing both references makes the next accessor read rebuild the collections; the raw
        /// data is invalidated afterwards.
        /// </summary>
        internal override void Cleanup()
        {
            _collModelDimensionAttributeTableSteps = null;
            _collModelMemberAttributeValues = null;
            RawData.Invalidate();
        }

        /// <summary>
        /// Invalidates member attribute values first and then the steps, passing the arguments
        /// through; a collection that was never loaded is skipped.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            if (_collModelMemberAttributeValues != null)
                _collModelMemberAttributeValues.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collModelDimensionAttributeTableSteps != null)
                _collModelDimensionAttributeTableSteps.Invalidate(recursive, keepPrivateData, invalidationType);
        }

        /// <summary>
        /// Unloads lazy properties only in collections that already exist, so no collection is
        /// created just to be unloaded.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
            if (_collModelDimensionAttributeTableSteps != null)
                _collModelDimensionAttributeTableSteps.UnloadLazyProperties(true);
            if (_collModelMemberAttributeValues != null)
                _collModelMemberAttributeValues.UnloadLazyProperties(true);
        }

        /// <summary>
        /// Routes the notification by content type to the loaded collection. When the matching
        /// collection is null, the other branch's type test fails as well, so the notification is
        /// dropped.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            if (_collModelDimensionAttributeTableSteps != null && notification.ObjectType.ClassTypeEquals(ModelDimensionAttributeTableStep.ObjectType))
                _collModelDimensionAttributeTableSteps.OnObjectAdded(notification);
            else
            if (_collModelMemberAttributeValues != null && notification.ObjectType.ClassTypeEquals(ModelMemberAttributeValue.ObjectType))
                _collModelMemberAttributeValues.OnObjectAdded(notification);
        }

        /// <summary>
        /// Returns false for any other type, or when the collection is unloaded and
        /// initializeCollection is false. Otherwise the accessor builds the collection if needed,
        /// and the collection's Add decides the result.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelDimensionAttributeTableStep.ObjectType))
                return ((_collModelDimensionAttributeTableSteps != null || initializeCollection) && ModelDimensionAttributeTableSteps.Add(dataObject));
            else
            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelMemberAttributeValue.ObjectType))
                return ((_collModelMemberAttributeValues != null || initializeCollection) && ModelMemberAttributeValues.Add(dataObject));
            return false;
        }

        /// <summary>
        /// An invalid object returns true with nothing saved. Otherwise the record is saved first
        /// if it is checked out or new; then, when recursive is set, member attribute values are
        /// saved and then steps. Any false stops the rest.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if ((IsCheckedout || IsNew) && Update(throwException) == false)
                    return false;
                if (recursive && _collModelMemberAttributeValues != null)
                    if (_collModelMemberAttributeValues.UpdateChilds(recursive, throwException) == false)
                        return false;
                if (recursive && _collModelDimensionAttributeTableSteps != null)
                    if (_collModelDimensionAttributeTableSteps.UpdateChilds(recursive, throwException) == false)
                        return false;
            }
            return true;
        }
        /// <summary>
        /// A null parent matches any parent; otherwise the parent's Id is compared with the
        /// dimension id this user sees in RawData.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
                return true;
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDModelDimensionProperty))
                return true;
            return false;
        }
        /// <summary>
        /// Re-links the object to the dimension id stored for the given user.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDModelDimensionProperty));
        }
        #endregion

        #region Accessors
        /// <summary>
        /// A new history collection is created on every read.
        /// </summary>
        public ModelDimensionAttributeTableHistories History { get { return Repository.Factory.CreateModelDimensionAttributeTableHistories(Repository, this); } }
        public ObjectId ModelDimensionID
        {
            get { return GetValue<ObjectId>(IDModelDimensionProperty); }
            // Internal writer that bypasses the validation and the parent re-linking that the
            // ModelDimension setter performs.
            internal set { SetValue(IDModelDimensionProperty, value); }
        }

        public ModelDimension ModelDimension
        {
            get
            {
                var id = GetValue<ObjectId>(IDModelDimensionProperty);
                // An unset or empty dimension id throws EmptyMemberPropertyException instead of
                // returning null.
                if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ModelDimension");
                return ModelDimensions.GetOrSelect(Repository, id);
            }
            set
            {
                // After validation the code reads value.Id directly, so the value is expected to
                // be non-null when validation passes.
                ValidateObjectPropertyValue(IDModelDimensionProperty, value, "ModelDimension");
                SetValue(IDModelDimensionProperty, value.Id);
                // Runs after SetValue because it reads the new dimension id back from RawData to
                // re-link the parent.
                OnObjectParentChanged(CurrentUser);
            }
        }

        public ObjectId ModelAttributeTableID
        {
            get { return GetValue<ObjectId>(IDModelAttributeTableProperty); }
            internal set { SetValue(IDModelAttributeTableProperty, value); }
        }

        public ModelAttributeTable ModelAttributeTable
        {
            get
            {
                var id = GetValue<ObjectId>(IDModelAttributeTableProperty);
                // Same guard as ModelDimension: an empty attribute table id throws rather than
                // resolving to null.
                if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ModelAttributeTable");
                return ModelAttributeTables.GetOrSelect(Repository, id);
            }
            set
            {
                // Unlike the ModelDimension setter, this one does not re-link the parent, because
                // the attribute table is not the parent.
                ValidateObjectPropertyValue(IDModelAttributeTableProperty, value, "ModelAttributeTable");
                SetValue(IDModelAttributeTableProperty, value.Id);
            }
        }

        public Int32 Ordinal
        {
            get { return GetValue<Int32>(OrdinalProperty); }
            set
            {
                // Ordinal is validated before it is stored; new objects start at 0 (see
                // InitializeDefaultValues).
                ValidatePropertyValue(OrdinalProperty, value, "Ordinal");
                SetValue(OrdinalProperty, value);
            }
        }

        public ModelDimensionAttributeTableSteps ModelDimensionAttributeTableSteps
        {
            get
            {
                // While Id is null the builder returns null. Otherwise the steps are filtered on
                // IDModelDimensionAttributTableProperty with this record's Id text in upper case.
                return EnsureInitialized(ref _collModelDimensionAttributeTableSteps, () =>
                {
                    ModelDimensionAttributeTableSteps result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateModelDimensionAttributeTableSteps(this);
                        result.Init(ModelDimensionAttributeTableStep.IDModelDimensionAttributTableProperty, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }

        public ModelMemberAttributeValues ModelMemberAttributeValues
        {
            get
            {
                // Same lazy pattern as the steps, keyed on
                // ModelMemberAttributeValue.IDModelDimensionAttributTableProperty.
                return EnsureInitialized(ref _collModelMemberAttributeValues, () =>
                {
                    ModelMemberAttributeValues result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateModelMemberAttributeValues(this);
                        result.Init(ModelMemberAttributeValue.IDModelDimensionAttributTableProperty, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }
        #endregion

        #region Initialization
        /// <summary>
        /// Only Ordinal gets a default; both id slots keep whatever the list already holds.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            data[OrdinalProperty.Index] = 0;
        }
        #endregion
    }
    #endregion
}
