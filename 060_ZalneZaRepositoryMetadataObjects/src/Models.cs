namespace ZalneZa.Repository.Metadata.Objects {
    /// <summary>
    /// Specific Secured Collection Models
    /// </summary>
	public partial class Models : ZalneZa.Repository.Common.DataCollectionPermissionsBase<Model>
	{
    }
}
