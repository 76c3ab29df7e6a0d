/*
 * Holds one user setting row for a bulk operation as typed properties over the inherited Data
 * store, indexed by ordinals of the VisualFrameworkUserSetting descriptor. Besides ObjectId and
 * string slots, it carries an enum stored as Int32 and a Boolean. InitializeDefaultValues fills
 * two literal slots with 0 and false, and the row has no child collections.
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
	public sealed class VisualFrameworkUserSettingBulkData : BulkDataBase
	{
		#region Public Properties

		public ObjectId IDProjectOrModel
		{
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.VisualFrameworkUserSetting.Properties.IDProjectOrModel.OrdinalIndex]); }
			set { Data[ObjectDescriptors.VisualFrameworkUserSetting.Properties.IDProjectOrModel.OrdinalIndex] = value; }
		}
		public ObjectId AuthorizationObjectID
		{
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.VisualFrameworkUserSetting.Properties.IDAuthorizationObject.OrdinalIndex]); }
			set { Data[ObjectDescriptors.VisualFrameworkUserSetting.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
		}
		public ObjectId SettingID
		{
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.VisualFrameworkUserSetting.Properties.IDSetting.OrdinalIndex]); }
			set { Data[ObjectDescriptors.VisualFrameworkUserSetting.Properties.IDSetting.OrdinalIndex] = value; }
		}
		public String Value
		{
			// The cast to String returns null for an empty slot and throws only if the slot holds
			// a non-string value.
			get { return (String)Data[ObjectDescriptors.VisualFrameworkUserSetting.Properties.Value.OrdinalIndex]; }
			set { Data[ObjectDescriptors.VisualFrameworkUserSetting.Properties.Value.OrdinalIndex] = value; }
		}
		public ObjectId ProjectContentID
		{
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.VisualFrameworkUserSetting.Properties.IDProjectContent.OrdinalIndex]); }
			set { Data[ObjectDescriptors.VisualFrameworkUserSetting.Properties.IDProjectContent.OrdinalIndex] = value; }
		}
		public ProjectContentState ProjectContentState
		{
			// The value is stored as a boxed Int32 and cast to the enum on read, and the setter
			// converts to Int32 first so the stored type matches what the getter unboxes. For
			// example, setting a member whose value is 2 stores 2, and reading returns that member
			// again.
			get { return (ProjectContentState)(Int32)Data[ObjectDescriptors.VisualFrameworkUserSetting.Properties.ProjectContentState.OrdinalIndex]; }
			set { Data[ObjectDescriptors.VisualFrameworkUserSetting.Properties.ProjectContentState.OrdinalIndex] = (Int32)value; }
		}
		public Boolean IsProjectContentProtected
		{
			// This unboxes directly to Boolean, so the slot must hold a boxed Boolean before it is
			// read.
			get { return (Boolean)Data[ObjectDescriptors.VisualFrameworkUserSetting.Properties.IsProjectContentProtected.OrdinalIndex]; }
			set { Data[ObjectDescriptors.VisualFrameworkUserSetting.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
		}
		#endregion
		
		#region Internal Properties
		
		internal override ObjectDescriptor ObjectType
		{
			get
			{
				return ObjectDescriptors.VisualFrameworkUserSetting;
			}
		}

		#endregion

		#region Methods

		// Constructors
		internal VisualFrameworkUserSettingBulkData(
			System.Int32 parentIndex,
			Func<ObjectId> parentGetter
		) : base(8, parentIndex, parentGetter)
		{
		}

		#region Internal Methods
		
		protected override void InitializeDefaultValues()
		{
			// These are literal indices rather than descriptor ordinals, and a boxed Int32 zero
			// and a Boolean false are the only defaults set.
			Data[6] = 0;
			Data[7] = false;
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
