using System;

namespace Dorveren.CompanyOn.WebParts
{
    /// <summary>
    /// Favorite record
    /// </summary>
    public class FavoriteRecord
    {
        /// <summary>
        /// ID
        /// </summary>
        public String ID
        {
            // ID holds the list item's GUID field as text, not the numeric item ID; update, delete
            // and name lookup all match on this value.
            get;
            set;
        }

        /// <summary>
        /// ShortcutName
        /// </summary>
        public String ShortcutName
        {
            get;
            set;
        }

         /// <summary>
        /// ShortcutDescription
        /// </summary>
        public String ShortcutDescription
        {
            get;
            set;
        }
        /// <summary>
        /// Url
        /// </summary>
        public String Url
        {
            // Filled from URLExtended rather than the URL field, so it can hold an address longer
            // than a URL field allows.
            get;
            set;
        }
    }
}
