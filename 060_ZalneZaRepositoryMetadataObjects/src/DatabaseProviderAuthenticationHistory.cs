/*
 * Shows one past version of a DatabaseProviderAuthentication as read-only properties. Each getter
 * first calls OnAccess and then reads its field from RawData. It uses the same property
 * descriptors as the live object, so each value is read from the position the live object writes.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects 
{
	/// <summary>
	/// One stored version of a DatabaseProviderAuthentication.
	/// </summary>
	public class DatabaseProviderAuthenticationHistory : HistoryBase
	{
        internal DatabaseProviderAuthenticationHistory(DataObjectBase parent)
            : base(parent)
		{
		}

        public ObjectId IDDatabaseProvider
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.DatabaseProviderAuthentication.Properties.IDDatabaseProvider);
			}
		}

        public ObjectId IDDatabaseAuthenticationType
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.DatabaseProviderAuthentication.Properties.IDDatabaseAuthenticationType);
			}
		}
	}
}
