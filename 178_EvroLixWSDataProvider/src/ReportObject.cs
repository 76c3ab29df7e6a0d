/*
 * Holds the identity and localized text shared by report items and maps them to XML. Load reads ID
 * and UniqueName as attributes, then enters the optional LocalizedNames and Descriptions elements
 * and fills a dictionary from the Culture and Value attributes of each child. Save writes the same
 * shape with one Name child per entry. Subclasses call base.Load and base.Save first, so these
 * attributes and sections lead every derived element.
 */
using QuateTo.Tools.Xml;
using System.Runtime.Serialization;
using System;
namespace EvroLix.WSDataProvider
{
    [DataContract]
    public abstract class ReportObject : XmlObject
    {
        [DataMember]
        public Guid ID { get; set; }

        [DataMember]
        public String UniqueName { get; set; }

        [DataMember]
        public System.Collections.Generic.Dictionary<string, string> Descriptions { get; private set; }

        [DataMember]
        public System.Collections.Generic.Dictionary<string, string> LocalizedNames { get; private set; }

        /// <summary>
        /// ID starts as Guid.Empty and both dictionaries exist from construction, so Load can add
        /// to them and Save can test Count without null checks. Callers edit the dictionaries in
        /// place because the setters are private.
        /// </summary>
        protected ReportObject()
        {
            this.ID = Guid.Empty;
            this.LocalizedNames = new System.Collections.Generic.Dictionary<string, string>();
            this.Descriptions = new System.Collections.Generic.Dictionary<string, string>();
        }

        protected override void Load(XmlLoader loader)
        {
            loader.ReadAttribute<Guid>("ID", value => this.ID = value);
            loader.ReadAttribute<String>("UniqueName", value => this.UniqueName = value);

            // A missing section leaves the dictionary empty. Each successful select is paired with
            // UnselectElement so the loader is back on the owning element before the next section
            // or a subclass reads.
            if (loader.SelectElement("LocalizedNames") == true)
            {
                loader.ForEachChildElement(() =>
                {
                    string culture;
                    string value;

                    loader.ReadAttribute<String>("Culture", out culture);
                    loader.ReadAttribute<String>("Value", out value);
                    // Dictionary.Add throws on a repeated culture key, and Load appends without
                    // clearing, so a repeated Culture in the XML makes Load fail.
                    this.LocalizedNames.Add(culture, value);
                });
                loader.UnselectElement();
            }

            if (loader.SelectElement("Descriptions") == true)
            {
                loader.ForEachChildElement(() =>
                {
                    string culture;
                    string message;

                    loader.ReadAttribute<String>("Culture", out culture);
                    loader.ReadAttribute<String>("Value", out message);
                    this.Descriptions.Add(culture, message);
                });
                loader.UnselectElement();
            }
        }

        protected override void Save(XmlBuilder builder)
        {
            builder.AddAttribute<Guid>("ID", this.ID);

            // A null or empty UniqueName writes no attribute, while ID is written even when it is
            // Guid.Empty.
            if (String.IsNullOrEmpty(this.UniqueName) == false)
                builder.AddAttribute<String>("UniqueName", this.UniqueName);

            if (this.LocalizedNames.Count > 0)
            {
                builder.BeginElement("LocalizedNames");
                foreach (var item in this.LocalizedNames)
                {
                    // Load does not check this child name; it takes Culture and Value from each
                    // child it visits.
                    builder.BeginElement("Name");
                    builder.AddAttribute<String>("Culture", item.Key);
                    builder.AddAttribute<String>("Value", item.Value);
                    builder.EndElement();
                }
                builder.EndElement();
            }

            if (this.Descriptions.Count > 0)
            {
                builder.BeginElement("Descriptions");
                foreach (var item in this.Descriptions)
                {
                    builder.BeginElement("Name");
                    builder.AddAttribute<String>("Culture", item.Key);
                    builder.AddAttribute<String>("Value", item.Value);
                    builder.EndElement();
                }
                builder.EndElement();
            }
        }
    }
}
