namespace ZalneZa.Repository.Metadata.Objects {
    
    /// <summary>
    /// Class containing factory methods for DataLink module classes
    ///</summary>
    public class ClassFactoryDataLink {
        
        /// <summary>
        /// Initializes a new instance of the ClassFactoryDataLink class.
        /// </summary>
        protected internal ClassFactoryDataLink() {
        }
        
        /// <summary>
        /// Creates a new DataLinkConnection.
        /// </summary>
        /// <returns>DataLinkConnection.</returns>
        protected internal virtual DataLinkConnection CreateDataLinkConnection() {
            // Each factory method is virtual so a derived factory can substitute its own subclass;
            // these versions always return a new instance.
            return new DataLinkConnection();
        }
        
        /// <summary>
        /// Creates a new DataLinkConnections.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <returns>DataLinkConnections.</returns>
        protected internal virtual DataLinkConnections CreateDataLinkConnections(DataObjectBase parent) {
            // Collection types take the owning data object as their parent, while single objects
            // and history collections here are created without one.
            return new DataLinkConnections(parent);
        }
        
        /// <summary>
        /// Creates a new DataLinkConnectionHistory.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <returns>DataLinkConnectionHistory.</returns>
        protected internal virtual DataLinkConnectionHistory CreateDataLinkConnectionHistory(DataObjectBase parent) {
            // History items are created with a parent, but their history collections below are
            // not.
            return new DataLinkConnectionHistory(parent);
        }
        
        /// <summary>
        /// Creates a new DataLinkConnectionHistories.
        /// </summary>
        /// <returns>DataLinkConnectionHistories.</returns>
        protected internal virtual DataLinkConnectionHistories CreateDataLinkConnectionHistories() {
            // The history collection is created without a parent.
            return new DataLinkConnectionHistories();
        }
        
        /// <summary>
        /// Creates a new DataLinkDefinition.
        /// </summary>
        /// <returns>DataLinkDefinition.</returns>
        protected internal virtual DataLinkDefinition CreateDataLinkDefinition() {
            return new DataLinkDefinition();
        }
        
        /// <summary>
        /// Creates a new DataLinkDefinitions.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <returns>DataLinkDefinitions.</returns>
        protected internal virtual DataLinkDefinitions CreateDataLinkDefinitions(DataObjectBase parent) {
            return new DataLinkDefinitions(parent);
        }
        
        /// <summary>
        /// Creates a new DataLinkDefinitionHistory.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <returns>DataLinkDefinitionHistory.</returns>
        protected internal virtual DataLinkDefinitionHistory CreateDataLinkDefinitionHistory(DataObjectBase parent) {
            return new DataLinkDefinitionHistory(parent);
        }
        
        /// <summary>
        /// Creates a new DataLinkDefinitionHistories.
        /// </summary>
        /// <returns>DataLinkDefinitionHistories.</returns>
        protected internal virtual DataLinkDefinitionHistories CreateDataLinkDefinitionHistories() {
            return new DataLinkDefinitionHistories();
        }
        
        /// <summary>
        /// Creates a new DataLinkModel.
        /// </summary>
        /// <returns>DataLinkModel.</returns>
        protected internal virtual DataLinkModel CreateDataLinkModel() {
            return new DataLinkModel();
        }
        
        /// <summary>
        /// Creates a new DataLinkModels.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <returns>DataLinkModels.</returns>
        protected internal virtual DataLinkModels CreateDataLinkModels(DataObjectBase parent) {
            return new DataLinkModels(parent);
        }
        
        /// <summary>
        /// Creates a new DataLinkModelHistory.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <returns>DataLinkModelHistory.</returns>
        protected internal virtual DataLinkModelHistory CreateDataLinkModelHistory(DataObjectBase parent) {
            return new DataLinkModelHistory(parent);
        }
        
        /// <summary>
        /// Creates a new DataLinkModelHistories.
        /// </summary>
        /// <returns>DataLinkModelHistories.</returns>
        protected internal virtual DataLinkModelHistories CreateDataLinkModelHistories() {
            return new DataLinkModelHistories();
        }
    }
}
