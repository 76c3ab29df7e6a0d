/*
 * Holds one row for a bulk operation that carries two ObjectId slots of the
 * VisualFrameworkTreeNodeAction descriptor, an action id and a tree node id. It sets no defaults
 * and has no child collections.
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
	public sealed class VisualFrameworkTreeNodeActionBulkData : BulkDataBase
	{
		#region Public Properties

		public ObjectId VisualFrameworkActionID
		{
			// Reads convert the stored object through DataConversion.ToObjectId, while writes
			// store the ObjectId as given.
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.VisualFrameworkTreeNodeAction.Properties.IDVisualFrameworkAction.OrdinalIndex]); }
			set { Data[ObjectDescriptors.VisualFrameworkTreeNodeAction.Properties.IDVisualFrameworkAction.OrdinalIndex] = value; }
		}
		public ObjectId VisualFrameworkTreeNodeID
		{
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.VisualFrameworkTreeNodeAction.Properties.IDVisualFrameworkTreeNode.OrdinalIndex]); }
			set { Data[ObjectDescriptors.VisualFrameworkTreeNodeAction.Properties.IDVisualFrameworkTreeNode.OrdinalIndex] = value; }
		}
		#endregion
		
		#region Internal Properties
		
		/// <summary>
		/// This returns the descriptor whose ordinals the properties above index into.
		/// </summary>
		internal override ObjectDescriptor ObjectType
		{
			get
			{
				return ObjectDescriptors.VisualFrameworkTreeNodeAction;
			}
		}

		#endregion

		#region Methods

		// Constructors
		internal VisualFrameworkTreeNodeActionBulkData(
			System.Int32 parentIndex,
			Func<ObjectId> parentGetter
		) : base(3, parentIndex, parentGetter)
		{
		}

		#region Internal Methods
		
		/// <summary>
		/// No defaults are set, so every slot keeps whatever the base leaves in it.
		/// </summary>
		protected override void InitializeDefaultValues()
		{

}
		
		/// <summary>
		/// There are no child collections, so nothing is added to dataList.
		/// </summary>
		protected override void PrepareChildData(List<TypedObjectData> dataList)
		{

		}

		#endregion

		#endregion
	}
}
