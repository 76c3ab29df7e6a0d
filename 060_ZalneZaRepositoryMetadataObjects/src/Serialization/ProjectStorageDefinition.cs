namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
    using ZalneZa.Common.Xml;

    /// <summary>
    /// Provides settings for project storage connection.
    /// </summary>
    public class ProjectStorageDefinition
    {
        /// <summary>
        /// Serializes to an internal string. This string is used as a part of the connection string.
        /// </summary>
        /// <returns>An internal string.</returns>
        public string Serialize()
        {
            // Common is written empty, and subclasses add their elements after it.
            var xml = new XmlBuilder("StorageConnectionDefinition", 1);

            xml.BeginElement("Common");
            xml.EndElement();

            this.Serialize(xml);

            return xml.Result;
        }

        /// <summary>
        /// Deserializes from an internal string. An internal string is a part of the connection string.
        /// </summary>
        /// <param name="xml">An internal string to deserialize from.</param>
        /// <returns><c>True</c> if the deserialization succeeded, <c>false</c> otherwise.</returns>
        public bool Deserialize(string xml)
        {
            // Returns false on any parse error, and null or empty counts as success. Common is
            // selected and released without being read, and the rest is left to the subclass.
            try
            {
                if (!string.IsNullOrEmpty(xml))
                {
                    var loader = new XmlLoader(xml, true);
                    loader.SelectElement("Common");
                    loader.UnselectElement();
                    return this.Deserialize(loader);
                }
            }
            catch
            {
                return false;
            }
            
            return true;
        }
        
        protected virtual void Serialize(XmlBuilder builder)
        {
        }
        
        protected virtual bool Deserialize(XmlLoader loader)
        {
            return true;
        }
    }
}
