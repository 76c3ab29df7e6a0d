/*
 * Exposes export-service parameters as a read-only collection keyed by unique name and filled
 * lazily. Every accessor calls OnAccess, which builds the dictionary once from the parent's
 * BISService parameters and flattens nested parameters recursively. If those parameters are null,
 * it adds an error to a message stack and the collection stays empty.
 */
using System.Collections;
using System.Collections.Generic;
using QuateTo.Tools;
using EltaNor.OlapObjectModel.Resources;

namespace Torvodex.Olap.ObjectModel
{
    internal class ExportServiceParameters : IExportServiceParameters
    {
        ExportService parent;
        /// <summary>
        /// Null until first access, and OnAccess treats null as not yet loaded.
        /// </summary>
        Dictionary<string, IExportServiceParameter> parameters;

        public ExportServiceParameters(ExportService _parent) : base()
        {
            parent = _parent;
        }

        public int Count
        {
            get 
            { 
                OnAccess(); 
                return parameters.Count; 
            }
        }

        public IEnumerator<IExportServiceParameter> GetEnumerator()
        {
            OnAccess();
            return parameters.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            OnAccess();
            return parameters.Values.GetEnumerator();
        }

        public IExportServiceParameter this[string uniqueName] 
        {
            get 
            { 
                OnAccess();
	            IExportServiceParameter parameter;
	            // An unknown name yields null rather than throwing.
	            parameters.TryGetValue(uniqueName, out parameter);
	            return parameter;
            }
        }

        private void OnAccess()
        {
            if (parameters != null)
                return;

            // This is set before loading, so later calls skip loading even when no parameters were
            // found.
            parameters = new Dictionary<string, IExportServiceParameter>();
            
            if (parent.BISService.Parameters != null)
                AddParameters(parent.BISService.Parameters);
            else
                ((IMessageStack)parent.Parent.Alias.Parent.MessageStack).Add(Strings.Error_ExportService_Invalid);
        }

        private void AddParameters(global::Dorveren.Reporting.DataProvider.IExportServiceParameters bisParameters)
        {
            foreach (global::Dorveren.Reporting.DataProvider.IExportServiceParameter p in bisParameters)
            {
                // Nested parameters land at the same level as their parents, and Dictionary.Add
                // throws on a repeated UniqueName.
                parameters.Add(p.UniqueName, new ExportServiceParameter(parent, p));
                if (p.Parameters.Count > 0)
                    AddParameters(p.Parameters);
            }
        }
    }
}
