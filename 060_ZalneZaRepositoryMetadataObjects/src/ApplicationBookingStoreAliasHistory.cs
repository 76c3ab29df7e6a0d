/*
 * Read-only history record for a booking store alias. Each property calls OnAccess and then reads
 * its value from RawData, using the alias descriptor's property keys.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ApplicationBookingStoreAliasHistory : HistoryBase
    {
        internal ApplicationBookingStoreAliasHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Get the System.Guid property IDApplicationBookingStore.
        /// </summary>
        public ObjectId IDApplicationBookingStore
        {
            get
            {
                // OnAccess runs before every read, so any preparation it does takes place before
                // RawData is consulted.
                OnAccess();
                // The key belongs to the ApplicationBookingStoreAlias descriptor, so this history
                // reads the same property the live alias object is described by.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationBookingStoreAlias.Properties.IDApplicationBookingStore);
            }
        }

        /// <summary>
        /// Get the System.Guid property IDProjectAlias.
        /// </summary>
        public ObjectId IDProjectAlias
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationBookingStoreAlias.Properties.IDProjectAlias);
            }
        }
    }
}
