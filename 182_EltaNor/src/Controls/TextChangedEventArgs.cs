using System;

namespace EltaNor.Controls
{
    /// <summary>
    /// On TextChanged event generates this type event arguments.
    /// </summary>
    /// <remarks>In order to disallow acceptinct text, change the value of Allow property to false.</remarks>
    public class TextChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the text.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the value, witch shows weather "text chanced" event is allowed.
        /// </summary>
        public bool Allow { get; set; }
    }
}
