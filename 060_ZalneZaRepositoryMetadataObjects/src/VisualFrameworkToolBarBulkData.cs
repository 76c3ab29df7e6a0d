/*
 * Holds one toolbar row for a bulk operation, reading and writing slots of the inherited Data
 * store at the ordinals of the VisualFrameworkToolBar descriptor. Its item collection is created
 * on first access with a delegate that reads this row's Id. PrepareChildData passes the shared
 * list to that collection only if it was ever created.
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
	public sealed class VisualFrameworkToolBarBulkData : BulkDataBase
	{
		#region Fields 
		private VisualFrameworkToolBarItemBulk _bulkVisualFrameworkToolBarItem;
		#endregion
		
		#region Public Properties

		public ObjectId IDVisualFramework
		{
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.VisualFrameworkToolBar.Properties.IDVisualFramework.OrdinalIndex]); }
			set { Data[ObjectDescriptors.VisualFrameworkToolBar.Properties.IDVisualFramework.OrdinalIndex] = value; }
		}
		public ObjectId SharedMediaIconID
		{
			// This exposes the descriptor's IDSharedMediaIcon slot under the name
			// SharedMediaIconID; ProjectSharedStringID is renamed from IDProjectSharedString in
			// the same way.
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.VisualFrameworkToolBar.Properties.IDSharedMediaIcon.OrdinalIndex]); }
			set { Data[ObjectDescriptors.VisualFrameworkToolBar.Properties.IDSharedMediaIcon.OrdinalIndex] = value; }
		}
		public String Name
		{
			get { return (String)Data[ObjectDescriptors.VisualFrameworkToolBar.Properties.Name.OrdinalIndex]; }
			set { Data[ObjectDescriptors.VisualFrameworkToolBar.Properties.Name.OrdinalIndex] = value; }
		}
		public ObjectId ProjectSharedStringID
		{
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.VisualFrameworkToolBar.Properties.IDProjectSharedString.OrdinalIndex]); }
			set { Data[ObjectDescriptors.VisualFrameworkToolBar.Properties.IDProjectSharedString.OrdinalIndex] = value; }
		}
		public Double? ChildOrder
		{
			// The Double? cast yields null for an empty slot but throws if the slot holds a boxed
			// value of another type, such as an Int32.
			get { return (Double?)Data[ObjectDescriptors.VisualFrameworkToolBar.Properties.ChildOrder.OrdinalIndex]; }
			set { Data[ObjectDescriptors.VisualFrameworkToolBar.Properties.ChildOrder.OrdinalIndex] = value; }
		}
		#endregion
		
		#region Internal Properties
		
		internal override ObjectDescriptor ObjectType
		{
			get
			{
				return ObjectDescriptors.VisualFrameworkToolBar;
			}
		}

		#endregion

		#region Methods

		// Constructors
		internal VisualFrameworkToolBarBulkData(
			System.Int32 parentIndex,
			Func<ObjectId> parentGetter
		) : base(6, parentIndex, parentGetter)
		{
		}

		#region Internal Methods
		
		protected override void InitializeDefaultValues()
		{
			// This is a literal index, not a descriptor ordinal, and the other slots get no
			// default here.
			Data[3] = string.Empty;
		}
		
		protected override void PrepareChildData(List<TypedObjectData> dataList)
		{
			// Only an item collection that was read at least once is prepared into dataList.
			if (_bulkVisualFrameworkToolBarItem != null) { _bulkVisualFrameworkToolBarItem.PrepareBulkExecution(dataList); }
		}

		/// <summary>
		/// The collection is created once and cached, and Id is read when the delegate runs, not
		/// when the collection is built.
		/// </summary>
		public VisualFrameworkToolBarItemBulk VisualFrameworkToolBarItemBulk { get { return _bulkVisualFrameworkToolBarItem ?? (_bulkVisualFrameworkToolBarItem = new VisualFrameworkToolBarItemBulk(1, () => Id)); } }
		#endregion

		#endregion
	}
}
