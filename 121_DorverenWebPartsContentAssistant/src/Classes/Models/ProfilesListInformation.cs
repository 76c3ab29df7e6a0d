using System.Linq;

namespace Dorveren.WebParts.ContentAssistant.Classes.Models
{
    /// <summary>
    /// Contains the data from profiles list
    /// </summary>
    public class ProfilesListInformation
    {
        /// <summary>
        /// ProfileId column
        /// </summary>
        public string Profile_x0020_Id { get; set; }

        /// <summary>
        /// Accounting Entity column
        /// </summary>
        public string Accounting_x0020_Entity { get; set; }

        /// <summary>
        /// Location column
        /// </summary>
        public string Location { get; set; }

        /// <summary>
        /// Dorveren Entity type column
        /// </summary>
        public string Dorveren_x0020_Entity_x0020_Type { get; set; }

        /// <summary>
        /// Document Library column
        /// </summary>
        public string Document_x0020_Library { get; set; }
    }
}
