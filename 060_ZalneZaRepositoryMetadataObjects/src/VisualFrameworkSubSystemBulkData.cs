/*
 * Holds one subsystem row for a bulk operation as slots in the inherited Data store. Typed
 * properties read and write those slots at the ordinals given by the VisualFrameworkSubSystem
 * descriptor. Three child collections are each created on first access and given a delegate that
 * reads this row's Id. PrepareChildData then asks every collection that exists to prepare its
 * entries into the same shared list.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ObjectDescriptors = ZalneZa.Repository.Common.Metadata.ObjectDescriptors;

namespace ZalneZa.Repository.Metadata.Objects
{
	public sealed class VisualFrameworkSubSystemBulkData : BulkDataBase
	{
		#region Fields 
		/// <summary>
		/// These child collections stay null until their property at the end of the class is first
		/// read, and PrepareChildData skips the null ones.
		/// </summary>
		private VisualFrameworkActionBulk _bulkVisualFrameworkAction;
		private VisualFrameworkIconSubsystemLinkBulk _bulkVisualFrameworkIconSubsystemLink;
		private VisualFrameworkSubSystemBulk _bulkVisualFrameworkSubSystem;
		#endregion
		
		#region Public Properties

		public ObjectId IDVisualFramework
		{
			// ObjectId slots convert the stored object through DataConversion.ToObjectId on read,
			// but on write they store the given value as it is.
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.VisualFrameworkSubSystem.Properties.IDVisualFramework.OrdinalIndex]); }
			set { Data[ObjectDescriptors.VisualFrameworkSubSystem.Properties.IDVisualFramework.OrdinalIndex] = value; }
		}
		public String AssemblyName
		{
			get { return (String)Data[ObjectDescriptors.VisualFrameworkSubSystem.Properties.AssemblyName.OrdinalIndex]; }
			set { Data[ObjectDescriptors.VisualFrameworkSubSystem.Properties.AssemblyName.OrdinalIndex] = value; }
		}
		public String Description
		{
			get { return (String)Data[ObjectDescriptors.VisualFrameworkSubSystem.Properties.Description.OrdinalIndex]; }
			set { Data[ObjectDescriptors.VisualFrameworkSubSystem.Properties.Description.OrdinalIndex] = value; }
		}
		public Int32 Identifier
		{
			// This unboxes directly, so the slot must hold a boxed Int32; a null or another
			// numeric type throws on read.
			get { return (Int32)Data[ObjectDescriptors.VisualFrameworkSubSystem.Properties.Identifier.OrdinalIndex]; }
			set { Data[ObjectDescriptors.VisualFrameworkSubSystem.Properties.Identifier.OrdinalIndex] = value; }
		}
		public String Name
		{
			get { return (String)Data[ObjectDescriptors.VisualFrameworkSubSystem.Properties.Name.OrdinalIndex]; }
			set { Data[ObjectDescriptors.VisualFrameworkSubSystem.Properties.Name.OrdinalIndex] = value; }
		}
		public ObjectId IDParentSubSystem
		{
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.VisualFrameworkSubSystem.Properties.IDParentSubSystem.OrdinalIndex]); }
			set { Data[ObjectDescriptors.VisualFrameworkSubSystem.Properties.IDParentSubSystem.OrdinalIndex] = value; }
		}
		#endregion
		
		#region Internal Properties
		
		internal override ObjectDescriptor ObjectType
		{
			get
			{
				return ObjectDescriptors.VisualFrameworkSubSystem;
			}
		}

		#endregion

		#region Methods

		// Constructors
		internal VisualFrameworkSubSystemBulkData(
			System.Int32 parentIndex,
			Func<ObjectId> parentGetter
		) : base(7, parentIndex, parentGetter)
		{
		}

		#region Internal Methods
		
		/// <summary>
		/// These are literal slot indices rather than descriptor ordinals, so they must be kept in
		/// step with the VisualFrameworkSubSystem descriptor if its property order changes.
		/// </summary>
		protected override void InitializeDefaultValues()
		{
			Data[2] = string.Empty;
			Data[4] = 0;
			Data[5] = string.Empty;
}
		
		protected override void PrepareChildData(List<TypedObjectData> dataList)
		{
			// Children are prepared into the same dataList in this fixed order; a collection that
			// was never read stays null and adds nothing.
			if (_bulkVisualFrameworkAction != null) { _bulkVisualFrameworkAction.PrepareBulkExecution(dataList); }
			if (_bulkVisualFrameworkIconSubsystemLink != null) { _bulkVisualFrameworkIconSubsystemLink.PrepareBulkExecution(dataList); }
			if (_bulkVisualFrameworkSubSystem != null) { _bulkVisualFrameworkSubSystem.PrepareBulkExecution(dataList); }
		}

		/// <summary>
		/// The lambda reads Id each time it runs rather than copying it now, so children see this
		/// row's Id as it stands when they use it, even if it is set after the collection is
		/// created.
		/// </summary>
		public VisualFrameworkActionBulk VisualFrameworkActionBulk { get { return _bulkVisualFrameworkAction ?? (_bulkVisualFrameworkAction = new VisualFrameworkActionBulk(1, () => Id)); } }
		public VisualFrameworkIconSubsystemLinkBulk VisualFrameworkIconSubsystemLinkBulk { get { return _bulkVisualFrameworkIconSubsystemLink ?? (_bulkVisualFrameworkIconSubsystemLink = new VisualFrameworkIconSubsystemLinkBulk(1, () => Id)); } }
		public VisualFrameworkSubSystemBulk VisualFrameworkSubSystemBulk { get { return _bulkVisualFrameworkSubSystem ?? (_bulkVisualFrameworkSubSystem = new VisualFrameworkSubSystemBulk(6, () => Id)); } }
		#endregion

		#endregion
	}
}
