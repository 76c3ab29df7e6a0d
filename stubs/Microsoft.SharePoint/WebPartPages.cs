// Stand-in for SharePoint's server object model (Microsoft.SharePoint.dll, namespace
// Microsoft.SharePoint.WebPartPages): the web-part manager of a page, kept in memory. The web parts are
// System.Web's; no WebPart class is declared here, so a bare WebPart stays System.Web's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls.WebParts;

namespace Microsoft.SharePoint.WebPartPages
{
    public class SPLimitedWebPartManager : IDisposable
    {
        private readonly List<System.Web.UI.WebControls.WebParts.WebPart> webParts = new List<System.Web.UI.WebControls.WebParts.WebPart>();
        private readonly SPFile file;
        private readonly Dictionary<System.Web.UI.WebControls.WebParts.WebPart, string> zones = new Dictionary<System.Web.UI.WebControls.WebParts.WebPart, string>();

        internal SPLimitedWebPartManager(SPFile file)
        {
            this.file = file;
            SPWebPartConnections = new SPWebPartConnectionCollection();
        }

        public SPWeb Web => file.ParentFolder.ParentWeb;
        public SPLimitedWebPartCollection WebParts => new SPLimitedWebPartCollection(webParts);
        public SPWebPartConnectionCollection SPWebPartConnections { get; private set; }

        /// <summary>
        /// The zone index is a position in one list shared by all zones, clamped to its end, so
        /// parts in different zones are ordered together rather than per zone as on a SharePoint
        /// page.
        /// </summary>
        public void AddWebPart(System.Web.UI.WebControls.WebParts.WebPart webPart, string zoneId, int zoneIndex)
        {
            if (string.IsNullOrEmpty(webPart.ID))
            {
                webPart.ID = "g_" + Guid.NewGuid().ToString("N");
            }
            zones[webPart] = zoneId;
            webParts.Insert(Math.Min(zoneIndex, webParts.Count), webPart);
        }

        public void DeleteWebPart(System.Web.UI.WebControls.WebParts.WebPart webPart)
        {
            webParts.Remove(webPart);
            zones.Remove(webPart);
        }

        public string GetZoneID(System.Web.UI.WebControls.WebParts.WebPart webPart)
        {
            return zones.TryGetValue(webPart, out string zoneId) ? zoneId : null;
        }

        /// <summary>
        /// Empty: web part property changes are already held in memory, while SharePoint persists
        /// them to the page only here.
        /// </summary>
        public void SaveChanges(System.Web.UI.WebControls.WebParts.WebPart webPart)
        {
        }

        public void MoveWebPart(System.Web.UI.WebControls.WebParts.WebPart webPart, string zoneID, int zoneIndex)
        {
            webParts.Remove(webPart);
            AddWebPart(webPart, zoneID, zoneIndex);
        }

        /// <summary>
        /// Makes the web part a .webpart file describes: the class its metaData/type names, with the
        /// data/properties given by name. Null, with the reason, when the file names no class that loads.
        /// </summary>
        public System.Web.UI.WebControls.WebParts.WebPart ImportWebPart(System.Xml.XmlReader reader, out string errorMessage)
        {
            var definition = System.Xml.Linq.XDocument.Load(reader);
            var typeName = definition.Descendants().FirstOrDefault(e => e.Name.LocalName == "type");
            // Type.GetType resolves a name without an assembly only in the calling assembly and
            // mscorlib, so the type must be assembly-qualified unless it lives there; SharePoint
            // also loads types from the web application's registered assemblies.
            Type type = typeName == null ? null : Type.GetType((string)typeName.Attribute("name"));
            if (type == null || !typeof(System.Web.UI.WebControls.WebParts.WebPart).IsAssignableFrom(type))
            {
                errorMessage = "Cannot import this Web Part.";
                return null;
            }
            var webPart = (System.Web.UI.WebControls.WebParts.WebPart)Activator.CreateInstance(type);
            foreach (var property in definition.Descendants().Where(e => e.Name.LocalName == "property"))
            {
                var info = type.GetProperty((string)property.Attribute("name"));
                if (info != null && info.CanWrite)
                {
                    // Each value is converted from text with the property type's converter; a
                    // property name the type lacks, or a read-only one, is skipped silently.
                    info.SetValue(webPart, System.ComponentModel.TypeDescriptor.GetConverter(info.PropertyType).ConvertFromInvariantString(property.Value));
                }
            }
            errorMessage = null;
            return webPart;
        }

        /// <summary>The connection points a web part declares with [ConnectionProvider].</summary>
        public ProviderConnectionPointCollection GetProviderConnectionPoints(System.Web.UI.WebControls.WebParts.WebPart webPart)
        {
            return new ProviderConnectionPointCollection(ConnectionPoints<ConnectionProviderAttribute>(webPart)
                .Select(p => new ProviderConnectionPoint(p.Key, p.Value.ConnectionPointType ?? p.Key.ReturnType, webPart.GetType(), p.Value.DisplayName, p.Value.ID, p.Value.AllowsMultipleConnections)).ToList());
        }

        /// <summary>The connection points a web part declares with [ConnectionConsumer].</summary>
        public ConsumerConnectionPointCollection GetConsumerConnectionPoints(System.Web.UI.WebControls.WebParts.WebPart webPart)
        {
            return new ConsumerConnectionPointCollection(ConnectionPoints<ConnectionConsumerAttribute>(webPart)
                .Select(p => new ConsumerConnectionPoint(p.Key, p.Value.ConnectionPointType ?? p.Key.GetParameters()[0].ParameterType, webPart.GetType(), p.Value.DisplayName, p.Value.ID, p.Value.AllowsMultipleConnections)).ToList());
        }

        private static IEnumerable<KeyValuePair<System.Reflection.MethodInfo, T>> ConnectionPoints<T>(System.Web.UI.WebControls.WebParts.WebPart webPart) where T : Attribute
        {
            return webPart.GetType().GetMethods()
                .Select(m => new KeyValuePair<System.Reflection.MethodInfo, T>(m, (T)Attribute.GetCustomAttribute(m, typeof(T))))
                .Where(p => p.Value != null);
        }

        public SPWebPartConnection SPConnectWebParts(System.Web.UI.WebControls.WebParts.WebPart provider, ProviderConnectionPoint providerConnectionPoint,
                                                     System.Web.UI.WebControls.WebParts.WebPart consumer, ConsumerConnectionPoint consumerConnectionPoint)
        {
            var connection = new SPWebPartConnection
            {
                Provider = provider,
                Consumer = consumer,
                ProviderConnectionPoint = providerConnectionPoint,
                ConsumerConnectionPoint = consumerConnectionPoint
            };
            SPWebPartConnections.Add(connection);
            return connection;
        }

        /// <summary>
        /// Empty, unlike SharePoint, where disposing the manager releases its resources.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class SPLimitedWebPartCollection : IEnumerable
    {
        private readonly List<System.Web.UI.WebControls.WebParts.WebPart> webParts;

        internal SPLimitedWebPartCollection(List<System.Web.UI.WebControls.WebParts.WebPart> webParts)
        {
            this.webParts = webParts;
        }

        public int Count => webParts.Count;
        public System.Web.UI.WebControls.WebParts.WebPart this[string storageKey] => webParts.FirstOrDefault(w => w.ID == storageKey);

        public IEnumerator GetEnumerator()
        {
            return webParts.ToList().GetEnumerator();
        }
    }

    public class SPWebPartConnection
    {
        public System.Web.UI.WebControls.WebParts.WebPart Provider { get; set; }
        public System.Web.UI.WebControls.WebParts.WebPart Consumer { get; set; }
        public ProviderConnectionPoint ProviderConnectionPoint { get; set; }
        public ConsumerConnectionPoint ConsumerConnectionPoint { get; set; }
    }

    public class SPWebPartConnectionCollection : IEnumerable
    {
        private readonly List<SPWebPartConnection> connections = new List<SPWebPartConnection>();

        public int Count => connections.Count;

        public void Add(SPWebPartConnection connection)
        {
            connections.Add(connection);
        }

        public IEnumerator GetEnumerator()
        {
            return connections.ToList().GetEnumerator();
        }
    }

    /// <summary>The web-part manager of a SharePoint page.</summary>
    public class SPWebPartManager : System.Web.UI.WebControls.WebParts.WebPartManager
    {
    }

    /// <summary>A zone of a SharePoint web-part page.</summary>
    public class WebPartZone : System.Web.UI.WebControls.WebParts.WebPartZone
    {
    }

    /// <summary>A SharePoint web-part page.</summary>
    public class WebPartPage : System.Web.UI.Page
    {
    }
}
