#region Using

using System;
using System.Collections;
using System.Collections.Generic;

using ZalneZa.Common;
using ZalneZa.Log;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents <see cref="ApplicationBookingType"/> object of the repository
	/// </summary> 
	public class ApplicationBookingType : DataObjectBase
	{
		#region Declarations, Constructor, Access

		/// <summary>
		/// <see cref="ApplicationBookingType"/> access according to the model
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ApplicationBookingType ObjectType = ObjectDescriptors.ApplicationBookingType;

		/// <summary>
		/// Protected constructor of ApplicationBookingType.
		/// Do not use this constructor.
		/// </summary>
		protected internal ApplicationBookingType() 
		{
		}

        #endregion


        #region Overriden and generated members

        

		/// <summary>
		/// The identification name is the Name property, so name lookups and identification read
		/// the same stored value.
		/// </summary>
		public override string IdentificationName
		{
			get
			{
				return GetValue<string>(ObjectType.Properties.Name);
			}
		}

		public override ObjectDescriptor GetObjectType()
		{
			return ApplicationBookingType.ObjectType;
		}

		/// <summary>
		/// Starting size for this object's internal storage; the type has only a few properties.
		/// </summary>
		internal override int InitialCapacity
		{
			get { return 4; }
		}

		#endregion

		#region Cleaning

		/// <summary>
		/// Only the raw property data is dropped; this type owns no child collections to release.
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

		#endregion

		#region Modification events - notifications

		/// <summary>
		/// The unwrapped type is not used, so inserted children never change this object.
		/// </summary>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			var newObjectType = notification.ObjectTypePacket.Unwrap();
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

		/// <summary>
		/// This type accepts no children: the result is false for every object type.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			ObjectDescriptor objType = dataObject.GetObjectType();

			return false;
		}

		#endregion

		#region Updates

		/// <summary>
		/// Only a valid object that is checked out or new writes its data; any other state counts
		/// as success.
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			// If the object is valid, save poperties
			if (IsValid)
			{
				// If the object has been checked out or it is a new ...
				if (IsCheckedout || IsNew)
				{
					// ... store poperties.
					if (!UpdateData(throwException, immediateCheckin))
					{
						// A failed write stops the update and is reported as false, unless
						// UpdateData throws first because throwException is set.
						return false;
					}
				}
			}

			return true;
		}

		#endregion

		#region Managing the object itself

		/// <summary>
		/// Only a missing parent counts as this object's parent, so the type is treated as top
		/// level.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
            if (parentObject == null)
            {
                return true;
            }

			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
		}
        #endregion
        #region Bulk loading

        /// <summary>
        /// Nothing is loaded from bulk data because the type has no child collections.
        /// </summary>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
	{
		}

        #endregion


        #region Property get & set methods
                /// <summary>
                /// Methods for dealing with the <see cref="ApplicationBookingType.Name"/> property", with bounding mode RawData
                /// </summary>
                public string Name
                {
                    get
                    {
                          // Reads go through the property descriptor, so the stored value is typed
                          // by the model rather than by this class.
                          return GetValue<string>(ObjectType.Properties.Name);
                    }
                    set
                    {
                        // The value is validated against the model definition before it is stored,
                        // so an invalid value is never written.
                        ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");

                        SetValue(ObjectType.Properties.Name, value);
                    }
                }

                /// <summary>
                /// Methods for dealing with the <see cref="ApplicationBookingType.Description"/> property", with bounding mode RawData
                /// </summary>
                public string Description
                {
                    get
                    {
                          return GetValue<string>(ObjectType.Properties.Description);
                    }
                    set
                    {
                        ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");

                        SetValue(ObjectType.Properties.Description, value);
                    }
                }
        /// <summary>
        /// Methods for dealing with the <see cref="ApplicationBookingType.Enum"/> property", with bounding mode RawData
        /// </summary>
        public int Enum
        {
            get
            {
                return GetValue<int>(ObjectType.Properties.Enum);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Enum, value, "Enum");

                SetValue(ObjectType.Properties.Enum, value);
            }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Initializes a data for new <see cref="ApplicationBookingType"/> object in a specified container
        /// </summary>
        /// <param name="data">An <see cref="ArrayList"/> object consisting <see cref="ApplicationBookingType"/> new object values</param>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // New objects start with an empty name and zero for Enum; Description is not given a
            // default.
            data[ObjectType.Properties.Name.Index] = String.Empty;
            data[ObjectType.Properties.Enum.Index] = 0;
                }





        #endregion

	}

}
