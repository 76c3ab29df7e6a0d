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
		/// Catalog record with eight field slots; its child collections are created only on first
		/// access and are saved in the same list as the catalog itself.
		/// </summary>
		public sealed class DashboardCatalogBulkData : BulkDataBase
		{
			#region Fields
			private DashboardCatalogPreferredRoleBulk _bulkDashboardCatalogPreferredRole;
			private DashboardCatalogRoleBulk _bulkDashboardCatalogRole;
			private DashboardCatalogUserSettingBulk _bulkDashboardCatalogUserSetting;
			private DashboardCatalogUserPermissionBulk _bulkDashboardCatalogUserPermission;
			private DashboardThemeBulk _bulkDashboardTheme;
			private DashboardFolderBulk _bulkDashboardFolder;
			#endregion

			#region ctors

			/// <summary>
			/// The 8 passed to the base is the number of field slots in Data, so every OrdinalIndex
			/// used below has to stay under 8.
			/// </summary>
			internal DashboardCatalogBulkData(int parentIndex, Func<ObjectId> parentGetter)
				: base(8, parentIndex, parentGetter)
			{
			}

			#endregion

			#region Public properties:
            #region n:m Children:

           		/// <summary>
			/// Gets the ID of the project.
			/// </summary>
			/// <value>
			/// The ID of the project.
			/// </value>
			public ObjectId IDProject
			{
				// The slot holds a raw object, so the value goes through DataConversion rather
				// than a direct cast.
				get { return DataConversion.ToObjectId(Data[DashboardCatalog.ObjectType.Properties.IDProject.OrdinalIndex]); }
				set { Data[DashboardCatalog.ObjectType.Properties.IDProject.OrdinalIndex] = value; }
			}
           		/// <summary>
			/// Gets the name of the Dashboard Catalog.
			/// </summary>
			/// <value>
			/// The name of the Dashboard Catalog.
			/// </value>
			public string Name
			{
				get { return (string)Data[DashboardCatalog.ObjectType.Properties.Name.OrdinalIndex]; }
				set { Data[DashboardCatalog.ObjectType.Properties.Name.OrdinalIndex] = value; }
			}
           		/// <summary>
			/// Gets the description.
			/// </summary>
			/// <value>
			/// The description.
			/// </value>
			public string Description
			{
				get { return (string)Data[DashboardCatalog.ObjectType.Properties.Description.OrdinalIndex]; }
				set { Data[DashboardCatalog.ObjectType.Properties.Description.OrdinalIndex] = value; }
			}
           		/// <summary>
			/// Gets the upgrade version.
			/// </summary>
			/// <value>
			/// The upgrade version.
			/// </value>
			public int UpgradeVersion
			{
				get { return (int)Data[DashboardCatalog.ObjectType.Properties.UpgradeVersion.OrdinalIndex]; }
				set { Data[DashboardCatalog.ObjectType.Properties.UpgradeVersion.OrdinalIndex] = value; }
			}
           		/// <summary>
			/// Gets the project content ID.
			/// </summary>
			/// <value>
			/// The project content ID.
			/// </value>
			public ObjectId ProjectContentID
			{
				get { return DataConversion.ToObjectId(Data[DashboardCatalog.ObjectType.Properties.IDProjectContent.OrdinalIndex]); }
				set { Data[DashboardCatalog.ObjectType.Properties.IDProjectContent.OrdinalIndex] = value; }
			}
           		/// <summary>
			/// Gets the state of the project content.
			/// </summary>
			/// <value>
			/// The state of the project content.
			/// </value>
			public ProjectContentState ProjectContentState
			{
				// The slot stores an int, so reading it back unboxes the int straight into the
				// enum.
				get { return (ProjectContentState)Data[DashboardCatalog.ObjectType.Properties.ProjectContentState.OrdinalIndex]; }
				// The value is stored as an int rather than the enum, so the getter's cast back
				// stays valid.
				set { Data[DashboardCatalog.ObjectType.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
			}
           		/// <summary>
			/// if set to <c>true</c> [is project content protected].
			/// </summary>
			/// <value>
			/// <c>true</c> if [is project content protected]; otherwise, <c>false</c>.
			/// </value>
			public bool IsProjectContentProtected
			{
				// A direct cast to bool throws if the slot is null, which is why
				// InitializeDefaultValues fills slot 7 with false.
				get { return (bool)Data[DashboardCatalog.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex]; }
				set { Data[DashboardCatalog.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
			}
           #endregion
			#endregion

			#region BulkDataBase overrides

			internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.DashboardCatalog; } }


			/// <summary>
			/// These fixed slot numbers have to match the OrdinalIndex values in
			/// DashboardCatalog.Properties. Without the defaults, the bool and int getters would
			/// throw when reading null slots that were never set.
			/// </summary>
			protected override void InitializeDefaultValues()
			{
				// Slot 2 starts as an empty string, so it never reaches the bulk save as null.
				Data[2] = string.Empty;
				Data[4] = 0;
				Data[6] = 0;
				Data[7] = false;
			}

			/// <summary>
			/// Child collections that were never accessed are still null and are skipped. The
			/// others append their records to the shared list in the order listed here.
			/// </summary>
			protected override void PrepareChildData(List<TypedObjectData> dataList)
			{
				if (_bulkDashboardCatalogPreferredRole != null)
				{
				   _bulkDashboardCatalogPreferredRole.PrepareBulkExecution(dataList);
				}
				if (_bulkDashboardCatalogRole != null)
				{
				   _bulkDashboardCatalogRole.PrepareBulkExecution(dataList);
				}
				if (_bulkDashboardCatalogUserSetting != null)
				{
				   _bulkDashboardCatalogUserSetting.PrepareBulkExecution(dataList);
				}
				if (_bulkDashboardCatalogUserPermission != null)
				{
				   _bulkDashboardCatalogUserPermission.PrepareBulkExecution(dataList);
				}
				if (_bulkDashboardTheme != null)
				{
				   _bulkDashboardTheme.PrepareBulkExecution(dataList);
				}
				if (_bulkDashboardFolder != null)
				{
				   _bulkDashboardFolder.PrepareBulkExecution(dataList);
				}
			}
			#endregion


			#region Collection of DashboardCatalogPreferredRole

			/// <summary>
			/// Gets the bulk collection of DashboardCatalogPreferredRole.
			/// </summary>
			public DashboardCatalogPreferredRoleBulk DashboardCatalogPreferredRoleBulk
			{
				get
				{
					// Index 1 tells the child records which of their slots holds this catalog's
					// Id. The lambda reads Id only when it is called, so an Id assigned after the
					// collection is created is still picked up.
					return _bulkDashboardCatalogPreferredRole ?? (_bulkDashboardCatalogPreferredRole = new DashboardCatalogPreferredRoleBulk(1, () => Id));
				}
			}

			#endregion


			#region Collection of DashboardCatalogRole

			/// <summary>
			/// Gets the bulk collection of DashboardCatalogRole.
			/// </summary>
			public DashboardCatalogRoleBulk DashboardCatalogRoleBulk
			{
				get
				{
					return _bulkDashboardCatalogRole ?? (_bulkDashboardCatalogRole = new DashboardCatalogRoleBulk(1, () => Id));
				}
			}

			#endregion


			#region Collection of DashboardCatalogUserSetting

			/// <summary>
			/// Gets the bulk collection of DashboardCatalogUserSetting.
			/// </summary>
			public DashboardCatalogUserSettingBulk DashboardCatalogUserSettingBulk
			{
				get
				{
					return _bulkDashboardCatalogUserSetting ?? (_bulkDashboardCatalogUserSetting = new DashboardCatalogUserSettingBulk(1, () => Id));
				}
			}

			#endregion


			#region Collection of DashboardCatalogUserPermission

			/// <summary>
			/// Gets the bulk collection of DashboardCatalogUserPermission.
			/// </summary>
			public DashboardCatalogUserPermissionBulk DashboardCatalogUserPermissionBulk
			{
				get
				{
					// Here the catalog Id goes into slot 3 of the child record, not slot 1.
					return _bulkDashboardCatalogUserPermission ?? (_bulkDashboardCatalogUserPermission = new DashboardCatalogUserPermissionBulk(3, () => Id));
				}
			}

			#endregion


			#region Collection of DashboardTheme

			/// <summary>
			/// Gets the bulk collection of DashboardTheme.
			/// </summary>
			public DashboardThemeBulk DashboardThemeBulk
			{
				get
				{
					return _bulkDashboardTheme ?? (_bulkDashboardTheme = new DashboardThemeBulk(1, () => Id));
				}
			}

			#endregion


			#region Collection of DashboardFolder

			/// <summary>
			/// Gets the bulk collection of DashboardFolder.
			/// </summary>
			public DashboardFolderBulk DashboardFolderBulk
			{
				get
				{
					// Folders take the catalog Id in slot 2.
					return _bulkDashboardFolder ?? (_bulkDashboardFolder = new DashboardFolderBulk(2, () => Id));
				}
			}

			#endregion


		}
}
