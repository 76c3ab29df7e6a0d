// Stand-in for the patterns & practices SharePoint Guidance library (Microsoft.Practices.SharePoint.Common,
// namespace ServiceLocation): a service locator whose type mappings are registered for the farm or for one
// site collection and resolved by creating the mapped class. Mappings live in memory, as the in-memory
// SharePoint stand-in does.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.SharePoint.Common.Configuration;
using Microsoft.Practices.SharePoint.Common.Logging;
using Microsoft.SharePoint;

namespace Microsoft.Practices.SharePoint.Common.ServiceLocation
{
    public static class SharePointServiceLocator
    {
        private static readonly Dictionary<Guid, IServiceLocator> locators = new Dictionary<Guid, IServiceLocator>();
        private static readonly Dictionary<Guid, DateTime> created = new Dictionary<Guid, DateTime>();

        /// <summary>How long a site collection's locator is kept before its mappings are read anew.</summary>
        internal static TimeSpan SiteCacheInterval = TimeSpan.FromSeconds(60);

        /// <summary>The farm's locator: the library's own services and the farm's mappings.</summary>
        public static IServiceLocator GetCurrent()
        {
            return Get(Guid.Empty);
        }

        /// <summary>The site collection's locator: its mappings first, then the farm's.</summary>
        public static IServiceLocator GetCurrent(SPSite site)
        {
            return Get(site == null ? Guid.Empty : site.ID);
        }

        private static IServiceLocator Get(Guid siteId)
        {
            lock (locators)
            {
                IServiceLocator locator;
                if (!locators.TryGetValue(siteId, out locator) || (siteId != Guid.Empty && DateTime.UtcNow - created[siteId] >= SiteCacheInterval))
                {
                    locator = new ActivatingServiceLocator(siteId);
                    locators[siteId] = locator;
                    created[siteId] = DateTime.UtcNow;
                }
                return locator;
            }
        }

        /// <summary>Drops the cached locators, so the next GetCurrent reads the mappings anew.</summary>
        public static void Reset()
        {
            lock (locators)
            {
                locators.Clear();
            }
        }
    }

    public interface IServiceLocatorConfig
    {
        /// <summary>The site collection whose mappings are changed; null changes the farm's.</summary>
        SPSite Site { get; set; }

        void RegisterTypeMapping<TFrom, TTo>(string key) where TTo : TFrom, new();

        void RemoveTypeMapping<T>(string key);

        /// <summary>Seconds a site collection's locator is kept before it reads its mappings anew.</summary>
        void SetSiteCacheInterval(int interval);
    }

    internal class TypeMapping
    {
        internal Type From;
        internal Type To;
        internal string Key;
    }

    internal class ServiceLocatorConfig : IServiceLocatorConfig
    {
        internal static readonly Dictionary<Guid, List<TypeMapping>> Mappings = new Dictionary<Guid, List<TypeMapping>>();

        public SPSite Site { get; set; }

        private List<TypeMapping> Current
        {
            get
            {
                Guid id = Site == null ? Guid.Empty : Site.ID;
                List<TypeMapping> mappings;
                if (!Mappings.TryGetValue(id, out mappings))
                {
                    mappings = new List<TypeMapping>();
                    Mappings[id] = mappings;
                }
                return mappings;
            }
        }

        public void RegisterTypeMapping<TFrom, TTo>(string key) where TTo : TFrom, new()
        {
            lock (Mappings)
            {
                Current.RemoveAll(m => m.From == typeof(TFrom) && m.Key == key);
                Current.Add(new TypeMapping { From = typeof(TFrom), To = typeof(TTo), Key = key });
            }
        }

        public void RemoveTypeMapping<T>(string key)
        {
            lock (Mappings)
            {
                Current.RemoveAll(m => m.From == typeof(T) && m.Key == key);
            }
        }

        public void SetSiteCacheInterval(int interval)
        {
            SharePointServiceLocator.SiteCacheInterval = TimeSpan.FromSeconds(interval);
        }
    }

    internal class ActivatingServiceLocator : ServiceLocatorImplBase
    {
        private static readonly TypeMapping[] defaults =
        {
            new TypeMapping { From = typeof(ILogger), To = typeof(SharePointLogger) },
            new TypeMapping { From = typeof(IConfigManager), To = typeof(ConfigManager) },
            new TypeMapping { From = typeof(IServiceLocatorConfig), To = typeof(ServiceLocatorConfig) }
        };

        private readonly List<TypeMapping> mappings = new List<TypeMapping>();

        internal ActivatingServiceLocator(Guid siteId)
        {
            lock (ServiceLocatorConfig.Mappings)
            {
                List<TypeMapping> registered;
                foreach (Guid id in new[] { siteId, Guid.Empty }.Distinct())
                {
                    if (ServiceLocatorConfig.Mappings.TryGetValue(id, out registered))
                    {
                        mappings.AddRange(registered.Where(m => !mappings.Any(n => n.From == m.From && n.Key == m.Key)));
                    }
                }
            }
            mappings.AddRange(defaults.Where(m => !mappings.Any(n => n.From == m.From && n.Key == null)));
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            TypeMapping mapping = mappings.FirstOrDefault(m => m.From == serviceType && m.Key == key)
                ?? throw new InvalidOperationException("No type mapping for " + serviceType.FullName + (key == null ? "" : " with key '" + key + "'") + ".");
            return Activator.CreateInstance(mapping.To);
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return mappings.Where(m => m.From == serviceType).Select(m => Activator.CreateInstance(m.To)).ToList();
        }
    }
}
