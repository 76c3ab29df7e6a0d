/*
 * Plain holder for one entry of the root web's Web Part Gallery. ManageGenericWebParts fills it in
 * Page_Load. Id comes from the gallery list item. Category comes from the item's Group property.
 * Title, Description, Url and Icon are read from the .webpart XML (the TitleIconImageUrl property
 * supplies Icon). Any value that is missing in the XML is set to an empty string.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebPartPages;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.Navigation;
using System.Security.Principal;

namespace Dorveren.CompanyOn.Core
{
    /// <summary>
    /// WebPartGallery class
    /// </summary>
    public class WebPartGallery
    {
        /// <summary>
        /// Gets or sets Id
        /// </summary>
        public int Id
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Icon
        /// </summary>
        public string Icon
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Category
        /// </summary>
        public string Category
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Title
        /// </summary>
        public string Title
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Description
        /// </summary>
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Url
        /// </summary>
        public string Url
        {
            get;
            set;
        }
    }
}
