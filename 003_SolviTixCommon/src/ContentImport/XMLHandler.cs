using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace SolviTix.Common.ContentImport
{
    class XMLHandler
    {
        public static TFormat LoadValidatedByResource<TFormat>(string file, string xsdResourceID)
        {
            // Make sure file exists.
            if (!File.Exists(file))
            {
                throw new FileNotFoundException(string.Format("File {0} does not exist.", file));
            }

            // The schema is read from this assembly's embedded resources, so the resource ID must
            // match an embedded name exactly.
            Assembly asm = Assembly.GetExecutingAssembly();
            Stream resourceStream = asm.GetManifestResourceStream(xsdResourceID);

            if (resourceStream == null)
            {
                throw new Exception(string.Format(
                  "Could not find resource {0}.",
                  xsdResourceID));
            }

            StreamReader resourceReader
                 = new StreamReader(resourceStream);

            // Create reader from XSD resource
            XmlReader xsdReader
                = XmlReader.Create(resourceReader);

            // Create a Schema-specific XMLER
            XmlReaderSettings settings = new XmlReaderSettings();
            // The empty namespace binds the schema to documents without a target namespace.
            settings.Schemas.Add("", xsdReader);
            // Without Schema validation the settings would only parse the file, and invalid
            // imports would reach the serializer.
            settings.ValidationType = ValidationType.Schema;

            // Create our validating reader by wrapping the 
            //  actual reader with a validator using the settings we just made.
            XmlReader myReader = XmlReader.Create(file, settings);
            // Create new xmlserializer.
            XmlSerializer readerSerial = new XmlSerializer(typeof(TFormat));
            // Read XML
            TFormat tempFormat = (TFormat)readerSerial.Deserialize(myReader);
            // Close Validating reader.
            myReader.Close();
            // Close Resource Reader
            xsdReader.Close();

            // Return
            return tempFormat; //get our method return result
        }

        /// <summary>
        /// The caller keeps ownership of the reader; closing the validating reader here may also
        /// close it under default settings.
        /// </summary>
        public static TFormat LoadValidatedByResource<TFormat>(StreamReader reader, string xsdResourceID)
        {

            Assembly asm = Assembly.GetExecutingAssembly();
            Stream resourceStream = asm.GetManifestResourceStream(xsdResourceID);

            if (resourceStream == null)
            {
                throw new Exception(string.Format(
                  "Could not find resource {0}.",
                  xsdResourceID));
            }

            StreamReader resourceReader
                 = new StreamReader(resourceStream);

            // Create reader from XSD resource
            XmlReader xsdReader
                = XmlReader.Create(resourceReader);

            // Create a Schema-specific XMLER
            XmlReaderSettings settings = new XmlReaderSettings();
            // The same schema rules apply as for file input, so both overloads accept identical
            // documents.
            settings.Schemas.Add("", xsdReader);
            settings.ValidationType = ValidationType.Schema;

            // Create our validating reader by wrapping the 
            //  actual reader with a validator using the settings we just made.
            XmlReader myReader = XmlReader.Create(reader, settings);
            // Create new xmlserializer.
            XmlSerializer readerSerial = new XmlSerializer(typeof(TFormat));
            // Read XML
            TFormat tempFormat = (TFormat)readerSerial.Deserialize(myReader);
            // Close Validating reader.
            myReader.Close();
            // Close Resource Reader
            xsdReader.Close();

            // Return
            return tempFormat; //get our method return result
        }
    }
}
