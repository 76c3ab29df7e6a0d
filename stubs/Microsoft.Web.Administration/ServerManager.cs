// Stand-in for IIS's administration API (Microsoft.Web.Administration): the sites of IIS's
// applicationHost.config with their bindings, and a site's web.config sections. No IIS is on these
// machines: without applicationHost.config the server has no sites.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
    public class ServerManager : IDisposable
    {
        /// <summary>Where IIS keeps its configuration (%windir%\System32\inetsrv\config\applicationHost.config).</summary>
        public static string ApplicationHostConfigurationPath =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "inetsrv", "config", "applicationHost.config");

        public SiteCollection Sites { get; } = new SiteCollection();

        public ServerManager()
        {
            if (!File.Exists(ApplicationHostConfigurationPath))
            {
                return;
            }
            foreach (XElement site in XDocument.Load(ApplicationHostConfigurationPath).Descendants("sites").Elements("site"))
            {
                Sites.Add(new Site(site));
            }
        }

        public void Dispose()
        {
        }
    }

    public class SiteCollection : List<Site>
    {
    }

    public class Site
    {
        private readonly string physicalPath;

        internal Site(XElement site)
        {
            Name = (string)site.Attribute("name");
            foreach (XElement binding in site.Descendants("binding"))
            {
                Bindings.Add(new Binding((string)binding.Attribute("protocol"), (string)binding.Attribute("bindingInformation")));
            }
            physicalPath = Environment.ExpandEnvironmentVariables(
                (string)site.Descendants("virtualDirectory").Select(v => v.Attribute("physicalPath")).FirstOrDefault() ?? string.Empty);
        }

        public string Name { get; private set; }
        public List<Binding> Bindings { get; } = new List<Binding>();

        /// <summary>The site's root web.config.</summary>
        public Configuration GetWebConfiguration()
        {
            return new Configuration(Path.Combine(physicalPath, "web.config"));
        }
    }

    public class Binding
    {
        internal Binding(string protocol, string bindingInformation)
        {
            Protocol = protocol;
            BindingInformation = bindingInformation;
            // "address:port:host", e.g. "*:443:".
            string[] parts = (bindingInformation ?? string.Empty).Split(':');
            int port;
            if (parts.Length > 1 && int.TryParse(parts[1], out port))
            {
                EndPoint = new IPEndPoint(parts[0] == "*" || parts[0].Length == 0 ? IPAddress.Any : IPAddress.Parse(parts[0]), port);
            }
        }

        public string Protocol { get; private set; }
        public string BindingInformation { get; private set; }
        public IPEndPoint EndPoint { get; private set; }
    }

    /// <summary>A configuration file, read for its sections.</summary>
    public class Configuration
    {
        private readonly XDocument document;

        internal Configuration(string path)
        {
            document = File.Exists(path) ? XDocument.Load(path) : new XDocument(new XElement("configuration"));
        }

        /// <summary>The section at the path ("system.web/authentication"); an empty one when the file has none.</summary>
        public ConfigurationSection GetSection(string sectionPath)
        {
            XElement element = document.Root;
            foreach (string name in sectionPath.Split('/'))
            {
                element = element?.Element(name);
            }
            return new ConfigurationSection(element ?? new XElement(sectionPath.Split('/').Last()));
        }
    }

    public class ConfigurationSection
    {
        internal ConfigurationSection(XElement element)
        {
            Attributes = new ConfigurationAttributeCollection(element);
        }

        public ConfigurationAttributeCollection Attributes { get; private set; }
    }

    public class ConfigurationAttributeCollection
    {
        private readonly XElement element;

        internal ConfigurationAttributeCollection(XElement element)
        {
            this.element = element;
        }

        public ConfigurationAttribute this[string name] => new ConfigurationAttribute(name, (string)element.Attribute(name));
    }

    /// <summary>An attribute's value: the number of a known enumeration value (as IIS's schema gives it), else its text.</summary>
    public class ConfigurationAttribute
    {
        internal ConfigurationAttribute(string name, string text)
        {
            Name = name;
            System.Web.Configuration.AuthenticationMode mode;
            Value = name == "mode" && Enum.TryParse(text ?? "Windows", true, out mode) ? (object)(int)mode : text;
        }

        public string Name { get; private set; }
        public object Value { get; private set; }
    }
}
