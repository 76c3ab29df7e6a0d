/*
 * Exposes one history entry of a ModelingModelUserSetting as read-only properties. Each getter
 * calls OnAccess before reading a typed slot from RawData. The slots are addressed through
 * ObjectDescriptors.ModelingModelUserSetting, the same descriptors the live object uses, so the
 * entry mirrors the live object slot for slot. Unlike the live object, references come back as raw
 * ObjectIds rather than resolved objects, and ProjectContentState is a plain int rather than the
 * enum. The constructor is internal and takes the parent data object. Entries are obtained through
 * the repository factory called from ModelingModelUserSettingHistories.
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
	/// ModelingModelUserSetting history
	/// </summary>
    public class ModelingModelUserSettingHistory : ZalneZa.Repository.Metadata.Objects.HistoryBase {
        /// <summary>
        /// The parent data object is handed to HistoryBase unchanged.
        /// </summary>
        internal ModelingModelUserSettingHistory(ZalneZa.Repository.Metadata.Objects.DataObjectBase parent)
            : base(parent) { }

		//##[GeneratedSection("Value management")]
        public ZalneZa.Common.ObjectId IDProjectOrModel {
			get {
				// Every getter in this class calls OnAccess before touching RawData. Added getters
				// should keep the same order.
				OnAccess();
				// Returns the stored project or model id, not a resolved ModelingModel.
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ModelingModelUserSetting.Properties.IDProjectOrModel);
			}
        }

		//##[GeneratedSection("Value management")]
        public ZalneZa.Common.ObjectId IDAuthorizationObject {
			get {
				OnAccess();
				// Returns the stored authorization object id only.
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ModelingModelUserSetting.Properties.IDAuthorizationObject);
			}
        }

		//##[GeneratedSection("Value management")]
        public ZalneZa.Common.ObjectId IDSetting {
			get {
				OnAccess();
				// Unlike the Setting getter on the live object, this returns an empty id as-is
				// without throwing.
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ModelingModelUserSetting.Properties.IDSetting);
			}
        }

		//##[GeneratedSection("Value management")]
        public string Value {
			get {
				OnAccess();
				// Returns the setting's string value as stored in this entry.
				return RawData.GetValue<string>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ModelingModelUserSetting.Properties.Value);
			}
        }

		//##[GeneratedSection("Value management")]
        public ZalneZa.Common.ObjectId IDProjectContent {
			get {
				OnAccess();
				// Returns the stored project content id only.
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ModelingModelUserSetting.Properties.IDProjectContent);
			}
        }

		//##[GeneratedSection("Value management")]
        public int ProjectContentState {
			get {
				OnAccess();
				// The value is the raw int. Cast it to ProjectContentState to compare it with the
				// live object's property.
				return RawData.GetValue<int>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ModelingModelUserSetting.Properties.ProjectContentState);
			}
        }

		//##[GeneratedSection("Value management")]
        public bool IsProjectContentProtected {
			get {
				OnAccess();
				// Returns the stored flag as a bool.
				return RawData.GetValue<bool>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ModelingModelUserSetting.Properties.IsProjectContentProtected);
			}
        }
	}
}
