/*
 * Holds the settings for a BIS data source: version, port, and the CAS and LDAP server names and
 * ports. It maps them to and from a BIS XML element. The constructor fills defaults. Deserialize
 * reads each child element through a setter callback, and Serialize writes the same element names
 * back, so the names in both methods must stay in step.
 */
using QuateTo.Tools.Xml;
using XmlBuilder = ZalneZa.Common.Xml.XmlBuilder;

namespace AlnoLix.Tree
{
    /// <summary>
    /// BIS specific settings
    /// </summary>
    public class ProjectDataSourceDriverBISSpecificProperties : ProjectDataSourceDriverSpecificPropertiesBase
    {
        public enum BISVersion
        {
            Unknown = 0,
            V112 = 1,
            V120 = 2
        }

        public ProjectDataSourceDriverBISSpecificProperties()
        {
            // These defaults apply to any property that Deserialize does not set from the XML.
            Version = BISVersion.V112;
            Port = 8090;
            CASServerName = "localhost";
            CASServerPort = 8473;
            LDAPServerName = "localhost";
            LDAPServerPort = 389;
        }

        public BISVersion Version
        {
            get;
            set;
        }

        public int Port
        {
            get;
            set;
        }

        public string CASServerName
        {
            get;
            set;
        }

        public int CASServerPort
        {
            get;
            set;
        }

        public string LDAPServerName
        {
            get;
            set;
        }

        public int LDAPServerPort
        {
            get;
            set;
        }

        protected override bool Deserialize(XmlLoader loader)
        {
            loader.SelectElement("BIS");


            // When Version cannot be read it is set back to V112 explicitly, so an instance reused
            // for loading does not keep an earlier version. The other properties have no such
            // reset and keep their current values.
            if (loader.ReadElement<BISVersion>("Version", (BISVersion value) => { Version = value; }) == false)
                Version = BISVersion.V112;

            loader.ReadElement<int>("Port", (int value) => { Port = value; });
            loader.ReadElement<string>("CASServer", (string value) => { CASServerName = value; });
            loader.ReadElement<int>("CASPort", (int value) => { CASServerPort = value; });
            loader.ReadElement<string>("LDAPServer", (string value) => { LDAPServerName = value; });
            loader.ReadElement<int>("LDAPPort", (int value) => { LDAPServerPort = value; });

            // Pairs with the SelectElement call above, so the loader is positioned back at the
            // parent element when this method returns.
            loader.UnselectElement();

            return true;
        }

        protected override void Serialize(XmlBuilder builder)
        {
            builder.BeginElement("BIS");

            builder.AddElement<BISVersion>("Version", Version);
            builder.AddElement<int>("Port", Port);
            builder.AddElement<string>("CASServer", CASServerName);
            builder.AddElement<int>("CASPort", CASServerPort);
            builder.AddElement<string>("LDAPServer", LDAPServerName);
            builder.AddElement<int>("LDAPPort", LDAPServerPort);

            // END BIS
            builder.EndElement();
        }
    }
}
