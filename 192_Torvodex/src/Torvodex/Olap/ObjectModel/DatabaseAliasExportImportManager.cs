/*
 * Exports and imports database aliases as a package, supplying the alias-specific parts to the
 * ExportImportManager base. These parts are which content type is valid, how a manifest descriptor
 * is built from an alias or from a manifest node name, and how the alias type is written and read.
 * Both constructors set the package version to 1.
 */
using QuateTo.Tools.Xml;
using System;

using EltaNor.Common;
using AlnoLix.ObjectModel;

namespace Torvodex.Olap.ObjectModel
{
    public sealed class DatabaseAliasExportImportManager : ExportImportManager
    {
        public DatabaseAliasExportImportManager(IProject project)
            : base(project) { PackageVersion = 1; }

        public DatabaseAliasExportImportManager(IProject project, string xml, IImportCallback callback, ImportOptions options)
            : base(project, xml, callback, options) { PackageVersion = 1; }

        #region Public Methods

        internal void AddForExport(IDatabaseAlias alias)
        {
            // Only the first export fixes the content type; a manager whose content is already set
            // keeps it, and IsValidContent then accepts it only if it is DatabaseAlias.
            if (Content == ContentType.Unknown)
                Content = ContentType.DatabaseAlias;

            AddForExportInternal(alias);
        }

        #endregion Public Methods

        #region Protected Methods

        protected override ManifestObjectDescriptor CreateManifestDescriptor(IRepositoryObject ro)
        {
            // Expects ro to be an IDatabaseAlias; any other object leaves alias null and the next
            // line throws.
            IDatabaseAlias alias = ro as IDatabaseAlias;
            return new DatabaseAliasDescriptor(alias.ID, alias.UniqueName, alias.Type);
        }

        protected override ManifestObjectDescriptor CreateManifestDescriptor(string nodeName)
        {
            // The node name must equal "DatabaseAlias" under a case-sensitive comparison; the
            // descriptor starts with an empty ID, no name and an unknown type, and LoadInternal
            // sets its type from the Type attribute.
            if (String.Compare(nodeName, DatabaseAliasDescriptor.ManifestIdentifier) == 0)
                return new DatabaseAliasDescriptor(Guid.Empty, null, DatabaseAliasType.Unknown);

            return null;
        }

        protected override bool IsValidContent()
        {
            return Content == ContentType.DatabaseAlias;
        }

        #endregion Protected Methods

        #region Export Descriptors

        public sealed class DatabaseAliasDescriptor : ManifestObjectDescriptor
        {
            internal DatabaseAliasDescriptor(Guid id, string uniqueName, DatabaseAliasType type)
                : base(id, uniqueName)
            {
                AliasType = type;
            }

            internal static string ManifestIdentifier { get { return "DatabaseAlias"; } }

            public DatabaseAliasType AliasType { get; private set; }

            protected override string DescriptorName { get { return ManifestIdentifier; } }

            protected override void SaveInternal(XmlBuilder builder)
            {
                // The alias type is the only data this descriptor adds to the base manifest entry.
                builder.AddAttribute<DatabaseAliasType>("Type", AliasType);
            }

            protected override void LoadInternal(XmlLoader loader)
            {
                loader.ReadAttribute<DatabaseAliasType>("Type", delegate(DatabaseAliasType value) { AliasType = value; });
            }
        }

        #endregion Export Descriptors
    }
}
