// Stand-in for Enterprise Library 5 Logging's configuration types (Microsoft.Practices.EnterpriseLibrary.Logging.Configuration):
// the "loggingConfiguration" section with its named trace listeners and category sources, read from and saved to a .config
// file through System.Configuration. A listener's data class is chosen by its listenerDataType attribute. Attributes and
// child elements that no property here declares (formatters, rolling options, ...) are kept as read and written back.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Xml;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Configuration
{
    /// <summary>A configuration element that keeps the attributes and child elements it does not declare.</summary>
    public abstract class KeepingElement : ConfigurationElement
    {
        private readonly Dictionary<string, string> attributes = new Dictionary<string, string>();
        private readonly List<string> elements = new List<string>();

        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            attributes[name] = value;
            return true;
        }

        protected override bool OnDeserializeUnrecognizedElement(string elementName, XmlReader reader)
        {
            elements.Add(reader.ReadOuterXml());
            return true;
        }

        internal void Read(XmlReader reader)
        {
            DeserializeElement(reader, false);
        }

        protected override void Unmerge(ConfigurationElement sourceElement, ConfigurationElement parentElement, ConfigurationSaveMode saveMode)
        {
            base.Unmerge(sourceElement, parentElement, saveMode);
            if (sourceElement is KeepingElement source)
            {
                foreach (KeyValuePair<string, string> attribute in source.attributes)
                    attributes[attribute.Key] = attribute.Value;
                elements.AddRange(source.elements);
            }
        }

        protected override bool SerializeElement(XmlWriter writer, bool serializeCollectionKey)
        {
            if (writer != null)
            {
                foreach (KeyValuePair<string, string> attribute in attributes)
                    writer.WriteAttributeString(attribute.Key, attribute.Value);
            }
            bool written = base.SerializeElement(writer, serializeCollectionKey);
            if (writer != null)
            {
                foreach (string element in elements)
                    writer.WriteRaw(element);
            }
            return written || attributes.Count > 0 || elements.Count > 0;
        }
    }

    public class LoggingSettings : ConfigurationSection
    {
        private readonly Dictionary<string, string> attributes = new Dictionary<string, string>();
        private readonly List<string> elements = new List<string>();

        [ConfigurationProperty("listeners")]
        public TraceListenerDataCollection TraceListeners => (TraceListenerDataCollection)base["listeners"];

        [ConfigurationProperty("categorySources")]
        public TraceSourceDataCollection TraceSources => (TraceSourceDataCollection)base["categorySources"];

        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            attributes[name] = value;
            return true;
        }

        protected override bool OnDeserializeUnrecognizedElement(string elementName, XmlReader reader)
        {
            elements.Add(reader.ReadOuterXml());
            return true;
        }

        protected override void Unmerge(ConfigurationElement sourceElement, ConfigurationElement parentElement, ConfigurationSaveMode saveMode)
        {
            base.Unmerge(sourceElement, parentElement, saveMode);
            if (sourceElement is LoggingSettings source)
            {
                foreach (KeyValuePair<string, string> attribute in source.attributes)
                    attributes[attribute.Key] = attribute.Value;
                elements.AddRange(source.elements);
            }
        }

        protected override bool SerializeElement(XmlWriter writer, bool serializeCollectionKey)
        {
            if (writer != null)
            {
                foreach (KeyValuePair<string, string> attribute in attributes)
                    writer.WriteAttributeString(attribute.Key, attribute.Value);
            }
            bool written = base.SerializeElement(writer, serializeCollectionKey);
            if (writer != null)
            {
                foreach (string element in elements)
                    writer.WriteRaw(element);
            }
            return true;
        }
    }

    /// <summary>
    /// Enterprise Library's TraceListenerData also declares type, traceOutputOptions and filter.
    /// This stub declares none of them, so they travel only as kept raw attributes.
    /// </summary>
    public class TraceListenerData : KeepingElement
    {
        [ConfigurationProperty("name", IsKey = true, IsRequired = true)]
        public string Name
        {
            get { return (string)base["name"]; }
            set { base["name"] = value; }
        }

        [ConfigurationProperty("listenerDataType")]
        public string ListenerDataTypeName
        {
            get { return (string)base["listenerDataType"]; }
            set { base["listenerDataType"] = value; }
        }

        // Declared here rather than on the file listeners: saving rewrites each listener into a plain
        // TraceListenerData (the collection's new element), which must know every property a listener holds.
        [ConfigurationProperty("fileName")]
        public string FileName
        {
            get { return (string)base["fileName"]; }
            set { base["fileName"] = value; }
        }
    }

    /// <summary>
    /// Empty body: Enterprise Library's class declares fileName, header, footer and formatter
    /// itself. Here fileName comes from the base class, and the rest stay raw attributes.
    /// </summary>
    public class FlatFileTraceListenerData : TraceListenerData
    {
    }

    /// <summary>
    /// Empty body: Enterprise Library's class declares rollSizeKB, rollInterval, timeStampPattern,
    /// maxArchivedFiles and the like. Here none of them is typed, so they stay raw attributes.
    /// </summary>
    public class RollingFlatFileTraceListenerData : TraceListenerData
    {
    }

    /// <summary>The listeners by name; each "add" becomes the data class its listenerDataType names.</summary>
    public class TraceListenerDataCollection : ConfigurationElementCollection
    {
        public TraceListenerData Get(string name)
        {
            return (TraceListenerData)BaseGet(name);
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new TraceListenerData();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((TraceListenerData)element).Name;
        }

        protected override bool OnDeserializeUnrecognizedElement(string elementName, XmlReader reader)
        {
            if (elementName != "add")
                return base.OnDeserializeUnrecognizedElement(elementName, reader);
            string dataType = reader.GetAttribute("listenerDataType") ?? string.Empty;
            // Enterprise Library creates the data class that listenerDataType names. This stub
            // only matches the two file-listener names as substrings, so any other listener,
            // custom ones included, becomes a plain TraceListenerData.
            TraceListenerData element =
                dataType.Contains(nameof(RollingFlatFileTraceListenerData)) ? new RollingFlatFileTraceListenerData()
                : dataType.Contains(nameof(FlatFileTraceListenerData)) ? new FlatFileTraceListenerData()
                : new TraceListenerData();
            element.Read(reader);
            BaseAdd(element);
            return true;
        }
    }

    public class TraceSourceData : KeepingElement
    {
        [ConfigurationProperty("name", IsKey = true, IsRequired = true)]
        public string Name
        {
            get { return (string)base["name"]; }
            set { base["name"] = value; }
        }

        [ConfigurationProperty("switchValue", DefaultValue = SourceLevels.All)]
        public SourceLevels DefaultLevel
        {
            get { return (SourceLevels)base["switchValue"]; }
            set { base["switchValue"] = value; }
        }
    }

    public class TraceSourceDataCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new TraceSourceData();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((TraceSourceData)element).Name;
        }
    }
}
