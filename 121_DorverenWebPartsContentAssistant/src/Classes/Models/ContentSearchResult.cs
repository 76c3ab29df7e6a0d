using System;
using System.Web;

namespace Dorveren.WebParts.ContentAssistant.Classes.Models
{
    /// <summary>
    /// Content search result.
    /// </summary>
    public class ContentSearchResult
    {
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the path.
        /// </summary>
        /// <value>
        /// The path.
        /// </value>
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets the highlighted summary.
        /// </summary>
        /// <value>
        /// The highlighted summary.
        /// </value>
        public string HighlightedSummary { get; set; }

        /// <summary>
        /// Gets or sets the created date.
        /// </summary>
        /// <value>
        /// The created date.
        /// </value>
        public string CreatedDate { get; set; }

        /// <summary>
        /// Gets or sets the created by.
        /// </summary>
        /// <value>
        /// The created by.
        /// </value>
        public string CreatedBy { get; set; }

        /// <summary>
        /// Gets or sets the modified date.
        /// </summary>
        /// <value>
        /// The modified date.
        /// </value>
        public string ModifiedDate { get; set; }


        /// <summary>
        /// Gets or sets the modified by.
        /// </summary>
        /// <value>
        /// The modified by.
        /// </value>
        public string ModifiedBy { get; set; }

        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        /// <value>
        /// The size.
        /// </value>
        public string Size { get; set; }

        /// <summary>
        /// Gets or sets the type of the file.
        /// </summary>
        /// <value>
        /// The type of the file.
        /// </value>
        public string FileType { get; set; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [versioning enabled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [versioning enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool VersioningEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [user can edit].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [user can edit]; otherwise, <c>false</c>.
        /// </value>
        public bool UserCanEdit { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [user can delete].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [user can delete]; otherwise, <c>false</c>.
        /// </value>
        public bool UserCanDelete { get; set; }
    }
}
