namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
    /// <summary>
    /// Provides settings for repository project storage.
    /// </summary>
    public sealed class RepositoryProjectStorageDefinition : ProjectStorageDefinition
    {
    }
}
