using System;
using System.Collections.Generic;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Creates data during bulk execution for type ApplicationBookingData
    /// </summary>        
    public sealed class ApplicationBookingDataBulkData : Bulk.BulkDataBase
    {
        /// <summary>
        /// ApplicationAttachmentBulk object
        /// </summary>
        ApplicationAttachmentBulk _bulkApplicationAttachment = null;

        /// <summary>
        /// ApplicationBookingAccountingBulk object
        /// </summary>
        ApplicationBookingAccountingBulk _bulkApplicationBookingAccounting = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationBookingDataBulkData"/> class.
        /// </summary>
        /// <param name="parentIndex">Parent index. If no parent exists use -1</param>
        /// <param name="parentGetter">Function to get Id belonging to parent object during execution</param>
        internal ApplicationBookingDataBulkData(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter) : base(37, parentIndex, parentGetter)
        {
        }

        #region Properties
        /// <summary>
        /// Gets or sets the value indicating IDApplicationBookingStore.
        /// </summary>
        ///<value>
        /// Type : <see cref="T:ZalneZa.Common.ObjectId"/>
        /// Description : Indicates the IDApplicationBookingStore.
        /// </value>
        public ZalneZa.Common.ObjectId IDApplicationBookingStore
        {
            // The raw slot goes through ToObjectId on read, but the setter stores the value
            // unchanged. Whatever a row loader puts in this slot must be something ToObjectId
            // accepts.
            get { return ZalneZa.Common.Database.Common.DataConversion.ToObjectId(this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.IDApplicationBookingStore.OrdinalIndex]); }
            // Writes straight into the shared Data array by the descriptor's ordinal. The ordinal,
            // not the property name, decides which column the value lands in.
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.IDApplicationBookingStore.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating IDBookingType.
        /// </summary>
        ///<value>
        /// Type : <see cref="T:ZalneZa.Common.ObjectId"/>
        /// Description : Indicates the ObjectId identifier for objects of type BookingType.
        /// </value>
        public ZalneZa.Common.ObjectId BookingTypeID
        {
            // The property is exposed as BookingTypeID but reads the descriptor's IDBookingType
            // slot. Renaming either side alone breaks the mapping.
            get { return ZalneZa.Common.Database.Common.DataConversion.ToObjectId(this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.IDBookingType.OrdinalIndex]); }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.IDBookingType.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating IDApplicationBookingModule.
        /// </summary>
        ///<value>
        /// Type : <see cref="T:ZalneZa.Common.ObjectId"/>
        /// Description : Indicates the ObjectId identifier for objects of type ApplicationBookingModule.
        /// </value>
        /// <remarks> 
        /// Mandatory 
        /// </remarks> 
        public ZalneZa.Common.ObjectId ApplicationBookingModuleID
        {
            // Marked mandatory, yet InitializeDefaultValues gives it no default. It has to be set
            // explicitly before the bulk run.
            get { return ZalneZa.Common.Database.Common.DataConversion.ToObjectId(this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.IDApplicationBookingModule.OrdinalIndex]); }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.IDApplicationBookingModule.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating BookingNumber.
        /// </summary>
        ///<value>
        /// Type : <see cref="int"/>
        /// Description : Indicates the booking number.
        /// </value>
        public int BookingNumber
        {
            // This is a direct unbox, so the slot must hold a boxed int. A null or a boxed long
            // throws here. A fresh row reads 0 only if this ordinal is one of the slots the
            // default initializer fills.
            get { return (int)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.BookingNumber.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.BookingNumber.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating Year.
        /// </summary>
        ///<value>
        /// Type : <see cref="int"/>
        /// Description : Indicates the year.
        /// </value>
        public int Year
        {
            // Uses the same unbox rule as BookingNumber: a boxed int is required, and null throws
            // InvalidCastException or NullReferenceException.
            get { return (int)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.Year.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.Year.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating Period.
        /// </summary>
        ///<value>
        /// Type : <see cref="string"/>
        /// Description : Indicates the period.
        /// </value>
        public string Period
        {
            // The string cast passes null through. Whether a fresh row reads null or empty depends
            // on whether this ordinal was defaulted.
            get { return (string)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.Period.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.Period.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating Scenario.
        /// </summary>
        ///<value>
        /// Type : <see cref="string"/>
        /// Description : Indicates the scenario.
        /// </value>
        public string Scenario
        {
            get { return (string)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.Scenario.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.Scenario.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating Currency.
        /// </summary>
        ///<value>
        /// Type : <see cref="string"/>
        /// Description : Indicates the currency.
        /// </value>
        public string Currency
        {
            get { return (string)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.Currency.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.Currency.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating LevelInfo.
        /// </summary>
        ///<value>
        /// Type : <see cref="string"/>
        /// Description : Indicates the level on which the booking is registered in the journal.
        /// </value>
        public string LevelInfo
        {
            get { return (string)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.LevelInfo.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.LevelInfo.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating GroupInfo.
        /// </summary>
        ///<value>
        /// Type : <see cref="string"/>
        /// Description : Indicates the registered level group (Company or Consolidation).
        /// </value>
        public string GroupInfo
        {
            get { return (string)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.GroupInfo.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.GroupInfo.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating Category.
        /// </summary>
        ///<value>
        /// Type : <see cref="string"/>
        /// Description : Indicates the category of the booking.
        /// </value>
        public string Category
        {
            get { return (string)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.Category.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.Category.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating Description.
        /// </summary>
        ///<value>
        /// Type : <see cref="string"/>
        /// Description : Indicates the description.
        /// </value>
        public string Description
        {
            get { return (string)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.Description.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.Description.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating BookingDate.
        /// </summary>
        ///<value>
        /// Type : <see cref="System.DateTime"/>
        /// Description : Indicates the date of the booking.
        /// </value>
        public System.DateTime BookingDate
        {
            // The unbox to DateTime throws if the slot is null. The default initializer fills one
            // slot with DateTime.Now so that an untouched row has a value.
            get { return (System.DateTime)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.BookingDate.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.BookingDate.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating CancelDate.
        /// </summary>
        ///<value>
        /// Type : <see cref="System.Nullable`1"/>
        /// Description : Indicates the date on which the booking was cancelled.
        /// </value>
        public System.DateTime? CancelDate
        {
            // A nullable cast, so a null slot reads back as null instead of throwing. Only a boxed
            // DateTime or null is accepted.
            get { return (System.DateTime?)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.CancelDate.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.CancelDate.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating BookingUser.
        /// </summary>
        ///<value>
        /// Type : <see cref="string"/>
        /// Description : Indicates the user who created the booking.
        /// </value>
        public string BookingUser
        {
            get { return (string)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.BookingUser.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.BookingUser.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating CancelUser.
        /// </summary>
        ///<value>
        /// Type : <see cref="string"/>
        /// Description : Indicates the user who cancelled the booking.
        /// </value>
        public string CancelUser
        {
            get { return (string)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.CancelUser.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.CancelUser.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating Cancelled.
        /// </summary>
        ///<value>
        /// Type : <see cref="bool"/>
        /// Description : Indicates whether the booking was cancelled.
        /// </value>
        /// <remarks> 
        /// Mandatory 
        /// </remarks> 
        public bool Cancelled
        {
            // The bool unbox needs a boxed bool in the slot. The mandatory flags are pre-filled
            // with false by the default initializer so reads do not fail on a new row.
            get { return (bool)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.Cancelled.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.Cancelled.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating AutoBooking.
        /// </summary>
        ///<value>
        /// Type : <see cref="bool"/>
        /// Description : Indicates whether the booking is an auto booking.
        /// </value>
        /// <remarks> 
        /// Mandatory 
        /// </remarks> 
        public bool AutoBooking
        {
            get { return (bool)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.AutoBooking.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.AutoBooking.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating TemplateName.
        /// </summary>
        ///<value>
        /// Type : <see cref="string"/>
        /// Description : Indicates the name of the template.
        /// </value>
        public string TemplateName
        {
            get { return (string)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.TemplateName.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.TemplateName.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating PublicTemplate.
        /// </summary>
        ///<value>
        /// Type : <see cref="Nullable`1"/>
        /// Description : Indicates whether the template is public.
        /// </value>
        public bool? PublicTemplate
        {
            // A nullable bool, so a null slot is allowed and means no value was given.
            get { return (bool?)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.PublicTemplate.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.PublicTemplate.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating Stage.
        /// </summary>
        ///<value>
        /// Type : <see cref="string"/>
        /// Description : Identifies the stage in which the booking is currently. Used for register creator/updator.
        /// </value>
        public string Stage
        {
            get { return (string)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.Stage.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.Stage.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating ReferenceBooking.
        /// </summary>
        ///<value>
        /// Type : <see cref="Common.ObjectId"/>
        /// Description : Indicates the reference to the booking.
        /// </value>
        public ZalneZa.Common.ObjectId ReferenceBooking
        {
            // Unlike the Id properties above, this reads the slot with a plain cast instead of
            // ToObjectId. Only values stored as ObjectId instances come back through it.
            get { return (ZalneZa.Common.ObjectId)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.ReferenceBooking.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.ReferenceBooking.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating ReferenceOperationJournal.
        /// </summary>
        ///<value>
        /// Type : <see cref="Common.ObjectId"/>
        /// Description : Indicates the reference to the predefined operation journal.
        /// </value>
        public ZalneZa.Common.ObjectId ReferenceOperationJournal
        {
            // The plain cast here has the same round-trip rule as ReferenceBooking.
            get { return (ZalneZa.Common.ObjectId)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.ReferenceOperationJournal.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.ReferenceOperationJournal.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating OperationCode.
        /// </summary>
        ///<value>
        /// Type : <see cref="string"/>
        /// Description : Indicates the operation code for the predefined operation journal.
        /// </value>
        public string OperationCode
        {
            get { return (string)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.OperationCode.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.OperationCode.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating Simulation.
        /// </summary>
        ///<value>
        /// Type : <see cref="bool"/>
        /// Description : Indicates whether the booking is a simulation booking.
        /// </value>
        /// <remarks> 
        /// Mandatory 
        /// </remarks> 
        public bool Simulation
        {
            get { return (bool)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.Simulation.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.Simulation.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating OriginalCategory.
        /// </summary>
        ///<value>
        /// Type : <see cref="string"/>
        /// Description : Indicates the category for the original operation journal if different from current.
        /// </value>
        public string OriginalCategory
        {
            get { return (string)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.OriginalCategory.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.OriginalCategory.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating StartYear.
        /// </summary>
        ///<value>
        /// Type : <see cref="Nullable`1"/>
        /// Description : Indicates the target start year.
        /// </value>
        public int? StartYear
        {
            // Null is allowed here and means no target start year. Any non-null value must be a
            // boxed int.
            get { return (int?)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.StartYear.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.StartYear.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating StartPeriod.
        /// </summary>
        ///<value>
        /// Type : <see cref="string"/>
        /// Description : Indicates the target start period.
        /// </value>
        public string StartPeriod
        {
            get { return (string)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.StartPeriod.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.StartPeriod.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating EndYear.
        /// </summary>
        ///<value>
        /// Type : <see cref="Nullable`1"/>
        /// Description : Indicates the target end year.
        /// </value>
        public int? EndYear
        {
            get { return (int?)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.EndYear.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.EndYear.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating EndPeriod.
        /// </summary>
        ///<value>
        /// Type : <see cref="string"/>
        /// Description : Indicates the target end period.
        /// </value>
        public string EndPeriod
        {
            get { return (string)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.EndPeriod.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.EndPeriod.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating CancelYear.
        /// </summary>
        ///<value>
        /// Type : <see cref="Nullable`1"/>
        /// Description : Indicates the year for cancelling the booking.
        /// </value>
        public int? CancelYear
        {
            get { return (int?)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.CancelYear.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.CancelYear.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating CancelPeriod.
        /// </summary>
        ///<value>
        /// Type : <see cref="string"/>
        /// Description : Indicates the period for cancelling the booking.
        /// </value>
        public string CancelPeriod
        {
            get { return (string)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.CancelPeriod.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.CancelPeriod.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating CarryForward.
        /// </summary>
        ///<value>
        /// Type : <see cref="Nullable`1"/>
        /// Description : Indicates whether to create carry forward bookings.
        /// </value>
        public bool? CarryForward
        {
            get { return (bool?)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.CarryForward.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.CarryForward.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating RecurringReference.
        /// </summary>
        ///<value>
        /// Type : <see cref="Common.ObjectId"/>
        /// Description : Indicates the reference to the recurring booking. Either operation journal or booking.
        /// </value>
        public ZalneZa.Common.ObjectId RecurringReference
        {
            // This is read with a plain cast like the other reference fields, so the slot must
            // already hold an ObjectId.
            get { return (ZalneZa.Common.ObjectId)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.RecurringReference.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.RecurringReference.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating ParticipationReference.
        /// </summary>
        ///<value>
        /// Type : <see cref="Common.ObjectId"/>
        /// Description : Indicates the reference to the participation booking. Either operation journal or booking.
        /// </value>
        public ZalneZa.Common.ObjectId ParticipationReference
        {
            get { return (ZalneZa.Common.ObjectId)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.ParticipationReference.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.ParticipationReference.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating AuditChecksum.
        /// </summary>
        ///<value>
        /// Type : <see cref="string"/>
        /// Description : Indicates a checksum used to maintain audit trail integrity.
        /// </value>
        public string AuditChecksum
        {
            get { return (string)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.AuditChecksum.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData.Properties.AuditChecksum.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets the object type
        /// </summary>
        internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor ObjectType
        {
            // The bulk engine uses this descriptor to decide which object type the 37 slots belong
            // to. It must match the descriptor whose ordinals the properties use.
            get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Initializes the default values.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            // Only the slots listed here get values; every other slot of the 37 stays as the base
            // class left it. Index numbers are raw ordinals and must stay in step with the
            // descriptor if columns move.
            this.Data[4] = 0;
            this.Data[5] = 0;
            this.Data[6] = string.Empty;
            this.Data[7] = string.Empty;
            this.Data[8] = string.Empty;
            this.Data[9] = string.Empty;
            // DateTime.Now is local time taken when the row object is built, not when the batch
            // executes. Rows added at different moments get different stamps.
            this.Data[13] = DateTime.Now;
            this.Data[15] = string.Empty;
            // These three false values fill the non-nullable bool slots, so unboxing them on a
            // fresh row succeeds.
            this.Data[17] = false;
            this.Data[18] = false;
            this.Data[25] = false;
        }

        /// <summary>
        /// Prepare child data during bulk execution.
        /// </summary>
        /// <param name="dataList">The data list.</param>
        protected override void PrepareChildData(System.Collections.Generic.List<Contracts.DataContracts.TypedObjectData> dataList)
        {
            // Child batches exist only if their accessor was called. An untouched accessor leaves
            // the field null, and no child rows are added to dataList.
            if (this._bulkApplicationAttachment != null)
                this._bulkApplicationAttachment.PrepareBulkExecution(dataList);
            // The accounting children are appended after the attachment children, so the list
            // order follows this call order.
            if (this._bulkApplicationBookingAccounting != null)
                this._bulkApplicationBookingAccounting.PrepareBulkExecution(dataList);
        }
        #endregion
        /// <summary>
        /// Gets the application attachment bulk.
        /// </summary>
        /// <returns></returns>
        public ApplicationAttachmentBulk ApplicationAttachmentBulk
        {
            // Created lazily on first access and then reused. The lambda defers reading this.Id
            // until execution, so child rows pick up the Id the parent gets at that point, not the
            // zero Id it has now.
            get { return this._bulkApplicationAttachment ?? (this._bulkApplicationAttachment = new ApplicationAttachmentBulk(-1, () => this.Id)); }
        }
        /// <summary>
        /// Gets the application booking accounting bulk.
        /// </summary>
        /// <returns></returns>
        public ApplicationBookingAccountingBulk ApplicationBookingAccountingBulk
        {
            // Lazily created like the attachment batch, but passes parent index 1 instead of -1.
            // Each child row carries that index into the bulk run.
            get { return this._bulkApplicationBookingAccounting ?? (this._bulkApplicationBookingAccounting = new ApplicationBookingAccountingBulk(1, () => this.Id)); }
        }
    }
}
