/*
 * Base for settings that round-trip to XML. Subclasses supply the defaults and the Load and Save
 * bodies, while this class wraps them in a root element named after the concrete type, with a
 * version number.
 */
using System;
using System.Runtime.Serialization;
using QuateTo.Tools.Xml;

namespace EltaNor.Common
{
    [DataContract]
    public abstract class XmlSetting
    {
        protected XmlSetting()
        {
        }

        protected XmlSetting(string xml)
        {
            Reload(xml);
        }

        [IgnoreDataMember]
        public string Definition
        {
            // Serializes on each get and parses on each set, so the property holds no state of its
            // own.
            get { return SaveXml(); }
            set { LoadXml(value); }
        }

        public override string ToString()
        {
            return Root;
        }

        [DataMember]
        protected virtual int Version
        {
            get { return 1; }
            private set { }
        }

        [IgnoreDataMember]
        protected virtual string Root
        {
            get { return GetType().Name; }
        }

        protected abstract void LoadDefaults();
        protected abstract bool Load(XmlLoader loader);
        protected abstract void Save(XmlBuilder builder);

        protected void Reload(string xml)
        {
            // Defaults are applied first, so a missing or failed load still leaves a full set of
            // values.
            LoadDefaults();
            if (!string.IsNullOrEmpty(xml))
                if (!LoadXml(xml)) LoadDefaults();
        }

        private bool LoadXml(string xml)
        {
            XmlLoader loader = new XmlLoader(xml, true);
            // XML whose root name differs from the type name is rejected before Load runs.
            if (!Root.Equals(loader.NodeName)) return false;
            return Load(loader);
        }

        private string SaveXml()
        {
            XmlBuilder builder = new XmlBuilder(Root, Version);
            Save(builder);
            return builder.Result;
        }
    }
}
