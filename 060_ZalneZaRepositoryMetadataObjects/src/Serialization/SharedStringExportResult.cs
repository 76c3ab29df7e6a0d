/*
 * Carries one file extension as a result, which only code inside this assembly can set.
 */
namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
    public class SharedStringExportResult
    {
        public string FileExtension { get; internal set; }
    }
}
