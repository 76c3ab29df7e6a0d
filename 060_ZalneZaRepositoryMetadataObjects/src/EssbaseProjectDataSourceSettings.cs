/*
 * Essbase connection settings: they default to the XMLA driver and language identifier 1033, and
 * nest all OLAP fields plus LanguageIdentifier inside one Essbase element of the settings XML.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common.Xml;

    public class EssbaseProjectDataSourceSettings : OlapProjectDataSourceSettings
    {
        public EssbaseProjectDataSourceSettings()
        {
            this.Driver = OlapDriver.XMLA;
            this.LanguageIdentifier = 1033;
        }

        public int LanguageIdentifier { get; set; }

        protected override bool Deserialize(XmlLoader loader)
        {
            // Without an Essbase element the load fails and nothing past the Common block is read;
            // the base Deserialize(string) then returns this false.
            if (!loader.SelectElement("Essbase"))
            {
                return false;
            }

            base.Deserialize(loader);

            loader.ReadElement<int>("LanguageIdentifier", value => LanguageIdentifier = value);

            loader.UnselectElement();

            return true;
        }

        protected override void Serialize(XmlBuilder builder)
        {
            builder.BeginElement("Essbase");
            base.Serialize(builder);
            builder.AddElement("LanguageIdentifier", LanguageIdentifier);
            builder.EndElement();
        }
    }
}
