/*
 * Holds a named slice stored under a Reporting object that may also point to one of its
 * ReportingReport objects. Its fields go through the base class's GetValue and SetValue, keyed by
 * the ReportingSlice descriptor. The class keeps no child collections, so its cleanup, collection,
 * notification, child-add and bulk-load overrides do nothing, and child adds always return false.
 * Parent matching has two levels, and setting IDReporting or IDReportingReport reruns it through
 * OnObjectParentChanged. A slice counts under its Reporting when ExtraCollectionFilter accepts
 * IsNull for IDReportingReport, and under a report whose Id equals IDReportingReport.
 */
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects {
    
    
    public class ReportingSlice : DataObjectBase {
        /// <summary>
        /// A read-only view that resolves the report from IDReportingReport on every read through
        /// ReportingReports.GetOrSelect. To change it, assign IDReportingReport.
        /// </summary>
        public ZalneZa.Repository.Metadata.Objects.ReportingReport ReportingReport {
            get {
                return ZalneZa.Repository.Metadata.Objects.ReportingReports.GetOrSelect(this.Repository, this.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.IDReportingReport), true);
            }
        }
        
        /// <summary>
        /// Not public, so instances are created inside this assembly or by derived classes.
        /// </summary>
        protected internal ReportingSlice() {
        }
        
        /// <summary>
        /// Identifies the slice by its Name property value.
        /// </summary>
        public override string IdentificationName {
            get {
                return this.GetValue<string>(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.Name);
            }
        }
        
        public override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType() {
            return ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType;
        }
        
        internal override int InitialCapacity {
            get {
                return 8;
            }
        }
        
        internal override int InitialLazyCapacity {
            get {
                return 1;
            }
        }
        
        protected override bool MakeNameUnique {
            get {
                return true;
            }
        }
        
        /// <summary>
        /// With nothing cached besides the raw data, cleanup only invalidates that data.
        /// </summary>
        internal override void Cleanup() {
            this.RawData.Invalidate();
        }
        
        /// <summary>
        /// A slice has no child collections, so there is nothing to invalidate here, in the unload
        /// and bulk hooks, or in the child notifications below.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType) {
        }
        
        protected override void FreeChildUnchangedLazyProperties() {
        }
        
        internal override void OnChildObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification) {
            ZalneZa.Repository.Common.Metadata.ObjectDescriptor objectDescriptor = notification.ObjectTypePacket.Unwrap();
        }
        
        internal override void OnChildObjectsInBulkAdded(ZalneZa.Repository.Common.Metadata.ObjectDescriptor childObjectType) {
        }
        
        /// <summary>
        /// Every object is refused, since a slice owns no child collection to add it to.
        /// </summary>
        internal override bool AddChildObject(ZalneZa.Repository.Metadata.Objects.DataObjectBase dataObject, bool initializeCollection) {
            ZalneZa.Repository.Common.Metadata.ObjectDescriptor objectDescriptor = dataObject.GetObjectType();
            return false;
        }
        
        /// <summary>
        /// Saves only the slice's own data, and only when it is valid and either checked out or
        /// new. The recursive flag has no effect because there are no children. An invalid slice
        /// returns true without writing.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin) {
            if (this.IsValid) {
                if ((this.IsCheckedout || this.IsNew)) {
                    if ((this.UpdateData(throwException, immediateCheckin) == false)) {
                        return false;
                    }
                }
            }
            return true;
        }
        
        /// <summary>
        /// A null parent always matches. A Reporting matches when its Id equals IDReporting and
        /// ExtraCollectionFilter accepts IsNull for IDReportingReport. A report matches when its Id
        /// equals IDReportingReport, whatever the filter says. Both checks read values as seen by
        /// the given user.
        /// </summary>
        internal override bool IsMyParent(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user, ZalneZa.Repository.Metadata.Objects.DataObjectBase parentObject) {
            if ((parentObject == null)) {
                return true;
            }
            if (((parentObject.Id == this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.IDReporting)) 
                        && this.ExtraCollectionFilter(user, ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.IDReportingReport, ZalneZa.Repository.Common.Metadata.Selection.NullCompareLogic.IsNull))) {
                return true;
            }
            if ((parentObject.Id == this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.IDReportingReport))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// The Reporting parent is applied only when the IsNull filter on IDReportingReport passes.
        /// The IDReportingReport value is then always applied afterwards, so one call can apply
        /// both ids in that order.
        /// </summary>
        internal override void OnObjectParentChanged(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user) {
            if (this.ExtraCollectionFilter(user, ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.IDReportingReport, ZalneZa.Repository.Common.Metadata.Selection.NullCompareLogic.IsNull)) {
                this.ApplyParentChanges(this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.IDReporting));
            }
            this.ApplyParentChanges(this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.IDReportingReport));
        }
        
        /// <summary>
        /// There are no child types to load, so bulk data is ignored.
        /// </summary>
        internal override void LoadDataFromBulk(System.Collections.Generic.Dictionary<ZalneZa.Repository.Common.Metadata.ObjectDescriptor, ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadData> bulkData) {
        }
        
        /// <summary>
        /// Asks the factory for a new history collection on every access.
        /// </summary>
        public ZalneZa.Repository.Metadata.Objects.ReportingSliceHistories History {
            get {
                return this.Repository.Factory.CreateReportingSliceHistories(this.Repository, this);
            }
        }
        
        public ZalneZa.Common.ObjectId IDReporting {
            get {
                return this.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.IDReporting);
            }
            // The value is stored before OnObjectParentChanged runs, because that method reads the
            // ids back from RawData for the current user.
            set {
                this.ValidatePropertyValue(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.IDReporting, value, "IDReporting");
                this.SetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.IDReporting, value);
                this.OnObjectParentChanged(this.CurrentUser);
            }
        }
        
        /// <summary>
        /// Resolves the reporting object from IDReporting on every read and has no setter; assign
        /// IDReporting to move the slice.
        /// </summary>
        public ZalneZa.Repository.Metadata.Objects.Reporting Reporting {
            get {
                return ZalneZa.Repository.Metadata.Objects.Reportings.GetOrSelect(this.Repository, this.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.IDReporting), true);
            }
        }
        
        public ZalneZa.Common.ObjectId IDReportingReport {
            get {
                return this.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.IDReportingReport);
            }
            // Setting or clearing the report id changes which parent claims the slice.
            // OnObjectParentChanged runs after the store so that it sees the new value.
            set {
                this.ValidatePropertyValue(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.IDReportingReport, value, "IDReportingReport");
                this.SetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.IDReportingReport, value);
                this.OnObjectParentChanged(this.CurrentUser);
            }
        }
        
        public string Name {
            get {
                return this.GetValue<string>(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.Name);
            }
            set {
                this.ValidatePropertyValue(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.Name, value, "Name");
                this.SetValue<string>(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.Name, value);
            }
        }
        
        public string Description {
            get {
                return this.GetValue<string>(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.Description);
            }
            set {
                this.ValidatePropertyValue(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.Description, value, "Description");
                this.SetValue<string>(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.Description, value);
            }
        }
        
        public ZalneZa.Common.ObjectId ProjectContentID {
            get {
                return this.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.IDProjectContent);
            }
            internal set {
                this.SetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.IDProjectContent, value);
            }
        }
        
        /// <summary>
        /// Assigning null clears IDProjectContent; any other value stores that object's Id.
        /// </summary>
        public ZalneZa.Repository.Metadata.Objects.ProjectContent ProjectContent {
            get {
                return ZalneZa.Repository.Metadata.Objects.ProjectContents.GetOrSelect(this.Repository, this.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.IDProjectContent), true);
            }
            set {
                this.ValidateObjectPropertyValue(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                ZalneZa.Common.ObjectId id = ((value != null) ? value.Id : null);
                this.SetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.IDProjectContent, id);
            }
        }
        
        /// <summary>
        /// The value is stored as an int and cast to the ProjectContentState enum on read. Its
        /// default is 0.
        /// </summary>
        public ZalneZa.Repository.Metadata.Objects.ProjectContentState ProjectContentState {
            get {
                return ((ZalneZa.Repository.Metadata.Objects.ProjectContentState)(this.GetValue<int>(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.ProjectContentState)));
            }
            set {
                this.ValidatePropertyValue<int>(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.ProjectContentState, ((int)(value)), "ProjectContentState");
                this.SetValue<int>(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.ProjectContentState, ((int)(value)));
            }
        }
        
        public bool IsProjectContentProtected {
            get {
                return this.GetValue<bool>(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.IsProjectContentProtected);
            }
            set {
                this.ValidatePropertyValue<bool>(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                this.SetValue<bool>(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.IsProjectContentProtected, value);
            }
        }
        
        public string Definition {
            get {
                return this.GetValue<string>(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.Definition);
            }
            set {
                this.ValidatePropertyValue(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.Definition, value, "Definition");
                this.SetValue<string>(ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.Definition, value);
            }
        }
        
        /// <summary>
        /// Builds a new ContentObjectSetting on every access from the current content object, state
        /// and protection flag. Reading it therefore also resolves ProjectContent each time.
        /// </summary>
        internal override ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting ContentSetting {
            get {
                return new ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting(this.ProjectContent, this.ProjectContentState, this.IsProjectContentProtected);
            }
        }
        
        /// <summary>
        /// Only three slots get defaults: Name becomes an empty string, ProjectContentState becomes
        /// 0 and IsProjectContentProtected becomes false. All other slots are left as they are.
        /// </summary>
        internal override void InitializeDefaultValues(System.Collections.ArrayList data) {
            data[ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.Name.Index] = string.Empty;
            data[ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ZalneZa.Repository.Metadata.Objects.ReportingSlice.ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }
        
        /// <summary>
        /// A shared static descriptor. GetObjectType returns it, and its Properties supply every
        /// key this class reads and writes.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingSlice ObjectType = ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSlice;
    }
}
