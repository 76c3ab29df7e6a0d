/*
 * Holds a content connection's four string settings and turns them into text and back.
 * Serialization always writes JSON through the data-contract serializer. Deserialization first
 * tries JSON and then an XML form with one child element per setting. When both fail it throws a
 * single SerializationException carrying the JSON error.
 */
namespace ZalneZa.Repository.Metadata.ContentConnection
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Json;
    using System.Text;
    using System.Xml.Linq;
    using ZalneZa.Repository.Metadata.Exceptions;
    using SerializationException = ZalneZa.Repository.Metadata.Exceptions.SerializationException;

    /// <summary>
    /// The DataMember names fix the JSON keys, so renaming a property does not change the stored
    /// format.
    /// </summary>
    [DataContract]
    public sealed class ConnectionParameters
    {
        [DataMember(Name = "Url")]
        public string Url { get; set; } 

        [DataMember(Name = "Repository")]
        public string Repository { get; set; }

        [DataMember(Name = "Project")]
        public string Project { get; set; }

        [DataMember(Name = "ReportCatalog")]
        public string ReportCatalog { get; set; }

        public string Serialize()
        {
            try
            {
                // Any failure while writing is rethrown as the repository's own
                // SerializationException, with the original exception kept as its inner exception.
                var serializer = new DataContractJsonSerializer(typeof (ConnectionParameters));
                using (var stream = new MemoryStream())
                {
                    serializer.WriteObject(stream, this);
                    // The serializer writes UTF-8 bytes, so they are decoded as UTF-8 and the
                    // string matches what Deserialize reads back.
                    return Encoding.UTF8.GetString(stream.ToArray());
                }
            }
            catch (Exception ex)
            {
                throw new SerializationException(
                    typeof(ConnectionParameters),
                    ex,
                    "Failed to serialize ContentConnection parameters");
            }
        }

        public static ConnectionParameters Deserialize(string str)
        {
            try
            {
                // A null or malformed input makes the JSON attempt throw, which is what sends
                // control to the XML fallback.
                return TryDeserializeJson(str);
            }
            catch (Exception jsonException)
            {
                try
                {
                    return TryDeserializeXml(str);
                }
                catch
                {
                    // return exception with json deserialization error message -
                    // json is now the default format
                    throw new SerializationException(
                        typeof(ConnectionParameters),
                        jsonException,
                        "Failed to deserialize ContentConnection from string '{0}' (tried both json and xml)",
                        str);
                }
            }
        }

        /// <summary>
        /// Does not check the root element's name; only its direct children named Url, Repository,
        /// Project and ReportCatalog are read. Absent children leave their property null, so for
        /// example "&lt;A&gt;&lt;Url&gt;u&lt;/Url&gt;&lt;/A&gt;" yields Url "u" with the other
        /// three null.
        /// </summary>
        private static ConnectionParameters TryDeserializeXml(string xmlStr)
        {
            var parameters = new ConnectionParameters();
            // A JSON string is not well-formed XML, so parsing it throws here and the caller falls
            // through to its combined error.
            XElement root = XDocument.Parse(xmlStr).Root;
            if (root != null)
            {
                SetProperty(root, "Url", value => parameters.Url = value);
                SetProperty(root, "Repository", value => parameters.Repository = value);
                SetProperty(root, "Project", value => parameters.Project = value);
                SetProperty(root, "ReportCatalog", value => parameters.ReportCatalog = value);
            }

            return parameters;
        }

        private static ConnectionParameters TryDeserializeJson(string jsonStr)
        {
            try
            {
                var serializer = new DataContractJsonSerializer(typeof(ConnectionParameters));
                // The string is turned into UTF-16 bytes (Encoding.Unicode) before it is handed to
                // the serializer.
                using (var stream = new MemoryStream(Encoding.Unicode.GetBytes(jsonStr)))
                {
                    return (ConnectionParameters)serializer.ReadObject(stream);
                }
            }
            catch (Exception ex)
            {
                throw new SerializationException(
                    typeof(ConnectionParameters),
                    ex,
                    "Failed to deserialize ContentConnection from json-string '{0}'",
                    jsonStr);
            }
        }

        private static void SetProperty(XElement root, string elementName, Action<string> propertySetter)
        {
            // When an element name occurs more than once, only the first occurrence is used, and
            // its Value includes the text of any nested elements.
            XElement element = root.Elements(elementName).FirstOrDefault();
            if (element != null)
            {
                propertySetter(element.Value);
            }
        }
    }
}
