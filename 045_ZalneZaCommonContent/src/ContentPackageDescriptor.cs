using ZalneZa.Common.Xml;

namespace ZalneZa.Common.Content
{
    /// <summary>
    /// Provides the content of the the package descriptor.
    /// </summary>
    internal class ContentPackageDescriptor
    {
        /// <summary>
        /// Instantiates a new instance of the 'ContentPackageDescriptor' class.
        /// </summary>
        /// <param name="parent">Parent content package.</param>
        public ContentPackageDescriptor(ContentPackage parent)
        {
            // Always stamped with the current version; Load overwrites it with the stored value.
            this.Version = ContentPackage.PackageVersion;
            this.Type = parent.Type;
            this.ContentType = parent.ContentType;
            this.Source = parent.Source;
        }

        /// <summary>
        /// Returns the version of the manifest.
        /// </summary>
        public int Version
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns the content type of the package.
        /// </summary>
        public ContentPackageType Type
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns the content type of the package.
        /// </summary>
        public ApplicationPackageType ContentType
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns the source of customization.
        /// </summary>
        public SourceApplication Source
        {
            get;
            private set;
        }

        /// <summary>
        /// Loads the manifest.
        /// </summary>
        /// <param name="entry"></param>
        public void Load(PackageEntry entry)
        {
            var loader = new XmlLoader(entry.StringData);
            // Checks that the root node is the expected manifest; other elements are read through
            // callbacks, so a missing element leaves the value taken from the parent.
            if (!loader.IsAtNode("ContentPackageManifest"))
                throw new PackageManifestException(GetType(), "Content package manifest is invalid.");

            loader.ReadElement<int>("Version", value => Version = value);
            // The extension is null, so this type differs from the known static instance in
            // FileExtension only; equality still holds because it compares identity.
            loader.ReadElement<ObjectId>("Type", value => Type = new ContentPackageType(value, null));
            loader.ReadElement<ApplicationPackageType>("ContentType", value => ContentType = value);
            // Source is read only for customisations; for other content types a stored
            // SourceApplication element is ignored.
            if (ContentType == ApplicationPackageType.Customization && loader.SelectElement("SourceApplication"))
            {
                string name;
                loader.ReadElement<string>("UniqueName", out name);
                System.Version version;
                // The inner Version element is read inside SourceApplication and does not clash
                // with the manifest's top-level Version.
                loader.ReadElement<System.Version>("Version", out version);
                string key;
                loader.ReadElement<string>("Key", out key);
                this.Source = new SourceApplication(name, version, key);
                loader.UnselectElement();
            }
        }

        /// <summary>
        /// Saves the manifest.
        /// </summary>
        /// <param name="entry"></param>
        public void Save(PackageEntry entry)
        {
            var builder = new XmlBuilder("ContentPackageManifest");
            builder.AddElement("Version", Version);
            builder.AddElement("Type", Type.Identity);
            builder.AddElement("ContentType", ContentType);
            // A customisation with no Source is written without a SourceApplication element, and
            // Load then leaves Source as it was.
            if (ContentType == ApplicationPackageType.Customization && Source != null)
            {
                builder.BeginElement("SourceApplication");
                builder.AddElement("UniqueName", Source.UniqueName);
                builder.AddElement("Version", Source.Version);
                builder.AddElement("Key", Source.PublicKey);
                builder.EndElement();
            }
            entry.StringData = builder.Result;
        }
    }
}
