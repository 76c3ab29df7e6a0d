using System;
using System.Collections.Generic;
namespace ZalneZa.Repository.Metadata.Objects 
{

	/// <summary>
	/// Bulk object for ApplicationBookingStoreAlias
	/// </summary>
	public sealed class ApplicationBookingStoreAliasBulk : Bulk.BulkCollection
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ApplicationBookingStoreAliasBulk"/> class.
		/// </summary>
        /// <param name="parentIndex">Parent index. If no parent exists use -1</param>
        /// <param name="parentGetter">Function to get Id belonging to parent object during execution</param>
		internal ApplicationBookingStoreAliasBulk(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter) : base(parentIndex, parentGetter)
		{
		}
		
		/// <summary>
		/// Adds new bulk data with a zero Id. Applicable during CreateMany only. New Id will be created for each row.
		/// </summary>
		/// <returns>ApplicationBookingStoreAliasBulkData</returns>
		public ApplicationBookingStoreAliasBulkData AddData()
		{
			// The new row uses the collection's parent index and getter, so the parent Id is
			// resolved when the batch executes, not now.
			var bulkData = new ApplicationBookingStoreAliasBulkData(this.ParentIndex, this.ParentGetter);
			this.Append(bulkData);
			return bulkData;
		}
	}

    /// <summary>
    /// Creates data during bulk execution for type ApplicationBookingStoreAlias
    /// </summary>        
	public sealed class ApplicationBookingStoreAliasBulkData : Bulk.BulkDataBase
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationBookingStoreAliasBulkData"/> class.
        /// </summary>
        /// <param name="parentIndex">Parent index. If no parent exists use -1</param>
        /// <param name="parentGetter">Function to get Id belonging to parent object during execution</param>
		internal ApplicationBookingStoreAliasBulkData(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter) : base(3, parentIndex, parentGetter)
		{
		}
		
		#region Properties
        /// <summary>
        /// Gets or sets the value indicating IDApplicationBookingStore.
        /// </summary>
        ///<value>
        /// Type : <see cref="T:ZalneZa.Common.ObjectId"/>
        /// Description : Indicates the ObjectId identifier for objects of type ApplicationBookingStore.
        /// </value>
        public ZalneZa.Common.ObjectId ApplicationBookingStoreID
        {
            // The property is exposed as ApplicationBookingStoreID but reads the
            // IDApplicationBookingStore ordinal. The value is converted with ToObjectId on read.
            get { return ZalneZa.Common.Database.Common.DataConversion.ToObjectId(this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingStoreAlias.Properties.IDApplicationBookingStore.OrdinalIndex]); }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingStoreAlias.Properties.IDApplicationBookingStore.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets or sets the value indicating IDProjectAlias.
        /// </summary>
        ///<value>
        /// Type : <see cref="T:ZalneZa.Common.ObjectId"/>
        /// Description : Indicates the ObjectId identifier for objects of type ProjectAlias.
        /// </value>
        public ZalneZa.Common.ObjectId ProjectAliasID
        {
            // The property is exposed as ProjectAliasID over the IDProjectAlias ordinal. The
            // setter stores the raw value without any conversion.
            get { return ZalneZa.Common.Database.Common.DataConversion.ToObjectId(this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingStoreAlias.Properties.IDProjectAlias.OrdinalIndex]); }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingStoreAlias.Properties.IDProjectAlias.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets the object type
        /// </summary>
	    internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor ObjectType
		{
	        // This descriptor owns the 3 slots given to the base constructor. No defaults are set,
	        // so every slot starts as the base class leaves it.
	        get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingStoreAlias; }
	    }
		#endregion
		
		#region Methods
		/// <summary>
        /// Initializes the default values.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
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
