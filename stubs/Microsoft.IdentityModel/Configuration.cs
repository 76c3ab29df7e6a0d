// Stand-in for Windows Identity Foundation 3.5 (Microsoft.IdentityModel.dll, namespace
// Microsoft.IdentityModel.Configuration): the "microsoft.identityModel" configuration section, read from a
// .config file. Its service elements are kept as they are; only whether the section is configured is read.
using System.Configuration;
using System.Xml;

namespace Microsoft.IdentityModel.Configuration
{
    public class MicrosoftIdentityModelSection : ConfigurationSection
    {
        /// <summary>Whether the configuration file holds the section.</summary>
        public bool IsConfigured { get; private set; }

        protected override void DeserializeSection(XmlReader reader)
        {
            IsConfigured = true;
            SectionInformation.SetRawXml(reader.ReadOuterXml());
        }
    }
}
