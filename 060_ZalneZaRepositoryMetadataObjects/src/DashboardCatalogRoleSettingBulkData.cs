using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Class for bulk execution of DashboardCatalogRoleSetting
	/// </summary>
	public sealed class DashboardCatalogRoleSettingBulkData : BulkDataBase
	{
		#region Ctors

		/// <summary>
		/// Seven field slots, so the indices in DashboardCatalogRoleSetting.Properties must stay
		/// below 7.
		/// </summary>
		internal DashboardCatalogRoleSettingBulkData(int parentIndex, Func<ObjectId> parentGetter)
			: base(7, parentIndex, parentGetter)
		{
		}

		#endregion

		#region Public properties:


           
		/// <summary>
		/// Gets the ID role.
		/// </summary>
		/// <value>
		/// The ID role.
		/// </value>
		public ObjectId IDRole
		{
			get { return DataConversion.ToObjectId(Data[DashboardCatalogRoleSetting.ObjectType.Properties.IDRole.OrdinalIndex]); }
			set { Data[DashboardCatalogRoleSetting.ObjectType.Properties.IDRole.OrdinalIndex] = value; }
		}


           
		/// <summary>
		/// Gets the ID setting.
		/// </summary>
		/// <value>
		/// The ID setting.
		/// </value>
		public ObjectId SettingID
		{
			get { return DataConversion.ToObjectId(Data[DashboardCatalogRoleSetting.ObjectType.Properties.IDSetting.OrdinalIndex]); }
			set { Data[DashboardCatalogRoleSetting.ObjectType.Properties.IDSetting.OrdinalIndex] = value; }
		}


           
		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <value>
		/// The value.
		/// </value>
		public string Value
		{
			// A string cast, so an unset Value reads as null and no default is required.
			get { return (string)Data[DashboardCatalogRoleSetting.ObjectType.Properties.Value.OrdinalIndex]; }
			set { Data[DashboardCatalogRoleSetting.ObjectType.Properties.Value.OrdinalIndex] = value; }
		}


           
		/// <summary>
		/// Gets the project content ID.
		/// </summary>
		/// <value>
		/// The project content ID.
		/// </value>
		public ObjectId ProjectContentID
		{
			get { return DataConversion.ToObjectId(Data[DashboardCatalogRoleSetting.ObjectType.Properties.IDProjectContent.OrdinalIndex]); }
			set { Data[DashboardCatalogRoleSetting.ObjectType.Properties.IDProjectContent.OrdinalIndex] = value; }
		}


           
		/// <summary>
		/// Gets the state of the project content.
		/// </summary>
		/// <value>
		/// The state of the project content.
		/// </value>
		public ProjectContentState ProjectContentState
		{
			get { return (ProjectContentState)Data[DashboardCatalogRoleSetting.ObjectType.Properties.ProjectContentState.OrdinalIndex]; }
			set { Data[DashboardCatalogRoleSetting.ObjectType.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
		}


           
		/// <summary>
		/// if set to <c>true</c> [is project content protected].
		/// </summary>
		/// <value>
		/// <c>true</c> if [is project content protected]; otherwise, <c>false</c>.
		/// </value>
		public bool IsProjectContentProtected
		{
			get { return (bool)Data[DashboardCatalogRoleSetting.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex]; }
			set { Data[DashboardCatalogRoleSetting.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
		}

		#endregion


		#region BulkDataBase overrides

		internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.DashboardCatalogRoleSetting; } }


		/// <summary>
		/// Slots 5 and 6 are the state int and the protected flag, which would throw on a null
		/// unboxing cast if left unset.
		/// </summary>
		protected override void InitializeDefaultValues()
		{
			Data[5] = 0;
			Data[6] = false;
		}

		/// <summary>
		/// A leaf record with no child collections.
		/// </summary>
		protected override void PrepareChildData(List<TypedObjectData> dataList) { }

		#endregion
	}
}
