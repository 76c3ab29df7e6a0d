using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Web;

using ZalneZa.Common;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Security;
using ZalneZa.Common.Validation;

using ZalneZa.Log;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;

using ZalneZa.Repository.Metadata.Objects.View;


using MSize = System.Drawing.Size;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Data class for SsoGlobalPropertyValue The SSO Global Property Value table associates a property definition with a value.  The property value must be stored as a simple type.  The value will be stored in one of the three columns:  String, XML, or binary.
	/// </summary>
	public class SsoGlobalPropertyValue : DataObjectBase
	{
		#region static properties
     	/// <summary>
        /// Gets the object descriptor for SsoGlobalPropertyValue
		/// </summary>
		/// <remarks>
		/// The ObjectDescriptor propvides a generic way to interact with metadata.
		/// </remarks>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.SsoGlobalPropertyValue ObjectType = ZalneZa.Repository.Common.Metadata.ObjectDescriptors.SsoGlobalPropertyValue;
		#endregion


		#region constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="SsoGlobalPropertyValue" /> class.
		/// </summary>
		protected internal SsoGlobalPropertyValue()
		{
		}
		#endregion

		/// <summary>
		/// GetObjectType method
		/// </summary>
		/// <returns>Type of SsoGlobalPropertyValue</returns>
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		#region abstract methods
		internal override int InitialCapacity
		{
			// Initial capacity 3 and lazy capacity 2 are the sizes for this object's property
			// storage.
			get { return 3; }
		}

		internal override int InitialLazyCapacity
		{
			get { return 2; }
		}

		internal override void Cleanup()
		{
			RawData.Invalidate();
		}

		/// <summary>
		/// There are no child collections to invalidate.
		/// </summary>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
		}

		protected override void FreeChildUnchangedLazyProperties()
		{

		}

		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			// The notification is only unwrapped; the object has no child collections to update.
			ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			dataObject.GetObjectType();
			// Always false: this object never accepts child objects.
			return false;
		}

		/// <summary>
		/// Only valid objects that are checked out or new are written. In every other case the call
		/// returns true without writing, and it returns false only when UpdateData fails.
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

		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// An object is treated as its own parent's only when the candidate parent is null,
			// meaning it has no parent object.
			if (parentObject == null)
			{
				return true;
			}
			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
		}

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

		#endregion

		#region public properties
		/// <summary>
		/// Gets the history of the object
		/// </summary>
		/// <value>Object <see cref="SsoGlobalPropertyValueHistories"/></value>
		public SsoGlobalPropertyValueHistories History
		{
			// A new history collection is created on every access.
			get { return Repository.Factory.CreateSsoGlobalPropertyValueHistories(Repository, this); }
		}


        /// <summary>
        /// Gets or sets raw value for IDSsoPropertyDefinition object property.
        /// </summary>
        /// <remarks>This property is for performance reasons, it does not need to retrieve referenced object data. Because SsoGlobalPropertyValue can not be in reference to itself, it is allowed to directly set this property.</remarks>
        public ObjectId SsoPropertyDefinitionID
        {
			// Reads the raw id without loading the referenced definition.
			get { return GetValue<ObjectId>(ObjectType.Properties.IDSsoPropertyDefinition); }
			internal set { SetValue<ObjectId>(ObjectType.Properties.IDSsoPropertyDefinition, value); }
        }

		/// <summary>
		/// Gets or sets reference to SsoPropertyDefinition object.
		/// </summary>
		public SsoPropertyDefinition SsoPropertyDefinition
		{
			get
			{
				ObjectId objId = GetValue<ObjectId>(ObjectType.Properties.IDSsoPropertyDefinition);
				if (ObjectId.IsNullOrEmpty(objId))
				{
					// An empty reference throws rather than returning null, so callers need not
					// check for null.
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "SsoPropertyDefinition");
				}
				return SsoPropertyDefinitions.GetOrSelect(Repository, objId, true);
			}
			set
			{
                // The value is validated before the id is read, and the setter reads value.Id, so
                // the definition object must not be null.
                ValidateObjectPropertyValue(ObjectType.Properties.IDSsoPropertyDefinition, value, "SsoPropertyDefinition");
                SetValue<ObjectId>(ObjectType.Properties.IDSsoPropertyDefinition, value.Id);
			}
		}


		/// <summary>
		/// Gets or sets string value for StringValue.
		/// </summary>
		public string StringValue
		{
			get { return GetValue<string>(ObjectType.Properties.StringValue); }
			// Each setter validates against the property descriptor before storing the value.
			set { ValidatePropertyValue(ObjectType.Properties.StringValue, value, "StringValue"); SetValue<string>(ObjectType.Properties.StringValue, value); }
		}

		/// <summary>
		/// Gets or sets string value for XmlValue.
		/// </summary>
		public string XmlValue
		{
			get { return GetValue<string>(ObjectType.Properties.XmlValue); }
			set { ValidatePropertyValue(ObjectType.Properties.XmlValue, value, "XmlValue"); SetValue<string>(ObjectType.Properties.XmlValue, value); }
		}

		/// <summary>
		/// Gets or sets binary value for BinaryValue.
		/// </summary>
		public byte[] BinaryValue
		{
			get { return GetValue<byte[]>(ObjectType.Properties.BinaryValue); }
			set { ValidatePropertyValue(ObjectType.Properties.BinaryValue, value, "BinaryValue"); SetValue<byte[]>(ObjectType.Properties.BinaryValue, value); }
		}

		#endregion

		#region Initialize methods
		internal override void InitializeDefaultValues(ArrayList data)
		{
		}
		#endregion
	}
}
