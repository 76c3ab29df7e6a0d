/*
 * Holds one VisualFrameworkAction row for bulk execution, storing its subsystem reference, action
 * number, description and name in the base class's Data slots at the descriptor's ordinals. It
 * owns one child collection of icon-subsystem links. That collection is created on first access
 * and given a getter for this row's Id. When child data is prepared, the shared list is passed to
 * that collection only if it was ever created.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// VisualFrameworkAction
	/// </summary>
	public sealed class VisualFrameworkActionBulkData : BulkDataBase
	{
		private VisualFrameworkIconSubsystemLinkBulk _bulkVisualFrameworkIconSubsystemLink = null;

		internal VisualFrameworkActionBulkData(int parentIndex, Func<ObjectId> parentGetter)
			: base(5, parentIndex, parentGetter)
		{
		}

		#region Properties

		/// <summary>
		/// VisualFrameworkSubSystem Reference
		/// </summary>
		public ObjectId IDVisualFrameworkSubSystem
		{
			// Reads through DataConversion.ToObjectId rather than a direct cast, unlike the other
			// getters in this class.
			get { return DataConversion.
					ToObjectId(Data[ObjectDescriptors.VisualFrameworkAction.Properties.IDVisualFrameworkSubSystem.OrdinalIndex]); }
			set { Data[ObjectDescriptors.VisualFrameworkAction.Properties.IDVisualFrameworkSubSystem.OrdinalIndex] = value; }
		}

		/// <summary>
		/// Action
		/// </summary>
		public int Action
		{
			get { return (int)Data[ObjectDescriptors.VisualFrameworkAction.Properties.Action.OrdinalIndex]; }
			set { Data[ObjectDescriptors.VisualFrameworkAction.Properties.Action.OrdinalIndex] = value; }
		}

		/// <summary>
		/// Description
		/// </summary>
		public string Description
		{
			get { return (string)Data[ObjectDescriptors.VisualFrameworkAction.Properties.Description.OrdinalIndex]; }
			set { Data[ObjectDescriptors.VisualFrameworkAction.Properties.Description.OrdinalIndex] = value; }
		}

		/// <summary>
		/// Name
		/// </summary>
		public string Name
		{
			get { return (string)Data[ObjectDescriptors.VisualFrameworkAction.Properties.Name.OrdinalIndex]; }
			set { Data[ObjectDescriptors.VisualFrameworkAction.Properties.Name.OrdinalIndex] = value; }
		}


		internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.VisualFrameworkAction; } }

		protected override void InitializeDefaultValues()
		{
			// Only slots 2 and 4 get defaults, an int 0 and an empty string, and every other slot
			// starts unset.
			Data[2] = 0;
			Data[4] = string.Empty;
		}

		protected override void PrepareChildData(List<TypedObjectData> dataList)
		{
			if (_bulkVisualFrameworkIconSubsystemLink != null)
			{
				_bulkVisualFrameworkIconSubsystemLink.PrepareBulkExecution(dataList);
			}

		}

		/// <summary>
		/// The lambda defers reading Id until the child calls it, so the link rows get this row's
		/// Id as it stands at that time, not at creation.
		/// </summary>
		public VisualFrameworkIconSubsystemLinkBulk VisualFrameworkIconSubsystemLinkBulk { get { return _bulkVisualFrameworkIconSubsystemLink ?? (_bulkVisualFrameworkIconSubsystemLink = new VisualFrameworkIconSubsystemLinkBulk(2, () => Id)); } }

		#endregion
	}
}
