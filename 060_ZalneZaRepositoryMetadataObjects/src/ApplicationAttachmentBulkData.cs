/*
 * Holds the field values of one ApplicationAttachment row for a bulk insert in the base class's
 * Data array, with each slot picked by a property's OrdinalIndex from
 * ObjectDescriptors.ApplicationAttachment. ApplicationAttachmentBulk.AddData creates and appends
 * each instance, passing on its parent index and parent-id getter.
 */
namespace ZalneZa.Repository.Metadata.Objects {
    using System;
    using System.Collections.Generic;
    using ZalneZa.Common;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    /// <summary>
    /// A set of ApplicationAttachment instances.
    /// </summary>
    public sealed class ApplicationAttachmentBulkData : BulkDataBase {
        internal ApplicationAttachmentBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(5, parentIndex, parentGetter) {
        }

        /// <summary>
        /// Gets or sets the Description of ApplicationAttachment.
        /// </summary>
        public string Description {
            // A direct cast: null comes back as null, but a non-string value in the slot throws
            // InvalidCastException.
            get { return (string)Data[ObjectDescriptors.ApplicationAttachment.Properties.Description.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationAttachment.Properties.Description.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the Definition of ApplicationAttachment.
        /// </summary>
        public string Definition {
            get { return (string)Data[ObjectDescriptors.ApplicationAttachment.Properties.Definition.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationAttachment.Properties.Definition.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the IDApplicationBookingStore of ApplicationAttachment.
        /// </summary>
        public ObjectId IDApplicationBookingStore {
            // Converts the stored value with DataConversion.ToObjectId instead of casting it,
            // unlike the string getters.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ApplicationAttachment.Properties.IDApplicationBookingStore.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ApplicationAttachment.Properties.IDApplicationBookingStore.OrdinalIndex] = value; }
        }

        internal override ObjectDescriptor ObjectType {
            get { return ObjectDescriptors.ApplicationAttachment; }
        }

        protected override void InitializeDefaultValues() {
            // Starts slot 3 as an empty string rather than null; the descriptor ordinals decide
            // which property reads that slot.
            Data[3] = string.Empty;
        }

        /// <summary>
        /// Left empty, so this type adds no child rows.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList) {
        }
    }
}
