namespace ZalneZa.Repository.Metadata.Objects {
    /// <summary>
    /// Specific Secured Collection Models
    /// </summary>
	public partial class Models : ZalneZa.Repository.Metadata.Objects.DataCollectionPermissionsBase<Model>
	{
    }
}
