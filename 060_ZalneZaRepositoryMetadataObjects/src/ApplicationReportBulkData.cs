/*
 * Holds one ApplicationReport record in the object slots of BulkDataBase, passing the constant 11
 * to the base together with the parent index and the parent-id callback. Each property reads and
 * writes the slot at the OrdinalIndex of the matching property in the ApplicationReport descriptor
 * that ObjectType returns. Most values here are strings, which read as null when unset. The one
 * Int32 property, like the others in these types, depends on a boxed Int32 being in its slot.
 * InitializeDefaultValues seeds a single slot by literal position.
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
    /// A class representing the ApplicationReport object.
    /// </summary>
    public sealed class ApplicationReportBulkData :  BulkDataBase
    {
        /// <summary>
        /// Construct of ApplicationReportBulkData
        /// </summary>
        /// <param name="parentIndex">parentIndex</param>
        /// <param name="parentGetter">parentGetter</param>
        internal ApplicationReportBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(11, parentIndex, parentGetter)
        {
        }
                
        
        /// <summary>
        /// Gets or sets
        /// Identifier of  ApplicationBookingStore
        /// </summary>
        public ObjectId IDApplicationBookingStore
        {
            get 
            { 
                // The raw slot object is passed to DataConversion.ToObjectId instead of being
                // cast.
                return DataConversion.ToObjectId(this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationReport.Properties.IDApplicationBookingStore.OrdinalIndex]); 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationReport.Properties.IDApplicationBookingStore.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Year of the Book
        /// </summary>
        public String Year
        {
            get 
            { 
                // Year is held as text here, unlike the Nullable<Int32> years of
                // ApplicationParticipationReserveBulkData, so no numeric conversion or check
                // happens on read or write.
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationReport.Properties.Year.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationReport.Properties.Year.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Period of the Book
        /// </summary>
        public String Period
        {
            get 
            { 
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationReport.Properties.Period.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationReport.Properties.Period.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Version of the Book
        /// </summary>
        public String Version
        {
            get 
            { 
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationReport.Properties.Version.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationReport.Properties.Version.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Entity of the Book
        /// </summary>
        public String Entity
        {
            get 
            { 
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationReport.Properties.Entity.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationReport.Properties.Entity.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Type of the Report
        /// </summary>
        public Int32 ReportType
        {
            get 
            { 
                // Unboxing to Int32 throws NullReferenceException on a null slot and
                // InvalidCastException on another boxed type. Setting 2 stores a boxed Int32 that
                // reads back as 2.
                return (Int32)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationReport.Properties.ReportType.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationReport.Properties.ReportType.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Identifier of XMLReportDefinition
        /// </summary>
        public ObjectId XMLReportDefinitionID
        {
            get 
            { 
                // The property is named XMLReportDefinitionID but maps to the descriptor's
                // IDXMLReportDefinition ordinal, so renaming one leaves the other unchanged.
                return DataConversion.ToObjectId(this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationReport.Properties.IDXMLReportDefinition.OrdinalIndex]); 
            }
                    
            set
            {
                // The ObjectId is stored as given, and only the getter converts it through
                // DataConversion.
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationReport.Properties.IDXMLReportDefinition.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Caption of the Report
        /// </summary>
        public String Caption
        {
            get 
            { 
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationReport.Properties.Caption.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationReport.Properties.Caption.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// Description of the Report
        /// </summary>
        public String Description
        {
            get 
            { 
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationReport.Properties.Description.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationReport.Properties.Description.OrdinalIndex] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or sets
        /// XMLReport
        /// </summary>
        public String XMLReport
        {
            get 
            { 
                // The report content is one string slot, stored and returned as is with no
                // parsing.
                return (String)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationReport.Properties.XMLReport.OrdinalIndex]; 
            }
                    
            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationReport.Properties.XMLReport.OrdinalIndex] = value;
            }
        }
        
        /// <summary>
        /// The property order of this descriptor decides which slot each accessor above uses.
        /// </summary>
        internal override ObjectDescriptor ObjectType 
        { 
            get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationReport; } 
        } 
        
        
        
        
        /// <summary>
        /// Only one slot is seeded, by literal position, so that number has to be kept in step with
        /// the ApplicationReport descriptor by hand. The string slots are left for the base and
        /// read as null if it leaves them empty.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            
            // A bare 0 boxes as Int32, so only an (Int32) getter can unbox this slot.
            this.Data[6] = 0;
        }

        /// <summary>
        /// Leaves dataList unchanged, so this type adds no entries to it.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {

        }
    }
}
