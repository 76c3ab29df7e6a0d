/*
 * Holds one tree node row for a bulk operation as typed properties over the inherited Data store,
 * indexed by ordinals of the VisualFrameworkTreeNode descriptor. A node can own two lazily created
 * child collections: action links and further tree nodes, so nodes can nest to any depth. Each
 * child collection receives a delegate that reads this node's Id when it runs. PrepareChildData
 * hands the shared list first to the action links and then to the nested nodes, skipping any
 * collection that was never read.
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
	public sealed class VisualFrameworkTreeNodeBulkData : BulkDataBase
	{
		#region Fields 
		/// <summary>
		/// Both fields stay null until they are first read through the properties at the end of the
		/// class.
		/// </summary>
		private VisualFrameworkTreeNodeActionBulk _bulkVisualFrameworkTreeNodeAction;
		private VisualFrameworkTreeNodeBulk _bulkVisualFrameworkTreeNode;
		#endregion
		
		#region Public Properties

		public ObjectId IDVisualFramework
		{
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.VisualFrameworkTreeNode.Properties.IDVisualFramework.OrdinalIndex]); }
			set { Data[ObjectDescriptors.VisualFrameworkTreeNode.Properties.IDVisualFramework.OrdinalIndex] = value; }
		}
		public Double? ChildOrder
		{
			// With the Double? cast a null slot stays null, but a boxed non-Double value throws.
			get { return (Double?)Data[ObjectDescriptors.VisualFrameworkTreeNode.Properties.ChildOrder.OrdinalIndex]; }
			set { Data[ObjectDescriptors.VisualFrameworkTreeNode.Properties.ChildOrder.OrdinalIndex] = value; }
		}
		public ObjectId IDParentTreeNode
		{
			// The parent node id is a plain slot set by the caller, separate from the parentGetter
			// that nested collections receive.
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.VisualFrameworkTreeNode.Properties.IDParentTreeNode.OrdinalIndex]); }
			set { Data[ObjectDescriptors.VisualFrameworkTreeNode.Properties.IDParentTreeNode.OrdinalIndex] = value; }
		}
		public ObjectId SharedMediaIconExpandedID
		{
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.VisualFrameworkTreeNode.Properties.IDSharedMediaIconExpanded.OrdinalIndex]); }
			set { Data[ObjectDescriptors.VisualFrameworkTreeNode.Properties.IDSharedMediaIconExpanded.OrdinalIndex] = value; }
		}
		public ObjectId SharedMediaIconCollapsedID
		{
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.VisualFrameworkTreeNode.Properties.IDSharedMediaIconCollapsed.OrdinalIndex]); }
			set { Data[ObjectDescriptors.VisualFrameworkTreeNode.Properties.IDSharedMediaIconCollapsed.OrdinalIndex] = value; }
		}
		public ObjectId ProjectSharedStringID
		{
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.VisualFrameworkTreeNode.Properties.IDProjectSharedString.OrdinalIndex]); }
			set { Data[ObjectDescriptors.VisualFrameworkTreeNode.Properties.IDProjectSharedString.OrdinalIndex] = value; }
		}
		public ObjectId VisualFrameworkMenuID
		{
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.VisualFrameworkTreeNode.Properties.IDVisualFrameworkMenu.OrdinalIndex]); }
			set { Data[ObjectDescriptors.VisualFrameworkTreeNode.Properties.IDVisualFrameworkMenu.OrdinalIndex] = value; }
		}
		public Int32 Identifier
		{
			// This unboxes directly to Int32, so the slot must hold a boxed Int32 before it is
			// read.
			get { return (Int32)Data[ObjectDescriptors.VisualFrameworkTreeNode.Properties.Identifier.OrdinalIndex]; }
			set { Data[ObjectDescriptors.VisualFrameworkTreeNode.Properties.Identifier.OrdinalIndex] = value; }
		}
		public String Query
		{
			get { return (String)Data[ObjectDescriptors.VisualFrameworkTreeNode.Properties.Query.OrdinalIndex]; }
			set { Data[ObjectDescriptors.VisualFrameworkTreeNode.Properties.Query.OrdinalIndex] = value; }
		}
		#endregion
		
		#region Internal Properties
		
		internal override ObjectDescriptor ObjectType
		{
			get
			{
				return ObjectDescriptors.VisualFrameworkTreeNode;
			}
		}

		#endregion

		#region Methods

		// Constructors
		internal VisualFrameworkTreeNodeBulkData(
			System.Int32 parentIndex,
			Func<ObjectId> parentGetter
		) : base(10, parentIndex, parentGetter)
		{
		}

		#region Internal Methods
		
		protected override void InitializeDefaultValues()
		{
			// This sets a boxed Int32 zero at literal index 8 and nothing else, and the index must
			// be kept in step with the descriptor ordinals.
			Data[8] = 0;
}
		
		protected override void PrepareChildData(List<TypedObjectData> dataList)
		{
			// The order is fixed, with action links first and then nested nodes; collections that
			// were never read are null and are skipped.
			if (_bulkVisualFrameworkTreeNodeAction != null) { _bulkVisualFrameworkTreeNodeAction.PrepareBulkExecution(dataList); }
			if (_bulkVisualFrameworkTreeNode != null) { _bulkVisualFrameworkTreeNode.PrepareBulkExecution(dataList); }
		}

		public VisualFrameworkTreeNodeActionBulk VisualFrameworkTreeNodeActionBulk { get { return _bulkVisualFrameworkTreeNodeAction ?? (_bulkVisualFrameworkTreeNodeAction = new VisualFrameworkTreeNodeActionBulk(2, () => Id)); } }
		/// <summary>
		/// Nested nodes get this node's Id through the delegate, which reads it when they use it,
		/// so a child created before the parent's Id is set still sees the later value.
		/// </summary>
		public VisualFrameworkTreeNodeBulk VisualFrameworkTreeNodeBulk { get { return _bulkVisualFrameworkTreeNode ?? (_bulkVisualFrameworkTreeNode = new VisualFrameworkTreeNodeBulk(3, () => Id)); } }
		#endregion

		#endregion
	}
}
