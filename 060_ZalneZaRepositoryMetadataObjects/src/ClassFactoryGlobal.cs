namespace ZalneZa.Repository.Metadata.Objects {
    
    /// <summary>
    /// Class containing factory methods for Global module classes
    ///</summary>
    public class ClassFactoryGlobal {
        
        /// <summary>
        /// Initializes a new instance of the ClassFactoryGlobal class.
        /// </summary>
        protected internal ClassFactoryGlobal() {
        }
        
        /// <summary>
        /// Creates a new GlobalSetting.
        /// </summary>
        /// <returns>GlobalSetting.</returns>
        protected internal virtual GlobalSetting CreateGlobalSetting() {
            // A derived factory may override any of these methods to return a subtype.
            return new GlobalSetting();
        }
        
        /// <summary>
        /// Creates a new GlobalSettings.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <returns>GlobalSettings.</returns>
        protected internal virtual GlobalSettings CreateGlobalSettings(DataObjectBase parent) {
            // The settings collection is bound to its owning data object.
            return new GlobalSettings(parent);
        }
        
        /// <summary>
        /// Creates a new GlobalSettingHistory.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <returns>GlobalSettingHistory.</returns>
        protected internal virtual GlobalSettingHistory CreateGlobalSettingHistory(DataObjectBase parent) {
            return new GlobalSettingHistory(parent);
        }
        
        /// <summary>
        /// Creates a new GlobalSettingHistories.
        /// </summary>
        /// <returns>GlobalSettingHistories.</returns>
        protected internal virtual GlobalSettingHistories CreateGlobalSettingHistories() {
            return new GlobalSettingHistories();
        }
    }
}
