using System;
using System.Collections.Generic;

using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects {
    /// <summary>
    /// Succinct class used in bulk execution to store Dashboard properties.
    ///</summary>
    public sealed class DashboardBulkData : BulkDataBase {
        /// <summary>
        /// Initializes a new object of the <see cref="DashboardBulkData" /> class.
        /// </summary>
        /// <param name="parentIndex">The <see cref="ParentIndex" />.</param>
        /// <param name="parentGetter">The <see cref="ParentGetter" />.</param>
        internal DashboardBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(14, parentIndex, parentGetter) {
            // constructor
        }

        /// <summary>
        /// Gets or sets the value of the DashboardParentFolder's ID property.
        /// </summary>
        /// <value>An <see cref="ObjectId"/> that contains the value of this property.</value>
        public ObjectId IDDashboardParentFolder {
            // ID slots go through DataConversion; none of the four ID properties here has a
            // default.
            get { return DataConversion.ToObjectId(Data[Dashboard.ObjectType.Properties.IDDashboardParentFolder.OrdinalIndex]); }
            set { Data[Dashboard.ObjectType.Properties.IDDashboardParentFolder.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value of the Name property.
        /// </summary>
        /// <value>A <see cref="string"/> that contains the value of this property.</value>
        public string Name {
            get { return (string)Data[Dashboard.ObjectType.Properties.Name.OrdinalIndex]; }
            set { Data[Dashboard.ObjectType.Properties.Name.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value of the IDNameProjectSharedString property.
        /// </summary>
        /// <value>An <see cref="ObjectId" /> that contains the value of this property.</value>
        public ObjectId NameProjectSharedStringID {
            get { return DataConversion.ToObjectId(Data[Dashboard.ObjectType.Properties.IDNameProjectSharedString.OrdinalIndex]); }
            set { Data[Dashboard.ObjectType.Properties.IDNameProjectSharedString.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value of the IDDescProjectSharedString property.
        /// </summary>
        /// <value>An <see cref="ObjectId" /> that contains the value of this property.</value>
        public ObjectId DescProjectSharedStringID {
            get { return DataConversion.ToObjectId(Data[Dashboard.ObjectType.Properties.IDDescProjectSharedString.OrdinalIndex]); }
            set { Data[Dashboard.ObjectType.Properties.IDDescProjectSharedString.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value of the ChildOrder property.
        /// </summary>
        /// <value>A <see cref="double"/> that contains the value of this property.</value>
        public double ChildOrder {
            // ChildOrder is seeded with 0.0, not 0, because unboxing a boxed int to double would
            // throw.
            get { return (double)Data[Dashboard.ObjectType.Properties.ChildOrder.OrdinalIndex]; }
            set { Data[Dashboard.ObjectType.Properties.ChildOrder.OrdinalIndex] = value; }
        }

        /// <summary> 
        /// Gets or sets the value of the Creator property.
        /// </summary>
        /// <value>A <see cref="string"/> that contains the value of this property.</value>
        public string Creator {
            get { return (string)Data[Dashboard.ObjectType.Properties.Creator.OrdinalIndex]; }
            set { Data[Dashboard.ObjectType.Properties.Creator.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value of the CreationTime property.
        /// </summary>
        /// <value>A <see cref="DateTime"/> that contains the value of this property.</value>
        public DateTime CreationTime {
            // Both timestamps default to DateTime.Now, taken once when defaults are initialised,
            // so they are local times rather than the moment of the write.
            get { return (DateTime)Data[Dashboard.ObjectType.Properties.CreationTime.OrdinalIndex]; }
            set { Data[Dashboard.ObjectType.Properties.CreationTime.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value of the LastModifiedTime property.
        /// </summary>
        /// <value>A <see cref="DateTime"/> that contains the value of this property.</value>
        public DateTime LastModifiedTime {
            get { return (DateTime)Data[Dashboard.ObjectType.Properties.LastModifiedTime.OrdinalIndex]; }
            set { Data[Dashboard.ObjectType.Properties.LastModifiedTime.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value of the LastModifier property.
        /// </summary>
        /// <value>A <see cref="string"/> that contains the value of this property.</value>
        public string LastModifier {
            get { return (string)Data[Dashboard.ObjectType.Properties.LastModifier.OrdinalIndex]; }
            set { Data[Dashboard.ObjectType.Properties.LastModifier.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value of the NetworkAutoDetection property.
        /// </summary>
        /// <value>A <see cref="bool"/> that contains the value of this property.</value>
        public bool NetworkAutoDetection {
            get { return (bool)Data[Dashboard.ObjectType.Properties.NetworkAutoDetection.OrdinalIndex]; }
            set { Data[Dashboard.ObjectType.Properties.NetworkAutoDetection.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value of ProjectContent's ID property.
        /// </summary>
        /// <value>An <see cref="ObjectId"/> that contains the value of this property.</value>
        public ObjectId ProjectContentID {
            get { return DataConversion.ToObjectId(Data[Dashboard.ObjectType.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[Dashboard.ObjectType.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets the value of the ProjectContentState property.
        /// </summary>
        /// <value>A <see cref="ProjectContentState"/> that contains the value of the property.</value>
        public ProjectContentState ProjectContentState {
            // The enum is stored as a boxed int and converted on both read and write, so the slot
            // never holds the enum type itself.
            get { return (ProjectContentState)(int)Data[Dashboard.ObjectType.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[Dashboard.ObjectType.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }

        /// <summary>
        /// Gets or sets the value of the IsProjectContentProtected property.
        /// </summary>
        /// <value>A <see cref="Boolean"/> that contains the value of the property.</value>
        public bool IsProjectContentProtected {
            get { return (bool)Data[Dashboard.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[Dashboard.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets the type of object.
        /// </summary>
        /// <value>Type of the object.</value>
        internal override ObjectDescriptor ObjectType { get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.Dashboard; } }

        /// <summary>
        /// Initializes the default values.
        /// </summary>
        protected override void InitializeDefaultValues() {
            // Properties with default value.
            Data[Dashboard.ObjectType.Properties.Name.OrdinalIndex] = string.Empty;
            Data[Dashboard.ObjectType.Properties.ChildOrder.OrdinalIndex] = 0.0;
            Data[Dashboard.ObjectType.Properties.Creator.OrdinalIndex] = string.Empty;
            // The two calls to DateTime.Now can differ slightly, so CreationTime and
            // LastModifiedTime need not be equal.
            Data[Dashboard.ObjectType.Properties.CreationTime.OrdinalIndex] = DateTime.Now;
            Data[Dashboard.ObjectType.Properties.LastModifiedTime.OrdinalIndex] = DateTime.Now;
            Data[Dashboard.ObjectType.Properties.NetworkAutoDetection.OrdinalIndex] = false;
            // Stored as int to match the getter's (int) unboxing.
            Data[Dashboard.ObjectType.Properties.ProjectContentState.OrdinalIndex] = (int)ZalneZa.Repository.Metadata.Objects.ProjectContentState.Unknown;
            Data[Dashboard.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex] = false;
        }

        /// <summary>
        /// Prepares the child data.
        /// </summary>
        /// <param name="dataList">The data list.</param>
        protected override void PrepareChildData(List<TypedObjectData> dataList) {
            // Child collections are only prepared if their property was touched, because untouched
            // ones stay null; they are appended to dataList in this fixed order after the
            // dashboard.
            if (_bulkDashboardRolePermission != null) { _bulkDashboardRolePermission.PrepareBulkExecution(dataList); }
            if (_bulkDashboardUserPermission != null) { _bulkDashboardUserPermission.PrepareBulkExecution(dataList); }
            if (_bulkDashboardWidget != null) { _bulkDashboardWidget.PrepareBulkExecution(dataList); }
            if (_bulkDashboardWidgetNetwork != null) { _bulkDashboardWidgetNetwork.PrepareBulkExecution(dataList); }
            if (_bulkDashboardLayout != null) { _bulkDashboardLayout.PrepareBulkExecution(dataList); }
        }

        /// <summary>
        /// These are created lazily by the properties below, and a null field means no child
        /// operations for that kind.
        /// </summary>
        private DashboardRolePermissionBulk _bulkDashboardRolePermission;
        private DashboardUserPermissionBulk _bulkDashboardUserPermission;
        private DashboardWidgetBulk _bulkDashboardWidget;
        private DashboardWidgetNetworkBulk _bulkDashboardWidgetNetwork;
        private DashboardLayoutBulk _bulkDashboardLayout;


        /// <summary>
        /// Gets the DashboardRolePermissionBulk.
        /// </summary>
        /// <value>The DashboardRolePermissionBulk.</value>
        public DashboardRolePermissionBulk DashboardRolePermissionBulk {
            // The child collections are given 1 as their parent index, and their ID getter reads
            // this dashboard's Id when called, so the children see the ID the dashboard has at
            // preparation time rather than now.
            get { return _bulkDashboardRolePermission ?? (_bulkDashboardRolePermission = new DashboardRolePermissionBulk(1, () => Id)); }
        }
        /// <summary>
        /// Gets the DashboardUserPermissionBulk.
        /// </summary>
        /// <value>The DashboardUserPermissionBulk.</value>
        public DashboardUserPermissionBulk DashboardUserPermissionBulk {
            get { return _bulkDashboardUserPermission ?? (_bulkDashboardUserPermission = new DashboardUserPermissionBulk(1, () => Id)); }
        }
        /// <summary>
        /// Gets the DashboardWidget.
        /// </summary>
        /// <value>The DashboardWidget.</value>
        public DashboardWidgetBulk DashboardWidgetBulk {
            get { return _bulkDashboardWidget ?? (_bulkDashboardWidget = new DashboardWidgetBulk(1, () => Id)); }
        }
        /// <summary>
        /// Gets the DashboardWidgetNetwork.
        /// </summary>
        /// <value>The DashboardWidgetNetwork.</value>
        public DashboardWidgetNetworkBulk DashboardWidgetNetworkBulk {
            get { return _bulkDashboardWidgetNetwork ?? (_bulkDashboardWidgetNetwork = new DashboardWidgetNetworkBulk(1, () => Id)); }
        }
        /// <summary>
        /// Gets the DashboardLayout.
        /// </summary>
        /// <value>The DashboardLayout.</value>
        public DashboardLayoutBulk DashboardLayoutBulk {
            get { return _bulkDashboardLayout ?? (_bulkDashboardLayout = new DashboardLayoutBulk(1, () => Id)); }
        }
    }
}
