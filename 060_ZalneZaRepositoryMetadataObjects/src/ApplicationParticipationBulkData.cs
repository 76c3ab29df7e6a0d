namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using System.Collections.Generic;

    using ZalneZa.Common;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Repository.Common.Metadata;
    using Bulk;
    using ZalneZa.Repository.Contracts.DataContracts;
    using Objects = ZalneZa.Repository.Common.Metadata.ObjectDescriptors;

    /// <summary>
    /// Bulk data container for ApplicationParticipation
    /// </summary>
    public sealed class ApplicationParticipationBulkData : BulkDataBase
    {
        private ApplicationParticipationChangeBulk _bulkApplicationParticipationChange;

        /// <summary>
        /// The item holds 3 property slots; the property accessors rely on the descriptor's ordinal
        /// indexes staying within that size.
        /// </summary>
        internal ApplicationParticipationBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(3, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipation IDBookingStore value used for child object filtering and insert operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public ObjectId IDBookingStore
        {
            // This is read through DataConversion rather than a direct cast, so the slot may hold
            // any form that the conversion accepts.
            get { return DataConversion.ToObjectId(Data[Objects.ApplicationParticipation.Properties.IDBookingStore.OrdinalIndex]); }
            set { Data[Objects.ApplicationParticipation.Properties.IDBookingStore.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipation Company value used for insert operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public string Company
        {
            // The direct cast throws InvalidCastException if the slot holds something other than a
            // string.
            get { return (string)Data[Objects.ApplicationParticipation.Properties.Company.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipation.Properties.Company.OrdinalIndex] = value; }
        }

        internal override ObjectDescriptor ObjectType { get { return Objects.ApplicationParticipation; } }

        /// <summary>
        /// Initializes default values
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            // Slot 2 starts as an empty string rather than null, so the property reads "" until it
            // is set.
            Data[2] = string.Empty;
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            // Children are prepared only when the child bulk was ever accessed; without that, no
            // child rows are added to the list.
            if (_bulkApplicationParticipationChange != null)
            {
                _bulkApplicationParticipationChange.PrepareBulkExecution(dataList);
            }
        }

        #region Child Object Bulk

        /// <summary>
        /// ApplicationParticipationChange bulk container for defining child collection to be created for each ApplicationParticipation item of the bulk data collection.
        /// Not available if the child collection of the same object type has been implicitly defined by setting the IDParticipation property on ApplicationParticipationChangeData.
        /// </summary>
        /// <remarks>
        /// HINT: For enhanced usage capabilities, check reference link <see cref="ApplicationParticipationChange.BulkUsageScope1"/>
        /// </remarks>
        public ApplicationParticipationChangeBulk ApplicationParticipationChangeBulk
        {
            // The child bulk is created on first access and reused after that; it stores the
            // child's parent link in slot 24 and reads this item's Id when it executes.
            get { return _bulkApplicationParticipationChange ?? (_bulkApplicationParticipationChange = new ApplicationParticipationChangeBulk(24, () => Id)); }
        }

        #endregion
    }
}
