/*
 * Holds one ReportingBook row for a bulk operation: typed properties read and write the base
 * class's Data slots at the ordinal indexes of the ReportingBook descriptor. Seven child
 * collections hang below the book. Each is built on first read with a getter that returns this
 * book's Id, so the rows added to it can reach their parent's id. When the operation is prepared,
 * PrepareChildData passes one shared list to every child collection that exists.
 * ReportingBookBulk.AddData creates these rows, and a book folder owns a ReportingBookBulk, so
 * books sit under folders.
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
    public sealed class ReportingBookBulkData : BulkDataBase
    {
        #region Fields
        
		/// <summary>
		/// Every child collection field starts null and is set only by its property's first read.
		/// PrepareChildData relies on that null to skip child kinds nobody touched.
		/// </summary>
		private ReportingBookReportBulk _bulkReportingBookReport;
        private ReportingBookReportActionBulk _bulkReportingBookReportAction;
        private ReportingBookRolePermissionBulk _bulkReportingBookRolePermission;
        private ReportingBookUserPermissionBulk _bulkReportingBookUserPermission;
        private ReportingBookRoleSettingBulk _bulkReportingBookRoleSetting;
        private ReportingBookUserSettingBulk _bulkReportingBookUserSetting;
        private ReportingScheduleBulk _bulkReportingSchedule;
        
		#endregion Fields
		
        #region Constructors

        /// <summary>
        /// ReportingBookBulk.AddData supplies both arguments from its own ParentIndex and
        /// ParentGetter, and this constructor forwards them unchanged.
        /// </summary>
        internal ReportingBookBulkData(int parentIndex, Func<ObjectId> parentGetter)
        	: base(22, parentIndex, parentGetter)
        {
        }

        #endregion Constructors

		#region Properties

        public ObjectId IDReportingParentBookFolder
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBook.Properties.IDReportingParentBookFolder.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingBook.Properties.IDReportingParentBookFolder.OrdinalIndex] = value; }
        }

		public String Name
        {
            // String properties use a reference cast, so a null slot simply reads as null, unlike
            // the value-type properties, which cannot unbox null.
            get { return (String)Data[ObjectDescriptors.ReportingBook.Properties.Name.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingBook.Properties.Name.OrdinalIndex] = value; }
        }

		public String Description
        {
            get { return (String)Data[ObjectDescriptors.ReportingBook.Properties.Description.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingBook.Properties.Description.OrdinalIndex] = value; }
        }

		public ObjectId ProjectNameSharedStringID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBook.Properties.IDProjectNameSharedString.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingBook.Properties.IDProjectNameSharedString.OrdinalIndex] = value; }
        }

		public Double ChildOrder
        {
            // Value-type properties unbox with a direct cast, so the slot must hold exactly that
            // boxed type. A null slot throws NullReferenceException, and a boxed int read as
            // Double throws InvalidCastException.
            get { return (Double)Data[ObjectDescriptors.ReportingBook.Properties.ChildOrder.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingBook.Properties.ChildOrder.OrdinalIndex] = value; }
        }

		public Boolean IsPrintable
        {
            get { return (Boolean)Data[ObjectDescriptors.ReportingBook.Properties.IsPrintable.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingBook.Properties.IsPrintable.OrdinalIndex] = value; }
        }

		public Boolean IsSchedulable
        {
            get { return (Boolean)Data[ObjectDescriptors.ReportingBook.Properties.IsSchedulable.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingBook.Properties.IsSchedulable.OrdinalIndex] = value; }
        }

		public Int32 EditMode
        {
            get { return (Int32)Data[ObjectDescriptors.ReportingBook.Properties.EditMode.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingBook.Properties.EditMode.OrdinalIndex] = value; }
        }

		public ObjectId XMLSettingsDefinitionID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBook.Properties.IDXMLSettingsDefinition.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingBook.Properties.IDXMLSettingsDefinition.OrdinalIndex] = value; }
        }

		public ObjectId XMLTocDefinitionID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBook.Properties.IDXMLTocDefinition.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingBook.Properties.IDXMLTocDefinition.OrdinalIndex] = value; }
        }

		public ObjectId XMLPageSettingsDefinitionID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBook.Properties.IDXMLPageSettingsDefinition.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingBook.Properties.IDXMLPageSettingsDefinition.OrdinalIndex] = value; }
        }

		public Boolean IsDynamic
        {
            get { return (Boolean)Data[ObjectDescriptors.ReportingBook.Properties.IsDynamic.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingBook.Properties.IsDynamic.OrdinalIndex] = value; }
        }

		public Int32 ReportLayoutMode
        {
            get { return (Int32)Data[ObjectDescriptors.ReportingBook.Properties.ReportLayoutMode.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingBook.Properties.ReportLayoutMode.OrdinalIndex] = value; }
        }

		public ObjectId ReportingBookTypeID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBook.Properties.IDReportingBookType.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingBook.Properties.IDReportingBookType.OrdinalIndex] = value; }
        }

		public ObjectId ProjectDescSharedStringID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBook.Properties.IDProjectDescSharedString.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingBook.Properties.IDProjectDescSharedString.OrdinalIndex] = value; }
        }

		public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingBook.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingBook.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

		public ProjectContentState ProjectContentState
        {
            // The setter stores the enum's Int32 value rather than the enum itself, so the slot
            // holds a plain boxed Int32 like the other integer columns. The getter unboxes that
            // Int32 and converts it back to ProjectContentState.
            get { return (ProjectContentState)(Int32)Data[ObjectDescriptors.ReportingBook.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingBook.Properties.ProjectContentState.OrdinalIndex] = (Int32) value; }
        }

		public Boolean IsProjectContentProtected
        {
            get { return (Boolean)Data[ObjectDescriptors.ReportingBook.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingBook.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

		public String XMLSettings
        {
            get { return (String)Data[ObjectDescriptors.ReportingBook.Properties.XMLSettings.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingBook.Properties.XMLSettings.OrdinalIndex] = value; }
        }

		public String XMLToc
        {
            get { return (String)Data[ObjectDescriptors.ReportingBook.Properties.XMLToc.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingBook.Properties.XMLToc.OrdinalIndex] = value; }
        }

		public String XMLPageSettings
        {
            get { return (String)Data[ObjectDescriptors.ReportingBook.Properties.XMLPageSettings.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ReportingBook.Properties.XMLPageSettings.OrdinalIndex] = value; }
        }

		public ReportingBookReportBulk ReportingBookReportBulk
        {
            // The first read builds the collection and caches it in the field, and every later
            // read returns that same instance, so rows added through it accumulate in one place.
            // The lambda reads Id each time it is invoked, not when the collection is built, so an
            // Id assigned to this book afterwards is still seen.
            get { return this._bulkReportingBookReport ?? (this._bulkReportingBookReport = (new ReportingBookReportBulk(1, () => Id))); }
        }

		public ReportingBookReportActionBulk ReportingBookReportActionBulk
        {
            get { return this._bulkReportingBookReportAction ?? (this._bulkReportingBookReportAction = (new ReportingBookReportActionBulk(1, () => Id))); }
        }

		public ReportingBookRolePermissionBulk ReportingBookRolePermissionBulk
        {
            get { return this._bulkReportingBookRolePermission ?? (this._bulkReportingBookRolePermission = (new ReportingBookRolePermissionBulk(1, () => Id))); }
        }

		public ReportingBookUserPermissionBulk ReportingBookUserPermissionBulk
        {
            get { return this._bulkReportingBookUserPermission ?? (this._bulkReportingBookUserPermission = (new ReportingBookUserPermissionBulk(1, () => Id))); }
        }

		public ReportingBookRoleSettingBulk ReportingBookRoleSettingBulk
        {
            get { return this._bulkReportingBookRoleSetting ?? (this._bulkReportingBookRoleSetting = (new ReportingBookRoleSettingBulk(1, () => Id))); }
        }

		public ReportingBookUserSettingBulk ReportingBookUserSettingBulk
        {
            get { return this._bulkReportingBookUserSetting ?? (this._bulkReportingBookUserSetting = (new ReportingBookUserSettingBulk(1, () => Id))); }
        }

		public ReportingScheduleBulk ReportingScheduleBulk
        {
            // Passes 9 as the parent index, unlike the 1 given to each of this book's other child
            // collections.
            get { return this._bulkReportingSchedule ?? (this._bulkReportingSchedule = (new ReportingScheduleBulk(9, () => Id))); }
        }

		internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ReportingBook; }
        }

		#endregion Properties

        #region Methods

		/// <summary>
		/// Seeds defaults by raw slot position, not through the descriptor ordinals, so these
		/// indexes must track the descriptor's column order. The literal types matter because the
		/// getters unbox with direct casts. 0.0d is a double, so a Double reader over slot 5 gets
		/// 0, whereas an int 0 there would throw on unboxing. false and 0 likewise suit Boolean and
		/// Int32 readers. Slots not listed keep whatever the base class leaves in them.
		/// </summary>
		protected override void InitializeDefaultValues()
        {
			Data[2] = string.Empty;
			Data[5] = 0.0d;
			Data[6] = false;
			Data[7] = false;
			Data[8] = 0;
			Data[12] = false;
			Data[13] = 0;
			Data[17] = 0;
			Data[18] = false;
		}

		/// <summary>
		/// Calls PrepareBulkExecution on each child collection that has been created, handing all
		/// of them the same dataList in the order written here. A child kind whose property was
		/// never read is still null and is skipped, so this step never builds an empty collection
		/// just to prepare it.
		/// </summary>
		protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
			if (this._bulkReportingBookReport != null)
            {
                this._bulkReportingBookReport.PrepareBulkExecution(dataList);
            }
			if (this._bulkReportingBookReportAction != null)
            {
                this._bulkReportingBookReportAction.PrepareBulkExecution(dataList);
            }
			if (this._bulkReportingBookRolePermission != null)
            {
                this._bulkReportingBookRolePermission.PrepareBulkExecution(dataList);
            }
			if (this._bulkReportingBookUserPermission != null)
            {
                this._bulkReportingBookUserPermission.PrepareBulkExecution(dataList);
            }
			if (this._bulkReportingBookRoleSetting != null)
            {
                this._bulkReportingBookRoleSetting.PrepareBulkExecution(dataList);
            }
			if (this._bulkReportingBookUserSetting != null)
            {
                this._bulkReportingBookUserSetting.PrepareBulkExecution(dataList);
            }
			if (this._bulkReportingSchedule != null)
            {
                this._bulkReportingSchedule.PrepareBulkExecution(dataList);
            }
		}

		#endregion Methods
    }
}
