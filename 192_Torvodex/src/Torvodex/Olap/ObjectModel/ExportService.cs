/*
 * Wraps a data-provider export service, passing through its names and building the column,
 * parameter and sub-list wrappers lazily on first access. Refresh discards those wrappers,
 * refreshes the underlying service and raises Refreshed. If the provider reports the object
 * deleted, the service reference is dropped; from then on IsDeleted is true and Refresh returns
 * false without contacting the provider.
 */
using System;
using BISDataProvider = Dorveren.Reporting.DataProvider;

namespace Torvodex.Olap.ObjectModel
{
    internal class ExportService : IExportService
    {
        ExportServiceGroup parent;
        BISDataProvider.IExportService service;
        ExportServiceParameters parameters;
        OutputColumns columns;
        SubLists lists;

        public ExportService(ExportServiceGroup _parent, BISDataProvider.IExportService _service)
        {
            parent = _parent;
            service = _service;
        }

        public string UniqueName
        {
            get
            {
                return service.UniqueName;
            }
        }

        public string DisplayName
        {
            get
            {
                return service.DisplayName;
            }
        }

        public string Description
        {
            get
            {
                return service.Description;
            }
        }

        public bool IsDeleted
        {
            get
            {
                // The service becomes null when Refresh catches ObjectDeletedException.
                return service == null;
            }
        }

        public bool IsValid
        {
            get
            {
                // Short-circuiting keeps the Columns wrapper from being built while the service is
                // null or has no columns.
                return service != null &&
                    service.Columns != null &&
                    Columns.Count > 0 &&
                    service.Parameters != null
                ;
            }
        }

        public IExportServiceGroup Parent
        {
            get
            {
                return parent;
            }
        }

        public IOutputColumns Columns
        {
            get
            {
                // Cached until the next Refresh clears it, then rebuilt on demand.
                if (columns == null)
                    columns = new OutputColumns(this);

                return columns;
            }
        }

        public IExportServiceParameters Parameters
        {
            get
            {
                if (parameters == null)
                    parameters = new ExportServiceParameters(this);

                return parameters;
            }
        }

        public ILists Lists
        {
            get
            {
                if (lists == null)
                    lists = new SubLists(this);

                return lists;
            }
        }

        public bool Refresh()
        {
            // Wrappers are cleared before the deleted check, so even a failed refresh leaves no
            // stale children.
            parameters = null;
            columns = null;
            lists = null;
            if (service == null)
                return false;

            try
            {
                service.Refresh();
            }
            catch (BISDataProvider.ObjectDeletedException)
            {
                // A null service marks this wrapper as deleted for every later call.
                service = null;
                return false;
            }

            // Raised only after a successful provider refresh.
            if (Refreshed != null)
                Refreshed(this, EventArgs.Empty);

            return true;
        }

        public event EventHandler<EventArgs> Refreshed;

        public BISDataProvider.IExportService BISService
        {
            get
            {
                return service;
            }
        }

        public ExportServiceUniquePath UniquePath
        {
            get
            {
                // Built fresh on each read from the group's alias and this service's unique name.
                return new ExportServiceUniquePath(parent.Alias, this);
            }
        }
    }
}
