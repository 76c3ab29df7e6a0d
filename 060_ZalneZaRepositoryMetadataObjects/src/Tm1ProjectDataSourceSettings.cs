using ZalneZa.Common.Xml;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a project's data source settings specific to TM1.
    /// </summary>
    public class Tm1ProjectDataSourceSettings : ProjectDataSourceSettingsBase
    {
        /// <summary>
        /// Gets or sets the admin server location.
        /// </summary>
        /// <value>
        /// The admin server location.
        /// </value>
        public string AdminServerLocation { get; set; }

        /// <summary>
        /// Inherited method.
        /// </summary>
        protected override bool Deserialize(XmlLoader loader)
        {
            // Returns false when the TM1 element is missing, and AdminServerLocation stays
            // unchanged.
            if (!loader.SelectElement("TM1"))
                return false;
            loader.ReadElement<string>("AdminServerLocation", delegate(string value)
            {
                AdminServerLocation = value;
            });
            loader.UnselectElement();
            return true;
        }

        /// <summary>
        /// Inherited method.
        /// </summary>
        protected override void Serialize(XmlBuilder builder)
        {
            builder.BeginElement("TM1");
            builder.AddElement("AdminServerLocation", AdminServerLocation);
            builder.EndElement();
        }
    }
}
