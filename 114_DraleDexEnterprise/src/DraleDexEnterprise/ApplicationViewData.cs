namespace DraleDexEnterprise
{
    /// <summary>
    /// Structure representing the data for a View.
    /// </summary>
    public struct ApplicationViewData
    {
        /// <summary>
        /// The title of the View.
        /// </summary>
        public readonly string Title;

        /// <summary>
        /// The LogicalID prefix used to build the WorkSpaces.
        /// </summary>
        public readonly string LogicalIDPrefix;

        /// <summary>
        /// The URL of the View.
        /// </summary>
        public readonly string URLTemplate;

        /// <summary>
        /// The ERP version required by the View.
        /// </summary>
        public readonly string ERPVersion;

        /// <summary>
        /// The View action ID.
        /// </summary>
        public readonly string ViewID;

        /// <summary>
        /// Initializes a new instance of the ApplicationViewData structure using the specified data.
        /// </summary>
        /// <param name="title">The title of the View.</param>
        /// <param name="logicalIDPrefix">The LogicalID prefix used to build the WorkSpaces.</param>
        /// <param name="erpVersion">The ERP version required by the View.</param>
        /// <param name="viewID">The View action ID.</param>
        /// <param name="urlTemplate">The URL of the View.</param>
        public ApplicationViewData(string title, string logicalIDPrefix, string erpVersion, string viewID, string urlTemplate)
        {
            // All five fields are readonly and set only here, so a value is fixed once built; a
            // default instance leaves every field null.
            this.Title = title;
            this.LogicalIDPrefix = logicalIDPrefix;
            // The parameter order differs from the field order, with the URL template last, so
            // callers passing positional strings must follow this order.
            this.ERPVersion = erpVersion;
            this.ViewID = viewID;
            this.URLTemplate = urlTemplate;
        }
    }
}
