/*
 * Adds a helper to the shared XML builder that writes an element for a nullable value type only
 * when it has a value, leaving the element out otherwise.
 */
namespace ZalneZa.Repository.Metadata.ContentPackages
{
    using ZalneZa.Common.Xml;

    internal class ProjectContentPackageBuilder : XmlBuilder
    {
        public ProjectContentPackageBuilder(string rootElement)
            : base(rootElement)
        {
        }

        public ProjectContentPackageBuilder(string rootElement, int version)
            : base(rootElement, version)
        {
        }

        public void AddElementOptional<T>(string elementName, T? value)
            where T : struct
        {
            // A null value writes nothing, so the output has no empty element to stand for a
            // missing value.
            if (value.HasValue)
            {
                AddElement(elementName, value.Value);
            }
        }
    }
}
