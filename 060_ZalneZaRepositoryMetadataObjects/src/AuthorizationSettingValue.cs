/*
 * Holds one authorization setting value: a reference to a setting, a reference to an authorization
 * object and a string value. All three are read and written through the base class's GetValue and
 * SetValue, keyed by this type's descriptor properties. The reference properties store only ids;
 * the object-returning properties resolve the id on each read through the referenced type's
 * GetOrSelect and throw when the id is empty. The object takes no child objects, and PerformUpdate
 * sends data only for valid objects that are new or checked out.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using ZalneZa.Common;

using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represent a single AuthorizationSettingValue object.
    /// </summary>
    public class AuthorizationSettingValue : DataObjectBase
    {
		/// <summary>
		/// Descriptor of AuthorizationSettingValue class type.
		/// </summary>
        public static readonly Common.Metadata.Generated.ObjectDescriptorClasses.AuthorizationSettingValue ObjectType = Common.Metadata.ObjectDescriptors.AuthorizationSettingValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthorizationSettingValue"/> class.
        /// </summary>
        protected internal AuthorizationSettingValue()
        { }


        /// <summary>
        /// Gets descriptor of this object.
        /// </summary>
        public override Common.Metadata.ObjectDescriptor GetObjectType()
        {
            // The static descriptor is returned, so every instance reports the same object type.
            return ObjectType;
        }

        #region Construction

        internal override int InitialCapacity
        {
            get { return 4; }
        }

        #endregion




        #region Lifetime

        internal override void Cleanup()
        {
            // Only the raw property data is invalidated, because the collection invalidation
            // override below does nothing for this type.
            RawData.Invalidate();

        }



        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {



        }

        #endregion




        #region Events

        protected override void FreeChildUnchangedLazyProperties()
        {



        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);

        }

        internal override void OnChildObjectsInBulkAdded(Common.Metadata.ObjectDescriptor childObjectType)
        {


        }

        #endregion





        #region CheckIn/CheckOut/Update/Add

        /// <summary>
        /// No child object is accepted: false is returned for any data object, whatever its type.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            Common.Metadata.ObjectDescriptor newObjectType = dataObject.GetObjectType();





            return false;
        }


        /// <summary>
        /// Data is sent only when the object is valid and either new or checked out; in every other
        /// case nothing is written and true is returned. False comes back only when UpdateData
        /// returns false.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (this.UpdateData(throwException: throwException, immediateCheckin: immediateCheckin) == false)
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Only a null parent counts as this object's parent; any other object gives false.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if(parentObject == null )
            {
                return true;
            }



			return false;



        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {


        }
        #endregion




        #region Bulk Load Data Handler

        internal override void LoadDataFromBulk(Dictionary<Common.Metadata.ObjectDescriptor, BulkLoadData> bulkData)
		{



		}


		#endregion






        #region Object ToString
        #endregion



        #region Members

		/// <summary>
		/// Gets the history data of this AuthorizationSettingValue.
		/// </summary>
        public AuthorizationSettingValueHistories History
        {
            get
            {
                // Each read asks the factory again with this repository and this object as parent,
                // and the result is not stored on this object.
                return this.Repository.Factory.CreateAuthorizationSettingValueHistories(this.Repository, this);
            }
        }





        #region SettingID



		/// <summary>
		/// Gets the SettingID member.
		/// </summary>
		public ZalneZa.Common.ObjectId SettingID
		{
            get { return GetValue<ObjectId>(ObjectType.Properties.IDSetting); }
			// The internal setter writes the id directly, without the validation that the Setting
			// setter applies.
			internal set { SetValue(ObjectType.Properties.IDSetting, value); }
		}

		/// <summary>
		/// Gets the Setting object referenced by the SettingID property.
		/// </summary>
		/// <exception cref="RepositoryException">Value of the SettingID member was not specified.</exception>
		public Setting Setting
		{
			get
			{
				// Only the id is stored, so the Setting is resolved from it again on every read.
				ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDSetting);
				if (ObjectId.IsNullOrEmpty(id))
				{
					// An unset reference throws rather than returning null, so callers that may
					// see an empty id should check SettingID first.
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Setting");
				}
				else
				{
					return Settings.GetOrSelect(Repository, id);
				}
			}
			set
			{
				// Validation runs before the id is read from value and stored; only the id is
				// kept, not the object itself.
				ValidateObjectPropertyValue(ObjectType.Properties.IDSetting, value, "Setting");
				SetValue(ObjectType.Properties.IDSetting, value.Id);
			}
		}



        #endregion




        #region AuthorizationObjectID



		/// <summary>
		/// Gets the AuthorizationObjectID member.
		/// </summary>
		public ZalneZa.Common.ObjectId AuthorizationObjectID
		{
            get { return GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject); }
			internal set { SetValue(ObjectType.Properties.IDAuthorizationObject, value); }
		}

		/// <summary>
		/// Gets the AuthorizationObject object referenced by the AuthorizationObjectID property.
		/// </summary>
		/// <exception cref="RepositoryException">Value of the AuthorizationObjectID member was not specified.</exception>
		public AuthorizationObject AuthorizationObject
		{
			// Works like Setting: an empty id throws, and any other id is resolved through
			// AuthorizationObjects.GetOrSelect on each read.
			get
			{
				ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);
				if (ObjectId.IsNullOrEmpty(id))
				{
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "AuthorizationObject");
				}
				else
				{
					return AuthorizationObjects.GetOrSelect(Repository, id);
				}
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
				SetValue(ObjectType.Properties.IDAuthorizationObject, value.Id);
			}
		}



        #endregion




        #region Value



		/// <summary>
		/// Gets or sets the Value member.
		/// </summary>
        public string Value
		{
            get { return GetValue<string>(ObjectType.Properties.Value); }
			set
			{
                // The string is checked against the Value property's rules before it is stored.
                ValidatePropertyValue(ObjectType.Properties.Value, value, "Value");
                SetValue(ObjectType.Properties.Value, value);
			}
		}



        #endregion


		#region Default values

		/// <summary>
		/// No default values are written into the initial data row for this type.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
		{
		}

		#endregion

        #endregion
    }
}
