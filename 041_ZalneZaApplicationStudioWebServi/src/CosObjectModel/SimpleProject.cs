/*
 * Defines a serializable data contract for a project: an id, a description and the list of report
 * catalogs it offers, all exposed as plain read/write properties.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.CosObjectModel
{
    [DataContract]
    public class SimpleProject
    {
        private String id;
        private String description;
        private List<SimpleReportCatalog> reportCatalogs;

        [DataMember]
        public String Id {
          set { id = value; }
          get { return id; }
        }

        [DataMember]
        public String Description {
          set { description = value; }
          get { return description; }
        }

        [DataMember]
        public List<SimpleReportCatalog> ReportCatalogs {
          set { reportCatalogs = value; }
          get { return reportCatalogs; }
        }

        public SimpleProject() {}

        /// <summary>
        /// Stores the arguments as given, so reportCatalogs keeps the caller's list reference and
        /// may be null, since nothing here creates a list.
        /// </summary>
        public SimpleProject(String id, String description, List<SimpleReportCatalog> reportCatalogs) {
            this.Id = id;
            this.Description = description;
            this.ReportCatalogs = reportCatalogs;
        }
    }
}
