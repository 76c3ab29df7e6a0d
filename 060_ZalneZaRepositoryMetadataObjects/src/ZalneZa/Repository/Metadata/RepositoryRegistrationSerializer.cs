/*
 * Turns a RepositoryRegistrationAdminInfo into XML text and parses such text back. Both static
 * methods use one DataContractSerializer, built once for that type, and they keep no other state.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata
{
    /// <summary>
    /// Writes a repository registration's settings as XML text for export, and reads them back for import.
    /// </summary>
    internal static class RepositoryRegistrationSerializer
    {
        private static readonly DataContractSerializer Serializer = new DataContractSerializer(typeof(RepositoryRegistrationAdminInfo));

        public static string Save(RepositoryRegistrationAdminInfo data, bool indent, bool omitXmlDeclaration)
        {
            var settings = new XmlWriterSettings { Indent = indent, OmitXmlDeclaration = omitXmlDeclaration };
            using (var text = new StringWriter())
            {
                // The writer's using block closes before the text is read, so the writer flushes
                // everything it buffered into the StringWriter; reading inside the block could
                // return cut-off XML.
                using (var writer = XmlWriter.Create(text, settings))
                {
                    Serializer.WriteObject(writer, data);
                }
                return text.ToString();
            }
        }

        public static RepositoryRegistrationAdminInfo Load(string xml)
        {
            using (var reader = XmlReader.Create(new StringReader(xml)))
            {
                return (RepositoryRegistrationAdminInfo)Serializer.ReadObject(reader);
            }
        }
    }
}
