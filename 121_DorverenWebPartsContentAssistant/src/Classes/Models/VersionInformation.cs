using System.Web;

namespace Dorveren.WebParts.ContentAssistant.Classes.Models
{
    /// <summary>
    /// Class to hold version information.
    /// </summary>
    public class VersionInformation
    {
        /// <summary>
        /// Gets the modified by.
        /// </summary>
        /// <value>
        /// The modified by.
        /// </value>
        public string ModifiedBy { get; set; }

        /// <summary>
        /// Gets the modified on.
        /// </summary>
        /// <value>
        /// The modified on.
        /// </value>
        public string ModifiedOn { get; set; }

        /// <summary>
        /// Gets the size.
        /// </summary>
        /// <value>
        /// The size.
        /// </value>
        public string Size { get; set; }

        /// <summary>
        /// Gets the version label.
        /// </summary>
        /// <value>
        /// The version label.
        /// </value>
        public string VersionLabel { get; set; }

        /// <summary>
        /// Gets the version URL.
        /// </summary>
        /// <value>
        /// The version URL.
        /// </value>
        public string VersionUrl { get; set; }
    }
}
