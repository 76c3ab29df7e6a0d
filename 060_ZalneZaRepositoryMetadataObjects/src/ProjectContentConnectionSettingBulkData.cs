/*
 * Defines a collection that creates ProjectContentConnectionSetting records, together with the
 * record type itself. AddData builds each record with the collection's parent index and parent
 * getter, appends it and returns it so the caller can fill in its properties. Each record keeps
 * its column values in Data, read and written through the ProjectContentConnectionSetting
 * descriptor's ordinals. A record has no child collections, so its PrepareChildData adds nothing
 * beyond the record.
 */
using System;
using System.Collections.Generic;

using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// ProjectContentConnectionBulkData creates one of these lazily, with parent index 1 and a
    /// getter for the connection's Id.
    /// </summary>
    public sealed class ProjectContentConnectionSettingBulk : BulkCollection
    {
        internal ProjectContentConnectionSettingBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Each call appends a new record and nothing checks for duplicates, so two calls give two
        /// settings even if their values match.
        /// </summary>
        public ProjectContentConnectionSettingBulkData AddData()
        {
            ProjectContentConnectionSettingBulkData bulkData = new ProjectContentConnectionSettingBulkData(ParentIndex, ParentGetter);
            Append(bulkData);
            return bulkData;
        }
    }

    public sealed class ProjectContentConnectionSettingBulkData : BulkDataBase
    {
        internal ProjectContentConnectionSettingBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(14, parentIndex, parentGetter)
        {
        }

        public ObjectId ProjectContentConnectionID
        {
            get { return DataConversion.ToObjectId(Data[Common.Metadata.ObjectDescriptors.ProjectContentConnectionSetting.Properties.IDProjectContentConnection.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentConnectionSetting.Properties.IDProjectContentConnection.OrdinalIndex] = value; }
        }

        public Boolean AutoConnect
        {
            get { return (Boolean)Data[Common.Metadata.ObjectDescriptors.ProjectContentConnectionSetting.Properties.AutoConnect.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentConnectionSetting.Properties.AutoConnect.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Unboxed as Int32, so the slot must hold a boxed int; a boxed long or short would fail
        /// the cast.
        /// </summary>
        public Int32 LanguageID
        {
            get { return (Int32)Data[Common.Metadata.ObjectDescriptors.ProjectContentConnectionSetting.Properties.LanguageID.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentConnectionSetting.Properties.LanguageID.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Unboxed as Double. The setter's Double parameter widens integer arguments, but a boxed
        /// int written straight into Data would make this getter throw InvalidCastException.
        /// </summary>
        public Double ChildOrder
        {
            get { return (Double)Data[Common.Metadata.ObjectDescriptors.ProjectContentConnectionSetting.Properties.ChildOrder.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentConnectionSetting.Properties.ChildOrder.OrdinalIndex] = value; }
        }

        public String UserName
        {
            get { return (String)Data[Common.Metadata.ObjectDescriptors.ProjectContentConnectionSetting.Properties.UserName.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentConnectionSetting.Properties.UserName.OrdinalIndex] = value; }
        }

        public String Password
        {
            get { return (String)Data[Common.Metadata.ObjectDescriptors.ProjectContentConnectionSetting.Properties.Password.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentConnectionSetting.Properties.Password.OrdinalIndex] = value; }
        }

        public ObjectId DatabaseAuthenticationTypeID
        {
            get { return DataConversion.ToObjectId(Data[Common.Metadata.ObjectDescriptors.ProjectContentConnectionSetting.Properties.IDDatabaseAuthenticationType.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentConnectionSetting.Properties.IDDatabaseAuthenticationType.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Reads and writes the descriptor's IDXMLConfigurationDefinition slot, despite the
        /// property's shorter name.
        /// </summary>
        public ObjectId XMLTypeID
        {
            get { return DataConversion.ToObjectId(Data[Common.Metadata.ObjectDescriptors.ProjectContentConnectionSetting.Properties.IDXMLConfigurationDefinition.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentConnectionSetting.Properties.IDXMLConfigurationDefinition.OrdinalIndex] = value; }
        }

        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(Data[Common.Metadata.ObjectDescriptors.ProjectContentConnectionSetting.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentConnectionSetting.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        public ProjectContentState ProjectContentState
        {
            // As in the connection record, the enum is kept as a boxed Int32 and converted on
            // read.
            get { return (ProjectContentState)(Int32)Data[Common.Metadata.ObjectDescriptors.ProjectContentConnectionSetting.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentConnectionSetting.Properties.ProjectContentState.OrdinalIndex] = (Int32)value; }
        }

        public Boolean IsProjectContentProtected
        {
            get { return (Boolean)Data[Common.Metadata.ObjectDescriptors.ProjectContentConnectionSetting.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentConnectionSetting.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        public String XMLConfiguration
        {
            get { return (String)Data[Common.Metadata.ObjectDescriptors.ProjectContentConnectionSetting.Properties.XMLConfiguration.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectContentConnectionSetting.Properties.XMLConfiguration.OrdinalIndex] = value; }
        }

        internal override Common.Metadata.ObjectDescriptor ObjectType
        {
            get { return Common.Metadata.ObjectDescriptors.ProjectContentConnectionSetting; }
        }

        /// <summary>
        /// Sets typed defaults at fixed slot indexes, which must follow the descriptor's column
        /// order. The literal types matter because each getter unboxes with an exact cast: a slot
        /// read as Double needs 0d, since a boxed 0 would throw on read.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            Data[3] = false;
            Data[4] = 0;
            Data[5] = 0d;
            Data[11] = 0;
            Data[12] = false;
        }

        /// <summary>
        /// Left empty because setting records own no child collections, so dataList gets nothing
        /// extra from here.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
