/*
 * Models a repository data object holding a task's data for a ProjectContent: plugin and task type
 * ids, an int TaskKind, target name and type strings, an XML definition reference, a bool
 * TaskStatus and an XML string. Every accessor reads or writes a typed slot in the raw data,
 * addressed through the descriptors on the static ObjectType. The IDProjectContent slot is the
 * parent link. IsMyParent compares a candidate parent with it, and writing it calls
 * OnObjectParentChanged, which passes the stored id to ApplyParentChanges. PerformUpdate writes
 * only valid objects that are new or checked out. The object adds no children and keeps no child
 * collections.
 */
using System;
using ZalneZa.Repository.Common.Metadata.Generated;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalneZa.Common;
using ZalneZa.Common.Collections;
using ZalneZa.Common.Security;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Resources;
using Svg;
using System.ComponentModel.DataAnnotations;
namespace ZalneZa.Repository.Metadata.Objects {
	/// <summary>
	/// ProjectContentTask
	/// </summary>
    public class ProjectContentTask : ZalneZa.Repository.Metadata.Objects.DataObjectBase {
		//##[Regions(Begin="Internal base methods")]
		//##[GeneratedSection("Internal base methods|Declaration")]
        protected internal ProjectContentTask()
            : base() { }

		//##[Regions(Begin="Object type management")]
		//##[GeneratedSection("Object type management|Declaration")]
        public override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType() {
            // Every instance returns the shared static descriptor.
            return ObjectType;
        }

		//##[GeneratedSection("Cleanup",AllowContentEditting="True")]
        internal override int InitialCapacity {
            get {
                // A fixed number reported to DataObjectBase, not derived from the descriptor.
                return 9;
            }
        }

		//##[GeneratedSection("Cleanup",AllowContentEditting="True")]
        internal override int InitialLazyCapacity {
            get {
                // A fixed lazy capacity of 1. ModelingModelUserSetting does not override this
                // member.
                return 1;
            }
        }

		//##[Regions(Begin="Value management")]
		//##[GeneratedSection("Value management|Declaration",AllowContentEditting="True")]
        internal override void Cleanup() {
            // Only raw data is invalidated, since no child collections exist to release.
            this.RawData.Invalidate();
        }

		//##[GeneratedSection("Collection management|Declaration")]
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType) {
        }

		//##[GeneratedSection("Load content management|Declaration")]
        protected override void FreeChildUnchangedLazyProperties() {
        }

		//##[GeneratedSection("Object notifications|Declaration",AllowContentEditting="True")]
        internal override void OnChildObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification) {
            ZalneZa.Repository.Contracts.DataContracts.ObjectDescriptorPacket childType = notification.ObjectTypePacket.Unwrap();
        }

		//##[GeneratedSection("Object notifications|Declaration",AllowContentEditting="True")]
        internal override void OnChildObjectsInBulkAdded(ZalneZa.Repository.Common.Metadata.ObjectDescriptor childObjectType) {
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection) {
            ZalneZa.Repository.Common.Metadata.ObjectDescriptor dataObjectType = dataObject.GetObjectType();
            // Every child object is refused, so the result is always false.
            return false;
        }

		//##[Regions(Begin="Save management")]
		//##[GeneratedSection("Save management|Declaration",AllowContentEditting="True")]
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin) {
            // An invalid object is skipped and still reports success.
            if (this.IsValid) {
                // Only new or checked-out objects are written. Anything else counts as nothing to
                // save.
                if (this.IsCheckedout || this.IsNew) {
                    // A failed UpdateData returns false. throwException and immediateCheckin are
                    // passed through unchanged.
                    if (!UpdateData(throwException, immediateCheckin)) {
                        return false;
                    }
                }
            }
            // Reached when the write succeeded or was not needed.
            return true;
        }

		//##[GeneratedSection("Parent management|Declaration",AllowContentEditting="True")]
        internal override bool IsMyParent(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user, DataObjectBase parentObject) {
            // A null parent is accepted as a match.
            if (parentObject == null) {
                return true;
            }
            if (parentObject.Id == this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, ProjectContentTask.ObjectType.Properties.IDProjectContent)) {
                // parentObject is the ProjectContent whose id is stored in IDProjectContent, read
                // through RawData for the given user.
                return true;
            }
            // Any other parent Id is rejected.
            return false;
        }

		//##[GeneratedSection("Parent management|Declaration",AllowContentEditting="True")]
        internal override void OnObjectParentChanged(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user) {
            // The current IDProjectContent, read for the given user, is passed to
            // ApplyParentChanges. The IDProjectContent setter calls this after storing the new
            // value.
            ApplyParentChanges(this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, ProjectContentTask.ObjectType.Properties.IDProjectContent));
        }

		//##[GeneratedSection("Bulk data management|Declaration",AllowContentEditting="True")]
        internal override void LoadDataFromBulk(System.Collections.Generic.Dictionary<ZalneZa.Repository.Common.Metadata.ObjectDescriptor, ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadData> bulkData) {
        }

		//##[Regions(Begin="Related collection management")]
		//##[GeneratedSection("Related collection management|Accessor",AllowContentEditting="True")]
        public ProjectContentTaskHistories History {
            get {
                // Each read asks the factory for a new history collection with this task as its
                // parent.
                return this.Repository.Factory.CreateProjectContentTaskHistories(this.Repository, this);
            }
        }

		//##[GeneratedSection("Properties|IDProjectContent[Accessor]")]
        public ZalneZa.Common.ObjectId IDProjectContent {
            get {
                // The raw parent id. ProjectContent resolves it into an object.
                return this.GetValue<ZalneZa.Common.ObjectId>(ProjectContentTask.ObjectType.Properties.IDProjectContent);
            }
            set {
				// The value is validated before the store, so a rejected id leaves the parent link
				// unchanged.
				ValidatePropertyValue(ProjectContentTask.ObjectType.Properties.IDProjectContent, value, "IDProjectContent");
                this.SetValue<ZalneZa.Common.ObjectId>(ProjectContentTask.ObjectType.Properties.IDProjectContent, value);
                // This call must follow SetValue, because OnObjectParentChanged reads the id back
                // from RawData.
                OnObjectParentChanged(CurrentUser);
            }
        }
        public ZalneZa.Repository.Metadata.Objects.ProjectContent ProjectContent {
            get {
                // Navigation is read-only and looked up on each access. Set IDProjectContent to
                // move the task.
                return ZalneZa.Repository.Metadata.Objects.ProjectContents.GetOrSelect(this.Repository, this.GetValue<ZalneZa.Common.ObjectId>(ProjectContentTask.ObjectType.Properties.IDProjectContent), true);
            }
        }

		//##[GeneratedSection("Properties|IDPlugin[Accessor]")]
        public ZalneZa.Common.ObjectId IDPlugin {
            get {
                return this.GetValue<ZalneZa.Common.ObjectId>(ProjectContentTask.ObjectType.Properties.IDPlugin);
            }
            set {
				// A plain id slot. It is validated and stored, with no parent handling and no
				// object lookup.
				ValidatePropertyValue(ProjectContentTask.ObjectType.Properties.IDPlugin, value, "IDPlugin");
                this.SetValue<ZalneZa.Common.ObjectId>(ProjectContentTask.ObjectType.Properties.IDPlugin, value);
            }
        }

		//##[GeneratedSection("Properties|IDTaskType[Accessor]")]
        public ZalneZa.Common.ObjectId IDTaskType {
            get {
                return this.GetValue<ZalneZa.Common.ObjectId>(ProjectContentTask.ObjectType.Properties.IDTaskType);
            }
            set {
				ValidatePropertyValue(ProjectContentTask.ObjectType.Properties.IDTaskType, value, "IDTaskType");
                // A plain id slot, validated and stored like IDPlugin.
                this.SetValue<ZalneZa.Common.ObjectId>(ProjectContentTask.ObjectType.Properties.IDTaskType, value);
            }
        }

		//##[GeneratedSection("Properties|TaskKind[Accessor]")]
        public int TaskKind {
            get {
                return this.GetValue<int>(ProjectContentTask.ObjectType.Properties.TaskKind);
            }
            set {
				// TaskKind stays a raw int with no enum cast. New data starts it at 0.
				this.ValidatePropertyValue(ProjectContentTask.ObjectType.Properties.TaskKind, value, "TaskKind");
                this.SetValue<int>(ProjectContentTask.ObjectType.Properties.TaskKind, value);
            }
        }

		//##[GeneratedSection("Properties|TargetName[Accessor]")]
        public string TargetName {
            get {
                return this.GetValue<string>(ProjectContentTask.ObjectType.Properties.TargetName);
            }
            set {
				// Validated against the TargetName descriptor before storage.
				ValidatePropertyValue(ProjectContentTask.ObjectType.Properties.TargetName, value, "TargetName");
                this.SetValue<string>(ProjectContentTask.ObjectType.Properties.TargetName, value);
            }
        }

		//##[GeneratedSection("Properties|TargetType[Accessor]")]
        public string TargetType {
            get {
                return this.GetValue<string>(ProjectContentTask.ObjectType.Properties.TargetType);
            }
            set {
				// Validated against the TargetType descriptor before storage.
				ValidatePropertyValue(ProjectContentTask.ObjectType.Properties.TargetType, value, "TargetType");
                this.SetValue<string>(ProjectContentTask.ObjectType.Properties.TargetType, value);
            }
        }

		//##[GeneratedSection("Properties|IDXMLDefinition[Accessor]")]
        public ZalneZa.Common.ObjectId XMLDefinitionID {
            get {
                // The raw id behind XMLDefinition.
                return this.GetValue<ZalneZa.Common.ObjectId>(ProjectContentTask.ObjectType.Properties.IDXMLDefinition);
            }
            // The internal setter stores the id without validation.
            internal set {
                this.SetValue<ZalneZa.Common.ObjectId>(ProjectContentTask.ObjectType.Properties.IDXMLDefinition, value);
            }
        }
		//##[GeneratedSection("Properties|IDXMLDefinition",AllowContentEditting="True")]
        public ZalneZa.Repository.Metadata.Objects.XMLType XMLDefinition {
            get {
                // The id is resolved through XMLTypes.GetOrSelect on every access.
                return ZalneZa.Repository.Metadata.Objects.XMLTypes.GetOrSelect(this.Repository, this.GetValue<ZalneZa.Common.ObjectId>(ProjectContentTask.ObjectType.Properties.IDXMLDefinition), true);
            }
            set {
				ValidateObjectPropertyValue(ProjectContentTask.ObjectType.Properties.IDXMLDefinition, value, "XMLDefinition");
                // A null XMLType stores a null id, which clears the reference.
                ZalneZa.Common.ObjectId newValue = value != null ? value.Id : null;
                this.SetValue<ZalneZa.Common.ObjectId>(ProjectContentTask.ObjectType.Properties.IDXMLDefinition, newValue);
            }
        }

		//##[GeneratedSection("Properties|TaskStatus[Accessor]")]
        public bool TaskStatus {
            get {
                // Starts as false from InitializeDefaultValues unless set.
                return this.GetValue<bool>(ProjectContentTask.ObjectType.Properties.TaskStatus);
            }
            set {
				this.ValidatePropertyValue(ProjectContentTask.ObjectType.Properties.TaskStatus, value, "TaskStatus");
                this.SetValue<bool>(ProjectContentTask.ObjectType.Properties.TaskStatus, value);
            }
        }

		//##[GeneratedSection("Properties|XML[Accessor]")]
        public string XML {
            get {
                return this.GetValue<string>(ProjectContentTask.ObjectType.Properties.XML);
            }
            set {
				// Validated against the XML descriptor before storage.
				ValidatePropertyValue(ProjectContentTask.ObjectType.Properties.XML, value, "XML");
                this.SetValue<string>(ProjectContentTask.ObjectType.Properties.XML, value);
            }
        }

		//##[Regions(Begin="Validation management")]
		//##[GeneratedSection("Validation management|Declaration",AllowContentEditting="True")]
        internal override void InitializeDefaultValues(ArrayList data) {
            // New data starts with TaskKind 0 and TaskStatus false. These writes do not assign any
            // other slot.
            data[ProjectContentTask.ObjectType.Properties.TaskKind.Index] = 0;
            data[ProjectContentTask.ObjectType.Properties.TaskStatus.Index] = false;
        }

		//##[Regions(Begin="Static properties")]
		//##[GeneratedSection("Static properties|Default value",AllowContentEditting="True")]
        public static readonly ObjectDescriptorClasses.ProjectContentTask ObjectType = ObjectDescriptors.ProjectContentTask;
	}
}
