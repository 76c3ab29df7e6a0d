using System.Collections.Generic;

namespace Dorveren.WebParts.ContentAssistant.Classes.Core.Temp
{
    /// <summary>
    /// Request entity information
    /// </summary>
    public class RequestEntityInformation
    {
        /// <summary>
        /// Gets or sets the application entity.
        /// </summary>
        /// <value>The application entity.</value>
        public string ApplicationEntity { get; set; }
        /// <summary>
        /// Gets or sets the logical id prefix.
        /// </summary>
        /// <value>The logical id prefix.</value>
        public string LogicalIdPrefix { get; set; }
    }

    /// <summary>
    /// Get Request entity information
    /// </summary>
    public class RequestDetails
    {
        /// <summary>
        /// Gets or sets the entity information.
        /// </summary>
        /// <value>The entity information.</value>
        public List<RequestEntityInformation> EntityInformation { get; set; }
    }
}
