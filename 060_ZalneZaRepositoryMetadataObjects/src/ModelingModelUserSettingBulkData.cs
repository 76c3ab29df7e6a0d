/*
 * Holds one row of ModelingModelUserSetting values for a bulk operation, with every property
 * mapped to a Data slot by the ordinal index of the matching
 * ObjectDescriptors.ModelingModelUserSetting property. Identifier properties go through ToObjectId
 * on read, and the rest are cast straight from the object slot. InitializeDefaultValues seeds two
 * slots by raw index. There are no child collections, so PrepareChildData adds nothing.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Contracts.DataContracts;

#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
	using Common = ZalneZa.Common;

	public sealed class ModelingModelUserSettingBulkData : BulkDataBase
	{
		internal ModelingModelUserSettingBulkData(int parentIndex, Func<Common.ObjectId> parentGetter) : base(8, parentIndex, parentGetter) { }
		public Common.ObjectId IDProjectOrModel
		{
		  get { return Data[ObjectDescriptors.ModelingModelUserSetting.Properties.IDProjectOrModel.OrdinalIndex].ToObjectId(); }
		  set { Data[ObjectDescriptors.ModelingModelUserSetting.Properties.IDProjectOrModel.OrdinalIndex] = value; }
		}
		public Common.ObjectId AuthorizationObjectID
		{
		  get { return Data[ObjectDescriptors.ModelingModelUserSetting.Properties.IDAuthorizationObject.OrdinalIndex].ToObjectId(); }
		  set { Data[ObjectDescriptors.ModelingModelUserSetting.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
		}
		public Common.ObjectId SettingID
		{
		  get { return Data[ObjectDescriptors.ModelingModelUserSetting.Properties.IDSetting.OrdinalIndex].ToObjectId(); }
		  set { Data[ObjectDescriptors.ModelingModelUserSetting.Properties.IDSetting.OrdinalIndex] = value; }
		}
		/// <summary>
		/// A slot holding null casts to a null string without throwing.
		/// </summary>
		public string Value
		{
		  get { return (string)Data[ObjectDescriptors.ModelingModelUserSetting.Properties.Value.OrdinalIndex]; }
		  set { Data[ObjectDescriptors.ModelingModelUserSetting.Properties.Value.OrdinalIndex] = value; }
		}
		public Common.ObjectId ProjectContentID
		{
		  get { return Data[ObjectDescriptors.ModelingModelUserSetting.Properties.IDProjectContent.OrdinalIndex].ToObjectId(); }
		  set { Data[ObjectDescriptors.ModelingModelUserSetting.Properties.IDProjectContent.OrdinalIndex] = value; }
		}
		/// <summary>
		/// The setter stores the enum as an int, and the getter unboxes that boxed int straight to
		/// ProjectContentState. A null slot makes this getter throw.
		/// </summary>
		public ProjectContentState ProjectContentState
		{
		  get { return (ProjectContentState)Data[ObjectDescriptors.ModelingModelUserSetting.Properties.ProjectContentState.OrdinalIndex]; }
		  set { Data[ObjectDescriptors.ModelingModelUserSetting.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
		}
		/// <summary>
		/// Unboxes to bool, so the slot must hold a boxed bool; null throws NullReferenceException
		/// and another type throws InvalidCastException.
		/// </summary>
		public bool IsProjectContentProtected
		{
		  get { return (bool)Data[ObjectDescriptors.ModelingModelUserSetting.Properties.IsProjectContentProtected.OrdinalIndex]; }
		  set { Data[ObjectDescriptors.ModelingModelUserSetting.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
		}

		#region Overrides
		
		internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.ModelingModelUserSetting; } }
		
		/// <summary>
		/// Writes 0 and false into slots 6 and 7 by raw number rather than through OrdinalIndex. If
		/// the descriptor's ordinals move, these writes land on whatever properties then own those
		/// slots.
		/// </summary>
		protected override void InitializeDefaultValues()
		{
		  Data[6] = 0;
		  Data[7] = false;
		}
		
		protected override void PrepareChildData(List<TypedObjectData> dataList)
		{

		}
		#endregion
	}

}
