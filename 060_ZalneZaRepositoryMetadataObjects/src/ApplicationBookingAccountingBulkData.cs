namespace ZalneZa.Repository.Metadata.Objects {
    using System;
    using System.Collections.Generic;
    using ZalneZa.Common;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    /// <summary>
    /// A set of ApplicationBookingAccounting instances.
    /// </summary>
    public sealed class ApplicationBookingAccountingBulkData : BulkDataBase {
        /// <summary>
        /// Each booking row has 32 value slots, and every property ordinal must fall below that
        /// count.
        /// </summary>
        internal ApplicationBookingAccountingBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(32, parentIndex, parentGetter) {
        }

        /// <summary>
        /// Gets or sets the IDApplicationBookingData of ApplicationBookingAccounting.
        /// </summary>
        public ObjectId IDApplicationBookingData {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.IDApplicationBookingData.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.IDApplicationBookingData.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the RecordNumber of ApplicationBookingAccounting.
        /// </summary>
        public int RecordNumber {
            // The cast unboxes directly, so an unset slot or a value of another numeric type
            // throws. This getter relies on the slot being preset or assigned as an int.
            get { return (int)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.RecordNumber.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.RecordNumber.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the Company of ApplicationBookingAccounting.
        /// </summary>
        public string Company {
            get { return (string)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.Company.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.Company.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the InterCompany of ApplicationBookingAccounting.
        /// </summary>
        public string InterCompany {
            get { return (string)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.InterCompany.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.InterCompany.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the Account of ApplicationBookingAccounting.
        /// </summary>
        public string Account {
            get { return (string)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.Account.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.Account.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the Debit of ApplicationBookingAccounting.
        /// </summary>
        public double Debit {
            // The slot must hold a double. An int assigned through another path would fail to
            // unbox here.
            get { return (double)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.Debit.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.Debit.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the Credit of ApplicationBookingAccounting.
        /// </summary>
        public double Credit {
            get { return (double)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.Credit.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.Credit.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationAccountPropertyID of ApplicationBookingAccounting.
        /// </summary>
        public ObjectId ApplicationAccountPropertyID {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.IDApplicationAccountProperty.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.IDApplicationAccountProperty.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the Inner of ApplicationBookingAccounting.
        /// </summary>
        public bool Inner {
            get { return (bool)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.Inner.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.Inner.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the Schedule of ApplicationBookingAccounting.
        /// </summary>
        public string Schedule {
            get { return (string)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.Schedule.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.Schedule.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the Detail of ApplicationBookingAccounting.
        /// </summary>
        public string Detail {
            get { return (string)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.Detail.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.Detail.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the Segment1 of ApplicationBookingAccounting.
        /// </summary>
        public string Segment1 {
            get { return (string)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.Segment1.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.Segment1.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the PartnerSegment1 of ApplicationBookingAccounting.
        /// </summary>
        public string PartnerSegment1 {
            get { return (string)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.PartnerSegment1.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.PartnerSegment1.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the Segment2 of ApplicationBookingAccounting.
        /// </summary>
        public string Segment2 {
            get { return (string)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.Segment2.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.Segment2.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the PartnerSegment2 of ApplicationBookingAccounting.
        /// </summary>
        public string PartnerSegment2 {
            get { return (string)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.PartnerSegment2.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.PartnerSegment2.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the Segment3 of ApplicationBookingAccounting.
        /// </summary>
        public string Segment3 {
            get { return (string)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.Segment3.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.Segment3.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the PartnerSegment3 of ApplicationBookingAccounting.
        /// </summary>
        public string PartnerSegment3 {
            get { return (string)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.PartnerSegment3.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.PartnerSegment3.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the Description of ApplicationBookingAccounting.
        /// </summary>
        public string Description {
            get { return (string)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.Description.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.Description.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the TaxIndex of ApplicationBookingAccounting.
        /// </summary>
        public double? TaxIndex {
            // An unset or null slot yields null rather than throwing, so the nullable properties
            // need no default.
            get { return (double?)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.TaxIndex.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.TaxIndex.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the TaxRate of ApplicationBookingAccounting.
        /// </summary>
        public double? TaxRate {
            get { return (double?)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.TaxRate.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.TaxRate.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the Assignment of ApplicationBookingAccounting.
        /// </summary>
        public string Assignment {
            get { return (string)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.Assignment.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.Assignment.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the RecType of ApplicationBookingAccounting.
        /// </summary>
        public int? RecType {
            get { return (int?)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.RecType.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.RecType.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the SystemIndex of ApplicationBookingAccounting.
        /// </summary>
        public int? SystemIndex {
            get { return (int?)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.SystemIndex.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.SystemIndex.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the TranslatedValue of ApplicationBookingAccounting.
        /// </summary>
        public double? TranslatedValue {
            get { return (double?)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.TranslatedValue.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.TranslatedValue.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the CurrencyRate of ApplicationBookingAccounting.
        /// </summary>
        public double? CurrencyRate {
            get { return (double?)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.CurrencyRate.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.CurrencyRate.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the CurrencyCode of ApplicationBookingAccounting.
        /// </summary>
        public string CurrencyCode {
            get { return (string)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.CurrencyCode.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.CurrencyCode.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the Detail1 of ApplicationBookingAccounting.
        /// </summary>
        public string Detail1 {
            get { return (string)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.Detail1.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.Detail1.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ExtendedSegment1 of ApplicationBookingAccounting.
        /// </summary>
        public string ExtendedSegment1 {
            get { return (string)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.ExtendedSegment1.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.ExtendedSegment1.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ExtendedSegment2 of ApplicationBookingAccounting.
        /// </summary>
        public string ExtendedSegment2 {
            get { return (string)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.ExtendedSegment2.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.ExtendedSegment2.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ExtendedSegment3 of ApplicationBookingAccounting.
        /// </summary>
        public string ExtendedSegment3 {
            get { return (string)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.ExtendedSegment3.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.ExtendedSegment3.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ExtendedSegment4 of ApplicationBookingAccounting.
        /// </summary>
        public string ExtendedSegment4 {
            get { return (string)Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.ExtendedSegment4.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingAccounting.Properties.ExtendedSegment4.OrdinalIndex] = value; }
        }

        internal override ObjectDescriptor ObjectType {
            get { return ObjectDescriptors.ApplicationBookingAccounting; }
        }

        /// <summary>
        /// Slots 2, 5, 6, 7 and 9 are preset with an int, a string, two doubles and a bool. Any
        /// value-type getter whose slot is still unset throws on unboxing.
        /// </summary>
        protected override void InitializeDefaultValues() {
            Data[2] = 0;
            Data[5] = string.Empty;
            Data[6] = 0d;
            Data[7] = 0d;
            Data[9] = false;
        }

        /// <summary>
        /// Booking rows add no child data to the insert list.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList) {
        }
    }
}
