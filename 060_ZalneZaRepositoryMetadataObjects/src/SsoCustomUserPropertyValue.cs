/*
 * Stores one custom property value for an SsoCustomUser as a persistent repository object, held as
 * a string, XML or binary value and tied to an SsoPropertyDefinition by id. Value setters validate
 * before writing to the raw data, and relation getters turn the stored ids into objects through
 * the static GetOrSelect lookups of SsoPropertyDefinitions and SsoCustomUsers. The type holds no
 * child collections, so its child-related overrides do nothing or return false. Parenting depends
 * on IDCombAuthObj: setting it calls OnObjectParentChanged, which hands the stored id to
 * ApplyParentChanges, and IsMyParent compares a candidate parent's id with that same value.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using ZalneZa.Common;
    using ZalneZa.Common.Security;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Generated;
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    /// <summary>Represents a SsoCustomUserPropertyValue persistent object of the metadata repository.
	/// <para/>Represents a specific Custom Property value</summary>
	public class SsoCustomUserPropertyValue : DataObjectBase
    {
        /// <summary>Represents the type descriptor object of this object type in metadata repository.</summary>
        public static readonly ObjectDescriptorClasses.SsoCustomUserPropertyValue ObjectType = ObjectDescriptors.SsoCustomUserPropertyValue;

        #region Object constructor

        /// <summary>Initializes a new instance of <see cref="SsoCustomUserPropertyValue" /> class.</summary>
        protected internal SsoCustomUserPropertyValue()
        {
        }

        #endregion

        #region Object functions

        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        #endregion

        #region Lazy initialization

        internal override Int32 InitialCapacity
        {
            get
            {
                return 3;
            }
        }

        internal override Int32 InitialLazyCapacity
        {
            get
            {
                return 3;
            }
        }

        #endregion

        #region Handling Checkout

        /// <summary>
        /// Only the raw data is invalidated, because this type holds no child objects that would
        /// also need clearing.
        /// </summary>
        internal override void Cleanup()
        {
            RawData.Invalidate();
        }

        #endregion

        #region Changed data

        /// <summary>
        /// Left empty because there are no cached child collections; History builds a new
        /// collection on each read.
        /// </summary>
        internal override void InvalidateCollections(Boolean recursive, Boolean keepPrivateData, InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        #endregion

        #region Adding objects

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            ObjectDescriptor objectType = notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        /// <summary>
        /// Returns false for every object type, so no child is ever attached here.
        /// </summary>
        internal override Boolean AddChildObject(DataObjectBase dataObject, Boolean initializeCollection)
        {
            ObjectDescriptor objectType = dataObject.GetObjectType();

            return false;
        }

        /// <summary>
        /// The recursive flag is not used because there are no children to update.
        /// </summary>
        internal override Boolean PerformUpdate(Boolean recursive, Boolean throwException, Boolean immediateCheckin)
        {
            // Objects that are not valid are skipped and still report success.
            if (IsValid == true)
            {
                // A write happens only for a checked-out or new object; a valid object in neither
                // state returns true without calling UpdateData.
                if ((IsCheckedout == true) || (IsNew == true))
                {
                    if (UpdateData(throwException, immediateCheckin) == false)
                    {
                        // This is the only path that returns false, reached when UpdateData
                        // reports failure.
                        return false;
                    }
                }
            }

            return true;
        }

        #endregion

        #region Properties related to other objects

        /// <summary>Gets the History property value of the SsoCustomUserPropertyValue object.</summary>
        public SsoCustomUserPropertyValueHistories History
        {
            get
            {
                // Each read creates a new histories collection for this object, so callers that
                // use it repeatedly should keep the returned instance.
                return Repository.Factory.CreateSsoCustomUserPropertyValueHistories(Repository, this);
            }
        }

        /// <summary>Gets the SsoPropertyDefinitionID property value of the SsoCustomUserPropertyValue object.</summary>
        public ObjectId SsoPropertyDefinitionID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDSsoPropertyDefinition); }
            // This internal setter writes the id without the validation that the public
            // SsoPropertyDefinition setter performs.
            internal set { SetValue<ObjectId>(ObjectType.Properties.IDSsoPropertyDefinition, value); }
        }

        /// <summary>Gets the SsoPropertyDefinition property value of the SsoCustomUserPropertyValue object.</summary>
        public SsoPropertyDefinition SsoPropertyDefinition
        {
            get
            {
                ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDSsoPropertyDefinition);

                // An empty definition id throws instead of returning null; CombAuthObj does not
                // make this check.
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "SsoPropertyDefinition");
                }

                return SsoPropertyDefinitions.GetOrSelect(Repository, id);
            }
            set
            {
                // The whole object is validated against the id property first, and only then is
                // its Id stored.
                ValidateObjectPropertyValue(ObjectType.Properties.IDSsoPropertyDefinition, value, "SsoPropertyDefinition");
                SetValue<ObjectId>(ObjectType.Properties.IDSsoPropertyDefinition, value.Id);
            }
        }

        /// <summary>Gets the IDCombAuthObj property value of the SsoCustomUserPropertyValue object.</summary>
        public ObjectId IDCombAuthObj
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDCombAuthObj); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IDCombAuthObj, value, "IDCombAuthObj");

                SetValue<ObjectId>(ObjectType.Properties.IDCombAuthObj, value);
                // After the id changes, the parent change is applied for the current user, so the
                // object is moved under the new parent id.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>Gets the CombAuthObj property value of the SsoCustomUserPropertyValue object.</summary>
        public SsoCustomUser CombAuthObj
        {
            get
            {
                ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDCombAuthObj);
                // An empty id is not rejected here; it goes straight to the lookup, whose result
                // is returned as is.
                return SsoCustomUsers.GetOrSelect(Repository, id);
            }
        }

        #endregion

        #region Value properties

        /// <summary>Gets or sets the StringValue property value of the SsoCustomUserPropertyValue object.</summary>
        public String StringValue
        {
            get { return GetValue<String>(ObjectType.Properties.StringValue); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.StringValue, value, "StringValue");
                SetValue<String>(ObjectType.Properties.StringValue, value);
            }
        }

        /// <summary>Gets or sets the XmlValue property value of the SsoCustomUserPropertyValue object.</summary>
        public String XmlValue
        {
            get { return GetValue<String>(ObjectType.Properties.XmlValue); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.XmlValue, value, "XmlValue");
                SetValue<String>(ObjectType.Properties.XmlValue, value);
            }
        }

        /// <summary>Gets or sets the BinaryValue property value of the SsoCustomUserPropertyValue object.</summary>
        public Byte[] BinaryValue
        {
            get { return GetValue<Byte[]>(ObjectType.Properties.BinaryValue); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.BinaryValue, value, "BinaryValue");
                SetValue<Byte[]>(ObjectType.Properties.BinaryValue, value);
            }
        }

        #endregion

        #region Data loading

        /// <summary>
        /// No related data is taken from bulk loads, since the type owns no child collections.
        /// </summary>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

        /// <summary>
        /// No defaults are set, so values not loaded keep whatever the raw data holds.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
        }

        /// <summary>
        /// Decides membership of a parent's collection by matching the parent's id with
        /// IDCombAuthObj as seen by the given user.
        /// </summary>
        internal override Boolean IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
            {
                // A null parent matches any instance, so an unparented query accepts every object
                // of this type.
                return true;
            }

            // For example, a parent with id X and a stored IDCombAuthObj of X gives true, while
            // any other id gives false.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDCombAuthObj))
            {
                return true;
            }

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // The parent id is read in the given user's view, so pending changes by that user are
            // applied.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDCombAuthObj));
        }

        #endregion
    }
}
