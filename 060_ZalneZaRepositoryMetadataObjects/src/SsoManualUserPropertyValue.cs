/*
 * Represents one manual SSO user property value as a repository data object. Its fields live in
 * RawData and are read and written through GetValue and SetValue, keyed by the property
 * descriptors of ObjectType. The object is a leaf: its child-collection hooks do nothing and
 * AddChildObject accepts no children. Its parent is the object whose id is stored in
 * IDCombAuthObj. IsMyParent compares against that id, and setting IDCombAuthObj calls
 * OnObjectParentChanged so the parent link is applied again. Reference properties turn stored ids
 * into objects through the static GetOrSelect of the matching collection, and PerformUpdate writes
 * data only for valid objects that are new or checked out.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;

using ZalneZa.Common;
using ZalneZa.Common.Validation;

using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

#endregion

// Resharper disable ConvertToAutoProperty
// Resharper disable ConvertToConstant
// Resharper disable ConvertToLambdaExpression
// Resharper disable ConvertClosureToMethodGroup
// Resharper disable RedundantStringFormatCall
// Resharper disable DoNotCallOverridableMethodsInConstructor
// Resharper disable DelegateSubtraction
// Resharper disable UnusedMember.Global
// Resharper disable UnusedMember.Local
// Resharper disable RedundantArgumentDefaultValue
// Resharper disable RedundantToStringCall
// Resharper disable PartialTypeWithSinglePart
// Resharper disable NotResolvedInText
// Resharper disable RedundantNameQualifier
// Resharper disable RedundantEnumerableCastCall
// Resharper disable UnusedParameter.Local
// Resharper disable RedundantCast
// Resharper disable UnusedVariable

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Manual SSO user property value.
    /// </summary>
    public class SsoManualUserPropertyValue : DataObjectBase
    {
        #region Constructors

        #region SsoManualUserPropertyValue()

        /// <summary>
        /// Parameterless and not public. The collection classes get instances through
        /// Repository.Factory.CreateSsoManualUserPropertyValue(id) rather than by constructing
        /// them.
        /// </summary>
        protected internal SsoManualUserPropertyValue()
        {
            // does nothing
        }

        #endregion

        #endregion
    
        #region Fields

        /// <summary>
        /// Shared descriptor for this type. Its Properties entries are the keys for every GetValue,
        /// SetValue and RawData.GetValue call in this class, and GetObjectType returns it.
        /// </summary>
        public static readonly ObjectDescriptorClasses.SsoManualUserPropertyValue ObjectType = ObjectDescriptors.SsoManualUserPropertyValue;

        #endregion

        #region Public Methods
        
        #region GetObjectType()
        
        /// <summary>
        /// Gets the type of the object.
        /// </summary>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }
        
        #endregion // GetObjectType

        #endregion Public Methods

        #region Internal Methods

        #region InitialCapacity
        
        /// <summary>
        /// Both the regular and the lazy initial capacity are fixed at 3 for this type; how they
        /// are used is up to the base class.
        /// </summary>
        internal override int InitialCapacity
        {
            get
            {
                return 3;
            }
        }
        
        #endregion // InitialCapacity
        
        #region InitialLazyCapacity
        
        internal override int InitialLazyCapacity
        {
            get
            {
                return 3;
            }
        }
        
        #endregion // InitialLazyCapacity
        
        #region Cleanup
        
        /// <summary>
        /// Cleanup only invalidates RawData. This type holds no child collections or lazy child
        /// members to release, which matches the empty InvalidateCollections and
        /// FreeChildUnchangedLazyProperties below.
        /// </summary>
        internal override void Cleanup()
        {
            RawData.Invalidate();
        }
        
        #endregion // Cleanup
        
        #region InvalidateCollections
        
        /// <summary>
        /// Empty because this type holds no child collections, so recursive, keepPrivateData and
        /// invalidationType have no effect here.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData,
            InvalidationType invalidationType)
        {
        }
        
        #endregion // InvalidateCollections

        #region FreeChildUnchangedLazyProperties()
        
        protected override void FreeChildUnchangedLazyProperties()
        {
        }
        
        #endregion // FreeChildUnchangedLazyProperties()

        #region OnChildObjectAdded()
        
        /// <summary>
        /// The child type is unwrapped from the notification and nothing follows, so an insert
        /// notification leaves this object unchanged.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            var childObjectType = notification.ObjectTypePacket.Unwrap();
        }
        
        #endregion // OnChildObjectAdded

        #region OnChildObjectsInBulkAdded()
        
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }
        
        #endregion // OnChildObjectsInBulkAdded

        #region AddChildObject()

        /// <summary>
        /// Returns false for every input, so no object is taken as a child.
        /// dataObject.GetObjectType() is still called first, so a null dataObject throws a
        /// NullReferenceException before false is returned.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            var objType = dataObject.GetObjectType();

            return false;
        }
        
        #endregion // AddChildObject()

        #region PerformUpdate

        /// <summary>
        /// Returns false only when UpdateData fails for a valid object that is checked out or new.
        /// Invalid objects, and valid ones that are neither checked out nor new, are skipped and
        /// report true. Example: IsValid true, IsCheckedout false, IsNew true, UpdateData false
        /// gives false; IsValid false gives true without calling UpdateData. recursive is not
        /// consulted.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion // PerformUpdate

        #region IsMyParent
        
        /// <summary>
        /// A null parentObject counts as a match. Otherwise the parent's Id is compared with the
        /// IDCombAuthObj value read from RawData for the given user, so the answer can depend on
        /// which user is asking.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
                return true;

            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDCombAuthObj))
            {
                return true;
            }

            return false;
        }
        
        #endregion // IsMyParent

        #region OnObjectParentChanged

        /// <summary>
        /// Reads the parent id as the given user sees it and passes it to ApplyParentChanges. The
        /// IDCombAuthObj setter calls this with CurrentUser only after storing the new value, so
        /// the new id is the one applied.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDCombAuthObj));
        }

        #endregion // OnObjectParentChanged

        #region LoadDataFromBulk()

        /// <summary>
        /// Empty: no bulk data is taken into this object.
        /// </summary>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor,
            Objects.Bulk.BulkLoadData> bulkData)
        {
        }
        #endregion // LoadDataFromBulk

        #endregion // Internal Methods

        #region Public Properties

        #region History
        
        /// <summary>
        /// The history factory for this SsoManualUserPropertyValue object.
        /// </summary>
        public SsoManualUserPropertyValueHistories History
        {
            get
            {
                // Each read builds a new history collection from the factory, bound to this object
                // and its repository.
                return Repository.Factory.CreateSsoManualUserPropertyValueHistories(Repository, this);
            }
        }
        #endregion // History
        #region SsoPropertyDefinitionID
        #region Property Description
        /// <summary>
        /// The get accessor returns the identifier of the SSO property definition this instance references. The set accessor sets the property.
        /// </summary>
        #endregion
        public ObjectId SsoPropertyDefinitionID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDSsoPropertyDefinition);
            }
            // The setter is internal. Outside the assembly the definition is changed through
            // SsoPropertyDefinition, which validates the object before storing its id.
            internal set
            {
                SetValue(ObjectType.Properties.IDSsoPropertyDefinition, value);
            }
        }
        #endregion
        #region SsoPropertyDefinition
        #region Property Description
        /// <summary>
        /// The get accessor returns the SSO property definition this instance references. The set accessor sets the property.
        /// </summary>
        #endregion
        public SsoPropertyDefinition SsoPropertyDefinition
        {
            get
            {
                // Throws EmptyMemberPropertyException when no definition id is stored (null or
                // empty). Otherwise the id is resolved through SsoPropertyDefinitions.GetOrSelect.
                var relatedObjectId = GetValue<ObjectId>(ObjectType.Properties.IDSsoPropertyDefinition);
                if (ObjectId.IsNullOrEmpty(relatedObjectId)) throw new EmptyMemberPropertyException(this.GetType(), ObjectType, Id, "SsoPropertyDefinition");
                return SsoPropertyDefinitions.GetOrSelect(Repository, relatedObjectId);
            }
            set
            {
                // Validation runs before value.Id is read, and only the id is stored, not the
                // object itself.
                ValidateObjectPropertyValue(ObjectType.Properties.IDSsoPropertyDefinition, value, "SsoPropertyDefinition");
                SetValue(ObjectType.Properties.IDSsoPropertyDefinition, value.Id);
            }
        }
        #endregion
        #region IDCombAuthObj
        #region Property Description
        /// <summary>
        /// The get accessor returns the identifier of the combined authorization object this instance references. The set accessor sets the property.
        /// </summary>
        #endregion
        public ObjectId IDCombAuthObj
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDCombAuthObj);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IDCombAuthObj, value, "IDCombAuthObj");
                SetValue(ObjectType.Properties.IDCombAuthObj, value);
                // Must come after SetValue: the parent-change handling reads IDCombAuthObj back
                // from RawData, so changing this id moves the object under another parent.
                OnObjectParentChanged(CurrentUser);
            }
        }
        #endregion
        #region CombAuthObj
        #region Property Description
        /// <summary>
        /// The get accessor returns the combined authorization object this instance references. There is no set accessor. Setting the combined authorization object reference must be done through the IDCombAuthObj property.
        /// </summary>
        #endregion
        public SsoManualUser CombAuthObj
        {
            get
            {
                // Unlike SsoPropertyDefinition, this getter does not check for an empty id;
                // whatever is stored is passed to SsoManualUsers.GetOrSelect.
                return SsoManualUsers.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDCombAuthObj));
            }
        }
        #endregion
        #region StringValue
        /// <summary>
        /// Gets or sets the string value.
        /// </summary>
        public string StringValue
        {
            get
            {
                return GetValue<String>(ObjectType.Properties.StringValue);
            }
            // Each value setter validates against its descriptor before storing. Unlike
            // IDCombAuthObj, no parent-change handling follows.
            set
            {
                ValidatePropertyValue(ObjectType.Properties.StringValue, value, "StringValue");
                SetValue(ObjectType.Properties.StringValue, value);
            }
        }
        #endregion // StringValue
        #region XmlValue
        /// <summary>
        /// Gets or sets the XML value.
        /// </summary>
        public string XmlValue
        {
            get
            {
                return GetValue<String>(ObjectType.Properties.XmlValue);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.XmlValue, value, "XmlValue");
                SetValue(ObjectType.Properties.XmlValue, value);
            }
        }
        #endregion // XmlValue
        #region BinaryValue
        /// <summary>
        /// Gets or sets the binary value.
        /// </summary>
        public byte[] BinaryValue
        {
            get
            {
                return GetValue<Byte[]>(ObjectType.Properties.BinaryValue);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.BinaryValue, value, "BinaryValue");
                SetValue(ObjectType.Properties.BinaryValue, value);
            }
        }
        #endregion // BinaryValue
        
        #endregion // Public Properties
    
        #region Private Methods
        
        #region InitializeDefaultValues()
        
        /// <summary>
        /// Puts no default values into data, so a new object starts with whatever the base
        /// initialisation provides.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
        }
        
        #endregion // InitializeDefaultValues()
        
        #endregion // Private Methods
    
    }
}
