/*
 * Represents one attribute value of a model member as a repository data object that owns no child
 * collections. It has two parent links, IDModelMember and IDModelDimensionAttributTable:
 * IsMyParent accepts a parent that matches either id, and OnObjectParentChanged hands both to
 * ApplyParentChanges. Each object reference property reads its id, throws
 * EmptyMemberPropertyException when that id is null or empty, and otherwise resolves it through
 * the matching collection's GetOrSelect. Setting ModelMember or ModelDimensionAttributeTable
 * stores the referenced object's Id and then reports a parent change, while setting ModelAttribute
 * does not. The properties ending in ID expose the same slots with internal setters that skip both
 * validation and parent notification.
 */
using System;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <remarks/>
    public class ModelMemberAttributeValue : DataObjectBase
    {
        /// <remarks/>
        protected internal ModelMemberAttributeValue()
        { }

        internal override ObjectDescriptor ObjectTypeDescriptor
        {
            get
            {
                return ModelMemberAttributeValue.ObjectType;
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
            // One more than the four entries of AllDescriptors.
            get { return 5; }
        }

        internal override void Cleanup()
        {
            // With no child collection fields to clear, only the raw data is invalidated.
            RawData.Invalidate();
        }

        /// <summary>
        /// Nothing to invalidate, because this type owns no collections.
        /// </summary>
        internal override void InvalidateCollections(Boolean recursive, Boolean keepPrivateData, InvalidationType invalidationType)
        { }

        protected override void FreeChildUnchangedLazyProperties()
        { }

        /// <summary>
        /// Insert notifications for children are ignored, because there is no collection to pass
        /// them to.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        { }

        internal override Boolean AddChildObject(DataObjectBase dataObject, Boolean initializeCollection)
        {
            // Always refuses, so AddChildObject never places an object under an attribute value.
            return false;
        }

        internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException)
        {
            // Same save rule as ModelMember without the child walk: only a valid object that is
            // checked out or new is updated, and only a failed update returns false.
            if (IsValid)
                if (IsCheckedout || IsNew)
                    if (!Update(throwException))
                        return false;

            return true;
        }

        internal override Boolean IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null candidate counts as a parent. The member id is checked first, then the
            // dimension attribute table id, so a candidate whose Id equals only the table id still
            // matches.
            if (parentObject == null)
                return true;
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ModelMemberAttributeValue.IDModelMemberProperty))
                return true;
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ModelMemberAttributeValue.IDModelDimensionAttributTableProperty))
                return true;
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Both parent ids go to ApplyParentChanges, member id first, then table id.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ModelMemberAttributeValue.IDModelMemberProperty));
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ModelMemberAttributeValue.IDModelDimensionAttributTableProperty));
        }

        /// <summary>
        /// Gets the history of the object.
        /// </summary>
        public ModelMemberAttributeValueHistories History
        {
            get
            {
                // Asks the factory on every read; nothing is cached in this object.
                return Repository.Factory.CreateModelMemberAttributeValueHistories(Repository, this);
            }
        }

        #region PredefinedProperties

        /// <summary>
        /// Gets or sets the property value for ModelAttributeID.
        /// </summary>
        public ObjectId ModelAttributeID
        {
            get
            {
                return GetValue<ObjectId>(IDModelAttributeProperty);
            }
            internal set
            {
                // Raw write with no validation and no parent change, unlike the ModelAttribute
                // setter.
                SetValue<ObjectId>(IDModelAttributeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the property value for ModelAttribute.
        /// </summary>
        public ModelAttribute ModelAttribute
        {
            get
            {
                ObjectId id = GetValue<ObjectId>(IDModelAttributeProperty);
                // A null or empty id throws here instead of returning null, so callers reading an
                // unset reference get an exception.
                if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ModelMemberAttributeValue.ObjectType, Id, "ModelAttribute");
                return ModelAttributes.GetOrSelect(Repository, id, true);
            }
            set
            {
                // Only the Id of the given object is stored after ValidateObjectPropertyValue
                // checks it. No parent change is raised, since IsMyParent does not look at this
                // id.
                ValidateObjectPropertyValue(IDModelAttributeProperty, value, @"ModelAttribute");
                SetValue<ObjectId>(IDModelAttributeProperty, value.Id);
            }
        }

        /// <summary>
        /// Gets or sets the property value for ModelMemberID.
        /// </summary>
        public ObjectId ModelMemberID
        {
            get
            {
                return GetValue<ObjectId>(IDModelMemberProperty);
            }
            internal set
            {
                // Raw write; unlike the ModelMember setter it does not call OnObjectParentChanged.
                SetValue<ObjectId>(IDModelMemberProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the property value for ModelMember.
        /// </summary>
        public ModelMember ModelMember
        {
            get
            {
                ObjectId id = GetValue<ObjectId>(IDModelMemberProperty);
                if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ModelMemberAttributeValue.ObjectType, Id, "ModelMember");
                return ModelMembers.GetOrSelect(Repository, id, true);
            }
            set
            {
                // Validates, stores the member's Id, and then reports the parent change, in that
                // order, so ApplyParentChanges receives the new member id.
                ValidateObjectPropertyValue(IDModelMemberProperty, value, @"ModelMember");
                SetValue<ObjectId>(IDModelMemberProperty, value.Id);
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets or sets the property value for Value.
        /// </summary>
        public String Value
        {
            get
            {
                return GetValue<String>(ValueProperty);
            }
            set
            {
                // Value is validated against ValueProperty before it is stored.
                ValidatePropertyValue(ValueProperty, value, @"Value");
                SetValue<String>(ValueProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the property value for ModelDimensionAttributeTableID.
        /// </summary>
        public ObjectId ModelDimensionAttributeTableID
        {
            get
            {
                return GetValue<ObjectId>(IDModelDimensionAttributTableProperty);
            }
            internal set
            {
                // Raw write; unlike the ModelDimensionAttributeTable setter it skips validation
                // and the parent change.
                SetValue<ObjectId>(IDModelDimensionAttributTableProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the property value for ModelDimensionAttributeTable.
        /// </summary>
        public ModelDimensionAttributeTable ModelDimensionAttributeTable
        {
            get
            {
                ObjectId id = GetValue<ObjectId>(IDModelDimensionAttributTableProperty);
                if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ModelMemberAttributeValue.ObjectType, Id, "ModelDimensionAttributeTable");
                return ModelDimensionAttributeTables.GetOrSelect(Repository, id, true);
            }
            set
            {
                // Same order as the ModelMember setter: validate, store the table's Id, then
                // report the parent change.
                ValidateObjectPropertyValue(IDModelDimensionAttributTableProperty, value, @"ModelDimensionAttributeTable");
                SetValue<ObjectId>(IDModelDimensionAttributTableProperty, value.Id);
                OnObjectParentChanged(CurrentUser);
            }
        }

        #endregion

        #region OwnedObjectReferenceCollections

        #endregion

        /// <summary>
        /// This type sets no default values for a new object.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        { }

        #region PredefinedDescriptors

        /// <summary>
        /// The IDModelAttribute property descriptor.
        /// </summary>
        public static readonly PropertyDescriptor IDModelAttributeProperty = new PropertyDescriptor(@"IDModelAttribute", 1, false, 0);
        /// <summary>
        /// The IDModelMember property descriptor.
        /// </summary>
        public static readonly PropertyDescriptor IDModelMemberProperty = new PropertyDescriptor(@"IDModelMember", 2, false, 0);
        /// <summary>
        /// The Value property descriptor.
        /// </summary>
        public static readonly PropertyDescriptor ValueProperty = new PropertyDescriptor(@"Value", 3, true, 255);
        /// <summary>
        /// The IDModelDimensionAttributTable property descriptor.
        /// </summary>
        public static readonly PropertyDescriptor IDModelDimensionAttributTableProperty = new PropertyDescriptor(@"IDModelDimensionAttributTable", 4, false, 0);
        /// <summary>
        /// The object descriptor of this class.
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor(@"ModelMemberAttributeValue", @"ModelMemberAttributeValue", ModelMemberAttributeValue.IDModelMemberProperty, ModelMemberAttributeValue.IDModelDimensionAttributTableProperty);

        /// <summary>
        /// Returned by PropertyDescriptors; holds all four descriptors of this class in declaration
        /// order.
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[]
            {
                IDModelAttributeProperty,
                IDModelMemberProperty,
                ValueProperty,
                IDModelDimensionAttributTableProperty
            };
        #endregion
    }
}
