/*
 * Builds bulk rows of AleaUserSetting values under one parent. AleaUserSettingBulk hands out rows
 * through AddData. Each row is created with the collection's ParentIndex and ParentGetter and is
 * appended before it is returned, so callers fill in a row that is already in the collection.
 * AleaUserSettingBulkData maps each property to a slot of the inherited Data store by the
 * OrdinalIndex of the matching AleaUserSetting descriptor property. ID getters go through
 * DataConversion.ToObjectId, while the other getters cast or unbox the raw slot, which is why
 * ProjectContentState and IsProjectContentProtected get defaults.
 */
using System;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Common;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using ZalneZa.Common.Content;
using ZalneZa.Common.Security;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// AleaUserSetting bulk object.
	/// </summary>
	public sealed class AleaUserSettingBulk : BulkCollection
	{
		#region Constructors
		internal AleaUserSettingBulk(Int32 parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
		{
		}
		#endregion // Constructors

		#region Commands
		public AleaUserSettingBulkData AddData()
		{
			AleaUserSettingBulkData data = new AleaUserSettingBulkData(ParentIndex, ParentGetter);
			// Appending before returning means the caller's later property sets change the very
			// object held by the collection, since the row is a class instance.
			Append(data);
			return data;
		}
		#endregion // Commands
	}

	/// <summary>
	/// AleaUserSetting bulk data object.
	/// </summary>
	public sealed class AleaUserSettingBulkData : BulkDataBase
	{
		#region Constructors
		internal AleaUserSettingBulkData(Int32 parentIndex, Func<ObjectId> parentGetter) : base(8, parentIndex, parentGetter)
		{
		}

		#endregion // Constructors

		#region Properties
		/// <summary>
		/// Gets/sets the IDProjectOrModel.
		/// </summary>
		public ObjectId IDProjectOrModel
		{
			get
			{
				return DataConversion.ToObjectId(Data[ObjectDescriptors.AleaUserSetting.Properties.IDProjectOrModel.OrdinalIndex]);
			}
			
			set
			{
				Data[ObjectDescriptors.AleaUserSetting.Properties.IDProjectOrModel.OrdinalIndex] = value;
			}
		}

		/// <summary>
		/// Gets/sets the AuthorizationObjectID.
		/// </summary>
		public ObjectId AuthorizationObjectID
		{
			get
			{
				return DataConversion.ToObjectId(Data[ObjectDescriptors.AleaUserSetting.Properties.IDAuthorizationObject.OrdinalIndex]);
			}
			
			set
			{
				Data[ObjectDescriptors.AleaUserSetting.Properties.IDAuthorizationObject.OrdinalIndex] = value;
			}
		}

		/// <summary>
		/// Gets/sets the SettingID.
		/// </summary>
		public ObjectId SettingID
		{
			get
			{
				return DataConversion.ToObjectId(Data[ObjectDescriptors.AleaUserSetting.Properties.IDSetting.OrdinalIndex]);
			}
			
			set
			{
				Data[ObjectDescriptors.AleaUserSetting.Properties.IDSetting.OrdinalIndex] = value;
			}
		}

		/// <summary>
		/// Gets/sets the Value.
		/// </summary>
		public String Value
		{
			get
			{
				// This is a plain cast: a null slot yields null, and a non-string value throws
				// InvalidCastException.
				return (String)Data[ObjectDescriptors.AleaUserSetting.Properties.Value.OrdinalIndex];
			}
			
			set
			{
				Data[ObjectDescriptors.AleaUserSetting.Properties.Value.OrdinalIndex] = value;
			}
		}

		/// <summary>
		/// Gets/sets the ProjectContentID.
		/// </summary>
		public ObjectId ProjectContentID
		{
			get
			{
				return DataConversion.ToObjectId(Data[ObjectDescriptors.AleaUserSetting.Properties.IDProjectContent.OrdinalIndex]);
			}
			
			set
			{
				Data[ObjectDescriptors.AleaUserSetting.Properties.IDProjectContent.OrdinalIndex] = value;
			}
		}

		/// <summary>
		/// Gets/sets the ProjectContentState.
		/// </summary>
		public ZalneZa.Repository.Metadata.Objects.ProjectContentState ProjectContentState
		{
			get
			{
				// Unboxes the slot as int and then converts it to the enum. This works because the
				// setter and InitializeDefaultValues both store a plain int, so a default of 0
				// reads back as (ProjectContentState)0.
				return (ZalneZa.Repository.Metadata.Objects.ProjectContentState)(int)Data[ObjectDescriptors.AleaUserSetting.Properties.ProjectContentState.OrdinalIndex];
			}
			
			set
			{
				Data[ObjectDescriptors.AleaUserSetting.Properties.ProjectContentState.OrdinalIndex] = (int)value;
			}
		}

		/// <summary>
		/// Gets/sets the IsProjectContentProtected.
		/// </summary>
		public Boolean IsProjectContentProtected
		{
			get
			{
				// Unboxing throws on a null slot, so this relies on the false stored by
				// InitializeDefaultValues or by an earlier set.
				return (Boolean)Data[ObjectDescriptors.AleaUserSetting.Properties.IsProjectContentProtected.OrdinalIndex];
			}
			
			set
			{
				Data[ObjectDescriptors.AleaUserSetting.Properties.IsProjectContentProtected.OrdinalIndex] = value;
			}
		}


		#endregion // Properties

		#region Base Overrides
		internal override ObjectDescriptor ObjectType
		{
			get
			{
				return ObjectDescriptors.AleaUserSetting;
			}
		}

		/// <summary>
		/// Only the two value-typed slots get defaults; the ObjectId and String slots are left
		/// unset.
		/// </summary>
		protected override void InitializeDefaultValues ()
		{
			Data[ObjectDescriptors.AleaUserSetting.Properties.ProjectContentState.OrdinalIndex] = 0;
			Data[ObjectDescriptors.AleaUserSetting.Properties.IsProjectContentProtected.OrdinalIndex] = false;
		}

		/// <summary>
		/// No child rows are added to dataList.
		/// </summary>
		protected override void PrepareChildData (List<TypedObjectData> dataList)
		{
		}

		#endregion // Base Overrides
	}
}
