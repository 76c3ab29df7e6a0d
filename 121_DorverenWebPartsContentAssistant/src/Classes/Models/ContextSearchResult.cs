using System.Collections.Generic;
using System.Web;

namespace Dorveren.WebParts.ContentAssistant.Classes.Models
{
    /// <summary>
    /// Context search result.
    /// </summary>
    public class ContextSearchResult
    {
        /// <summary>
        /// Gets or sets the type of the entity.
        /// </summary>
        /// <value>
        /// The type of the entity.
        /// </value>
        public string entityType { get; set; }

        /// <summary>
        /// Gets or sets the entity ids.
        /// </summary>
        /// <value>
        /// The entity ids.
        /// </value>
        public string entityIDs { get; set; }

        /// <summary>
        /// Gets or sets the name of the entity.
        /// </summary>
        /// <value>
        /// The name of the entity.
        /// </value>
        public string entityName { get; set; }

        /// <summary>
        /// Gets or sets the type of the translated entity.
        /// </summary>
        /// <value>
        /// The type of the translated entity.
        /// </value>
        public string translatedEntityType { get; set; }

        /// <summary>
        /// Initialised so documentsList is not null unless a caller assigns null.
        /// </summary>
        private List<ContentSearchResult> docsList = new List<ContentSearchResult>();
        /// <summary>
        /// Gets or sets the documents list.
        /// </summary>
        /// <value>
        /// The documents list.
        /// </value>
        public List<ContentSearchResult> documentsList
        {
            get { return docsList; }
            set { docsList = value; }
        }
    }
}
