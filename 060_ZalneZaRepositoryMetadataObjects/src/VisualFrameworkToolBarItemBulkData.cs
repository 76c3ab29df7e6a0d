/*
 * Holds one toolbar item row for a bulk operation as typed properties over the inherited Data
 * store, each indexed by an ordinal of the VisualFrameworkToolBarItem descriptor. It has no child
 * collections, so PrepareChildData adds nothing. The only default it sets is a false Boolean at a
 * literal index.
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
	public sealed class VisualFrameworkToolBarItemBulkData : BulkDataBase
	{
		#region Public Properties

		public ObjectId IDVisualFrameworkToolBar
		{
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.VisualFrameworkToolBarItem.Properties.IDVisualFrameworkToolBar.OrdinalIndex]); }
			set { Data[ObjectDescriptors.VisualFrameworkToolBarItem.Properties.IDVisualFrameworkToolBar.OrdinalIndex] = value; }
		}
		public ObjectId ToolBarItemTypeID
		{
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.VisualFrameworkToolBarItem.Properties.IDToolBarItemType.OrdinalIndex]); }
			set { Data[ObjectDescriptors.VisualFrameworkToolBarItem.Properties.IDToolBarItemType.OrdinalIndex] = value; }
		}
		public Boolean IsSeparator
		{
			// This unboxes directly to Boolean, so reading throws if the slot is null or holds any
			// other type.
			get { return (Boolean)Data[ObjectDescriptors.VisualFrameworkToolBarItem.Properties.IsSeparator.OrdinalIndex]; }
			set { Data[ObjectDescriptors.VisualFrameworkToolBarItem.Properties.IsSeparator.OrdinalIndex] = value; }
		}
		public Double? ChildOrder
		{
			// Casting to Double? turns a null slot into null, but a boxed Int32 or any other
			// non-Double value throws.
			get { return (Double?)Data[ObjectDescriptors.VisualFrameworkToolBarItem.Properties.ChildOrder.OrdinalIndex]; }
			set { Data[ObjectDescriptors.VisualFrameworkToolBarItem.Properties.ChildOrder.OrdinalIndex] = value; }
		}
		public ObjectId VisualFrameworkMenuItemID
		{
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.VisualFrameworkToolBarItem.Properties.IDVisualFrameworkMenuItem.OrdinalIndex]); }
			set { Data[ObjectDescriptors.VisualFrameworkToolBarItem.Properties.IDVisualFrameworkMenuItem.OrdinalIndex] = value; }
		}
		public ObjectId SharedMediaIconID
		{
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.VisualFrameworkToolBarItem.Properties.IDSharedMediaIcon.OrdinalIndex]); }
			set { Data[ObjectDescriptors.VisualFrameworkToolBarItem.Properties.IDSharedMediaIcon.OrdinalIndex] = value; }
		}
		#endregion
		
		#region Internal Properties
		
		internal override ObjectDescriptor ObjectType
		{
			get
			{
				return ObjectDescriptors.VisualFrameworkToolBarItem;
			}
		}

		#endregion

		#region Methods

		// Constructors
		internal VisualFrameworkToolBarItemBulkData(
			System.Int32 parentIndex,
			Func<ObjectId> parentGetter
		) : base(7, parentIndex, parentGetter)
		{
		}

		#region Internal Methods
		
		protected override void InitializeDefaultValues()
		{
			// This stores a boxed Boolean at literal index 3, which must be kept in step with the
			// descriptor's ordinals.
			Data[3] = false;
}
		
		/// <summary>
		/// This row has no child collections, so there is nothing to pass into dataList.
		/// </summary>
		protected override void PrepareChildData(List<TypedObjectData> dataList)
		{

		}

		#endregion

		#endregion
	}
}
