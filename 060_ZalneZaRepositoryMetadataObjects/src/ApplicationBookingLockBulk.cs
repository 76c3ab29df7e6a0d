using System;
using System.Collections.Generic;
namespace ZalneZa.Repository.Metadata.Objects 
{

	/// <summary>
	/// Bulk object for ApplicationBookingLock
	/// </summary>
	public sealed class ApplicationBookingLockBulk : Bulk.BulkCollection
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ApplicationBookingLockBulk"/> class.
		/// </summary>
        /// <param name="parentIndex">Parent index. If no parent exists use -1</param>
        /// <param name="parentGetter">Function to get Id belonging to parent object during execution</param>
		internal ApplicationBookingLockBulk(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter) : base(parentIndex, parentGetter)
		{
		}
		
		/// <summary>
		/// Adds new bulk data with a zero Id. Applicable during CreateMany only. New Id will be created for each row.
		/// </summary>
		/// <returns>ApplicationBookingLockBulkData</returns>
		public ApplicationBookingLockBulkData AddData()
		{
			// Each new row inherits this collection's parent index and getter, so all rows in one
			// collection point at the same parent.
			var bulkData = new ApplicationBookingLockBulkData(this.ParentIndex, this.ParentGetter);
			// The row is appended before it is returned, so the caller fills in its fields
			// afterwards. Rows keep the order in which AddData was called.
			this.Append(bulkData);
			return bulkData;
		}
	}

    /// <summary>
    /// Creates data during bulk execution for type ApplicationBookingLock
    /// </summary>        
	public sealed class ApplicationBookingLockBulkData : Bulk.BulkDataBase
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationBookingLockBulkData"/> class.
        /// </summary>
        /// <param name="parentIndex">Parent index. If no parent exists use -1</param>
        /// <param name="parentGetter">Function to get Id belonging to parent object during execution</param>
		internal ApplicationBookingLockBulkData(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter) : base(7, parentIndex, parentGetter)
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
            // The raw slot is converted with ToObjectId on read, but the setter stores the value
            // as given.
            get { return ZalneZa.Common.Database.Common.DataConversion.ToObjectId(this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingLock.Properties.IDApplicationBookingStore.OrdinalIndex]); }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingLock.Properties.IDApplicationBookingStore.OrdinalIndex] = value; }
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
            // This unbox needs a boxed int. The default initializer sets one slot to 0 so a fresh
            // row can be read without throwing.
            get { return (int)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingLock.Properties.Year.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingLock.Properties.Year.OrdinalIndex] = value; }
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
            get { return (string)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingLock.Properties.Period.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingLock.Properties.Period.OrdinalIndex] = value; }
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
            get { return (string)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingLock.Properties.Scenario.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingLock.Properties.Scenario.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets or sets the value indicating Company.
        /// </summary>
        ///<value>
        /// Type : <see cref="string"/>
        /// Description : Indicates the company.
        /// </value>
        public string Company
        {
            get { return (string)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingLock.Properties.Company.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingLock.Properties.Company.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets or sets the value indicating Consolidation.
        /// </summary>
        ///<value>
        /// Type : <see cref="string"/>
        /// Description : Indicates the consolidation.
        /// </value>
        public string Consolidation
        {
            get { return (string)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingLock.Properties.Consolidation.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingLock.Properties.Consolidation.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets the object type
        /// </summary>
	    internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor ObjectType
		{
	        // This descriptor must match the 7 slots passed to the base constructor and the
	        // ordinals used by the properties.
	        get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingLock; }
	    }
		#endregion
		
		#region Methods
		/// <summary>
        /// Initializes the default values.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
			// The slots are raw ordinals from the descriptor: one int zero and four empty strings.
			// Slots not listed here keep the base class value.
			this.Data[2] = 0;
			this.Data[3] = string.Empty;
			this.Data[4] = string.Empty;
			this.Data[5] = string.Empty;
			this.Data[6] = string.Empty;
        }
        
        /// <summary>
        /// Prepare child data during bulk execution.
        /// </summary>
        /// <param name="dataList">The data list.</param>
        protected override void PrepareChildData(System.Collections.Generic.List<Contracts.DataContracts.TypedObjectData> dataList)
        {
		}
		#endregion
	}
}
