using System;

namespace EltaNor.Controls
{
    /// <summary>
    /// This is an interface for a object defining any kind of object, variable, mdx function or raw mdx expression.
    /// </summary>
    public interface ICustomData
    {

        /// <summary>
        /// ID of the custom data object.
        /// </summary>
        string ID
        {
            // Text is only for display and two items may show the same text. Identify an item by
            // ID.
            get;
        }

        /// <summary>
        /// Holds the display text of the custom data object.
        /// </summary>
        string Text
        {
            get;
        }

        /// <summary>
        /// Describes the kind of custom data.
        /// </summary>
        CustomDataType Type
        {
            get;
        }

        /// <summary>
        /// Determines wether the object is an empty object.
        /// </summary>
        bool IsEmpty
        {
            // An empty object is still a non-null instance. Test IsEmpty rather than null.
            get;
        }

    }

}
