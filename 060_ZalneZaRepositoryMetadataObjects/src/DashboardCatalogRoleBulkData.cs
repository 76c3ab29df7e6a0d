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
		/// Role record with eight field slots. Its authorization, setting and permission children
		/// are created lazily and saved in the same list as the role.
		/// </summary>
		public sealed class DashboardCatalogRoleBulkData : BulkDataBase
		{
			#region Fields
			private DashboardCatalogRoleAuthorizationObjectBulk _bulkDashboardCatalogRoleAuthorizationObject;
			private DashboardCatalogRoleSettingBulk _bulkDashboardCatalogRoleSetting;
			private DashboardCatalogRolePermissionBulk _bulkDashboardCatalogRolePermission;
			#endregion

			#region ctors

			/// <summary>
			/// Eight field slots, so every DashboardCatalogRole OrdinalIndex has to stay below 8.
			/// </summary>
			internal DashboardCatalogRoleBulkData(int parentIndex, Func<ObjectId> parentGetter)
				: base(8, parentIndex, parentGetter)
			{
			}

			#endregion

			#region Public properties:
            #region n:m Children:

           		/// <summary>
			/// Gets the ID of the Dashboard Catalog or Model.
			/// </summary>
			/// <value>
			/// The ID of the Dashboard Catalog or Model.
			/// </value>
			public ObjectId DashboardCatalogID
			{
				get { return DataConversion.ToObjectId(Data[DashboardCatalogRole.ObjectType.Properties.IDProjectOrModel.OrdinalIndex]); }
				set { Data[DashboardCatalogRole.ObjectType.Properties.IDProjectOrModel.OrdinalIndex] = value; }
			}
           		/// <summary>
			/// Gets the name of the Dashboard Catalog Role.
			/// </summary>
			/// <value>
			/// The name of the Dashboard Catalog Role.
			/// </value>
			public string Name
			{
				get { return (string)Data[DashboardCatalogRole.ObjectType.Properties.Name.OrdinalIndex]; }
				set { Data[DashboardCatalogRole.ObjectType.Properties.Name.OrdinalIndex] = value; }
			}
           		/// <summary>
			/// Gets the description.
			/// </summary>
			/// <value>
			/// The description.
			/// </value>
			public string Description
			{
				get { return (string)Data[DashboardCatalogRole.ObjectType.Properties.Description.OrdinalIndex]; }
				set { Data[DashboardCatalogRole.ObjectType.Properties.Description.OrdinalIndex] = value; }
			}
           		/// <summary>
			/// Gets the child order.
			/// </summary>
			/// <value>
			/// The child order.
			/// </value>
			public double? ChildOrder
			{
				// This is a nullable cast, so an unset slot reads as null instead of throwing; for
				// that reason it needs no default.
				get { return (double?)Data[DashboardCatalogRole.ObjectType.Properties.ChildOrder.OrdinalIndex]; }
				set { Data[DashboardCatalogRole.ObjectType.Properties.ChildOrder.OrdinalIndex] = value; }
			}
           		/// <summary>
			/// Gets the project content ID.
			/// </summary>
			/// <value>
			/// The project content ID.
			/// </value>
			public ObjectId ProjectContentID
			{
				get { return DataConversion.ToObjectId(Data[DashboardCatalogRole.ObjectType.Properties.IDProjectContent.OrdinalIndex]); }
				set { Data[DashboardCatalogRole.ObjectType.Properties.IDProjectContent.OrdinalIndex] = value; }
			}
           		/// <summary>
			/// Gets the state of the project content.
			/// </summary>
			/// <value>
			/// The state of the project content.
			/// </value>
			public ProjectContentState ProjectContentState
			{
				// The slot holds an int, and it is unboxed straight into the enum.
				get { return (ProjectContentState)Data[DashboardCatalogRole.ObjectType.Properties.ProjectContentState.OrdinalIndex]; }
				set { Data[DashboardCatalogRole.ObjectType.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
			}
           		/// <summary>
			/// if set to <c>true</c> [is project content protected].
			/// </summary>
			/// <value>
			/// <c>true</c> if [is project content protected]; otherwise, <c>false</c>.
			/// </value>
			public bool IsProjectContentProtected
			{
				// The cast would throw on a null slot, so slot 7 is defaulted to false.
				get { return (bool)Data[DashboardCatalogRole.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex]; }
				set { Data[DashboardCatalogRole.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
			}
           #endregion
			#endregion

			#region BulkDataBase overrides

			internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.DashboardCatalogRole; } }


			/// <summary>
			/// The slot numbers must match the OrdinalIndex values in
			/// DashboardCatalogRole.Properties. Unlike the catalog, no int default is set at 4,
			/// because that slot is the nullable ChildOrder.
			/// </summary>
			protected override void InitializeDefaultValues()
			{
				Data[2] = string.Empty;
				Data[6] = 0;
				Data[7] = false;
			}

			/// <summary>
			/// Collections that were never accessed are null and add nothing. The rest append to
			/// the shared list in the order listed here.
			/// </summary>
			protected override void PrepareChildData(List<TypedObjectData> dataList)
			{
				if (_bulkDashboardCatalogRoleAuthorizationObject != null)
				{
				   _bulkDashboardCatalogRoleAuthorizationObject.PrepareBulkExecution(dataList);
				}
				if (_bulkDashboardCatalogRoleSetting != null)
				{
				   _bulkDashboardCatalogRoleSetting.PrepareBulkExecution(dataList);
				}
				if (_bulkDashboardCatalogRolePermission != null)
				{
				   _bulkDashboardCatalogRolePermission.PrepareBulkExecution(dataList);
				}
			}
			#endregion


			#region Collection of DashboardCatalogRoleAuthorizationObject

			/// <summary>
			/// Gets the bulk collection of DashboardCatalogRoleAuthorizationObject.
			/// </summary>
			public DashboardCatalogRoleAuthorizationObjectBulk DashboardCatalogRoleAuthorizationObjectBulk
			{
				get
				{
					// Each child takes the role Id in its slot 1. The Id is read when the lambda
					// runs, not when the collection is created.
					return _bulkDashboardCatalogRoleAuthorizationObject ?? (_bulkDashboardCatalogRoleAuthorizationObject = new DashboardCatalogRoleAuthorizationObjectBulk(1, () => Id));
				}
			}

			#endregion


			#region Collection of DashboardCatalogRoleSetting

			/// <summary>
			/// Gets the bulk collection of DashboardCatalogRoleSetting.
			/// </summary>
			public DashboardCatalogRoleSettingBulk DashboardCatalogRoleSettingBulk
			{
				get
				{
					return _bulkDashboardCatalogRoleSetting ?? (_bulkDashboardCatalogRoleSetting = new DashboardCatalogRoleSettingBulk(1, () => Id));
				}
			}

			#endregion


			#region Collection of DashboardCatalogRolePermission

			/// <summary>
			/// Gets the bulk collection of DashboardCatalogRolePermission.
			/// </summary>
			public DashboardCatalogRolePermissionBulk DashboardCatalogRolePermissionBulk
			{
				get
				{
					return _bulkDashboardCatalogRolePermission ?? (_bulkDashboardCatalogRolePermission = new DashboardCatalogRolePermissionBulk(1, () => Id));
				}
			}

			#endregion


		}
}
