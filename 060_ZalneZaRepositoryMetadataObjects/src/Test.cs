using System;
using System.Collections;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Test is the Object Model class which represents a test object with meta-properties of different types and a history object type <see cref="TestHistory" />.
	/// </summary>
	public class Test : DataObjectBase
	{
		/// <summary>
		/// An ObjectDescriptor of the Test object type.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.Test ObjectType = ObjectDescriptors.Test;

		/// <summary>
		/// Initialises a new instance of <see cref="Test"/>.
		/// </summary>
		protected internal Test()
		{
		}

		/// <summary>
		/// Gets a string that identifies the object.
		/// </summary>
		public override string IdentificationName
		{
			// The identification name is the Name property, so it changes whenever Name is set.
			get
			{
				return GetValue<string>(ObjectType.Properties.Name);
			}
		}

		/// <summary>
		/// Gets the object type descriptor.
		/// </summary>
		/// <returns><see cref="ObjectDescriptor"/> containing information abound the object type.</returns>
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		internal override int InitialCapacity
		{
			// Capacities used by the base class when sizing the raw data store, for full and lazy
			// loading respectively.
			get { return 15; }
		}

		internal override int InitialLazyCapacity
		{
			get { return 4; }
		}

		internal override void Cleanup()
		{
			// Cleanup only invalidates the raw data; Test has no child collections to release.
			RawData.Invalidate();
		}

		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
		}

		/// <summary>
		/// Test has no child object types, so notifications about added children only unwrap the
		/// type packet and change no state.
		/// </summary>
		internal override void OnChildObjectAdded(Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
		{
			Contracts.DataContracts.ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

		/// <summary>
		/// Always returns false because no child object can be attached to a Test.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			var dummy = dataObject.GetObjectType();
			return false;
		}

		/// <summary>
		/// Only a valid object that is new or checked out is written; all other states count as
		/// successfully updated, and false is returned only when UpdateData fails.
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

		/// <summary>
		/// A Test is a root object: it belongs only where the parent is null, for any user.
		/// </summary>
		internal override bool IsMyParent(Contracts.DataContracts.UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null)
			{
				return true;
			}
			return false;
		}

		internal override void OnObjectParentChanged(Contracts.DataContracts.UserDescriptor user)
		{
		}

		internal override void LoadDataFromBulk(System.Collections.Generic.Dictionary<ObjectDescriptor, Objects.Bulk.BulkLoadData> bulkData)
		{
		}

		/// <summary>
		/// Gets the history objects collection representing all revisions of the <see cref="Test"/> object.
		/// </summary>
		public TestHistories History
		{
			// Each access asks the factory for a history collection, so callers should keep the
			// result instead of reading this property repeatedly.
			get
			{
				return Repository.Factory.CreateTestHistories(Repository, this);
			}
		}

		/// <summary>
		/// Gets or sets the name of the test object.
		/// </summary>
		public string Name
		{
			get
			{
				return GetValue<string>(ObjectType.Properties.Name);
			}
			set
			{
				// Each setter validates against the property descriptor before storing, so an
				// invalid value leaves the stored value unchanged if validation throws.
				ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
				SetValue(ObjectType.Properties.Name, value);
			}
		}

		/// <summary>
		/// Gets or sets the description of the test object.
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
		/// Gets or sets the value of the <see cref="System.Int32"/> meta-property.
		/// </summary>
		public int Int1
		{
			get
			{
				return GetValue<int>(ObjectType.Properties.Int1);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Int1, value, "Int1");
				SetValue(ObjectType.Properties.Int1, value);
			}
		}

		/// <summary>
		/// Gets or sets the value of the nullable <see cref="System.Int32"/> meta-property.
		/// </summary>
		public int? Int2
		{
			get
			{
				return GetValue<int?>(ObjectType.Properties.Int2);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Int2, value, "Int2");
				SetValue(ObjectType.Properties.Int2, value);
			}
		}

		/// <summary>
		/// Gets or sets the value of the <see cref="System.Double"/> meta-property.
		/// </summary>
		public double Float1
		{
			get
			{
				return GetValue<double>(ObjectType.Properties.Float1);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Float1, value, "Float1");
				SetValue(ObjectType.Properties.Float1, value);
			}
		}

		/// <summary>
		/// Gets or sets the value of the nullable <see cref="System.Double"/> meta-property.
		/// </summary>
		public double? Float2
		{
			get
			{
				return GetValue<double?>(ObjectType.Properties.Float2);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Float2, value, "Float2");
				SetValue(ObjectType.Properties.Float2, value);
			}
		}

		/// <summary>
		/// Gets or sets the value of the <see cref="System.Boolean"/> meta-property.
		/// </summary>
		public bool Bit1
		{
			get
			{
				return GetValue<bool>(ObjectType.Properties.Bit1);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Bit1, value, "Bit1");
				SetValue(ObjectType.Properties.Bit1, value);
			}
		}

		/// <summary>
		/// Gets or sets the value of the nullable <see cref="System.Boolean"/> meta-property.
		/// </summary>
		public bool? Bit2
		{
			get
			{
				return GetValue<bool?>(ObjectType.Properties.Bit2);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Bit2, value, "Bit2");
				SetValue(ObjectType.Properties.Bit2, value);
			}
		}

		/// <summary>
		/// Gets or sets the value of the <see cref="System.DateTime"/> meta-property.
		/// </summary>
		public DateTime Date1
		{
			get
			{
				return GetValue<DateTime>(ObjectType.Properties.Date1);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Date1, value, "Date1");
				SetValue(ObjectType.Properties.Date1, value);
			}
		}

		/// <summary>
		/// Gets or sets the value of the nullable <see cref="System.DateTime"/> meta-property.
		/// </summary>
		public DateTime? Date2
		{
			get
			{
				return GetValue<DateTime?>(ObjectType.Properties.Date2);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Date2, value, "Date2");
				SetValue(ObjectType.Properties.Date2, value);
			}
		}

		/// <summary>
		/// Gets or sets the value of the <see cref="System.String"/> meta-property.
		/// </summary>
		public string String1
		{
			get
			{
				return GetValue<string>(ObjectType.Properties.String1);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.String1, value, "String1");
				SetValue(ObjectType.Properties.String1, value);
			}
		}

		/// <summary>
		/// Gets or sets the value of the <see cref="System.String"/> meta-property.
		/// </summary>
		public string String2
		{
			get
			{
				return GetValue<string>(ObjectType.Properties.String2);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.String2, value, "String2");
				SetValue(ObjectType.Properties.String2, value);
			}
		}

		/// <summary>
		/// Gets or sets the value of the <see cref="ObjectId"/> meta-property.
		/// </summary>
		public ObjectId Guid1
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.Guid1);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Guid1, value, "Guid1");
				SetValue(ObjectType.Properties.Guid1, value);
			}
		}

		/// <summary>
		/// Gets or sets the value of the <see cref="ObjectId"/> meta-property.
		/// </summary>
		public ObjectId Guid2
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.Guid2);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Guid2, value, "Guid2");
				SetValue(ObjectType.Properties.Guid2, value);
			}
		}

		/// <summary>
		/// Gets or sets the value of the lazy <see cref="System.String"/> meta-property.
		/// </summary>
		public string Text1
		{
			get
			{
				return GetValue<string>(ObjectType.Properties.Text1);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Text1, value, "Text1");
				SetValue(ObjectType.Properties.Text1, value);
			}
		}

		/// <summary>
		/// Gets or sets the value of the lazy <see cref="System.String"/> meta-property.
		/// </summary>
		public string Text2
		{
			get
			{
				return GetValue<string>(ObjectType.Properties.Text2);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Text2, value, "Text2");
				SetValue(ObjectType.Properties.Text2, value);
			}
		}

		/// <summary>
		/// Gets or sets the value of the lazy binary meta-property.
		/// </summary>
		public byte[] Binary1
		{
			get
			{
				return GetValue<byte[]>(ObjectType.Properties.Binary1);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Binary1, value, "Binary1");
				SetValue(ObjectType.Properties.Binary1, value);
			}
		}

		/// <summary>
		/// Gets or sets the value of the lazy binary meta-property.
		/// </summary>
		public byte[] Binary2
		{
			get
			{
				return GetValue<byte[]>(ObjectType.Properties.Binary2);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Binary2, value, "Binary2");
				SetValue(ObjectType.Properties.Binary2, value);
			}
		}

		/// <summary>
		/// Only the non-nullable properties and String1 get defaults; the remaining properties keep
		/// whatever the data row already holds.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data) 
		{
			data[ObjectType.Properties.Name.Index] = String.Empty;
			data[ObjectType.Properties.Int1.Index] = 0;
			data[ObjectType.Properties.Float1.Index] = 0.0;
			data[ObjectType.Properties.Bit1.Index] = false;
			// Date1 defaults to the local creation time, not to a fixed value.
			data[ObjectType.Properties.Date1.Index] = DateTime.Now;
			data[ObjectType.Properties.String1.Index] = String.Empty;
		}
	}
}
