// Stand-in for IIS's administration API (Microsoft.Web.Administration): the sites and application pools of
// IIS's applicationHost.config with their bindings and applications, a site's web.config sections, and the
// location sections of applicationHost.config. No IIS is on these machines: without applicationHost.config the
// server has no sites; CommitChanges writes the file, and no web server serves what it holds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Microsoft.Web.Administration
{
    public class ServerManager : IDisposable
    {
        /// <summary>Where IIS keeps its configuration (%windir%\System32\inetsrv\config\applicationHost.config).</summary>
        public static string ApplicationHostConfigurationPath =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "inetsrv", "config", "applicationHost.config");

        /// <summary>What a new IIS starts with: the server's authentication sections and Windows providers.</summary>
        private const string NewApplicationHostConfiguration =
            "<configuration><system.webServer><security><authentication>" +
            "<anonymousAuthentication enabled=\"true\" />" +
            "<windowsAuthentication enabled=\"false\"><providers><add value=\"Negotiate\" /><add value=\"NTLM\" /></providers></windowsAuthentication>" +
            "</authentication></security></system.webServer></configuration>";

        private readonly XDocument document;

        public SiteCollection Sites { get; }
        public ApplicationPoolCollection ApplicationPools { get; }

        public ServerManager()
        {
            document = File.Exists(ApplicationHostConfigurationPath)
                ? XDocument.Load(ApplicationHostConfigurationPath)
                : XDocument.Parse(NewApplicationHostConfiguration);
            Sites = new SiteCollection(Child(document.Root, "system.applicationHost/sites"));
            ApplicationPools = new ApplicationPoolCollection(Child(document.Root, "system.applicationHost/applicationPools"));
        }

        /// <summary>The stand-in serves this machine only, whatever the server name.</summary>
        public static ServerManager OpenRemote(string serverName)
        {
            return new ServerManager();
        }

        public Configuration GetApplicationHostConfiguration()
        {
            return new Configuration(document);
        }

        public void CommitChanges()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(ApplicationHostConfigurationPath)));
            document.Save(ApplicationHostConfigurationPath);
        }

        public void Dispose()
        {
        }

        /// <summary>The element at the path ("a/b"), created where it is missing.</summary>
        internal static XElement Child(XElement element, string path)
        {
            foreach (string name in path.Split('/'))
            {
                XElement child = element.Element(name);
                if (child == null)
                {
                    element.Add(child = new XElement(name));
                }
                element = child;
            }
            return element;
        }
    }

    /// <summary>An element of a configuration file, read and written through its attributes.</summary>
    public class ConfigurationElement
    {
        internal ConfigurationElement(XElement element)
        {
            Element = element;
            Attributes = new ConfigurationAttributeCollection(element);
        }

        internal XElement Element { get; private set; }

        public string ElementTagName => Element.Name.LocalName;

        public ConfigurationAttributeCollection Attributes { get; private set; }

        public List<ConfigurationElement> ChildElements => Element.Elements().Select(e => new ConfigurationElement(e)).ToList();

        /// <summary>
        /// An attribute the element lacks reads as null in this stub, where IIS's API checks the
        /// name against its configuration schema and throws on an unknown attribute.
        /// </summary>
        public object this[string attributeName]
        {
            get { return GetAttributeValue(attributeName); }
            set { Element.SetAttributeValue(attributeName, value is bool ? value.ToString().ToLowerInvariant() : value); }
        }

        public object GetAttributeValue(string attributeName)
        {
            return Attributes[attributeName].Value;
        }

        public ConfigurationAttribute GetAttribute(string attributeName)
        {
            return Attributes[attributeName];
        }

        public void SetAttributeValue(string attributeName, object value)
        {
            this[attributeName] = value;
        }

        /// <summary>This element's own collection (its add/remove/clear entries).</summary>
        public ConfigurationElementCollection GetCollection()
        {
            return new ConfigurationElementCollection(Element);
        }

        public ConfigurationElementCollection GetCollection(string collectionName)
        {
            return new ConfigurationElementCollection(ServerManager.Child(Element, collectionName));
        }
    }

    public class ConfigurationElementCollection : ConfigurationElement, IEnumerable<ConfigurationElement>
    {
        internal ConfigurationElementCollection(XElement element) : base(element)
        {
        }

        /// <summary>A new entry, not yet in the collection (Add puts it there).</summary>
        public ConfigurationElement CreateElement(string elementTagName)
        {
            return new ConfigurationElement(new XElement(elementTagName));
        }

        public ConfigurationElement Add(ConfigurationElement element)
        {
            Element.Add(element.Element);
            return element;
        }

        public void Remove(ConfigurationElement element)
        {
            Element.Elements().FirstOrDefault(e => XNode.DeepEquals(e, element.Element))?.Remove();
        }

        public IEnumerator<ConfigurationElement> GetEnumerator()
        {
            return Element.Elements().Select(e => new ConfigurationElement(e)).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class SiteCollection : List<Site>
    {
        private readonly XElement sites;

        internal SiteCollection(XElement sites)
        {
            this.sites = sites;
            AddRange(sites.Elements("site").Select(site => new Site(site)));
        }

        /// <summary>Adds a site with one binding and its root application on the physical path.</summary>
        public Site Add(string name, string bindingProtocol, string bindingInformation, string physicalPath)
        {
            long id = this.Select(s => s.Id).DefaultIfEmpty(0).Max() + 1;
            XElement element = new XElement("site", new XAttribute("name", name), new XAttribute("id", id),
                new XElement("application", new XAttribute("path", "/"),
                    new XElement("virtualDirectory", new XAttribute("path", "/"), new XAttribute("physicalPath", physicalPath))),
                new XElement("bindings", new XElement("binding",
                    new XAttribute("protocol", bindingProtocol), new XAttribute("bindingInformation", bindingInformation))));
            sites.Add(element);
            Site site = new Site(element);
            Add(site);
            return site;
        }

        public Site this[string name] => this.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));

        public new bool Remove(Site site)
        {
            site.Element.Remove();
            return base.Remove(site);
        }
    }

    public class Site : ConfigurationElement
    {
        internal Site(XElement site) : base(site)
        {
            Name = (string)site.Attribute("name");
            Id = (long?)site.Attribute("id") ?? 0;
            foreach (XElement binding in site.Descendants("binding"))
            {
                Bindings.Add(new Binding((string)binding.Attribute("protocol"), (string)binding.Attribute("bindingInformation")));
            }
            Applications = new ApplicationCollection(site);
        }

        public string Name { get; private set; }
        public long Id { get; private set; }
        /// <summary>
        /// The bindings are read from the site's element only once, when the Site is built. Adding
        /// to or removing from this list leaves the configuration unchanged, unlike IIS's
        /// BindingCollection, whose changes CommitChanges saves.
        /// </summary>
        public List<Binding> Bindings { get; } = new List<Binding>();
        public ApplicationCollection Applications { get; private set; }

        /// <summary>No web server runs here: the site stays as configured.</summary>
        public void Start()
        {
        }

        /// <summary>The site's root web.config.</summary>
        public Configuration GetWebConfiguration()
        {
            string physicalPath = Environment.ExpandEnvironmentVariables(
                (string)Element.Descendants("virtualDirectory").Select(v => v.Attribute("physicalPath")).FirstOrDefault() ?? string.Empty);
            return new Configuration(Path.Combine(physicalPath, "web.config"));
        }
    }

    public class ApplicationCollection : List<Application>
    {
        private readonly XElement site;

        internal ApplicationCollection(XElement site)
        {
            this.site = site;
            AddRange(site.Elements("application").Select(application => new Application(application)));
        }

        /// <summary>Adds an application with its root virtual directory on the physical path.</summary>
        public Application Add(string path, string physicalPath)
        {
            XElement element = new XElement("application", new XAttribute("path", path),
                new XElement("virtualDirectory", new XAttribute("path", "/"), new XAttribute("physicalPath", physicalPath)));
            site.Add(element);
            Application application = new Application(element);
            Add(application);
            return application;
        }

        public new bool Remove(Application application)
        {
            application.Element.Remove();
            return base.Remove(application);
        }
    }

    public class Application : ConfigurationElement
    {
        internal Application(XElement application) : base(application)
        {
        }

        public string Path => (string)Element.Attribute("path");

        public string ApplicationPoolName
        {
            get { return (string)Element.Attribute("applicationPool"); }
            set { Element.SetAttributeValue("applicationPool", value); }
        }

        /// <summary>
        /// Each read builds a new list from the element, so adding to it changes nothing. IIS's
        /// VirtualDirectoryCollection.Add, by contrast, writes a new virtualDirectory to the
        /// configuration.
        /// </summary>
        public List<VirtualDirectory> VirtualDirectories => Element.Elements("virtualDirectory").Select(v => new VirtualDirectory(v)).ToList();
    }

    public class VirtualDirectory : ConfigurationElement
    {
        internal VirtualDirectory(XElement virtualDirectory) : base(virtualDirectory)
        {
        }

        public string Path => (string)Element.Attribute("path");

        public string PhysicalPath => (string)Element.Attribute("physicalPath");
    }

    public enum ManagedPipelineMode
    {
        Integrated = 0,
        Classic = 1
    }

    public enum ProcessModelIdentityType
    {
        LocalSystem = 0,
        LocalService = 1,
        NetworkService = 2,
        SpecificUser = 3,
        ApplicationPoolIdentity = 4
    }

    public class ApplicationPoolCollection : List<ApplicationPool>
    {
        private readonly XElement pools;

        internal ApplicationPoolCollection(XElement pools)
        {
            this.pools = pools;
            AddRange(pools.Elements("add").Select(pool => new ApplicationPool(pool)));
        }

        public ApplicationPool Add(string name)
        {
            XElement element = new XElement("add", new XAttribute("name", name));
            pools.Add(element);
            ApplicationPool pool = new ApplicationPool(element);
            Add(pool);
            return pool;
        }
    }

    public class ApplicationPool : ConfigurationElement
    {
        internal ApplicationPool(XElement pool) : base(pool)
        {
            ProcessModel = new ApplicationPoolProcessModel(ServerManager.Child(pool, "processModel"));
        }

        public string Name => (string)Element.Attribute("name");

        public ManagedPipelineMode ManagedPipelineMode
        {
            get { ManagedPipelineMode mode; return Enum.TryParse((string)Element.Attribute("managedPipelineMode"), true, out mode) ? mode : ManagedPipelineMode.Integrated; }
            set { Element.SetAttributeValue("managedPipelineMode", value); }
        }

        public string ManagedRuntimeVersion
        {
            get { return (string)Element.Attribute("managedRuntimeVersion"); }
            set { Element.SetAttributeValue("managedRuntimeVersion", value); }
        }

        public bool Enable32BitAppOnWin64
        {
            get { return (bool?)Element.Attribute("enable32BitAppOnWin64") ?? false; }
            set { Element.SetAttributeValue("enable32BitAppOnWin64", value.ToString().ToLowerInvariant()); }
        }

        public ApplicationPoolProcessModel ProcessModel { get; private set; }
    }

    public class ApplicationPoolProcessModel : ConfigurationElement
    {
        internal ApplicationPoolProcessModel(XElement processModel) : base(processModel)
        {
        }

        public ProcessModelIdentityType IdentityType
        {
            get { ProcessModelIdentityType type; return Enum.TryParse((string)Element.Attribute("identityType"), true, out type) ? type : ProcessModelIdentityType.ApplicationPoolIdentity; }
            set { Element.SetAttributeValue("identityType", value); }
        }

        public string UserName
        {
            get { return (string)Element.Attribute("userName"); }
            set { Element.SetAttributeValue("userName", value); }
        }

        public string Password
        {
            get { return (string)Element.Attribute("password"); }
            set { Element.SetAttributeValue("password", value); }
        }

        public bool LoadUserProfile
        {
            get { return (bool?)Element.Attribute("loadUserProfile") ?? false; }
            set { Element.SetAttributeValue("loadUserProfile", value.ToString().ToLowerInvariant()); }
        }

        public TimeSpan IdleTimeout
        {
            get { return TimeSpan.Parse((string)Element.Attribute("idleTimeout") ?? "00:20:00"); }
            set { Element.SetAttributeValue("idleTimeout", value.ToString()); }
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

        internal Configuration(XDocument document)
        {
            this.document = document;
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

        /// <summary>The section at the path for one location (a site), in the file's &lt;location path="..."&gt;.</summary>
        public ConfigurationSection GetSection(string sectionPath, string locationPath)
        {
            XElement location = document.Root.Elements("location").FirstOrDefault(l => (string)l.Attribute("path") == locationPath);
            if (location == null)
            {
                document.Root.Add(location = new XElement("location", new XAttribute("path", locationPath)));
            }
            XElement section = location.XPathSelectElement(sectionPath);
            if (section == null)
            {
                // A location's section starts from the server's own (its providers and other child elements).
                section = ServerManager.Child(location, sectionPath);
                section.Add(document.Root.XPathSelectElement(sectionPath)?.Elements());
            }
            return new ConfigurationSection(section);
        }
    }

    public class ConfigurationSection : ConfigurationElement
    {
        internal ConfigurationSection(XElement element) : base(element)
        {
        }
    }

    public class ConfigurationAttributeCollection
    {
        private readonly XElement element;

        internal ConfigurationAttributeCollection(XElement element)
        {
            this.element = element;
        }

        public ConfigurationAttribute this[string name] => new ConfigurationAttribute(name, (string)element.Attribute(name));

        public ConfigurationAttribute this[int index]
        {
            get
            {
                XAttribute attribute = element.Attributes().ElementAtOrDefault(index);
                return attribute == null ? null : new ConfigurationAttribute(attribute.Name.LocalName, attribute.Value);
            }
        }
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
