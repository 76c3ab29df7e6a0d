namespace ZalneZa.Repository.Metadata.Objects {
    using System;
    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Resources;
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Generated;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Metadata.Objects.View;
    using Logging = ZalneZa.Log;
    using System.ComponentModel;

    /// <summary>
    /// Provides history data of a reporting.
    /// </summary>
    public class ReportingHistory : HistoryBase {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportingHistory"/> class.
        /// </summary>
        /// <param name="parent">The object whose history is provided.</param>
        internal ReportingHistory(DataObjectBase parent)
            : base(parent) {
        }

        #region Property members accessors

        /// <summary>
        /// Gets the value of <see cref="Repository.Reporting.IDProject"/> property.
        /// </summary>
        public ObjectId IDProject {
            get {
                // Every history getter calls OnAccess first so the stored values are present
                // before RawData is read.
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.Reporting.Properties.IDProject);
            }
        }

        /// <summary>
        /// Gets the value of <see cref="Repository.Reporting.Name"/> property.
        /// </summary>
        public String Name {
            get {
                OnAccess();
                return RawData.GetValue<String>(ObjectDescriptors.Reporting.Properties.Name);
            }
        }

        /// <summary>
        /// Gets the value of <see cref="Repository.Reporting.Description"/> property.
        /// </summary>
        public String Description {
            get {
                OnAccess();
                return RawData.GetValue<String>(ObjectDescriptors.Reporting.Properties.Description);
            }
        }

        /// <summary>
        /// Gets the value of <see cref="Repository.Reporting.IDXMLDefinition"/> property.
        /// </summary>
        public ObjectId IDXMLDefinition {
            get {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.Reporting.Properties.IDXMLDefinition);
            }
        }

        /// <summary>
        /// Gets the value of <see cref="Repository.Reporting.Type"/> property.
        /// </summary>
        public ObjectId Type {
            get {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.Reporting.Properties.Type);
            }
        }

        /// <summary>
        /// Gets the value of <see cref="Repository.Reporting.UpgradeVersion"/> property.
        /// </summary>
        public Int32 UpgradeVersion {
            get {
                OnAccess();
                // Int32 values come back as the stored number; a missing value gives whatever
                // GetValue returns for Int32, not an exception thrown here.
                return RawData.GetValue<Int32>(ObjectDescriptors.Reporting.Properties.UpgradeVersion);
            }
        }

        /// <summary>
        /// Gets the value of <see cref="Repository.Reporting.IDProjectContent"/> property.
        /// </summary>
        public ObjectId IDProjectContent {
            get {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.Reporting.Properties.IDProjectContent);
            }
        }

        /// <summary>
        /// Gets the value of <see cref="Repository.Reporting.ProjectContentState"/> property.
        /// </summary>
        public Int32 ProjectContentState {
            get {
                OnAccess();
                return RawData.GetValue<Int32>(ObjectDescriptors.Reporting.Properties.ProjectContentState);
            }
        }

        /// <summary>
        /// Gets the value of <see cref="Repository.Reporting.IsProjectContentProtected"/> property.
        /// </summary>
        public Boolean IsProjectContentProtected {
            get {
                OnAccess();
                // Read-only view of the stored flag; history objects expose no setters, so a
                // change must go through the live Reporting object.
                return RawData.GetValue<Boolean>(ObjectDescriptors.Reporting.Properties.IsProjectContentProtected);
            }
        }

        /// <summary>
        /// Gets the value of <see cref="Repository.Reporting.SettingXML"/> property.
        /// </summary>
        public String SettingXML {
            get {
                OnAccess();
                // The XML is returned as a raw string; it is not parsed or validated here.
                return RawData.GetValue<String>(ObjectDescriptors.Reporting.Properties.SettingXML);
            }
        }
        #endregion
    }

    /// <summary>
    /// Represents a collection of history objects belonging to a reporting.
    /// </summary>
    public class ReportingHistories : HistoryCollectionBase<ReportingHistory> {
        /// <summary>
        /// Creates a history object (used to build a history collection).
        /// </summary>
        protected override ReportingHistory CreateHistory() {
            // Every history entry is created through the repository factory with the same parent,
            // so each one reads the data of the object that owns this collection.
            return this.Repository.Factory.CreateReportingHistory(this.Repository, this.Parent);
        }
    }

}
