/*
 * Data object for one property value of an SSO custom group. It holds a property definition id, a
 * parent id (IDCombAuthObj), and string, XML and binary values. The parent link goes through
 * IDCombAuthObj: IsMyParent compares against it, and changing it calls OnObjectParentChanged,
 * which passes the new id to ApplyParentChanges. The object has no child collections, so the
 * child, collection and bulk hooks do nothing, and AddChildObject never accepts a child. Values
 * are written through Validate*PropertyValue and SetValue, and PerformUpdate saves only a valid
 * object that is checked out or new.
 */
using System.Collections;
using System.Collections.Generic;

using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Exceptions;

using ZalneZa.Common;
using ZalneZa.Common.Validation;
using OR = ZalneZa.Repository.Common.Metadata.ObjectDescriptors;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// SSOロール(SSO)プロパティ値
    /// </summary>
    public class SsoCustomGroupPropertyValue : DataObjectBase
    {
        #region SsoCustomGroupPropertyValue definition

        #region Contructor

        protected internal SsoCustomGroupPropertyValue()
        {
        }

        #endregion

        #region SsoCustomGroupPropertyValue implementaion

        /// <summary>
        /// Returns the type of the object
        /// </summary>
        /// <returns>type</returns>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            get
            {
                return 3;
            }
        }

        internal override int InitialLazyCapacity
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Cleanup only invalidates RawData. There is no child state to release.
        /// </summary>
        internal override void Cleanup()
        {
            RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            var o = notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        /// <summary>
        /// Always returns false, so no object is ever accepted as a child of a property value.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            var dataObjectType = dataObject.GetObjectType();

            return false;
        }

        #region Update methods

        /// <summary>
        /// When the object is invalid, or neither checked out nor new, nothing is saved and true is
        /// returned. False comes only from UpdateData returning false.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if(IsValid && (IsCheckedout || IsNew))
            {
                if(!UpdateData(throwException, immediateCheckin))
                    return false;
            }
            return true;
            
        }

        #endregion
        
        #region ObjectParent implementation

        /// <summary>
        /// A null candidate parent always counts as this object's parent. Otherwise the candidate's
        /// Id must equal IDCombAuthObj as read for the given user.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
                return true;

            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDCombAuthObj))
                return true;
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Reads IDCombAuthObj as that user sees it, so the parent is applied from the current
            // stored value.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDCombAuthObj));
        }

        #endregion

        #region Bulk load

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }
        #endregion


        #endregion

        #endregion

        #region	Navigation properties


        /// <summary>
        /// Returns history (by Revision) of SsoCustomGroupPropertyValue.
        /// </summary>
        public SsoCustomGroupPropertyValueHistories History
        {
            get
            {
                // Each read creates a new history collection for this object.
                return Repository.Factory.CreateSsoCustomGroupPropertyValueHistories(Repository, this);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Shared descriptor. Every getter and setter below finds its field through
        /// ObjectType.Properties.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.SsoCustomGroupPropertyValue ObjectType = OR.SsoCustomGroupPropertyValue;

                
        #region 	SsoPropertyDefinitionID


        public ObjectId SsoPropertyDefinitionID
        {
            get
            {
                    return GetValue<ObjectId>(ObjectType.Properties.IDSsoPropertyDefinition);
            }
            // Only code in this assembly can set this, and the setter skips the validation step
            // that the public setters perform.
            internal set
            {
                SetValue<ObjectId>(ObjectType.Properties.IDSsoPropertyDefinition, value);
            }
        }
        #endregion
        #region 	SsoPropertyDefinition

        
        public SsoPropertyDefinition SsoPropertyDefinition
        {
            get
            {
                ObjectId objectId = GetValue<ObjectId>(ObjectType.Properties.IDSsoPropertyDefinition);
                // An empty definition id throws EmptyMemberPropertyException naming
                // "SsoPropertyDefinition" rather than returning null. A set id is resolved through
                // SsoPropertyDefinitions.GetOrSelect.
                if (ObjectId.IsNullOrEmpty(objectId))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "SsoPropertyDefinition");
                return SsoPropertyDefinitions.GetOrSelect(Repository, objectId);
            }

            set
            {
                // The object is validated first, and only its Id is stored. The navigation getter
                // looks the object up again on each read.
                ValidateObjectPropertyValue(ObjectType.Properties.IDSsoPropertyDefinition, value, "SsoPropertyDefinition");

                SetValue<ObjectId>(ObjectType.Properties.IDSsoPropertyDefinition, value.Id);
            }
        }
        #endregion
        #region 	IDCombAuthObj


        public ObjectId IDCombAuthObj
        {
            get
            {
                    return GetValue<ObjectId>(ObjectType.Properties.IDCombAuthObj);
            }
            set
            {
                // The value is validated, stored, and then announced as a parent change. The
                // stored value must be set before OnObjectParentChanged, because that method reads
                // IDCombAuthObj back from RawData.
                ValidatePropertyValue(ObjectType.Properties.IDCombAuthObj, value, "IDCombAuthObj");

                SetValue<ObjectId>(ObjectType.Properties.IDCombAuthObj, value);
                OnObjectParentChanged(CurrentUser);
            }
        }
        #endregion
        #region 	CombAuthObj
        
        public SsoCustomGroup CombAuthObj
        {
            get
            {
                // There is no setter; the parent changes only through IDCombAuthObj. Unlike
                // SsoPropertyDefinition, this getter passes the id to GetOrSelect without first
                // checking for empty.
                return SsoCustomGroups.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDCombAuthObj));
            }
        }
        #endregion
        #region 	StringValue


        public string StringValue
        {
            get
            {
                    return GetValue<string>(ObjectType.Properties.StringValue);
            }
            set
            {
                // Each value setter validates against its property descriptor before SetValue, so
                // a value the validator rejects is never stored.
                ValidatePropertyValue(ObjectType.Properties.StringValue, value, "StringValue");

                SetValue<string>(ObjectType.Properties.StringValue, value);
            }
        }
        #endregion
        #region 	XmlValue


        public string XmlValue
        {
            get
            {
                    return GetValue<string>(ObjectType.Properties.XmlValue);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.XmlValue, value, "XmlValue");

                SetValue<string>(ObjectType.Properties.XmlValue, value);
            }
        }
        #endregion
        #region 	BinaryValue


        public byte[] BinaryValue
        {
            get
            {
                    return GetValue<byte[]>(ObjectType.Properties.BinaryValue);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.BinaryValue, value, "BinaryValue");

                SetValue<byte[]>(ObjectType.Properties.BinaryValue, value);
            }
        }
        #endregion

        #endregion

        #region Default values

        /// <summary>
        /// No defaults are written into a new object's data row.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
        }

        #endregion
    }
}
