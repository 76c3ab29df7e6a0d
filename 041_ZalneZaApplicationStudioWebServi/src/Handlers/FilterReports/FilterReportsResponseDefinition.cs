namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers.FilterReports
{
    using System.Runtime.Serialization;

    /// <summary>
    ///     Class representing the filter definition reports details.
    /// </summary>
    [DataContract]
    public class FilterReportsResponseDefinition : ResponseDefinitionBase
    {
        /// <summary>
        /// Only the properties marked DataMember are serialized, not these fields, so the wire
        /// names are the property names and renaming a property changes the contract.
        /// </summary>
        private string name;
        private string description;
        private string uniqueName;
        private string id;
        private string url;
		/// <summary>
		/// Named defaultReport because default is a C# keyword; it backs the Default property and
		/// reads false when never set.
		/// </summary>
		private bool defaultReport;

        /// <summary>
        ///     Gets or sets the Report name. 
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        ///     Gets or sets the Description of the report.
        /// </summary>
        [DataMember]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        ///     Gets or sets the Unique name of the report.
        /// </summary>
        [DataMember]
        public string UniqueName
        {
            get { return uniqueName; }
            set { uniqueName = value; }
        }

        /// <summary>
        ///     Gets or sets the Id of the report.
        /// </summary>
        [DataMember]
        public string Id
        {
            // The Id is carried as a string, so no format is enforced here.
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        ///     Gets or sets the Url of the report.
        /// </summary>
        [DataMember]
        public string Url
        {
            get { return url; }
            set { url = value; }
        }

        /// <summary>
        ///     Gets or sets the Default flag of the report.
        /// </summary>
        [DataMember]
        public bool Default
        {
            get { return defaultReport; }
            set { defaultReport = value; }
        }
    }
}
