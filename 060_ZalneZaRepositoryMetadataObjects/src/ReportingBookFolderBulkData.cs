/*
 * Holds one ReportingBookFolder row for a bulk operation, mapping typed properties onto the base
 * class's Data slots through the ReportingBookFolder descriptor's ordinal indexes. Its child
 * collections include books and further folders. ReportingBookFolderBulk.AddData creates folder
 * rows, and each folder owns its own ReportingBookFolderBulk, so folders can nest to any depth,
 * with every level built the same way. Each child collection is created lazily with a getter of
 * this folder's Id. PrepareChildData passes the shared list on to whichever children were created.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class ReportingBookFolderBulkData : BulkDataBase
    {
        #region Fields
        
		/// <summary>
		/// These fields stay null until their property is first read, and PrepareChildData skips
		/// any still null.
		/// </summary>
		private ReportingBookBulk _bulkReportingBook;
        private ReportingBookFolderBulk _bulkReportingBookFolder;
        private ReportingBookFolderRolePermissionBulk _bulkReportingBookFolderRolePermission;
        private ReportingBookFolderUserPermissionBulk _bulkReportingBookFolderUserPermission;
        private ReportingBookFolderUserSettingBulk _bulkReportingBookFolderUserSetting;
        private ReportingBookFolderRoleSettingBulk _bulkReportingBookFolderRoleSetting;
        
		#endregion Fields
		
        #region Constructors

        /// <summary>
        /// Receives the ParentIndex and ParentGetter of the ReportingBookFolderBulk that created
        /// it. For a nested folder, the outer folder built that collection with index 1 and a
        /// getter of the outer folder's Id.
        /// </summary>
        internal ReportingBookFolderBulkData(int parentIndex, Func<ObjectId> parentGetter)
        	: base(12, parentIndex, parentGetter)
        {
        }

        #endregion Constructors

		#region Properties

        public ObjectId IDReportingParentBookFolder
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookFolder.Properties.IDReportingParentBookFolder.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingBookFolder.Properties.IDReportingParentBookFolder.OrdinalIndex] = value; }
        }

		public ObjectId IDReporting
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookFolder.Properties.IDReporting.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingBookFolder.Properties.IDReporting.OrdinalIndex] = value; }
        }

		public ObjectId ProjectNameSharedStringID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookFolder.Properties.IDProjectNameSharedString.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingBookFolder.Properties.IDProjectNameSharedString.OrdinalIndex] = value; }
        }

		public String Description
        {
            get { return (String)Data[ObjectDescriptors.ReportingBookFolder.Properties.Description.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingBookFolder.Properties.Description.OrdinalIndex] = value; }
        }

		public Double ChildOrder
        {
            // Direct unboxing cast: the slot must hold a boxed Double, so a null slot or a boxed
            // int would throw here.
            get { return (Double)Data[ObjectDescriptors.ReportingBookFolder.Properties.ChildOrder.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingBookFolder.Properties.ChildOrder.OrdinalIndex] = value; }
        }

		public ObjectId ReportingBookFolderTypeID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookFolder.Properties.IDReportingBookFolderType.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingBookFolder.Properties.IDReportingBookFolderType.OrdinalIndex] = value; }
        }

		public String Name
        {
            get { return (String)Data[ObjectDescriptors.ReportingBookFolder.Properties.Name.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingBookFolder.Properties.Name.OrdinalIndex] = value; }
        }

		public ObjectId ProjectDescSharedStringID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookFolder.Properties.IDProjectDescSharedString.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingBookFolder.Properties.IDProjectDescSharedString.OrdinalIndex] = value; }
        }

		public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBookFolder.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingBookFolder.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

		public ProjectContentState ProjectContentState
        {
            // Stored as a boxed Int32 by the setter and converted back to the enum on read, so the
            // slot never holds the enum type itself.
            get { return (ProjectContentState)(Int32)Data[ObjectDescriptors.ReportingBookFolder.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingBookFolder.Properties.ProjectContentState.OrdinalIndex] = (Int32) value; }
        }

		public Boolean IsProjectContentProtected
        {
            get { return (Boolean)Data[ObjectDescriptors.ReportingBookFolder.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingBookFolder.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

		public ReportingBookBulk ReportingBookBulk
        {
            // Built on first read and cached. ReportingBookBulk.AddData passes this 1 and this
            // getter into each new ReportingBookBulkData, so every book added here receives a
            // getter that returns this folder's Id at the time it is called.
            get { return this._bulkReportingBook ?? (this._bulkReportingBook = (new ReportingBookBulk(1, () => Id))); }
        }

		public ReportingBookFolderBulk ReportingBookFolderBulk
        {
            // The same lazy pattern gives this folder its own sub-folder collection; sub-folders
            // added through it get a getter of this folder's Id and can in turn open their own
            // collections.
            get { return this._bulkReportingBookFolder ?? (this._bulkReportingBookFolder = (new ReportingBookFolderBulk(1, () => Id))); }
        }

		public ReportingBookFolderRolePermissionBulk ReportingBookFolderRolePermissionBulk
        {
            get { return this._bulkReportingBookFolderRolePermission ?? (this._bulkReportingBookFolderRolePermission = (new ReportingBookFolderRolePermissionBulk(1, () => Id))); }
        }

		public ReportingBookFolderUserPermissionBulk ReportingBookFolderUserPermissionBulk
        {
            get { return this._bulkReportingBookFolderUserPermission ?? (this._bulkReportingBookFolderUserPermission = (new ReportingBookFolderUserPermissionBulk(1, () => Id))); }
        }

		public ReportingBookFolderUserSettingBulk ReportingBookFolderUserSettingBulk
        {
            get { return this._bulkReportingBookFolderUserSetting ?? (this._bulkReportingBookFolderUserSetting = (new ReportingBookFolderUserSettingBulk(1, () => Id))); }
        }

		public ReportingBookFolderRoleSettingBulk ReportingBookFolderRoleSettingBulk
        {
            get { return this._bulkReportingBookFolderRoleSetting ?? (this._bulkReportingBookFolderRoleSetting = (new ReportingBookFolderRoleSettingBulk(1, () => Id))); }
        }

		internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ReportingBookFolder; }
        }

		#endregion Properties

        #region Methods

		/// <summary>
		/// Writes defaults by raw slot position rather than by descriptor ordinal. Because the
		/// getters unbox with direct casts, the literal types must match the readers: 0.0d for a
		/// Double, 0 for an Int32 and false for a Boolean. An int 0 read as Double, for example,
		/// would throw.
		/// </summary>
		protected override void InitializeDefaultValues()
        {
			Data[5] = 0.0d;
			Data[10] = 0;
			Data[11] = false;
		}

		/// <summary>
		/// Prepares each created child collection in the written order, passing the same dataList
		/// to all of them. Collections never read through their properties remain null and are
		/// skipped.
		/// </summary>
		protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
			if (this._bulkReportingBook != null)
            {
                this._bulkReportingBook.PrepareBulkExecution(dataList);
            }
			if (this._bulkReportingBookFolder != null)
            {
                this._bulkReportingBookFolder.PrepareBulkExecution(dataList);
            }
			if (this._bulkReportingBookFolderRolePermission != null)
            {
                this._bulkReportingBookFolderRolePermission.PrepareBulkExecution(dataList);
            }
			if (this._bulkReportingBookFolderUserPermission != null)
            {
                this._bulkReportingBookFolderUserPermission.PrepareBulkExecution(dataList);
            }
			if (this._bulkReportingBookFolderUserSetting != null)
            {
                this._bulkReportingBookFolderUserSetting.PrepareBulkExecution(dataList);
            }
			if (this._bulkReportingBookFolderRoleSetting != null)
            {
                this._bulkReportingBookFolderRoleSetting.PrepareBulkExecution(dataList);
            }
		}

		#endregion Methods
    }
}
