/*
 * Object notification about a change to an SSO provider, with the provider id, an optional
 * descriptor and the collection change type.
 */
namespace ZalneZa.Repository.Contracts.DataContracts.Notifications
{
	using System;
	using System.Runtime.Serialization;

	using ZalneZa.Common;
	using ZalneZa.Common.Collections;

	[DataContract]
	public class SsoProviderNotification : ObjectNotification
	{
		public SsoProviderNotification(DateTime timeStamp)
			: base(timeStamp)
		{
		}

		[DataMember]
		public ObjectId Id { get; set; }

		[DataMember]
		public SsoProviderDescriptor Descriptor { get; set; }

		[DataMember]
		public CollectionChangeType Change { get; set; }

		public override string AsString()
		{
			// Without a descriptor only the id and the change are printed; otherwise the
			// descriptor's type id, group id and user id are added.
			if (Descriptor == null)
			{
				return string.Format("SsoProviderNotification: {0}, Id: {1}, Change: {2}", base.AsString(), Id, Change);
			}

			return string.Format(
				"SsoProviderNotification: {0}, Id: {1}, Descriptor: (Id:{2}; GroupId:{3}; UserId:{4}), Change: {5}",
				base.AsString(),
				Id,
				Descriptor.Type.Id,
				Descriptor.GroupId,
				Descriptor.UserId,
				Change);
		}
	}
}
