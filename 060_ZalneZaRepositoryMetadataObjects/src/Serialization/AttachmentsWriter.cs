/*
 * Builds an attachments export as a zip archive through FileCompressor. The manifest and each
 * attachment's data go into the archive as soon as they are added. Links and aliases collect in
 * two XML builders and reach the archive as Links.xml and Aliases.xml only when the writer is
 * disposed. Every Add must therefore come before Dispose, and an export that is never disposed
 * lacks those two files.
 */
namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
    using System;
    using System.IO;
    using ZalneZa.Common;
    using ZalneZa.Common.Xml;

    internal class AttachmentsWriter : AttachmentsReaderWriterBase, IDisposable
    {
        private FileCompressor _archive;
        private XmlBuilder _linksBuilder;
        private XmlBuilder _aliasesBuilder;

        public AttachmentsWriter(Stream output)
        {
            _archive = new FileCompressor(output);
            _linksBuilder = new XmlBuilder("Links");
            _aliasesBuilder = new XmlBuilder("Aliases");
        }

        public void Add(AttachmentsManifest manifest)
        {
            var builder = new XmlBuilder("Manifest", manifest.Version);
            builder.AddElement("Mode", manifest.Mode);
            builder.AddElement("Creator", manifest.Creator);
            // The u format gives the sortable form ending in Z and does not convert the value to
            // UTC first.
            builder.AddElement("CreationTime", manifest.CreationTime.ToString("u"));
            _archive.Add("Manifest.xml", Encoding.GetBytes(builder.Result));
        }

        public void Add(AttachmentLink item)
        {
            _linksBuilder.BeginElement("Link");
            _linksBuilder.AddElement("Name", item.Name);
            _linksBuilder.AddElement("Alias", item.Alias);
            _linksBuilder.AddElement("Address", item.Address);
            _linksBuilder.AddElement("Reference", item.Reference);
            _linksBuilder.AddElement("ExtraData", item.ExtraData);
            // The StoredItem element appears inside a Link only when the link has a stored item.
            if (item.StoredItem != null)
            {
                BuildStorageItem(_linksBuilder, item.StoredItem);
            }
            
            _linksBuilder.EndElement();
        }

        public void AddData(ObjectId identifier, byte[] data)
        {
            // Each data entry is named Data/ followed by the identifier's string form.
            _archive.Add("Data/" + identifier, data);
        }

        public void Add(AttachmentAlias alias)
        {
            _aliasesBuilder.BeginElement("Alias");
            _aliasesBuilder.AddElement("Name", alias.Name);
            _aliasesBuilder.AddElement("StorageType", alias.StorageType);
            _aliasesBuilder.EndElement();
        }

        /// <summary>
        /// Dispose this object.
        /// </summary>
        public void Dispose()
        {
            // Nulling the archive afterwards makes a second Dispose do nothing, so the two XML
            // files are not added twice.
            if (_archive != null)
            {
                Complete();

                _archive.Dispose();
                _archive = null;
            }
        }

        private void Complete()
        {
            _archive.Add("Links.xml", Encoding.GetBytes(_linksBuilder.Result));
            _archive.Add("Aliases.xml", Encoding.GetBytes(_aliasesBuilder.Result));
        }

        private void BuildStorageItem(XmlBuilder builder, AttachmentStoredItem item)
        {
            builder.BeginElement("StoredItem");
            builder.AddElement("Name", item.Name);
            builder.AddElement("Identifier", item.Identifier);
            builder.EndElement();
        }
    }
}
