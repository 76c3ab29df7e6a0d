using System;
using System.Text;
using System.Xml;
using AlnoLix.Tools;
using ICSharpCode.SharpZipLib.Zip;

namespace AlnoLix.Replication
{
    /// <summary>
    /// Informations about exported objects
    /// </summary>
    public class ObjectReplicationInformation
    {
        #region Private members
        private bool m_ForceUpdate = false;
        private bool m_ContainsInformations = false;
        private DateTime m_LastTimestamp = DateTime.Now;
        private string m_SchemaDB = string.Empty;
        private Guid m_ObjectID = Guid.Empty; //ID of current object
        private string m_ObjectType = string.Empty; //Typ of object colection
        private string m_ObjectName = string.Empty; //Name of colection
        private string m_COSBuildVersion = string.Empty; //COS Build Version
        private string m_AdditionalComment = "0"; //To speficify an additional comment
        #endregion

        #region Constructure
        /// <summary>
        /// Initialize a new <see cref="ObjectReplicationInformation"/>;
        /// </summary>
        public ObjectReplicationInformation()
        {
        }

        /// <summary>
        /// Initialize a new <see cref="ObjectReplicationInformation"/>;
        /// </summary>
        /// <param name="ForceUpdate">Objects will override in the target system</param>
        /// <param name="ObjectID">Object ID of exported object(s)</param>
        /// <param name="ObjectType">Object type(s)of exported object(s)</param>
        /// <param name="AdditionalComment">Additional comments</param>
        public ObjectReplicationInformation(bool ForceUpdate, Guid ObjectID, string ObjectType, string AdditionalComment)
        {
            this.m_ForceUpdate = ForceUpdate;
            this.m_ObjectID = ObjectID;
            this.m_ObjectType = ObjectType;
            this.m_AdditionalComment = AdditionalComment;
        }

        /// <summary>
        /// Initialize a new <see cref="ObjectReplicationInformation"/>;
        /// </summary>
        /// <param name="ForceUpdate">Objects will override in the target system</param>
        /// <param name="ObjectID">Object ID of exported object(s)</param>
        /// <param name="ObjectType">Object type(s)of exported object(s)</param>
        /// <param name="ObjectName">Name of exported object(s)</param>
        /// <param name="AdditionalComment">Additional comments</param>
        public ObjectReplicationInformation(bool ForceUpdate, Guid ObjectID, string ObjectType, string ObjectName, string AdditionalComment)
        {
            this.m_ForceUpdate = ForceUpdate;
            this.m_ObjectID = ObjectID;
            this.m_ObjectType = ObjectType;
            this.m_ObjectName = ObjectName;
            this.m_AdditionalComment = AdditionalComment;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Save informations to exchnge file
        /// </summary>
        /// <param name="stream">Zip-Stream of exchange file</param>
        /// <param name="obj">Replication informations object</param>
        public void Serialize(ZipOutputStream stream, ObjectReplicationInformation obj)
        {
            // The writer is closed after flushing. Whether that also closes the zip stream depends
            // on XmlTextWriter and the zip library.
            XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
            this.WriteXml(writer);
            writer.Flush();
            writer.Close();
        }

        /// <summary>
        /// Load informations from exchange file
        /// </summary>
        /// <param name="filename">Filename of exchange file</param>
        /// <returns>New <see cref="ObjectReplicationInformation"/> with data from exchange file</returns>
        public static ObjectReplicationInformation LoadInfo(string filename)
        {
            // Only the first entry named "Information.xml" is read. A file without one yields an
            // empty instance whose ContainsInformation is false.
            using (System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                using (ZipInputStream z = new ZipInputStream(fs))
                {
                    ZipEntry ze;
                    while ((ze = z.GetNextEntry()) != null)
                    {
                        if (ze.Name == "Information.xml")
                        {
                            XmlTextReader reader = new XmlTextReader(z);
                            // External entity and DTD resolution is switched off while reading the
                            // file.
                            reader.XmlResolver = null;
                            return ObjectReplicationInformation.ReadXml(reader);
                        }
                    }
                }
            }

            return new ObjectReplicationInformation();
        }

        /// <summary>
        /// Read content type from exchange file
        /// </summary>
        /// <param name="filePath">Full name of exchange file</param>
        /// <returns>Content-Type</returns>
        public static string GetFileContentType(string filePath)
        {
            // Returns an empty string when there is no "Content.xml" entry.
            using (System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                using (ZipInputStream z = new ZipInputStream(fs))
                {
                    ZipEntry ze;
                    while ((ze = z.GetNextEntry()) != null)
                    {
                         if (ze.Name == "Content.xml")
                        {
                            return ReplicationTools.ReadCompressedStreamContentType(ze);      
                        }
                    }
                }
            }

            //Unknown
            return string.Empty;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Objects will override in the target system
        /// </summary>
        public bool ForceUpdate
        {
            get { return this.m_ForceUpdate; }
            set { this.m_ForceUpdate=value;}
        }

        /// <summary>
        /// Object ID of exported object(s)
        /// </summary>
        public Guid ObjectID
        {
            get { return this.m_ObjectID; }
            set { this.m_ObjectID = value; }
        }

        /// <summary>
        /// Object type(s) of exported object(s)
        /// </summary>
        public string ObjectType
        {
            get { return this.m_ObjectType; }
            set { this.m_ObjectType = value; }
        }

        /// <summary>
        /// Name of exported object(s)
        /// </summary>
        public string ObjectName
        {
            get { return this.m_ObjectName; }
            set { this.m_ObjectName = value; }
        }

        /// <summary>
        /// Additional comments
        /// </summary>
        public string AdditionalComment
        {
            get { return this.m_AdditionalComment; }
            set { this.m_AdditionalComment = value; }
        }
        /// <summary>
        /// Last timestamp on MUS system, used for server updates
        /// </summary>
        public DateTime LastTimestamp
        {
            get { return this.m_LastTimestamp; }
        }
        internal DateTime SetLastTimestamp
        {
            set { this.m_LastTimestamp = value; }
        }

        /// <summary>
        /// Filename of schema data exported
        /// </summary>
        public string SchemaDB
        {
            get { return this.m_SchemaDB; }
        }
        internal string SetSchemaDB
        {
            set { this.m_SchemaDB = value; }
        }

        /// <summary>
        /// COS build version of exported project
        /// </summary>
        public string COSBuildVersion
        {
            get { return this.m_COSBuildVersion; }
        }
        internal string SetCOSBuildVersion
        {
            set { this.m_COSBuildVersion = value; }
        }

        /// <summary>
        /// True, if contains data
        /// </summary>
        public bool ContainsInformation
        {
            get { return this.m_ContainsInformations; }
        }
        internal bool SetContainsInformation
        {
            set { this.m_ContainsInformations = value; }
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Serializes the current instance to the specified XmlWriter.
        /// </summary>
        /// <param name="writer">The XmlWriter to write to.</param>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Information");
            // ToString is called on every string field, so a null ObjectType, ObjectName or
            // AdditionalComment throws NullReferenceException.
            writer.WriteElementString("ForceUpdate", this.ForceUpdate.ToString());
            // The format uses 24-hour "HH" and the invariant culture, and ReadXml parses it back
            // with the same pattern.
            writer.WriteElementString("LastTimestamp", this.LastTimestamp.ToString("dd/MM/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteElementString("SchemaDB", this.SchemaDB.ToString());
            writer.WriteElementString("ObjectID", this.ObjectID.ToString());
            writer.WriteElementString("ObjectType", this.ObjectType.ToString());
            writer.WriteElementString("ObjectName", this.ObjectName.ToString());
            writer.WriteElementString("COSBuildVersion", this.COSBuildVersion.ToString());
            writer.WriteElementString("AdditionalComment", this.AdditionalComment.ToString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Deserializes the specified stream.
        /// </summary>
        /// <param name="reader">The XmlReader to read from</param>
        public static ObjectReplicationInformation ReadXml(XmlReader reader)
        {
            ObjectReplicationInformation obj = new ObjectReplicationInformation();
            string name = string.Empty;

            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Text nodes are matched to the most recent element name, and an end
                        // element resets it. Nesting is ignored, and unknown names are skipped.
                        name = reader.Name;
                        break;

                    case XmlNodeType.Text:
                        if (name == "ForceUpdate")
                        {
                            // Convert.ToBoolean accepts "True" or "False" in any case and throws
                            // on anything else, which aborts the read.
                            obj.ForceUpdate = Convert.ToBoolean(reader.Value);
                        }
                        else if (name == "LastTimestamp")
                        {
                            try
                            {
                                // The invariant pattern WriteXml produces comes first, then the
                                // culture-dependent parse. If that fails, the value is read as a
                                // FILETIME number.
                                DateTime parsed;
                                if (!DateTime.TryParseExact(reader.Value, "dd/MM/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out parsed))
                                    parsed = Convert.ToDateTime(reader.Value);
                                obj.SetLastTimestamp = parsed;
                            }
                            catch
                            {
                                try
                                {
                                    long lngLastChange;
                                    // If TryParse fails, lngLastChange is 0, and FromFileTime(0)
                                    // gives 1601-01-01 in local time, not MinValue.
                                    long.TryParse(reader.Value, out lngLastChange);
                                    obj.SetLastTimestamp = DateTime.FromFileTime(lngLastChange);
                                }
                                catch
                                {
                                    obj.SetLastTimestamp = DateTime.MinValue;
                                }
                            }
                        }
                        else if (name == "SchemaDB")
                        {
                            obj.SetSchemaDB = reader.Value;
                        }
                        else if (name == "ObjectID")
                        {
                            // A malformed GUID throws FormatException and ends the read.
                            obj.ObjectID = new Guid(reader.Value);
                        }
                        else if (name == "ObjectType")
                        {
                            obj.ObjectType = reader.Value;
                        }
                        else if (name == "ObjectName")
                        {
                            obj.ObjectName = reader.Value;
                        }
                        else if (name == "COSBuildVersion")
                        {
                            obj.SetCOSBuildVersion = reader.Value;
                        }
                        else if (name == "AdditionalComment")
                        {
                            obj.AdditionalComment = reader.Value;
                        }

                        break;

                    case XmlNodeType.EndElement:
                        name = string.Empty;
                        break;

                    case XmlNodeType.Attribute:
                        break;
                }
            }

            // Set only once the whole document has been read without throwing.
            obj.SetContainsInformation = true;
            return obj;
        }
        #endregion
    }
}
