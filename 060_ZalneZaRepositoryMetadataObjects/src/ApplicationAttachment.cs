/*
 * Holds one attachment record whose values live in RawData under the ApplicationAttachment
 * descriptor and are exposed through validated typed properties. The record can sit under an
 * application object or under a booking store. IsMyParent accepts either id, but re-parenting
 * follows only the booking store id, so only that setter reports a parent change.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System.Collections;
	using ZalneZa.Common;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Contracts.DataContracts;

	/// <summary>
	/// A definition attached to an application object or to an application booking store.
	/// </summary>
	public class ApplicationAttachment : DataObjectBase
	{
		protected internal ApplicationAttachment()
		{
		}

		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		internal override int InitialCapacity
		{
			get { return 5; }
		}

		/// <summary>
		/// The parent is the application object or the booking store the attachment points at.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent always matches. Otherwise the parent's Id must equal either of the two
			// stored ids, read for the given user.
			return parentObject == null
				|| parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDApplicationObject)
				|| parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDApplicationBookingStore);
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// Only the booking store id is handed to ApplyParentChanges, so moving the attachment
			// is tracked through that property alone.
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDApplicationBookingStore));
		}

		internal override void InitializeDefaultValues(ArrayList data)
		{
			// New records start with an empty Definition rather than null. The slot is found by
			// the property's Index in the value list.
			data[ObjectType.Properties.Definition.Index] = string.Empty;
		}

		public ApplicationAttachmentHistories History
		{
			// Nothing is cached here: every read asks the factory again for a history object bound
			// to this attachment.
			get { return Repository.Factory.CreateApplicationAttachmentHistories(Repository, this); }
		}

		public ObjectId IDApplicationObject
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDApplicationObject); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IDApplicationObject, value, "IDApplicationObject");
				SetValue(ObjectType.Properties.IDApplicationObject, value);
			}
		}

		public string Description
		{
			get { return GetValue<string>(ObjectType.Properties.Description); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
				SetValue(ObjectType.Properties.Description, value);
			}
		}

		public string Definition
		{
			get { return GetValue<string>(ObjectType.Properties.Definition); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Definition, value, "Definition");
				SetValue(ObjectType.Properties.Definition, value);
			}
		}

		public ObjectId IDApplicationBookingStore
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDApplicationBookingStore); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IDApplicationBookingStore, value, "IDApplicationBookingStore");
				SetValue(ObjectType.Properties.IDApplicationBookingStore, value);
				// This runs after the value is stored, so the parent change reads the new id from
				// RawData.
				OnObjectParentChanged(CurrentUser);
			}
		}

		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ApplicationAttachment ObjectType = ObjectDescriptors.ApplicationAttachment;
	}
}
