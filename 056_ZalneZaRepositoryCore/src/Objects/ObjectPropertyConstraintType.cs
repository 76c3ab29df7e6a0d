using System;

namespace ZalneZa.Repository.Core.Objects
{
    /// <summary>
    /// Defines flags for the object property constraint types.
    /// </summary>
    [Flags]
    internal enum ObjectPropertyConstraintType
    {
        /// <summary>
        /// No flag is set.
        /// </summary>
        Default = 0,

        /// <summary>
        /// Determine the length of a property.
        /// </summary>
        Length = 1,

        /// <summary>
        /// Determine whether a property holds an xml content.
        /// </summary>
        Xml = 2,

        /// <summary>
        /// Determine which characters are valid for a property.
        /// </summary>
        Characters = 4
    }
}
