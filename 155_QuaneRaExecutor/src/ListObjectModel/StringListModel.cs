namespace QuaneRa.Executor.ListObjectModel
{
    using System;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;

    [XmlRoot("StringList")]
    /// <summary>
    /// Object Model for list model.
    /// </summary>
    public class StringListModel : CustomListModel
    {
        #region Fields

        /// <summary>
        /// Backing field for HierarchyUName property.
        /// </summary>
        private TypedString hierarchyUName;

        #endregion

        #region Constructors

        /// <summary>
        /// Every new model starts at version "1"; deserialization may replace it with the stored
        /// value.
        /// </summary>
        public StringListModel()
        {
            this.Version = "1";
        }

        #endregion
        #region Properties

        /// <summary>
        /// The element name is part of the stored XML layout, so renaming it breaks reading earlier
        /// documents.
        /// </summary>
        [XmlElement("HierarchyUName")]
        [ListProperty(ListPropertyValueType.Hierarchy)]
        public TypedString HierarchyUName
        {
            get
            {
                return this.hierarchyUName;
            }

            set
            {
                this.hierarchyUName = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Serializes the object into string.
        /// </summary>
        /// <returns>XML string containing object's information.</returns>
        public override string Serialize()
        {
            // The string writer.
            TextWriter writer = new StringWriter();

            // Any serializer failure is rethrown as InvalidOperationException with the original
            // kept as inner exception.
            try
            {
                // Construct and serialize the object.
                var serializer = new XmlSerializer(typeof(StringListModel));
                serializer.Serialize(writer, this);
            }
            catch (Exception ex)
            {
                // Throw informational exception.
                throw new InvalidOperationException("String list serialization failed.", ex);
            }

            // Returns the whole document text, which StringWriter holds as UTF-16 in memory.
            return writer.ToString();
        }

        /// <summary>
        /// Deserialization routine.
        /// </summary>
        /// <param name="reader">The XML document reader.</param>
        /// <returns>String list model parsed from passed XML document.</returns>
        internal static StringListModel Deserialize(XmlTextReader reader)
        {
            StringListModel result = null;

            try
            {
                // Do not resolve external entities.
                if (reader != null)
                {
                    // Clearing the resolver stops external entities and DTD references from being
                    // fetched while reading.
                    reader.XmlResolver = null;
                }

                // The serializer.
                var serializer = new XmlSerializer(typeof(StringListModel));

                // Deserialize the list.
                result = serializer.Deserialize(reader) as StringListModel;
            }
            catch (Exception ex)
            {
                // Throw informational exception.
                throw new InvalidOperationException("Stirng list deserialization failed.", ex);
            }

            // Null when the document root does not produce a StringListModel.
            return result;
        }
        #endregion
    }
}
