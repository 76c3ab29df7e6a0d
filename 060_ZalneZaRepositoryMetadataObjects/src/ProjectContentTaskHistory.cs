/*
 * Exposes one history entry of a ProjectContentTask as read-only properties. Each getter calls
 * OnAccess and then reads a typed slot from RawData, addressed through
 * ObjectDescriptors.ProjectContentTask, the same descriptors the live task uses. The entry
 * therefore mirrors the live object slot for slot. References such as IDProjectContent and
 * IDXMLDefinition come back as raw ObjectIds rather than resolved objects. TaskKind, TaskStatus
 * and the string slots come back with the same types as on the live task. The constructor is
 * internal and takes the parent data object. Entries are obtained through the repository factory
 * called from ProjectContentTaskHistories, and no setter exists, so an entry cannot be changed
 * through this class.
 */
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects {
	/// <summary>
	/// ProjectContentTask history
	/// </summary>
    public class ProjectContentTaskHistory : ZalneZa.Repository.Metadata.Objects.HistoryBase {
        /// <summary>
        /// The parent data object is handed to HistoryBase unchanged.
        /// </summary>
        internal ProjectContentTaskHistory(ZalneZa.Repository.Metadata.Objects.DataObjectBase parent)
            : base(parent) { }

		//##[GeneratedSection("Value management")]
        public ZalneZa.Common.ObjectId IDProjectContent {
			get {
				// OnAccess runs before every RawData read in this class. Added getters should keep
				// that order.
				OnAccess();
				// Returns the stored parent id, not a resolved ProjectContent.
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectContentTask.Properties.IDProjectContent);
			}
        }

		//##[GeneratedSection("Value management")]
        public ZalneZa.Common.ObjectId IDPlugin {
			get {
				OnAccess();
				// Returns the stored plugin id.
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectContentTask.Properties.IDPlugin);
			}
        }

		//##[GeneratedSection("Value management")]
        public ZalneZa.Common.ObjectId IDTaskType {
			get {
				OnAccess();
				// Returns the stored task type id.
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectContentTask.Properties.IDTaskType);
			}
        }

		//##[GeneratedSection("Value management")]
        public int TaskKind {
			get {
				OnAccess();
				// Returns the raw int, the same type as the live TaskKind.
				return RawData.GetValue<int>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectContentTask.Properties.TaskKind);
			}
        }

		//##[GeneratedSection("Value management")]
        public string TargetName {
			get {
				OnAccess();
				// Returns the target name string as stored.
				return RawData.GetValue<string>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectContentTask.Properties.TargetName);
			}
        }

		//##[GeneratedSection("Value management")]
        public string TargetType {
			get {
				OnAccess();
				// Returns the target type string as stored.
				return RawData.GetValue<string>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectContentTask.Properties.TargetType);
			}
        }

		//##[GeneratedSection("Value management")]
        public ZalneZa.Common.ObjectId IDXMLDefinition {
			get {
				OnAccess();
				// Returns the id only. XMLTypes.GetOrSelect resolves it on the live object.
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectContentTask.Properties.IDXMLDefinition);
			}
        }

		//##[GeneratedSection("Value management")]
        public bool TaskStatus {
			get {
				OnAccess();
				// Returns the stored flag.
				return RawData.GetValue<bool>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectContentTask.Properties.TaskStatus);
			}
        }

		//##[GeneratedSection("Value management")]
        public string XML {
			get {
				OnAccess();
				// Returns the XML string as stored in this entry.
				return RawData.GetValue<string>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectContentTask.Properties.XML);
			}
        }
	}
}
