namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
    /// <summary>
    /// The result of a shared-string import (ProjectSharedStrings.Import).
    /// </summary>
    public class SharedStringImportResult
    {
    }
}
