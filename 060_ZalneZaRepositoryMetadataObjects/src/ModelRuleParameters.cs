namespace ZalneZa.Repository.Metadata.Objects {
    /// <summary>
    /// Specific Dynamic Collection ModelRuleParameters
    /// </summary>
    public partial class ModelRuleParameters : ZalneZa.Repository.Metadata.Objects.DataCollectionBase<ModelRuleParameter>
    {
    
    }
}
