/*
 * Plain data holder for one application entry in the workspace top navigation, filled by
 * CustomizeWorkspaceUserInterface from a navigation node and the web it points to.
 */
namespace Dorveren.CompanyOn.Core
{
    /// <summary>
    /// Class specifies the applications
    /// </summary>
    public class Applicaiton
    {
        /// <summary>
        /// Gets or sets the title of the apllications
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the icon url  of the apllications
        /// </summary>
        public string IconUrl { get; set; }
        /// <summary>
        /// Gets or sets the webgui of the hyper link 
        /// </summary>
        public string WebGuid { get; set; }
        /// <summary>
        /// Gets or sets the order of the apllications
        /// </summary>
        public string Order { get; set; }

        /// <summary>
        /// Holds the navigation node's Id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Holds the navigation node's Url as stored.
        /// </summary>
        public string Url { get; set; }
    }
}
