using System.Web;

namespace Dorveren.WebParts.ContentAssistant.Classes.Models
{
    /// <summary>
    /// Class to hold the permissions of a user for a library.
    /// </summary>
    public class UserDocumentLibraryPermissionObject
    {
        /// <summary>
        /// Gets the name of the document library.
        /// </summary>
        /// <value>
        /// The name of the document library.
        /// </value>
        public string DocumentLibraryName { get; set; }

        /// <summary>
        /// Gets the path of the document library.
        /// </summary>
        /// <value>
        /// The document library path.
        /// </value>
        public string DocumentLibraryPath { get; set; }

        /// <summary>
        /// Gets or sets the security profile identifier.
        /// </summary>
        /// <value>
        /// The security profile identifier.
        /// </value>
        public string SecurityProfileId { get; set; }

        /// <summary>
        /// Gets or sets the name of the security profile.
        /// </summary>
        /// <value>
        /// The name of the security profile.
        /// </value>
        public string SecurityProfileName { get; set; }

        /// <summary>
        /// Gets the create group identifier.
        /// </summary>
        /// <value>
        /// The create group identifier.
        /// </value>
        public string CreateGroupId { get; set; }

        /// <summary>
        /// Gets a value indicating whether the user is exists in create group.
        /// </summary>
        /// <value>
        /// <c>true</c> if [user exists in create group]; otherwise, <c>false</c>.
        /// </value>
        public bool UserExistsInCreateGroup { get; set; }

        /// <summary>
        /// Gets the read group identifier.
        /// </summary>
        /// <value>
        /// The read group identifier.
        /// </value>
        public string ReadGroupId { get; set; }

        /// <summary>
        /// Gets a value indicating whether the user is exists in the read group.
        /// </summary>
        /// <value>
        /// <c>true</c> if [user exists in read group]; otherwise, <c>false</c>.
        /// </value>
        public bool UserExistsInReadGroup { get; set; }

        /// <summary>
        /// Gets the update group identifier.
        /// </summary>
        /// <value>
        /// The update group identifier.
        /// </value>
        public string UpdateGroupId { get; set; }

        /// <summary>
        /// Gets a value indicating whether the user is exists in the update group.
        /// </summary>
        /// <value>
        /// <c>true</c> if [user exists in update group]; otherwise, <c>false</c>.
        /// </value>
        public bool UserExistsInUpdateGroup { get; set; }

        /// <summary>
        /// Gets the delete group identifier.
        /// </summary>
        /// <value>
        /// The delete group identifier.
        /// </value>
        public string DeleteGroupId { get; set; }

        /// <summary>
        /// Gets a value indicating whether the user is exists in the delete group.
        /// </summary>
        /// <value>
        /// <c>true</c> if [user exists in delete group]; otherwise, <c>false</c>.
        /// </value>
        public bool UserExistsInDeleteGroup { get; set; }

        /// <summary>
        /// Gets the full access group identifier.
        /// </summary>
        /// <value>
        /// The full access group identifier.
        /// </value>
        public string FullAccessGroupId { get; set; }

        /// <summary>
        /// Gets a value indicating whether the user is exists in full access group.
        /// </summary>
        /// <value>
        /// <c>true</c> if [user exists in full access group]; otherwise, <c>false</c>.
        /// </value>
        public bool UserExistsInFullAccessGroup { get; set; }
    }
}
