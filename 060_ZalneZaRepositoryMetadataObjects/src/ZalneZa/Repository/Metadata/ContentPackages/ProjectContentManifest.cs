using ZalneZa.Common.Xml;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using System;

namespace ZalneZa.Repository.Metadata.ContentPackages
{
    /// <summary>
    /// Describes the versions of the database schema and of the metadata assembly that a package
    /// was written with. It is stored as the "Manifest" entry of a project content package.
    /// </summary>
    internal class ProjectContentManifest
    {
        /// <summary>
        /// This is the structure version of the manifest XML itself. It is separate from
        /// ProjectContentPackage.ContentVersion.
        /// </summary>
        const int ManifestVersion = 1;

        /// <summary>
        /// Reads the manifest information contained in the xml binary file
        /// </summary>
        /// <param name="xmlLoader">Xml binary file to be read</param>
        public ProjectContentManifest(ProjectContentPackageLoader xmlLoader)
        {
            // Both elements are required, so a missing one throws PackageFormatException. A value
            // that cannot be parsed fails in the DatabaseVersion or System.Version constructor.
            SchemaVersion = new DatabaseVersion(xmlLoader.ReadRequiredElement<string>("DatabaseSchemaVersion"));
            BuildVersion = new System.Version(xmlLoader.ReadRequiredElement<string>("ApplicationBuildVersion"));
        }

        /// <summary>
        /// Creates a manifest using the relevant information contained in the repository object.
        /// </summary>
        public ProjectContentManifest(IRepository repository)
        {
            SchemaVersion = repository.DatabaseVersion;
            // This records the version of the assembly doing the export, not the version of any
            // project or repository.
            BuildVersion = this.GetType().Assembly.GetName().Version;
        }

        /// <summary>
        /// Database schema version
        /// </summary>
        public DatabaseVersion SchemaVersion { get; private set; }

        /// <summary>
        /// BI.Repository.Metadata version.
        /// </summary>
        public System.Version BuildVersion { get; private set; }

        /// <summary>
        /// Converts this manifest to a binary xml file for storage purposes
        /// </summary>
        public XmlBuilder ConvertToXml()
        {
            XmlBuilder builder = new XmlBuilder("Manifest", ManifestVersion);
            // The element names must match the ones the loading constructor reads back.
            builder.AddElement<string>("DatabaseSchemaVersion", SchemaVersion.ToString());
            builder.AddElement<string>("ApplicationBuildVersion", BuildVersion.ToString());           

            return builder;
        }

    }
}
