/*
 * Defines a serializable data contract for one report catalog, carrying only an id and a
 * description, the element type of SimpleProject's catalog list.
 */
using System;
using System.Runtime.Serialization;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.CosObjectModel
{
    [DataContract]
    public class SimpleReportCatalog
    {
        private String id;
        private String description;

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

        public SimpleReportCatalog() {}

        /// <summary>
        /// Assigns through the properties, and either value may be null.
        /// </summary>
        public SimpleReportCatalog(String id, String description) {
            this.Id = id;
            this.Description = description;
        }
    }
}
