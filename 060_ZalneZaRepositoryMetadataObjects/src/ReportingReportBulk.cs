/*
 * Builds records for bulk-inserting reporting reports. ReportingReportBulk is an appendable
 * collection, and AddData gives each new record the collection's parent index and parent getter.
 * ReportingReportBulkData keeps every property in its Data list at the descriptor's OrdinalIndex.
 * Id reads pass through DataConversion.ToObjectId, and other reads cast directly. Child bulk
 * collections are created on first access, and PrepareChildData passes the shared data list to
 * each one that exists, so children take part in the same bulk execution.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using System.Collections.Generic;

    using ZalneZa.Common;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    /// <summary>
    /// A bulk insert collection for reports. It holds the parent index and getter that every record
    /// it creates will share.
    /// </summary>
    public sealed class ReportingReportBulk : BulkCollection
    {
        internal ReportingReportBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Each call appends a new, empty record and returns it for the caller to fill. Records are
        /// added in call order.
        /// </summary>
        public ReportingReportBulkData AddData()
        {
            var data = new ReportingReportBulkData(this.ParentIndex, this.ParentGetter);
            this.Append(data);
            return data;
        }
    }

    public sealed class ReportingReportBulkData : BulkDataBase
    {
        /// <summary>
        /// The base constructor receives a fixed size value together with the parent linkage passed
        /// down from the owning collection.
        /// </summary>
        internal ReportingReportBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(30, parentIndex, parentGetter)
        {
        }

        #region Properties

        public ObjectId IDReportingParentFolder
        {
            // Id properties are read through DataConversion.ToObjectId, while setters store the
            // ObjectId as given.
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ReportingReport.Properties.IDReportingParentFolder.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.IDReportingParentFolder.OrdinalIndex] = value; }
        }

        public ObjectId ReportingReportTypeID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ReportingReport.Properties.IDReportingReportType.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.IDReportingReportType.OrdinalIndex] = value; }
        }

        public ObjectId ProjectLanguageDefaultID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ReportingReport.Properties.IDProjectLanguageDefault.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.IDProjectLanguageDefault.OrdinalIndex] = value; }
        }

        public String Name
        {
            // A direct cast. An unset slot holding null reads as a null string.
            get { return (String)this.Data[ObjectDescriptors.ReportingReport.Properties.Name.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.Name.OrdinalIndex] = value; }
        }

        public String Description
        {
            get { return (String)this.Data[ObjectDescriptors.ReportingReport.Properties.Description.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.Description.OrdinalIndex] = value; }
        }

        public ObjectId ProjectNameSharedStringID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ReportingReport.Properties.IDProjectNameSharedString.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.IDProjectNameSharedString.OrdinalIndex] = value; }
        }

        public ObjectId ProjectSharedMediaID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ReportingReport.Properties.IDProjectSharedMedia.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.IDProjectSharedMedia.OrdinalIndex] = value; }
        }

        public ObjectId ReportingPOVAreaBackgroundID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ReportingReport.Properties.IDReportingPOVAreaBackground.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.IDReportingPOVAreaBackground.OrdinalIndex] = value; }
        }

        public Byte[] ReportStream
        {
            // Byte arrays are cast directly, so a null slot reads as null.
            get { return (Byte[])this.Data[ObjectDescriptors.ReportingReport.Properties.ReportStream.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.ReportStream.OrdinalIndex] = value; }
        }

        public Double ChildOrder
        {
            // Unboxing needs a boxed Double in the slot. A null slot throws NullReferenceException
            // and a boxed value of another type throws InvalidCastException.
            get { return (Double)this.Data[ObjectDescriptors.ReportingReport.Properties.ChildOrder.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.ChildOrder.OrdinalIndex] = value; }
        }

        public ObjectId XMLReportDefinitionID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ReportingReport.Properties.IDXMLReportDefinition.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.IDXMLReportDefinition.OrdinalIndex] = value; }
        }

        public ObjectId XMLObjectDefinitionID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ReportingReport.Properties.IDXMLObjectDefinition.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.IDXMLObjectDefinition.OrdinalIndex] = value; }
        }

        public ObjectId LinkedReportID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ReportingReport.Properties.IDLinkedReport.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.IDLinkedReport.OrdinalIndex] = value; }
        }

        public String OldName
        {
            get { return (String)this.Data[ObjectDescriptors.ReportingReport.Properties.OldName.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.OldName.OrdinalIndex] = value; }
        }

        public ObjectId ReportTemplateID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ReportingReport.Properties.IDReportTemplate.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.IDReportTemplate.OrdinalIndex] = value; }
        }

        public ObjectId XMLContextDefinitionID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ReportingReport.Properties.IDXMLContextDefinition.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.IDXMLContextDefinition.OrdinalIndex] = value; }
        }

        public ObjectId XMLTemplateDefinitionID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ReportingReport.Properties.IDXMLTemplateDefinition.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.IDXMLTemplateDefinition.OrdinalIndex] = value; }
        }

        public ObjectId XMLTemplateContextDefID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ReportingReport.Properties.IDXMLTemplateContextDef.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.IDXMLTemplateContextDef.OrdinalIndex] = value; }
        }

        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ReportingReport.Properties.IDProjectContent.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        public ProjectContentState ProjectContentState
        {
            // The slot holds an Int32, as the setter stores it, and is unboxed first and then cast
            // to the enum.
            get { return (ProjectContentState)(Int32)this.Data[ObjectDescriptors.ReportingReport.Properties.ProjectContentState.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.ProjectContentState.OrdinalIndex] = (Int32)value; }
        }

        public ObjectId ProjectDescSharedStringID
        {
            get { return DataConversion.ToObjectId(this.Data[ObjectDescriptors.ReportingReport.Properties.IDProjectDescSharedString.OrdinalIndex]); }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.IDProjectDescSharedString.OrdinalIndex] = value; }
        }

        public Boolean IsProjectContentProtected
        {
            // Unboxed like ChildOrder, so the slot must hold a boxed Boolean and not null.
            get { return (Boolean)this.Data[ObjectDescriptors.ReportingReport.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        public Byte[] FileStream
        {
            get { return (Byte[])this.Data[ObjectDescriptors.ReportingReport.Properties.FileStream.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.FileStream.OrdinalIndex] = value; }
        }

        public String XMLReport
        {
            get { return (String)this.Data[ObjectDescriptors.ReportingReport.Properties.XMLReport.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.XMLReport.OrdinalIndex] = value; }
        }

        public String XMLObjectRef
        {
            get { return (String)this.Data[ObjectDescriptors.ReportingReport.Properties.XMLObjectRef.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.XMLObjectRef.OrdinalIndex] = value; }
        }

        public Byte[] KeyStream
        {
            get { return (Byte[])this.Data[ObjectDescriptors.ReportingReport.Properties.KeyStream.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.KeyStream.OrdinalIndex] = value; }
        }

        public String XMLContext
        {
            get { return (String)this.Data[ObjectDescriptors.ReportingReport.Properties.XMLContext.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.XMLContext.OrdinalIndex] = value; }
        }

        public String XMLTemplate
        {
            get { return (String)this.Data[ObjectDescriptors.ReportingReport.Properties.XMLTemplate.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.XMLTemplate.OrdinalIndex] = value; }
        }

        public String XMLTemplateContext
        {
            get { return (String)this.Data[ObjectDescriptors.ReportingReport.Properties.XMLTemplateContext.OrdinalIndex]; }
            set { this.Data[ObjectDescriptors.ReportingReport.Properties.XMLTemplateContext.OrdinalIndex] = value; }
        }

        #endregion Properties

        #region This

        internal override ObjectDescriptor ObjectType
        {
            // Tells the bulk machinery which descriptor these records are inserted as.
            get { return ObjectDescriptors.ReportingReport; }
        }

        protected override void InitializeDefaultValues()
        {
            // The defaults are written to literal slot positions, not through OrdinalIndex. 0D
            // boxes a double and 0 boxes an Int32, which matters because the unboxing getters
            // above need the exact boxed type.
            this.Data[10] = 0D;
            this.Data[20] = 0;
            this.Data[22] = false;
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            // Only child bulks that were actually accessed, so their fields are non-null, add
            // their data. The order of the calls is fixed.
            if (_bulkReportingSlice != null)
            {
                _bulkReportingSlice.PrepareBulkExecution(dataList);
            }

            if (_bulkReportingReportVariable != null)
            {
                _bulkReportingReportVariable.PrepareBulkExecution(dataList);
            }

            if (_bulkReportingReportPrint != null)
            {
                _bulkReportingReportPrint.PrepareBulkExecution(dataList);
            }

            if (_bulkReportingReportScript != null)
            {
                _bulkReportingReportScript.PrepareBulkExecution(dataList);
            }

            if (_bulkReportingReportRolePermission != null)
            {
                _bulkReportingReportRolePermission.PrepareBulkExecution(dataList);
            }

            if (_bulkReportingReportUserPermission != null)
            {
                _bulkReportingReportUserPermission.PrepareBulkExecution(dataList);
            }

            if (_bulkReportingReportRoleSetting != null)
            {
                _bulkReportingReportRoleSetting.PrepareBulkExecution(dataList);
            }

            if (_bulkReportingReportUserSetting != null)
            {
                _bulkReportingReportUserSetting.PrepareBulkExecution(dataList);
            }

            if (_bulkReportingBookReportAction != null)
            {
                _bulkReportingBookReportAction.PrepareBulkExecution(dataList);
            }

            if (_bulkReportingBookReport != null)
            {
                _bulkReportingBookReport.PrepareBulkExecution(dataList);
            }
        }

        #endregion This

        #region BulkObject

        private ReportingSliceBulk _bulkReportingSlice;
        public ReportingSliceBulk ReportingSliceBulk
        {
            // The child bulk is created on first access and reused afterwards. The lambda captures
            // this, so the record's Id is read when the child needs it, not when the lambda is
            // created.
            get { return _bulkReportingSlice ?? (_bulkReportingSlice = new ReportingSliceBulk(2, () => this.Id)); }
        }

        private ReportingReportVariableBulk _bulkReportingReportVariable;
        public ReportingReportVariableBulk ReportingReportVariableBulk
        {
            // Same lazy pattern as the slice bulk, with a different fixed parent index.
            get { return _bulkReportingReportVariable ?? (_bulkReportingReportVariable = new ReportingReportVariableBulk(1, () => this.Id)); }
        }

        private ReportingReportPrintBulk _bulkReportingReportPrint;
        public ReportingReportPrintBulk ReportingReportPrintBulk
        {
            get { return _bulkReportingReportPrint ?? (_bulkReportingReportPrint = new ReportingReportPrintBulk(2, () => this.Id)); }
        }

        private ReportingReportScriptBulk _bulkReportingReportScript;
        public ReportingReportScriptBulk ReportingReportScriptBulk
        {
            get { return _bulkReportingReportScript ?? (_bulkReportingReportScript = new ReportingReportScriptBulk(1, () => this.Id)); }
        }

        private ReportingReportRolePermissionBulk _bulkReportingReportRolePermission;
        public ReportingReportRolePermissionBulk ReportingReportRolePermissionBulk
        {
            get { return _bulkReportingReportRolePermission ?? (_bulkReportingReportRolePermission = new ReportingReportRolePermissionBulk(1, () => this.Id)); }
        }

        private ReportingReportUserPermissionBulk _bulkReportingReportUserPermission;
        public ReportingReportUserPermissionBulk ReportingReportUserPermissionBulk
        {
            get { return _bulkReportingReportUserPermission ?? (_bulkReportingReportUserPermission = new ReportingReportUserPermissionBulk(1, () => this.Id)); }
        }

        private ReportingReportRoleSettingBulk _bulkReportingReportRoleSetting;
        public ReportingReportRoleSettingBulk ReportingReportRoleSettingBulk
        {
            get { return _bulkReportingReportRoleSetting ?? (_bulkReportingReportRoleSetting = new ReportingReportRoleSettingBulk(1, () => this.Id)); }
        }

        private ReportingReportUserSettingBulk _bulkReportingReportUserSetting;
        public ReportingReportUserSettingBulk ReportingReportUserSettingBulk
        {
            get { return _bulkReportingReportUserSetting ?? (_bulkReportingReportUserSetting = new ReportingReportUserSettingBulk(1, () => this.Id)); }
        }

        private ReportingBookReportActionBulk _bulkReportingBookReportAction;
        public ReportingBookReportActionBulk ReportingBookReportActionBulk
        {
            get { return _bulkReportingBookReportAction ?? (_bulkReportingBookReportAction = new ReportingBookReportActionBulk(2, () => this.Id)); }
        }

        private ReportingBookReportBulk _bulkReportingBookReport;
        public ReportingBookReportBulk ReportingBookReportBulk
        {
            get { return _bulkReportingBookReport ?? (_bulkReportingBookReport = new ReportingBookReportBulk(2, () => this.Id)); }
        }

        #endregion BulkObject
    }
}
