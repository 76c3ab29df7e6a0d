using System.Collections.Generic;

namespace Dorveren.WebParts.ContentAssistant.Classes.Core.Temp
{
    /// <summary>
    /// Response entity information
    /// </summary>
    public class ResponseEntityInformation
    {
        /// <summary>
        /// Gets or sets the logical id prefix.
        /// </summary>
        /// <value>The logical id prefix.</value>
        public string LogicalIdPrefix { get; set; }

        /// <summary>
        /// Gets or sets the application entity.
        /// </summary>
        /// <value>The application entity.</value>
        public string ApplicationEntity { get; set; }
        /// <summary>
        /// Gets or sets the dorveren application entity.
        /// </summary>
        /// <value>The dorveren application entity.</value>
        public string DorverenApplicationEntity { get; set; }
        
        /// <summary>
        /// Gets or sets the translated application entity.
        /// </summary>
        /// <value>The translated application entity.</value>
        public string TranslatedApplicationEntity{ get; set; }
        /// <summary>
        /// Gets or sets the entity type classification.
        /// </summary>
        /// <value>The entity type classification.</value>
        public string EntityTypeClassification { get; set; }
        /// <summary>
        /// Gets or sets the type of the entity.
        /// </summary>
        /// <value>The type of the entity.</value>
        public string EntityType { get; set; }
    }

    /// <summary>
    /// Response Details for entity information
    /// </summary>
    public class ResponseDetails
    {
        /// <summary>
        /// Gets or sets the entity information.
        /// </summary>
        /// <value>The entity information.</value>
        public List<ResponseEntityInformation> EntityInformation { get; set; }
    }
}
