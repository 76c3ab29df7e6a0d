namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
    using ZalneZa.Common.Xml;

    /// <summary>
    /// Provides user-specified settings for project storage connection.
    /// </summary>
    public sealed class ProjectStorageUserDefinition
    {
        /// <summary>
        /// Serializes to an internal string. This string is used as a part of the connection string.
        /// </summary>
        /// <returns>An internal string.</returns>
        public string Serialize()
        {
            // Writes only a versioned root with no settings.
            var xml = new XmlBuilder("StorageConnectionSpecificSettings", 1);
            return xml.Result;
        }
        
        /// <summary>
        /// Deserializes from an internal string. An internal string is a part of the connection string.
        /// </summary>
        /// <param name="xml">An internal string to deserialize from.</param>
        /// <returns><c>True</c> if the deserialization succeeded, <c>false</c> otherwise.</returns>
        public bool Deserialize(string xml)
        {
            // Only checks that the text parses as XML, and applies no values. Null or empty counts
            // as success.
            try
            {
                if (!string.IsNullOrEmpty(xml))
                {
                    new XmlLoader(xml, true);
                }
            }
            catch
            {
                return false;
            }
            
            return true;
        }
    }
}
