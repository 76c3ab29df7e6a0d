/*
 * Exposes the services of an export group as a name-searchable list of ExportService wrappers that
 * is built on first use. Every public member calls OnAccess first. On its first run OnAccess
 * copies parent.BISGroup.Services into the list, and later calls reuse that same list.
 */
using System.Collections.Generic;

namespace Torvodex.Olap.ObjectModel
{
    class ExportServices : IExportServices
    {
        private ExportServiceGroup parent;

        private List<IExportService> services;

        public ExportServices(ExportServiceGroup _parent)
        {
            parent = _parent;
        }

        public int Count
        {
            get
            {
                OnAccess();

                return services.Count;
            }
        }

        public IExportService this[string uniqueName]
        {
            get
            {
                OnAccess();

                // Matching ignores case and returns the first hit, so of two names that differ
                // only in case the earlier one wins. An unknown name yields null.
                foreach (IExportService service in services)
                {
                    if (string.Compare(uniqueName, service.UniqueName, true) == 0)
                    {
                        return service;
                    }
                }

                return null;
            }
        }

        public IEnumerator<IExportService> GetEnumerator()
        {
            OnAccess();

            return services.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            OnAccess();

            return services.GetEnumerator();
        }

        private void OnAccess()
        {
            // The null check makes the build run once. All wrappers share the same parent group.
            if (services != null)
            {
                return;
            }

            services = new List<IExportService>();

            foreach (global::Dorveren.Reporting.DataProvider.IExportService bisService in parent.BISGroup.Services)
            {
                services.Add(new ExportService(parent, bisService));
            }
        }
    }
}
