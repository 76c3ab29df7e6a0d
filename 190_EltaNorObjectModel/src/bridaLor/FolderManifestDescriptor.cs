/*
 * Manifest descriptor for a folder: it adds a folder type to the id and unique name kept by the
 * base class, and saves and loads it as a "Type" XML attribute under the "Folder" descriptor name.
 */
using QuateTo.Tools.Xml;
using System;

using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    public sealed class FolderManifestDescriptor : ManifestObjectDescriptor
    {
        internal FolderManifestDescriptor(Guid id, string uniqueName, FolderType type)
            : base(id, uniqueName)
        {
            Type = type;
        }

        /// <summary>
        /// Unlike ReportManifestDescriptor's properties, Type has a public setter, so it can change
        /// after construction and is saved with whatever value it holds then.
        /// </summary>
        public FolderType Type { get; set; }

        internal static string ManifestIdentifier { get { return "Folder"; } }
        protected override string DescriptorName { get { return ManifestIdentifier; } }

        protected override void SaveInternal(XmlBuilder builder)
        {
            builder.AddAttribute<FolderType>("Type", Type);
        }

        protected override void LoadInternal(XmlLoader loader)
        {
            loader.ReadAttribute<FolderType>("Type", (value) => { Type = value; });
        }
    }
}
