using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects {
    /// <summary>
    /// Class containing factory methods for Storage module classes
    ///</summary>
    public class ClassFactoryStorage {
        
        /// <summary>
        /// Initializes a new instance of the ClassFactoryStorage class.
        /// </summary>
        protected internal ClassFactoryStorage() {
        }
        
        /// <summary>
        /// Creates a new ProjectAttachment.
        /// </summary>
        /// <returns>ProjectAttachment.</returns>
        protected internal virtual ProjectAttachment CreateProjectAttachment() {
            // Same factory layout as the other modules: single objects and history collections
            // take no parent, while collections and history items do.
            return new ProjectAttachment();
        }
        
        /// <summary>
        /// Creates a new ProjectAttachments.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <returns>ProjectAttachments.</returns>
        protected internal virtual ProjectAttachments CreateProjectAttachments(DataObjectBase parent) {
            return new ProjectAttachments(parent);
        }
        
        /// <summary>
        /// Creates a new ProjectAttachmentHistory.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <returns>ProjectAttachmentHistory.</returns>
        protected internal virtual ProjectAttachmentHistory CreateProjectAttachmentHistory(DataObjectBase parent) {
            return new ProjectAttachmentHistory(parent);
        }
        
        /// <summary>
        /// Creates a new ProjectAttachmentHistories.
        /// </summary>
        /// <returns>ProjectAttachmentHistories.</returns>
        protected internal virtual ProjectAttachmentHistories CreateProjectAttachmentHistories() {
            return new ProjectAttachmentHistories();
        }
        
        /// <summary>
        /// Creates a new ProjectAttachmentData.
        /// </summary>
        /// <returns>ProjectAttachmentData.</returns>
        protected internal virtual ProjectAttachmentData CreateProjectAttachmentData() {
            return new ProjectAttachmentData();
        }
        
        /// <summary>
        /// Creates a new ProjectAttachmentDatas.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <returns>ProjectAttachmentDatas.</returns>
        protected internal virtual ProjectAttachmentDatas CreateProjectAttachmentDatas(DataObjectBase parent) {
            return new ProjectAttachmentDatas(parent);
        }
        
        /// <summary>
        /// Creates a new ProjectAttachmentDataHistory.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <returns>ProjectAttachmentDataHistory.</returns>
        protected internal virtual ProjectAttachmentDataHistory CreateProjectAttachmentDataHistory(DataObjectBase parent) {
            return new ProjectAttachmentDataHistory(parent);
        }
        
        /// <summary>
        /// Creates a new ProjectAttachmentDataHistories.
        /// </summary>
        /// <returns>ProjectAttachmentDataHistories.</returns>
        protected internal virtual ProjectAttachmentDataHistories CreateProjectAttachmentDataHistories() {
            return new ProjectAttachmentDataHistories();
        }
        
        /// <summary>
        /// Creates a new ProjectStorageAlias.
        /// </summary>
        /// <returns>ProjectStorageAlias.</returns>
        protected internal virtual ProjectStorageAlias CreateProjectStorageAlias() {
            return new ProjectStorageAlias();
        }
        
        /// <summary>
        /// Creates a new ProjectStorageAliass.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <returns>ProjectStorageAliass.</returns>
        protected internal virtual ProjectStorageAliass CreateProjectStorageAliass(DataObjectBase parent) {
            // The doubled-s name is what the type is actually called, and the method keeps that
            // spelling.
            return new ProjectStorageAliass(parent);
        }
        
        /// <summary>
        /// Creates a new ProjectStorageAliasHistory.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <returns>ProjectStorageAliasHistory.</returns>
        protected internal virtual ProjectStorageAliasHistory CreateProjectStorageAliasHistory(DataObjectBase parent) {
            return new ProjectStorageAliasHistory(parent);
        }
        
        /// <summary>
        /// Creates a new ProjectStorageAliasHistories.
        /// </summary>
        /// <returns>ProjectStorageAliasHistories.</returns>
        protected internal virtual ProjectStorageAliasHistories CreateProjectStorageAliasHistories() {
            return new ProjectStorageAliasHistories();
        }
        
        /// <summary>
        /// Creates a new ProjectStorageAliasSetting.
        /// </summary>
        /// <returns>ProjectStorageAliasSetting.</returns>
        protected internal virtual ProjectStorageAliasSetting CreateProjectStorageAliasSetting() {
            return new ProjectStorageAliasSetting();
        }
        
        /// <summary>
        /// Creates a new ProjectStorageAliasSettings.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <returns>ProjectStorageAliasSettings.</returns>
        protected internal virtual ProjectStorageAliasSettings CreateProjectStorageAliasSettings(DataObjectBase parent) {
            return new ProjectStorageAliasSettings(parent);
        }
        
        /// <summary>
        /// Creates a new ProjectStorageAliasSettingHistory.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <returns>ProjectStorageAliasSettingHistory.</returns>
        protected internal virtual ProjectStorageAliasSettingHistory CreateProjectStorageAliasSettingHistory(DataObjectBase parent) {
            return new ProjectStorageAliasSettingHistory(parent);
        }
        
        /// <summary>
        /// Creates a new ProjectStorageAliasSettingHistories.
        /// </summary>
        /// <returns>ProjectStorageAliasSettingHistories.</returns>
        protected internal virtual ProjectStorageAliasSettingHistories CreateProjectStorageAliasSettingHistories() {
            return new ProjectStorageAliasSettingHistories();
        }
        
        /// <summary>
        /// Creates a new ProjectStorageType.
        /// </summary>
        /// <returns>ProjectStorageType.</returns>
        protected internal virtual ProjectStorageType CreateProjectStorageType() {
            return new ProjectStorageType();
        }
        
        /// <summary>
        /// Creates a new ProjectStorageTypes.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <returns>ProjectStorageTypes.</returns>
        protected internal virtual ProjectStorageTypes CreateProjectStorageTypes(DataObjectBase parent) {
            // Storage types have no history factory methods here, unlike the other storage
            // objects.
            return new ProjectStorageTypes(parent);
        }
    }
}
