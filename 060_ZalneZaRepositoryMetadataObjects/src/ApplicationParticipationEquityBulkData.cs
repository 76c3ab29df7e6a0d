/*
 * Holds one ApplicationParticipationEquity record as an array of loosely typed slots kept by
 * BulkDataBase, and hands its constructor's parent index and parent-id callback to that base
 * together with the constant 13. Each property reads and writes the slot at the OrdinalIndex of
 * the matching property in the ApplicationParticipationEquity descriptor, which ObjectType also
 * returns, so that descriptor fixes the slot layout. Getters cast the stored object straight back
 * to the declared type, so a slot has to hold a value boxed as exactly that type.
 * InitializeDefaultValues seeds three slots by literal position, and PrepareChildData leaves its
 * list untouched.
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
    /// A class representing the ApplicationParticipationEquity object.
    /// </summary>
    public sealed class ApplicationParticipationEquityBulkData :  BulkDataBase
    {
        /// <summary>
        /// Construct of ApplicationParticipationEquityBulkData
        /// </summary>
        /// <param name="parentIndex">parentIndex</param>
        /// <param name="parentGetter">parentGetter</param>
        internal ApplicationParticipationEquityBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(13, parentIndex, parentGetter)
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
                // ObjectId slots are not cast like the other properties; the raw slot object is
                // passed to DataConversion.ToObjectId and its result is returned.
                return DataConversion.ToObjectId(this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.IDPartChange.OrdinalIndex]); 
            }
                    
            set
            {
                // The setter stores the ObjectId exactly as given, so any conversion happens only
                // on the way out through the getter.
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.IDPartChange.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Norm - Number of the equity account
        /// </summary>
        public Int32 EquityNumber
        {
            get 
            { 
                // (Int32) here is an unboxing cast. A slot left null throws
                // NullReferenceException, and a slot holding another boxed type, such as a long,
                // throws InvalidCastException. Setting 7 stores a boxed Int32 that reads back as
                // 7.
                return (Int32)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.EquityNumber.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.EquityNumber.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Value related with current equity
        /// </summary>
        public Double Value
        {
            get 
            { 
                // Unboxing to Double needs a boxed Double. A slot holding a boxed Int32 0 would
                // throw InvalidCastException here, which is why any double slot seeded in
                // InitializeDefaultValues has to be written as (Double)0. Setting 12.5 stores a
                // boxed Double that reads back as 12.5.
                return (Double)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.Value.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.Value.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Data retrieved for the current equity - Process in rule for income calculation
        /// </summary>
        public String Detail
        {
            get 
            { 
                // A string cast of a null slot returns null instead of throwing, so string
                // properties read as null until they are set or seeded.
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.Detail.OrdinalIndex]; 
            }
                    
            set
            {
                // No trimming, length check or null check is applied; whatever string is assigned,
                // null included, is stored and read back unchanged.
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.Detail.OrdinalIndex] = value;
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
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.Segment1.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.Segment1.OrdinalIndex] = value;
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
                // Partner segments use their own descriptor ordinals, so writing PartnerSegment1
                // never changes Segment1 and the reverse.
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.PartnerSegment1.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.PartnerSegment1.OrdinalIndex] = value;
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
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.Segment2.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.Segment2.OrdinalIndex] = value;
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
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.PartnerSegment2.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.PartnerSegment2.OrdinalIndex] = value;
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
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.Segment3.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.Segment3.OrdinalIndex] = value;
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
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.PartnerSegment3.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.PartnerSegment3.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Account
        /// </summary>
        public String Account
        {
            get 
            { 
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.Account.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.Account.OrdinalIndex] = value;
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
                // AmortLevel is held as free text, and nothing in this type checks its content.
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.AmortLevel.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity.Properties.AmortLevel.OrdinalIndex] = value;
            }
        }
        
        /// <summary>
        /// This descriptor is the same object whose Properties supply the OrdinalIndex of each
        /// accessor above, so reordering its properties moves the slot that each accessor touches.
        /// </summary>
        internal override ObjectDescriptor ObjectType 
        { 
            get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationParticipationEquity; } 
        } 
        
        
        
        
        /// <summary>
        /// Seeds slots by literal position rather than through descriptor ordinals, so these
        /// numbers have to be kept in step with the ApplicationParticipationEquity descriptor by
        /// hand. Slots not written here keep whatever the base left in them.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            
            // A plain 0 is boxed as Int32, and only an (Int32) getter can unbox it.
            this.Data[2] = 0;
            // The explicit (Double) makes the boxed value a Double. Without it, the slot would
            // hold an Int32 and a (Double) getter reading it would throw InvalidCastException.
            this.Data[3] = (Double)0;
            // With string.Empty here, a string getter reading this slot returns an empty string
            // rather than null.
            this.Data[11] = string.Empty;
        }

        /// <summary>
        /// Leaves dataList unchanged, so this type adds no entries to it.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {

        }
    }
}
