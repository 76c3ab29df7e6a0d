/*
 * Identifies an export service by alias unique name and service unique name. ToString joins them
 * as "alias-service", and the string constructor splits such text back into the two fields.
 */
using System;

namespace Torvodex.Olap.ObjectModel
{
    internal struct ExportServiceUniquePath
    {
        public string AliasUniqueName;
        public string ExportServiceUniqueName;

        public ExportServiceUniquePath(IDatabaseAlias alias, IExportService service)
        {
            AliasUniqueName         = alias.UniqueName;
            ExportServiceUniqueName = service.UniqueName;
        }

        public ExportServiceUniquePath(string alias, string service)
        {
            AliasUniqueName         = alias;
            ExportServiceUniqueName = service;
        }

        public ExportServiceUniquePath(string path)
        {
            if (string.IsNullOrEmpty(path))
                path = "";

            // "A-B" gives "A" and "B"; null or "" splits into one empty element, so both fields
            // are empty; "A-B-C" gives "A" and "B".
            string[] path_parts      = path.Split('-');
            AliasUniqueName          = path_parts.Length > 0 ? path_parts[0] : "";
            ExportServiceUniqueName  = path_parts.Length > 1 ? path_parts[1] : "";
        }

        public override string ToString()
        {
            return string.Format("{0}-{1}", AliasUniqueName, ExportServiceUniqueName);
        }
    }
}
