/*
 * Driver-specific project data source settings for TM1, persisted as XML: Serialize writes
 * AdminServerLocation inside a TM1 element and Deserialize reads it back from the same path.
 */
using ZalneZa.Common.Xml;

namespace AlnoLix.Tree
{
    public class ProjectDataSourceDriverTM1SpecificProperties : ProjectDataSourceDriverSpecificPropertiesBase
    {
        public string AdminServerLocation { get; set; }

        #region ZalneZa.Common.Serialization.IXmlPersistable Members

        protected override bool Deserialize(XmlLoader loader)
        {
            // Element and child names must match the ones Serialize writes, or the value is not
            // read back.
            loader
                .SelectElement("TM1")
                .ReadElement<string>("AdminServerLocation", (value) => AdminServerLocation = value)
                .UnselectElement();

            return true;
        }

        protected override void Serialize(XmlBuilder builder)
        {
            builder
                .BeginElement("TM1")
                    .AddElement<string>("AdminServerLocation", AdminServerLocation)
                .EndElement()
                ;
        }


        #endregion
    }
}
