namespace ZalneZa.Repository.Metadata.Objects {
    /// <summary>
    /// Specific Dynamic Collection ModelRules
    /// </summary>
    public partial class ModelRules : ZalneZa.Repository.Metadata.Objects.DataCollectionBase<ModelRule>
    {
    
    }
}
