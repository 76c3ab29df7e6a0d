/*
 * Holds the header of a replication package: the object it carries (ID, type and name), a
 * force-update flag, a comment, and the timestamp, schema and build-version values read back from
 * a package. WriteXml writes these values as a flat Information element, and Serialize sends that
 * XML into a zip output stream. LoadInfo finds the Information.xml entry in a zip file and hands
 * it to ReadXml, which builds a new instance. The timestamp, schema and build-version values have
 * only internal setters, which ReadXml uses. ReadXml also sets ContainsInformation, which marks a
 * parsed instance.
 */
using System;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Xml;

using ICSharpCode.SharpZipLib.Zip;

namespace AlnoLix.Replication
{
    public class ObjectReplicationInformation
    {

        // Private Member variables
        bool m_ForceUpdate;
	    private bool m_ContainsInformations;

        /// <summary>
        /// Defaults to the moment of construction, so a newly built package writes its creation
        /// time and ReadXml replaces it with the stored value.
        /// </summary>
        private DateTime m_LastTimestamp = DateTime.Now;
	    private string m_SchemaDB = String.Empty;
        private Guid m_ObjectID = Guid.Empty;
        private string m_ObjectType = String.Empty;
        private string m_ObjectName = String.Empty;
        private string m_COSBuildVersion = String.Empty;
        /// <summary>
        /// A default-constructed instance carries "0" as its comment, not an empty string; both
        /// constructors that take a comment overwrite it.
        /// </summary>
        private string m_AdditionalComment = "0";

        #region constructors

        public ObjectReplicationInformation()
        {
        }

        /// <summary>
        /// Leaves ObjectName, SchemaDB and COSBuildVersion empty and LastTimestamp at construction
        /// time. A null string passed here makes WriteXml throw later, since it calls ToString on
        /// every value.
        /// </summary>
        public ObjectReplicationInformation(bool ForceUpdate, Guid ObjectID, string ObjectType,
            string AdditionalComment)
        {
            m_ForceUpdate = ForceUpdate;
            m_ObjectID = ObjectID;
            m_ObjectType = ObjectType;
            m_AdditionalComment = AdditionalComment;
        }

        public ObjectReplicationInformation(bool ForceUpdate, Guid ObjectID, string ObjectType, string ObjectName,
        string AdditionalComment)
        {
            m_ForceUpdate = ForceUpdate;
            m_ObjectID = ObjectID;
            m_ObjectType = ObjectType;
            m_ObjectName = ObjectName;
            m_AdditionalComment = AdditionalComment;
        }

        #endregion

        #region Serialization
        /// <summary>
        /// The writer is flushed before closing so that all buffered UTF-8 output reaches the zip
        /// stream. The caller must already have opened the zip entry that the XML should land in.
        /// </summary>
        public void Serialize(ZipOutputStream stream, ObjectReplicationInformation obj)
        {
            System.Xml.XmlTextWriter textWriter =
                    new System.Xml.XmlTextWriter(stream, System.Text.Encoding.UTF8);

            this.WriteXml(textWriter);
            textWriter.Flush();
            textWriter.Close();
        }

        /// <summary>
        /// reads the informations from file
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static ObjectReplicationInformation LoadInfo(string filename)
        {
            // FileMode.Open throws if the file is missing, so that case surfaces as an exception
            // rather than as an empty result.
            using(FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                using (ZipInputStream zipInputStream = new ZipInputStream(fs))
                {
                    ZipEntry theEntry;

                    // Entries are scanned in archive order, and the name test is exact and
                    // case-sensitive; only the first match is read.
                    while ((theEntry = zipInputStream.GetNextEntry()) != null)
                    {
                        if (theEntry.Name == @"Information.xml")
                        {
                            // After GetNextEntry, reading from the zip stream yields that entry's
                            // decompressed data. Setting the resolver to null stops the reader
                            // from loading external DTDs or entities named in the XML.
                            System.Xml.XmlTextReader textReader = new System.Xml.XmlTextReader(zipInputStream);
                            textReader.XmlResolver = null;
                            // ReadXml runs to completion before the return leaves the using
                            // blocks, so both streams are still open while it reads.
                            return ObjectReplicationInformation.ReadXml(textReader);
                        }
                    }
                }
            }
            // A package without Information.xml yields a default instance whose
            // ContainsInformation is false, which lets callers tell it apart from a parsed one.
            return new ObjectReplicationInformation();
        }


        public static string GetFileContentType(string filePath)
        {
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                using (ZipInputStream zipInputStream = new ZipInputStream(fs))
                {
                    ZipEntry theEntry;


                    while ((theEntry = zipInputStream.GetNextEntry()) != null)
                    {
                        // Returns at the first entry named exactly Content.xml; an archive without
                        // one yields the empty string below.
                        if (theEntry.Name == @"Content.xml")
                        {
                            return ReplicationTools.ReadCompressedStreamContentType(theEntry);
                        }
                    }
                }
            }
            return string.Empty;
        }

        #endregion

        #region Public Member Properties
        /// <summary>
        /// flag if the replication package is based on an update
        /// </summary>
        public bool ForceUpdate
        {
            get { return m_ForceUpdate; }
            set { m_ForceUpdate = value; }
        }

        public Guid ObjectID
        {
            get { return m_ObjectID; }
            set { m_ObjectID = value; }
        }

        /// <summary>
        /// the type of the object that is in the replication package
        /// </summary>
        public string ObjectType
        {
            get { return m_ObjectType; }
            set { m_ObjectType = value; }
        }

        public string ObjectName
        {
            get { return m_ObjectName; }
            set { m_ObjectName = value; }
        }

        /// <summary>
        /// Additional comment
        /// </summary>
        public string AdditionalComment
        {
            get { return m_AdditionalComment; }
            set { m_AdditionalComment = value; }
        }

        public DateTime LastTimestamp
        {
            get { return m_LastTimestamp; }
        }

        /// <summary>
        /// to be set only filling from xml !
        /// </summary>
        internal DateTime SetLastTimestamp
        {
            set { m_LastTimestamp = value; }
        }

	    public string SchemaDB
	    {
		    get { return m_SchemaDB; }
	    }

	    /// <summary>
	    /// to be set only filling from xml !
	    /// </summary>
	    internal string SetSchemaDB
	    {
		    set { m_SchemaDB = value; }
	    }

        public string COSBuildVersion
        {
            get { return m_COSBuildVersion; }
        }

        /// <summary>
        /// to be set only filling from xml !
        /// </summary>
        internal string SetCOSBuildVersion
        {
            set { m_COSBuildVersion = value; }
        }

	    public bool ContainsInformation 
	    {
		    get
		    {
			    return this.m_ContainsInformations;
		    }
	    }
	
	
	    internal bool SetContainsInformation
	    {
		    set
		    {
			    this.m_ContainsInformations = value;
		    }
	    }

        #endregion
        #region XML Storage
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Information");
            // bool.ToString gives "True" or "False", both of which Convert.ToBoolean in ReadXml
            // accepts.
            writer.WriteElementString("ForceUpdate", ForceUpdate.ToString());
            // The timestamp is written as text in this fixed pattern with the invariant culture,
            // and ReadXml parses it back with the same pattern.
            writer.WriteElementString("LastTimestamp", LastTimestamp.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
		    // Every value is turned into text with ToString, so none of the string properties may
		    // be null when this runs. An empty value produces an empty element with no text node,
		    // which ReadXml skips, leaving the default in place.
		    writer.WriteElementString("SchemaDB", SchemaDB.ToString());
            // Guid.ToString uses the hyphenated 32-digit form, which the Guid constructor in
            // ReadXml parses back.
            writer.WriteElementString("ObjectID", ObjectID.ToString());
            writer.WriteElementString("ObjectType", ObjectType.ToString());
            writer.WriteElementString("ObjectName", ObjectName.ToString());
		    writer.WriteElementString("COSBuildVersion", COSBuildVersion.ToString());
            writer.WriteElementString("AdditionalComment", AdditionalComment.ToString());
            writer.WriteEndElement();
        }

        public static ObjectReplicationInformation ReadXml(XmlReader reader)
        {
            ObjectReplicationInformation value = new ObjectReplicationInformation();
            // Name of the element whose text is expected next. It routes each Text node to a
            // property, so element order in the XML does not matter and unknown elements are
            // ignored.
            string active = string.Empty;
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        active = reader.Name;
                        break;
                    case XmlNodeType.Text:
                        if (active == "ForceUpdate")
                        {
                            // A value other than true or false, in any letter case, throws
                            // FormatException and ends ReadXml without a result.
                            value.ForceUpdate = Convert.ToBoolean(reader.Value);
                        }
                        else if (active == "LastTimestamp")
                        {
                            // for backwards compatibility
                            try
                            {
                                // Timestamps are first parsed in the invariant pattern WriteXml
                                // produces, then as a culture-dependent date string. If that throws,
                                // the value is read as a Windows file time, and DateTime.MinValue is
                                // used only if that also fails.
                                DateTime parsed;
                                if (!DateTime.TryParseExact(reader.Value, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed))
                                    parsed = Convert.ToDateTime(reader.Value);
                                value.SetLastTimestamp = parsed;
                            }
                            catch
                            {
                                try
                                {
                                    long filetime;
                                    // If the text is not a number, TryParse leaves filetime at 0
                                    // and the result is the file-time epoch converted to local
                                    // time, not MinValue. The MinValue branch is reached only when
                                    // FromFileTime throws, as it does for a negative number.
                                    long.TryParse(reader.Value, out filetime);
                                    value.SetLastTimestamp = DateTime.FromFileTime(filetime);
                                }
                                catch
                                {
                                    value.SetLastTimestamp = DateTime.MinValue;
                                }
                            }
                        }
                        else if (active == "SchemaDB")
                        {
                            value.SetSchemaDB = reader.Value;
                        }
                        else if (active == "COSBuildVersion")
                        {
                            value.SetCOSBuildVersion = reader.Value;
                        }
                        else if (active == "ObjectID")
                        {
                            // A malformed GUID string throws here and aborts the whole read.
                            value.ObjectID = new Guid(reader.Value);
                        }

                        else if (active == "ObjectType")
                        {
                            value.ObjectType = reader.Value;
                        }
                        else if (active == "ObjectName")
                        {
                            value.ObjectName = reader.Value;
                        }
                        else if (active == "AdditionalComment")
                        {
                            value.AdditionalComment = reader.Value;
                        }
                        break;
                    case XmlNodeType.EndElement:
                        // Clearing the name stops text that follows a closing tag from being
                        // assigned to the element just closed.
                        active = string.Empty;
                        break;

                    case XmlNodeType.Attribute:
                        break;
                }
            }
		
		    // Set after the loop whatever elements were found, so even an Information element with
		    // no known children counts as containing information.
		    value.SetContainsInformation = true;
		
            return value;
        }

        #endregion

    }
}
