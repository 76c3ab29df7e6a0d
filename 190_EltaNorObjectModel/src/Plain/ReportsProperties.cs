using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Microsoft.Win32;

using EltaNor.Common;

namespace EltaNor.ObjectModel.Plain
{
    /// <summary>
    /// Class that represents a single Report Property.
    /// </summary>
    [XmlRootAttribute("Report")]
    public class ReportProperty
    {
        private string _name;
        private string _description;
        private WritebackMode _allowWriteback;
        private DateTime _lastChangeTimeStamp;

        /// <summary>
        /// To retrive and set the names of the report.
        /// </summary>
        [XmlAttributeAttribute("Name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// To retrive and set the descriptions of the report.
        /// </summary>
        [XmlAttributeAttribute("Description")]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        /// <summary>
        /// To retrive and set the WritebackMode of the report.
        /// </summary>
        [XmlAttributeAttribute("WritebackMode")]
        public WritebackMode WritebackMode
        {
            get { return _allowWriteback; }
            set { _allowWriteback = value; }
        }
        /// <summary>
        /// To retrive and set the last changetime for the report.
        /// </summary>
        [XmlAttributeAttribute("LastChangeTimeStamp")]
        public DateTime LastChangeTimeStamp
        {
            get { return _lastChangeTimeStamp; }
            set { _lastChangeTimeStamp = value; }
        }
    }

    /// <summary>
    /// Publicly exported class .
    /// It maintains all the Plain reports propoerties in a hashtable.
    /// </summary>
    [XmlRootAttribute("Reports Properties")]
    public sealed class ReportsProperties
    {
        #region "Prvate Memmber"
        private static ReportsProperties _instance;
        private string _sLocalFolderPath;
        private string _sTempPath;
        private SerializableDictionary<string, ReportProperty> _reportsProperties;
        private IApplicationInfo _applicationInfo;
        #endregion //Private Member

        #region "Constructor and Destructor"
        /// <summary>
        /// Called only from CreateReportsPropertiesInstance and Update. It starts with an empty
        /// dictionary and reads no file, so entries appear only after Update merges the file or
        /// SetReportProperty adds one.
        /// </summary>
        private ReportsProperties(IApplicationInfo appInfo)
        {
            _applicationInfo = appInfo;
            _reportsProperties = new SerializableDictionary<string, ReportProperty>();
            // The folder is read from the registry once here. Later GetLocalFolderPath(false)
            // calls reuse it unless it is null or empty.
            _sLocalFolderPath = GetLocalFolderPath(true);
        }

        private void Dispose()
        {
            _sLocalFolderPath = null;
            _sTempPath = null;
            _reportsProperties = null;
            _applicationInfo = null;
            GC.SuppressFinalize(this);
        }
        #endregion //Construnctor and Destructor

        #region "Public Methods"
        /// <summary>
        /// Instance Memeber of ReportsProperties class 
        /// </summary>
        public static ReportsProperties GetReportsProperties
        {
            get
            {
                // Returns null until CreateReportsPropertiesInstance has run, and again after
                // DropReportsPropertiesInstance, so callers must check for null.
                if (_instance == null) 
                {
                    return null;
                }
                return _instance;
            }
        }
        /// <summary>
        /// Function that provides local folder path.
        /// </summary>
        /// <param name="refresh"> True to refresh reports property memeber variables. False to get
        /// folder path.
        /// </param>
        /// <returns>Local folder path name</returns>
        public string GetLocalFolderPath(bool refresh)
        {
            // Passing true always re-reads the registry. Passing false reads it only when no path
            // is cached.
            if (refresh || _sLocalFolderPath == null || _sLocalFolderPath == String.Empty)
            {
                _sLocalFolderPath = null;                
                StringBuilder builder = new StringBuilder(_applicationInfo.RegistryRoot + _applicationInfo.ShortVersion);
                builder.Append("\\axlc\\General");
                
                // CreateSubKey creates the per-user key if it is missing, so regKey1 is never null
                // here. OpenSubKey returns null when the machine key does not exist.
                RegistryKey regKey1 = Registry.CurrentUser.CreateSubKey(builder.ToString());
                RegistryKey regKey2 = Registry.LocalMachine.OpenSubKey(builder.ToString());

                Object oValueName = regKey1.GetValue("LocalFolder");   
             
                if (oValueName != null) 
                {
                    _sLocalFolderPath = Convert.ToString(oValueName);
                }
                // A non-empty per-user LocalFolder value wins. The machine-wide value is consulted
                // only when the per-user value is missing or empty.
                if (string.IsNullOrEmpty(_sLocalFolderPath) && regKey2 != null)
                {
                    oValueName = regKey2.GetValue("LocalFolder");
                }
                // oValueName still holds the per-user value when the machine key was not read, so
                // this assigns the same string again.
                if (oValueName != null)
                {
                    _sLocalFolderPath = Convert.ToString(oValueName);
                }
            }
            return _sLocalFolderPath;
        }
        /// <summary>
        /// To get the Tempory folder for Plain
        /// </summary>
        public string GetTempPath
        {
            get
            {
                if (_sTempPath == null)
                {
                    // The result is cached for the life of the instance and ends in "Plain\" with
                    // a trailing separator. Example: a system temp path of "C:\Temp\" gives
                    // "C:\Temp\Plain\".
                    _sTempPath = System.IO.Path.GetTempPath();
                    _sTempPath += "Plain\\";
                }
                return _sTempPath;
            }
        }
        #endregion //Public Memeber

        #region "Private Properties"        
        private SerializableDictionary<string, ReportProperty> Reportsproperties
        {
            get { return _reportsProperties; }
            set { _reportsProperties = value; }
        }
        private IApplicationInfo ApplicationInfo
        { get { return _applicationInfo; } }
        #endregion //Private Properties

        #region "Public Methods"
        /// <summary>
        /// Instance member of the ReportsProperties class.
        /// </summary>
        public static void CreateReportsPropertiesInstance(IApplicationInfo appInfo)
        {
            if (_instance != null)
            {
                return;
            }
            _instance = new ReportsProperties(appInfo);
        }
        /// <summary>
        /// To drop the ReportsProperties class instance 
        /// </summary>
        public static void DropReportsPropertiesInstance()
        {
            if (_instance != null)
            {
                _instance.Dispose();
                _instance = null;
            }
        }
        /// <summary>
        /// Updates local registry file value if it is out of date with global 
        /// registry file.
        /// </summary>
        public void Update()
        {
            // A second, private instance is used as a scratch container so the file's contents can
            // be compared entry by entry with the in-memory ones before anything is written back.
            ReportsProperties localReportsProp = new ReportsProperties(this.ApplicationInfo);
            string localRegPath = GetLocalFolderPath(true)+ "\\reportsProperties.orp";
            localReportsProp.Deserialize(localRegPath);

            foreach (KeyValuePair<string, ReportProperty> pair in localReportsProp.Reportsproperties)
            {
                if (_reportsProperties.ContainsKey(pair.Key))
                {
                    // The entry with the later LastChangeTimeStamp wins. On a tie, or when memory
                    // is newer, the in-memory entry stays. Keys that exist only in memory are
                    // kept.
                    if (_reportsProperties[pair.Key].LastChangeTimeStamp < pair.Value.LastChangeTimeStamp)
                    {
                        // The entry is removed and then added, because Add throws on a duplicate
                        // key.
                        _reportsProperties.Remove(pair.Key);
                        _reportsProperties.Add(pair.Key, pair.Value);
                    }
                }
                else
                {
                    _reportsProperties.Add(pair.Key, pair.Value);
                }
            }
            localReportsProp.Dispose();
            // The merged set is always written back to the file, even when nothing changed.
            Serialize();
        }
        /// <summary>
        /// Serlize the reports property data.
        /// </summary>
        /// <returns>True if serialization is successfull.</returns>
        private bool Serialize()
        {
            bool status = true;
            // Passing true re-reads the folder from the registry before every write, so a changed
            // LocalFolder value takes effect here.
            string serPath = GetLocalFolderPath(true) + "\\reportsProperties.orp";
            NonXsiTextWriter writer = null;
            try
            {
                writer = new NonXsiTextWriter(serPath, Encoding.Unicode);
                writer.Formatting = System.Xml.Formatting.Indented;
                // Truncating the file makes sure an older, longer file leaves no trailing bytes
                // after the new XML.
                writer.BaseStream.SetLength(0);   /* clears the file */
                writer.WriteStartElement("ReportsProperties");
                _reportsProperties.WriteXml(writer);
                writer.WriteEndElement();
            }
            catch (Exception)
            {
                status = false;
            }
            
            // The writer is closed outside the try block so the file handle is released on both
            // the success and the failure path.
            if (writer != null)
            {
                writer.Close();
            }
            return status;
        }

        /// <summary>
        /// This writer drops the xmlns:xsd and xmlns:xsi declarations that XmlSerializer adds to
        /// each serialized key and value, so they do not repeat on every item.
        /// </summary>
        public class NonXsiTextWriter : XmlTextWriter
        {
            bool skip;
            public NonXsiTextWriter(TextWriter w)
                : base(w)
            {
            }
            public NonXsiTextWriter(Stream w, Encoding encoding)
                : base(w, encoding)
            {
            }
            public NonXsiTextWriter(string filename, Encoding encoding)
                : base(filename, encoding)
            {
            }            
            public override void WriteStartAttribute(string prefix, string localName, string ns)
            {
                if (prefix == "xmlns" && (localName == "xsd" || localName == "xsi"))
                {
                    // The flag spans the attribute's start, text and end. The value text and the
                    // closing call for a skipped attribute are swallowed, and the flag is reset in
                    // WriteEndAttribute.
                    skip = true;
                }
                else
                {
                    base.WriteStartAttribute(prefix, localName, ns);
                }
            }

            public override void WriteString(string text)
            {
                if (skip) return;
                base.WriteString(text);
            }

            public override void WriteEndAttribute()
            {
                if (skip)
                {
                    skip = false;
                    return;
                }
                base.WriteEndAttribute();
            }
        }


        /// <summary>
        /// The XML shape is item/key/value for each entry. ReadXml and WriteXml must agree on these
        /// element names and on this nesting order.
        /// </summary>
        public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
        {
            public System.Xml.Schema.XmlSchema GetSchema()
            {
                return null;
            }

            public void ReadXml(System.Xml.XmlReader reader)
            {
                XmlSerializer keySerializer = new System.Xml.Serialization.XmlSerializer(typeof(TKey));
                XmlSerializer valueSerializer = new System.Xml.Serialization.XmlSerializer(typeof(TValue));

                // An empty element such as <ReportsProperties/> has no end tag, so the reader
                // returns after stepping past it. Without this check the loop would consume the
                // following content.
                bool wasEmpty = reader.IsEmptyElement;
                reader.Read();

                if (wasEmpty)
                    return;

                // The loop runs until the parent's end tag. Entries are added to whatever is
                // already in the dictionary, and a key that is already present makes Add throw.
                while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
                {
                    reader.ReadStartElement("item");

                    reader.ReadStartElement("key");
                    TKey key = (TKey)keySerializer.Deserialize(reader);
                    reader.ReadEndElement();

                    reader.ReadStartElement("value");
                    TValue value = (TValue)valueSerializer.Deserialize(reader);
                    reader.ReadEndElement();

                    this.Add(key, value);

                    reader.ReadEndElement();
                    // MoveToContent skips whitespace between items so the NodeType test sees the
                    // next element or the end tag.
                    reader.MoveToContent();
                }
            }

            public void WriteXml(System.Xml.XmlWriter writer)
            {
                XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
                XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

                foreach (TKey key in this.Keys)
                {
                    writer.WriteStartElement("item");

                    writer.WriteStartElement("key");
                    keySerializer.Serialize(writer, key);
                    writer.WriteEndElement();

                    writer.WriteStartElement("value");
                    TValue value = this[key];
                    valueSerializer.Serialize(writer, value);
                    writer.WriteEndElement();

                    writer.WriteEndElement();
                }
            }
        }
        
        /// <summary>
        /// Deserilizes the serilized data into the data structure. It uses the 
        /// local folder path for getting the path.
        /// </summary>
        /// <returns>True if Deserilization is successfull.</returns>
        private bool Deserialize()
        {
            string deserPath = GetLocalFolderPath(true) + "\\reportsProperties.orp";
            return Deserialize(deserPath);
        }
        /// <summary>
        /// Deserlize the registry data and stores into the data structure.
        /// </summary>
        /// <param name="sPath">Registry file path.</param>
        /// <returns>True if Deserilization is successfull.</returns>
        private bool Deserialize(string sPath)
        {
            bool status = true;
            FileStream fs = null;
            System.Xml.XmlTextReader reader = null;

            try
            {
                // OpenOrCreate leaves an empty file behind when none exists. A zero-length file is
                // treated as "no entries" and counts as success.
                fs = new FileStream(sPath, FileMode.OpenOrCreate);

                if (fs.Length != 0)
                {
                    reader = new System.Xml.XmlTextReader(fs);
                    reader.DtdProcessing = DtdProcessing.Prohibit;
                    if (!reader.IsEmptyElement)
                    {
                        // Read moves to the first node, which is skipped before expecting the
                        // ReportsProperties element.
                        reader.Read();
                        reader.ReadStartElement("ReportsProperties");
                        if (!reader.EOF)
                        {
                            _reportsProperties.ReadXml(reader);
                            reader.ReadEndElement();
                        }
                    }
                }
            }
            catch (Exception)
            {
                status = false;
            }

            if (reader != null)
            {
                reader.Close();
            }
            if (fs != null)
            {
                fs.Close();
            }
            return status;
        }
        /// <summary>
        /// Sets the Report property for the specified path.Report property 
        /// determines description and allow writeback in OLap.
        /// </summary>
        /// <param name="path">Path of the report for which report property is to 
        /// be set.</param>
        /// <param name="description">Description of report.</param>
        /// <param name="writeback">Writeback mode of the report.</param>
        /// <param name="timeStamp">Report last change time.</param>
        public void SetReportProperty(string path,string description, 
            WritebackMode writeback, DateTime timeStamp )
        {
            string localPath = GetLocalFolderPath(false);
            // Keys are stored relative to the local folder. A path that starts with the folder,
            // ignoring case, has that prefix removed, so absolute and relative forms map to the
            // same key. Example: "D:\Local\Sales\Q1.rep" with folder "D:\Local" becomes
            // "\Sales\Q1.rep".
            if (localPath != null && path.IndexOf(localPath, StringComparison.InvariantCultureIgnoreCase)== 0)
            {
                path = path.Remove(0, localPath.Length);
            }

            ReportProperty reportProp = null;
            if(_reportsProperties.TryGetValue(path, out reportProp))
            {
                // An existing entry is replaced as a whole rather than edited, and Add would throw
                // on a duplicate key.
                _reportsProperties.Remove(path);
            }
            reportProp = new ReportProperty();
            reportProp.Name = System.IO.Path.GetFileName(path);
            reportProp.Description = description;
            reportProp.WritebackMode = writeback;
            reportProp.LastChangeTimeStamp = timeStamp;
            _reportsProperties.Add(path, reportProp);
            // Update merges with the file by timestamp. If the file holds a newer timestamp for
            // this key, the file's entry replaces the one just set.
            Update();
        }
        /// <summary>
        /// To get the ReportProperty data for the specified report path.
        /// </summary>
        /// <param name="path">Report path.</param>
        /// <returns>ReportProperty data</returns>
        public ReportProperty GetReportProperty(string path)
        {
            string localPath = GetLocalFolderPath(false);
            if (localPath != null && path.IndexOf(localPath, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                path = path.Remove(0, localPath.Length);
            }

            ReportProperty reportProp = null;
            _reportsProperties.TryGetValue(path, out reportProp);
            return reportProp;
        }
        /// <summary>
        /// To romeve the ReportProperty data
        /// </summary>
        /// <param name="path">Report path.</param>
        public void RemoveReportProperty(string path)
        {
            string localPath = GetLocalFolderPath(false);
            if (localPath != null && path.IndexOf(localPath, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                path = path.Remove(0, localPath.Length);
            }

            // The file is merged in first and the removal is then written to it, so the next
            // Update does not merge the entry back in and other entries in the file are kept.
            ReportProperty reportProp = null;
            if(_reportsProperties.TryGetValue(path, out reportProp))
            {
                Update();
                _reportsProperties.Remove(path);
                Serialize();
            }
        }
        #endregion

    }
}
