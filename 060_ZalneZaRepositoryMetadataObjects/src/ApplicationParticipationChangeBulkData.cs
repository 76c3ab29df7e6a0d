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
    /// Bulk data container for ApplicationParticipationChange
    /// </summary>
    public sealed class ApplicationParticipationChangeBulkData : BulkDataBase
    {
        private ApplicationAttachmentBulk _bulkApplicationAttachment;
        private ApplicationParticipationReserveBulk _bulkApplicationParticipationReserve;
        private ApplicationParticipationEquityBulk _bulkApplicationParticipationEquity;

        /// <summary>
        /// The item holds 31 property slots, and the defaults below address indexes up to 30.
        /// </summary>
        internal ApplicationParticipationChangeBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(31, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange ChangeNumber value used for update operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public int ChangeNumber
        {
            // A direct unbox of an int; a slot holding a long or null throws.
            get { return (int)Data[Objects.ApplicationParticipationChange.Properties.ChangeNumber.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.ChangeNumber.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange Holding value used for update and insert operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public string Holding
        {
            get { return (string)Data[Objects.ApplicationParticipationChange.Properties.Holding.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.Holding.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange Purchased value used for update operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public DateTime Purchased
        {
            // Unless it is set explicitly, this keeps the local time at which the defaults were
            // initialized.
            get { return (DateTime)Data[Objects.ApplicationParticipationChange.Properties.Purchased.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.Purchased.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange Control value used for update and insert operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public double Control
        {
            get { return (double)Data[Objects.ApplicationParticipationChange.Properties.Control.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.Control.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange InvestmentBookValue value used for update and insert operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public double InvestmentBookValue
        {
            get { return (double)Data[Objects.ApplicationParticipationChange.Properties.InvestmentBookValue.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.InvestmentBookValue.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange Year value used for update operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public int Year
        {
            get { return (int)Data[Objects.ApplicationParticipationChange.Properties.Year.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.Year.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange Period value used for update operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public string Period
        {
            get { return (string)Data[Objects.ApplicationParticipationChange.Properties.Period.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.Period.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange Scenario value used for update operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public string Scenario
        {
            get { return (string)Data[Objects.ApplicationParticipationChange.Properties.Scenario.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.Scenario.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange InitialConsolidate value used for update operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public bool InitialConsolidate
        {
            get { return (bool)Data[Objects.ApplicationParticipationChange.Properties.InitialConsolidate.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.InitialConsolidate.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange ChangeType value used for update operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public int ChangeType
        {
            get { return (int)Data[Objects.ApplicationParticipationChange.Properties.ChangeType.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.ChangeType.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange Depreciate value used for update operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public bool Depreciate
        {
            get { return (bool)Data[Objects.ApplicationParticipationChange.Properties.Depreciate.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.Depreciate.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange Goodwill value used for update and insert operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public double Goodwill
        {
            get { return (double)Data[Objects.ApplicationParticipationChange.Properties.Goodwill.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.Goodwill.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange AmortizationType value used for update operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public int AmortizationType
        {
            get { return (int)Data[Objects.ApplicationParticipationChange.Properties.AmortizationType.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.AmortizationType.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange AmortizationStartYear value used for update operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public int? AmortizationStartYear
        {
            // A nullable cast, so a null slot reads as null instead of throwing.
            get { return (int?)Data[Objects.ApplicationParticipationChange.Properties.AmortizationStartYear.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.AmortizationStartYear.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange AmortizationStartPeriod value used for update operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public string AmortizationStartPeriod
        {
            get { return (string)Data[Objects.ApplicationParticipationChange.Properties.AmortizationStartPeriod.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.AmortizationStartPeriod.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange AmortizationEndYear value used for update operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public int? AmortizationEndYear
        {
            get { return (int?)Data[Objects.ApplicationParticipationChange.Properties.AmortizationEndYear.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.AmortizationEndYear.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange AmortizationEndPeriod value used for update operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public string AmortizationEndPeriod
        {
            get { return (string)Data[Objects.ApplicationParticipationChange.Properties.AmortizationEndPeriod.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.AmortizationEndPeriod.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange DetailAccount value used for update and insert operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public string DetailAccount
        {
            get { return (string)Data[Objects.ApplicationParticipationChange.Properties.DetailAccount.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.DetailAccount.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange DetailContraAccount value used for update and insert operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public string DetailContraAccount
        {
            get { return (string)Data[Objects.ApplicationParticipationChange.Properties.DetailContraAccount.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.DetailContraAccount.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange Segment1 value used for update and insert operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public string Segment1
        {
            get { return (string)Data[Objects.ApplicationParticipationChange.Properties.Segment1.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.Segment1.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange PartnerSegment1 value used for update and insert operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public string PartnerSegment1
        {
            get { return (string)Data[Objects.ApplicationParticipationChange.Properties.PartnerSegment1.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.PartnerSegment1.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange Segment2 value used for update and insert operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public string Segment2
        {
            get { return (string)Data[Objects.ApplicationParticipationChange.Properties.Segment2.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.Segment2.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange PartnerSegment2 value used for update and insert operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public string PartnerSegment2
        {
            get { return (string)Data[Objects.ApplicationParticipationChange.Properties.PartnerSegment2.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.PartnerSegment2.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange IDParticipation value used for update and insert operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public ObjectId IDParticipation
        {
            // Setting this ties the change to an existing participation by id, which makes
            // ApplicationParticipationChangeBulk on the parent unavailable for the same children.
            get { return DataConversion.ToObjectId(Data[Objects.ApplicationParticipationChange.Properties.IDParticipation.OrdinalIndex]); }
            set { Data[Objects.ApplicationParticipationChange.Properties.IDParticipation.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange Segment3 value used for update and insert operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public string Segment3
        {
            get { return (string)Data[Objects.ApplicationParticipationChange.Properties.Segment3.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.Segment3.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange PartnerSegment3 value used for update and insert operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public string PartnerSegment3
        {
            get { return (string)Data[Objects.ApplicationParticipationChange.Properties.PartnerSegment3.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.PartnerSegment3.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange AmortizationLevel value used for update operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public string AmortizationLevel
        {
            get { return (string)Data[Objects.ApplicationParticipationChange.Properties.AmortizationLevel.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.AmortizationLevel.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange ChangeComment value used for update operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public string ChangeComment
        {
            get { return (string)Data[Objects.ApplicationParticipationChange.Properties.ChangeComment.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.ChangeComment.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange ParticipationValue value used for update operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public double ParticipationValue
        {
            get { return (double)Data[Objects.ApplicationParticipationChange.Properties.ParticipationValue.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.ParticipationValue.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationParticipationChange InvestmentBookValueTranslated value used for update and insert operation.
        /// </summary>
        /// <exception cref="System.InvalidCastException">
        /// Invalid argument data type.
        /// </exception>
        public double InvestmentBookValueTranslated
        {
            get { return (double)Data[Objects.ApplicationParticipationChange.Properties.InvestmentBookValueTranslated.OrdinalIndex]; }
            set { Data[Objects.ApplicationParticipationChange.Properties.InvestmentBookValueTranslated.OrdinalIndex] = value; }
        }

        internal override ObjectDescriptor ObjectType { get { return Objects.ApplicationParticipationChange; } }

        /// <summary>
        /// Initializes default values
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            // Value-type slots get typed defaults (int 0, double 0d, false, the current time), so
            // their getters never unbox null; slots 14 to 28 stay unset, so their string getters
            // read null.
            Data[1] = 0;
            Data[2] = string.Empty;
            // DateTime.Now is local time and is taken when the defaults are initialized, not when
            // the bulk executes.
            Data[3] = DateTime.Now;
            Data[4] = 0d;
            Data[5] = 0d;
            Data[6] = 0;
            Data[7] = string.Empty;
            Data[8] = string.Empty;
            Data[9] = false;
            Data[10] = 0;
            Data[11] = false;
            Data[12] = 0d;
            Data[13] = 0;
            Data[29] = 0d;
            Data[30] = 0d;
        }

        /// <summary>
        /// Child collections are prepared in the order attachments, reserves, equities, and only
        /// those that were accessed contribute rows.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            if (_bulkApplicationAttachment != null)
            {
                _bulkApplicationAttachment.PrepareBulkExecution(dataList);
            }

            if (_bulkApplicationParticipationReserve != null)
            {
                _bulkApplicationParticipationReserve.PrepareBulkExecution(dataList);
            }

            if (_bulkApplicationParticipationEquity != null)
            {
                _bulkApplicationParticipationEquity.PrepareBulkExecution(dataList);
            }
        }

        #region Child Object Bulk

        /// <summary>
        /// ApplicationAttachment bulk container for defining child collection to be created for each ApplicationParticipationChange item of the bulk data collection.
        /// Not available if the child collection of the same object type has been implicitly defined by setting the IDDataObject property on ApplicationAttachmentData.
        /// </summary>
        /// <remarks>
        /// HINT: For enhanced usage capabilities, check reference link <see cref="ApplicationAttachment.BulkUsageScope1"/>
        /// </remarks>
        public ApplicationAttachmentBulk ApplicationAttachmentBulk
        {
            // Attachments pass -1 as the parent slot, unlike reserves and equities, which pass 1,
            // and all three read this change's Id lazily.
            get { return _bulkApplicationAttachment ?? (_bulkApplicationAttachment = new ApplicationAttachmentBulk(-1, () => Id)); }
        }

        /// <summary>
        /// ApplicationParticipationReserve bulk container for defining child collection to be created for each ApplicationParticipationChange item of the bulk data collection.
        /// Not available if the child collection of the same object type has been implicitly defined by setting the IDParticipationChange property on ApplicationParticipationReserveData.
        /// </summary>
        /// <remarks>
        /// HINT: For enhanced usage capabilities, check reference link <see cref="ApplicationParticipationReserve.BulkUsageScope1"/>
        /// </remarks>
        public ApplicationParticipationReserveBulk ApplicationParticipationReserveBulk
        {
            // The reserve bulk is created on first access and reused, with slot 1 holding the
            // parent change id.
            get { return _bulkApplicationParticipationReserve ?? (_bulkApplicationParticipationReserve = new ApplicationParticipationReserveBulk(1, () => Id)); }
        }

        /// <summary>
        /// ApplicationParticipationEquity bulk container for defining child collection to be created for each ApplicationParticipationChange item of the bulk data collection.
        /// Not available if the child collection of the same object type has been implicitly defined by setting the IDParticipationChange property on ApplicationParticipationEquityData.
        /// </summary>
        /// <remarks>
        /// HINT: For enhanced usage capabilities, check reference link <see cref="ApplicationParticipationEquity.BulkUsageScope1"/>
        /// </remarks>
        public ApplicationParticipationEquityBulk ApplicationParticipationEquityBulk
        {
            // The equity bulk is created on first access and reused, with slot 1 holding the
            // parent change id.
            get { return _bulkApplicationParticipationEquity ?? (_bulkApplicationParticipationEquity = new ApplicationParticipationEquityBulk(1, () => Id)); }
        }
        #endregion
    }
}
