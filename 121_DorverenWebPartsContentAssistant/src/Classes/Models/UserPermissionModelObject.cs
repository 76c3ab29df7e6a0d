using System.Collections.Generic;
using System.Web;

namespace Dorveren.WebParts.ContentAssistant.Classes.Models
{
    /// <summary>
    /// The user permission model.
    /// </summary>
    public class UserPermissionModelObject
    {
        /// <summary>
        /// Gets or sets the site collection URL.
        /// </summary>
        /// <value>
        /// The site collection URL.
        /// </value>
        public string SiteCollectionUrl { get; set; }

        /// <summary>
        /// Gets or sets the site collection GUID.
        /// </summary>
        /// <value>The site collection GUID.</value>
        public string SiteCollectionGuid { get; set; }

        /// <summary>
        /// Gets or sets the document permission of an individual document library for a user.
        /// </summary>
        /// <value>
        /// The document library permission.
        /// </value>
        public List<UserDocumentLibraryPermissionObject> DocumentLibraryPermission { get; set; }
    }
}
