/*
 * Represents one member of a model dimension as a repository data object, holding its values in
 * RawData addressed by the static property descriptors at the end of the class. The parent link is
 * the IDModelDimension value: IsMyParent compares a candidate parent against it, and setting
 * IDModelDimension calls OnObjectParentChanged so ApplyParentChanges receives the new id. Two
 * child collections, attribute values and relations, are built on first access to their properties
 * and kept in private fields. InvalidateCollections, FreeChildUnchangedLazyProperties,
 * OnChildObjectAdded and UpdateWithChildCollections skip a collection whose field is still null,
 * and AddChildObject builds one only when initializeCollection is true.
 */
using System;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <remarks/>
    public class ModelMember : DataObjectBase
    {
        /// <summary>
        /// Backing field for ModelMemberAttributeValues, null until that getter first runs; Cleanup
        /// sets it back to null, and the overrides below treat null as "not loaded" and skip it.
        /// </summary>
        private ModelMemberAttributeValues _collModelMemberAttributeValues = null;
        /// <summary>
        /// Backing field for ModelMemberRelations, with the same null rules as the attribute values
        /// field.
        /// </summary>
        private ModelMemberRelations _collModelMemberRelations = null;

        /// <remarks/>
        protected internal ModelMember()
        { }

        /// <remarks/>
        public override string IdentificationName
        {
            get
            {
                // Reads the same slot as the Name property, so the identifying name follows every
                // change made through the Name setter.
                return GetValue<string>(ModelMember.NameProperty);
            }
        }

        internal override ObjectDescriptor ObjectTypeDescriptor
        {
            get
            {
                return ModelMember.ObjectType;
            }
        }

        internal override PropertyDescriptor[] PropertyDescriptors
        {
            get
            {
                return AllDescriptors;
            }
        }

        internal override int InitialCapacity
        {
            // One more than the five entries of AllDescriptors.
            get { return 6; }
        }

        /// <summary>
        /// Clears both child collection references, so the other overrides see them as not loaded,
        /// then invalidates the object's own raw data.
        /// </summary>
        internal override void Cleanup()
        {
            _collModelMemberAttributeValues = null;
            _collModelMemberRelations = null;

            RawData.Invalidate();
        }

        /// <summary>
        /// Passes the three flags unchanged to each child collection that has been built; unbuilt
        /// collections need nothing.
        /// </summary>
        internal override void InvalidateCollections(Boolean recursive, Boolean keepPrivateData, InvalidationType invalidationType)
        {
            if (_collModelMemberAttributeValues != null)
                _collModelMemberAttributeValues.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collModelMemberRelations != null)
                _collModelMemberRelations.Invalidate(recursive, keepPrivateData, invalidationType);
        }

        /// <summary>
        /// Calls UnloadLazyProperties(true) only on child collections that already exist.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
            if (_collModelMemberAttributeValues != null)
                _collModelMemberAttributeValues.UnloadLazyProperties(true);
            if (_collModelMemberRelations != null)
                _collModelMemberRelations.UnloadLazyProperties(true);
        }

        /// <summary>
        /// Routes an insert notification by its object type: attribute value inserts go to the
        /// attribute values collection and relation inserts to the relations collection. If the
        /// matching collection has not been built, the notification is dropped here.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            if (_collModelMemberAttributeValues != null && notification.ObjectType.ClassTypeEquals(ModelMemberAttributeValue.ObjectType))
                _collModelMemberAttributeValues.OnObjectAdded(notification);
            else if (_collModelMemberRelations != null && notification.ObjectType.ClassTypeEquals(ModelMemberRelation.ObjectType))
                _collModelMemberRelations.OnObjectAdded(notification);
        }

        /// <summary>
        /// Returns false for any other object type, and also when the matching collection is not
        /// built and initializeCollection is false. Otherwise it goes through the public property,
        /// which builds the collection if needed, and returns the result of that collection's Add.
        /// </summary>
        internal override Boolean AddChildObject(DataObjectBase dataObject, Boolean initializeCollection)
        {
            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelMemberAttributeValue.ObjectType))
                return (_collModelMemberAttributeValues != null || initializeCollection) ? ModelMemberAttributeValues.Add(dataObject) : false;
            else if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelMemberRelation.ObjectType))
                return (_collModelMemberRelations != null || initializeCollection) ? ModelMemberRelations.Add(dataObject) : false;
            else
                return false;
        }

        /// <summary>
        /// An invalid object is skipped and still reports true. Otherwise this object is saved
        /// first, only when checked out or new, and a failed save returns false at once. Children
        /// are saved only when recursive is true, attribute values before relations, and the first
        /// child failure ends the walk with false.
        /// </summary>
        internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                    if (!Update(throwException))
                        return false;

                if (recursive && _collModelMemberAttributeValues != null && !_collModelMemberAttributeValues.UpdateChilds(recursive, throwException))
                    return false;
                if (recursive && _collModelMemberRelations != null && !_collModelMemberRelations.UpdateChilds(recursive, throwException))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// A null candidate counts as a parent. Otherwise the candidate matches only when its Id
        /// equals the IDModelDimension value read for the given user.
        /// </summary>
        internal override Boolean IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
                return true;
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ModelMember.IDModelDimensionProperty))
                return true;
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // The IDModelDimension value read for that user is the single parent id of this type.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ModelMember.IDModelDimensionProperty));
        }

        /// <summary>
        /// Gets the history of the object.
        /// </summary>
        public ModelMemberHistories History
        {
            get
            {
                // Asks the factory on every read; the property keeps no field for the result.
                return Repository.Factory.CreateModelMemberHistories(Repository, this);
            }
        }

        #region PredefinedProperties

        /// <summary>
        /// Gets or sets the property value for IDModelDimension.
        /// </summary>
        public ObjectId IDModelDimension
        {
            get
            {
                return GetValue<ObjectId>(IDModelDimensionProperty);
            }
            set
            {
                // Validation runs before the value is stored and the parent hook runs after it, so
                // ApplyParentChanges receives the new dimension id.
                ValidatePropertyValue(IDModelDimensionProperty, value, @"IDModelDimension");
                SetValue<ObjectId>(IDModelDimensionProperty, value);
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets the property value for ModelDimension.
        /// </summary>
        public ModelDimension ModelDimension
        {
            get
            {
                // Resolves the stored id through ModelDimensions.GetOrSelect. Unlike the reference
                // getters of ModelMemberAttributeValue, it has no empty-id check of its own and
                // leaves that case to GetOrSelect.
                return ModelDimensions.GetOrSelect(Repository, this.GetValue<ObjectId>(IDModelDimensionProperty), true);
            }
        }

        /// <summary>
        /// Gets or sets the property value for Name.
        /// </summary>
        public String Name
        {
            get
            {
                return GetValue<String>(NameProperty);
            }
            set
            {
                ValidatePropertyValue(NameProperty, value, @"Name");
                SetValue<String>(NameProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the property value for Description.
        /// </summary>
        public String Description
        {
            get
            {
                return GetValue<String>(DescriptionProperty);
            }
            set
            {
                ValidatePropertyValue(DescriptionProperty, value, @"Description");
                SetValue<String>(DescriptionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the property value for Ordinal.
        /// </summary>
        public Int32 Ordinal
        {
            get
            {
                return GetValue<Int32>(OrdinalProperty);
            }
            set
            {
                ValidatePropertyValue(OrdinalProperty, value, @"Ordinal");
                SetValue<Int32>(OrdinalProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the property value for Type.
        /// </summary>
        public String Type
        {
            get
            {
                return GetValue<String>(TypeProperty);
            }
            set
            {
                ValidatePropertyValue(TypeProperty, value, @"Type");
                SetValue<String>(TypeProperty, value);
            }
        }

        #endregion

        #region OwnedObjectReferenceCollections

        /// <summary>
        /// Gets the property value for ModelMemberAttributeValues.
        /// </summary>
        public ModelMemberAttributeValues ModelMemberAttributeValues
        {
            get
            {
                // The delegate builds the collection with this object as parent and initializes it
                // to select rows whose IDModelMember equals this object's id, compared as the
                // upper-cased string form of Id. With a null Id it returns null.
                return EnsureInitialized<ModelMemberAttributeValues>(ref _collModelMemberAttributeValues, delegate
                {
                    ModelMemberAttributeValues collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateModelMemberAttributeValues(this, false);
                        collection.Init(ModelMemberAttributeValue.IDModelMemberProperty, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        /// <summary>
        /// Gets the property value for ModelMemberRelations.
        /// </summary>
        public ModelMemberRelations ModelMemberRelations
        {
            get
            {
                // Built the same way as the attribute values, but the selection matches
                // ParentMember against this member's upper-cased id.
                return EnsureInitialized<ModelMemberRelations>(ref _collModelMemberRelations, delegate
                {
                    ModelMemberRelations collection = null;
                    if (Id != null)
                    {
                        collection = Repository.Factory.CreateModelMemberRelations(this, false);
                        collection.Init(ModelMemberRelation.ParentMemberProperty, Id.ToString().ToUpper());
                    }
                    return collection;
                });
            }
        }

        #endregion

        /// <summary>
        /// Defaults for a new object: empty Name and Type and an Ordinal of 0. IDModelDimension and
        /// Description are not set here.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            data[NameProperty.Index] = String.Empty;
            data[OrdinalProperty.Index] = 0;
            data[TypeProperty.Index] = String.Empty;
        }

        #region PredefinedDescriptors

        /// <summary>
        /// The IDModelDimension property descriptor.
        /// </summary>
        public static readonly PropertyDescriptor IDModelDimensionProperty = new PropertyDescriptor(@"IDModelDimension", 1, false, 0);
        /// <summary>
        /// The Name property descriptor.
        /// </summary>
        public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor(@"Name", 2, false, 71);
        /// <summary>
        /// The Description property descriptor.
        /// </summary>
        public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor(@"Description", 3, true, 200);
        /// <summary>
        /// The Ordinal property descriptor.
        /// </summary>
        public static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor(@"Ordinal", 4, false, 0);
        /// <summary>
        /// The Type property descriptor.
        /// </summary>
        public static readonly PropertyDescriptor TypeProperty = new PropertyDescriptor(@"Type", 5, false, 5);
        /// <summary>
        /// The object descriptor of this class.
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor(@"ModelMember", @"ModelMember", ModelMember.IDModelDimensionProperty, null);

        /// <summary>
        /// Returned by PropertyDescriptors; holds all five descriptors of this class in declaration
        /// order.
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[]
            {
                IDModelDimensionProperty,
                NameProperty,
                DescriptionProperty,
                OrdinalProperty,
                TypeProperty
            };
        #endregion
    }
}
