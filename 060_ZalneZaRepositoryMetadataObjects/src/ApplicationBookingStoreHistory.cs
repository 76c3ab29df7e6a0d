/*
 * Read-only history record for a booking store. It exposes its name, description, project id and
 * shared-string id. Each getter calls OnAccess first and then reads the value from RawData, using
 * the ApplicationBookingStore descriptor's property keys.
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
    public class ApplicationBookingStoreHistory : HistoryBase
    {
        internal ApplicationBookingStoreHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Get the System.String property Name.
        /// </summary>
        public string Name
        {
            get
            {
                // Every getter calls OnAccess before reading, so whatever OnAccess prepares is in
                // place before RawData is used.
                OnAccess();
                return RawData.GetValue<String>(ObjectDescriptors.ApplicationBookingStore.Properties.Name);
            }
        }

        /// <summary>
        /// Get the System.String property Description.
        /// </summary>
        public string Description
        {
            get
            {
                OnAccess();
                return RawData.GetValue<String>(ObjectDescriptors.ApplicationBookingStore.Properties.Description);
            }
        }

        /// <summary>
        /// Get the System.Guid property IDProject.
        /// </summary>
        public ObjectId IDProject
        {
            get
            {
                OnAccess();
                // Returned as ObjectId, read from the store descriptor's IDProject key.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationBookingStore.Properties.IDProject);
            }
        }

        /// <summary>
        /// Get the System.Guid property IDProjectSharedString.
        /// </summary>
        public ObjectId IDProjectSharedString
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationBookingStore.Properties.IDProjectSharedString);
            }
        }
    }
}
