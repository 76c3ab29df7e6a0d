/*
 * Holds one ApplicationParticipationReserve record as a set of object slots in BulkDataBase, and
 * passes the constant 23 to the base along with the parent index and the parent-id callback.
 * ApplicationParticipationReserveBulk.AddData builds each instance from the collection's
 * ParentIndex and ParentGetter and appends it before returning it, so callers fill the properties
 * on an object that is already in the collection. Each property maps to a slot through the
 * OrdinalIndex of the matching property in the ApplicationParticipationReserve descriptor, the
 * same descriptor that ObjectType returns. Getters unbox or cast to the declared type, so the
 * value types and nullable types each need a matching boxed value in their slot.
 * InitializeDefaultValues seeds five slots by literal position, and PrepareChildData adds nothing.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using System;
    using System.Collections.Generic;
    
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    /// <summary>
    /// A class representing the ApplicationParticipationReserve object.
    /// </summary>
    public sealed class ApplicationParticipationReserveBulkData :  BulkDataBase
    {
        /// <summary>
        /// Construct of ApplicationParticipationReserveBulkData
        /// </summary>
        /// <param name="parentIndex">parentIndex</param>
        /// <param name="parentGetter">parentGetter</param>
        internal ApplicationParticipationReserveBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(23, parentIndex, parentGetter)
        {
        }
                
        
        /// <summary>
        /// Gets or sets
        /// Particiation directory in Part Configuration Changes table
        /// </summary>
        public ObjectId IDPartChange
        {
            get 
            { 
                // The slot is not cast. The raw object is passed to DataConversion.ToObjectId, and
                // its result is what callers see.
                return DataConversion.ToObjectId(this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.IDPartChange.OrdinalIndex]); 
            }
                    
            set
            {
                // The setter stores the ObjectId as given, so the write path and the read path are
                // not symmetric: only reads go through DataConversion.
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.IDPartChange.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Norm - Number of the Reserve
        /// </summary>
        public Int32 ReserveNumber
        {
            get 
            { 
                // Unboxing to Int32 throws NullReferenceException on a null slot and
                // InvalidCastException on any other boxed type. Setting 3 stores a boxed Int32
                // that reads back as 3.
                return (Int32)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.ReserveNumber.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.ReserveNumber.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Master account for the current expense
        /// </summary>
        public String Account
        {
            get 
            { 
                // Account and ContraAccount are separate slots. A string cast of a null slot
                // returns null, so an unset account reads as null rather than throwing.
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.Account.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.Account.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Contra account for the current expense
        /// </summary>
        public String ContraAccount
        {
            get 
            { 
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.ContraAccount.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.ContraAccount.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Value of the CurrentReserve
        /// </summary>
        public Double Value
        {
            get 
            { 
                // Unboxing to Double only accepts a boxed Double. A boxed Int32 in this slot would
                // throw InvalidCastException, so seeding has to use (Double)0. Setting 250.5
                // stores a boxed Double that reads back as 250.5.
                return (Double)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.Value.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.Value.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Value of the amortization for current reserve
        /// </summary>
        public Double Amortization
        {
            get 
            { 
                // Follows the same Double rule as Value. Amortization and Value are independent
                // slots, and nothing here ties one to the other.
                return (Double)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.Amortization.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.Amortization.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Amortization Type
        /// </summary>
        public Int32 AmortizationType
        {
            get 
            { 
                // The value is a raw Int32 with no enum cast or range check, so any integer that
                // is assigned is stored and returned as is.
                return (Int32)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.AmortizationType.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.AmortizationType.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Year of the first amortization occurrence
        /// </summary>
        public Nullable<Int32> AmortizationStartYear
        {
            get 
            { 
                // Casting to Nullable<Int32> accepts a null slot and returns null, unlike the
                // plain Int32 getters. A boxed Int32 5 reads back as 5, but a boxed long would
                // still throw InvalidCastException.
                return (Nullable<Int32>)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.AmortizationStartYear.OrdinalIndex]; 
            }
                    
            set
            {
                // Assigning null stores null. Assigning 5 stores a boxed Int32, because boxing a
                // non-null Nullable<Int32> boxes the underlying int, which the getter's cast
                // accepts.
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.AmortizationStartYear.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Period of the first amortization occurrence
        /// </summary>
        public String AmortizationStartPeriod
        {
            get 
            { 
                // The period is held as text, with no parsing or format check, separately from the
                // numeric start year.
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.AmortizationStartPeriod.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.AmortizationStartPeriod.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Year of the last amortization occurrence
        /// </summary>
        public Nullable<Int32> AmortizationEndYear
        {
            get 
            { 
                // The end year is an independent nullable slot. This type does not compare it with
                // AmortizationStartYear.
                return (Nullable<Int32>)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.AmortizationEndYear.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.AmortizationEndYear.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Period of the last amortization occurrence
        /// </summary>
        public String AmortizationEndPeriod
        {
            get 
            { 
                // The end period is plain text in its own slot, with the same absence of checks as
                // AmortizationStartPeriod.
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.AmortizationEndPeriod.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.AmortizationEndPeriod.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Is the Reserve closed?
        /// </summary>
        public Boolean Closed
        {
            get 
            { 
                // Unboxing to Boolean throws NullReferenceException on a null slot, so Closed can
                // be read only after it is set or seeded with a boxed bool.
                return (Boolean)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.Closed.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.Closed.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Detail query used for calculate values in the base account
        /// </summary>
        public String DetailAccount
        {
            get 
            { 
                // The detail text is stored verbatim. This type neither runs nor validates it.
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.DetailAccount.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.DetailAccount.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Detail query used for calculate values in the contra account
        /// </summary>
        public String DetailContraAccount
        {
            get 
            { 
                // DetailContraAccount pairs with ContraAccount the way DetailAccount pairs with
                // Account, but each is its own slot and none is derived from another.
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.DetailContraAccount.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.DetailContraAccount.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Value of BusinessUnit
        /// </summary>
        public String Segment1
        {
            get 
            { 
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.Segment1.OrdinalIndex]; 
            }
                    
            set
            {
                // Segment and partner-segment properties each use their own descriptor ordinal, so
                // setting one never changes its partner.
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.Segment1.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Partner Value of BusinessUnit
        /// </summary>
        public String PartnerSegment1
        {
            get 
            { 
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.PartnerSegment1.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.PartnerSegment1.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Value of Product
        /// </summary>
        public String Segment2
        {
            get 
            { 
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.Segment2.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.Segment2.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Partner Value of Product
        /// </summary>
        public String PartnerSegment2
        {
            get 
            { 
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.PartnerSegment2.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.PartnerSegment2.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Internal Reporting
        /// </summary>
        public String Segment3
        {
            get 
            { 
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.Segment3.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.Segment3.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Partner Value of Internal Reporting
        /// </summary>
        public String PartnerSegment3
        {
            get 
            { 
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.PartnerSegment3.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.PartnerSegment3.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Level of Amortization Entry Results - Base: Entry key will be set to 0 in Reserves Entries
        /// </summary>
        public String AmortLevel
        {
            get 
            { 
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.AmortLevel.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.AmortLevel.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Account where current reserve value will be stored
        /// </summary>
        public String ReserveAccount
        {
            get 
            { 
                // ReserveAccount is a separate slot from Account and ContraAccount, and assigning
                // it does not affect either of them.
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.ReserveAccount.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve.Properties.ReserveAccount.OrdinalIndex] = value;
            }
        }
        
        /// <summary>
        /// The descriptor returned here is the one whose Properties supply the OrdinalIndex used by
        /// each accessor above, so the slot layout follows its property order.
        /// </summary>
        internal override ObjectDescriptor ObjectType 
        { 
            get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationReserve; } 
        } 
        
        
        
        
        /// <summary>
        /// Writes slots by literal position rather than by descriptor ordinal, so these numbers
        /// have to match the ApplicationParticipationReserve descriptor by hand. Slots not listed,
        /// including the nullable years and the strings, keep what the base put there.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            
            // A bare 0 boxes as Int32, which matches an (Int32) getter and nothing else.
            this.Data[2] = 0;
            // The (Double) cast makes this a boxed Double. A bare 0 would box as Int32 and make a
            // Double getter on this slot throw.
            this.Data[5] = (Double)0;
            // This is a second Double slot seeded the same way, for the same reason as the line
            // above.
            this.Data[6] = (Double)0;
            // This is another bare 0, so the slot holds a boxed Int32.
            this.Data[7] = 0;
            // Seeding false gives a Boolean getter on this slot a boxed bool to unbox instead of a
            // null.
            this.Data[12] = false;
        }

        /// <summary>
        /// Leaves dataList unchanged, so this type adds nothing to the list it is given.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {

        }
    }
}
