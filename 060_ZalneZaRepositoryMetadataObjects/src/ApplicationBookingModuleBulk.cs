using System;
using System.Collections.Generic;
namespace ZalneZa.Repository.Metadata.Objects 
{

	/// <summary>
	/// Bulk object for ApplicationBookingModule
	/// </summary>
	public sealed class ApplicationBookingModuleBulk : Bulk.BulkCollection
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ApplicationBookingModuleBulk"/> class.
		/// </summary>
        /// <param name="parentIndex">Parent index. If no parent exists use -1</param>
        /// <param name="parentGetter">Function to get Id belonging to parent object during execution</param>
		internal ApplicationBookingModuleBulk(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter) : base(parentIndex, parentGetter)
		{
		}
		
		/// <summary>
		/// Adds new bulk data with a zero Id. Applicable during CreateMany only. New Id will be created for each row.
		/// </summary>
		/// <returns>ApplicationBookingModuleBulkData</returns>
		public ApplicationBookingModuleBulkData AddData()
		{
			// The new row shares the collection's parent index and getter and is appended before
			// it is returned.
			var bulkData = new ApplicationBookingModuleBulkData(this.ParentIndex, this.ParentGetter);
			this.Append(bulkData);
			return bulkData;
		}
	}

    /// <summary>
    /// Creates data during bulk execution for type ApplicationBookingModule
    /// </summary>        
	public sealed class ApplicationBookingModuleBulkData : Bulk.BulkDataBase
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationBookingModuleBulkData"/> class.
        /// </summary>
        /// <param name="parentIndex">Parent index. If no parent exists use -1</param>
        /// <param name="parentGetter">Function to get Id belonging to parent object during execution</param>
		internal ApplicationBookingModuleBulkData(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter) : base(4, parentIndex, parentGetter)
		{
		}
		
		#region Properties
        /// <summary>
        /// Gets or sets the value indicating Name.
        /// </summary>
        ///<value>
        /// Type : <see cref="string"/>
        /// Description : Indicates the application name.
        /// </value>
        /// <remarks> 
        /// Mandatory 
        /// </remarks> 
        public string Name
        {
            // Marked mandatory, and this file gives it no default, so callers must set it before
            // the batch runs.
            get { return (string)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingModule.Properties.Name.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingModule.Properties.Name.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets or sets the value indicating Description.
        /// </summary>
        ///<value>
        /// Type : <see cref="string"/>
        /// Description : Indicates the application description.
        /// </value>
        public string Description
        {
            get { return (string)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingModule.Properties.Description.OrdinalIndex]; }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingModule.Properties.Description.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets or sets the value indicating IDProject.
        /// </summary>
        ///<value>
        /// Type : <see cref="T:ZalneZa.Common.ObjectId"/>
        /// Description : Indicates the IDProject.
        /// </value>
        public ZalneZa.Common.ObjectId IDProject
        {
            // The value is read through ToObjectId, while the setter stores the raw value.
            // Anything placed in the slot must be convertible by ToObjectId.
            get { return ZalneZa.Common.Database.Common.DataConversion.ToObjectId(this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingModule.Properties.IDProject.OrdinalIndex]); }
            set { this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingModule.Properties.IDProject.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets the object type
        /// </summary>
	    internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor ObjectType
		{
	        // This ties the 4 slots given to the base constructor to the module descriptor's
	        // ordinals.
	        get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingModule; }
	    }
		#endregion
		
		#region Methods
		/// <summary>
        /// Initializes the default values.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
			// Only slot 1 is defaulted, to an empty string. All other slots keep whatever the base
			// class puts there.
			this.Data[1] = string.Empty;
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
