using System.Web;

namespace Dorveren.WebParts.ContentAssistant.Classes.Models
{
    /// <summary>
    /// Document library data.
    /// </summary>
    public class DocumentLibraryData
    {
        /// <summary>
        /// Gets or sets the site GUID.
        /// </summary>
        /// <value>
        /// The site GUID.
        /// </value>
        public string siteGuid { get; set; }

        /// <summary>
        /// Gets or sets the document library GUID.
        /// </summary>
        /// <value>
        /// The document library GUID.
        /// </value>
        public string documentLibraryGuid { get; set; }

        /// <summary>
        /// Gets or sets the user display string.
        /// </summary>
        /// <value>
        /// The user display string.
        /// </value>
        public string userDisplayString { get; set; }
    }
}
