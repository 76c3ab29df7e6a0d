using System;

namespace ZalneZa.Common.Database.Common
{
    /// <summary>
    /// Specifies conversion setting
    /// </summary>
    [Flags]
    public enum ConversionOptions
    {
        /// <summary>
        /// No options
        /// </summary>
        None = 0,

        /// <summary>
        /// String representation
        /// </summary>
        DorverenTypesAsString = 1,

        /// <summary>
        /// Represents object id (such as query id, batch id) as a quid
        /// </summary>
        ObjectIdAsQuid = 2,

        /// <summary>
        /// Represents nulls as DbNull values
        /// </summary>
        NullToDbNull = 4,

        /// <summary>
        /// Converts bool type to char
        /// </summary>
        BoolAsChar = 8,

        /// <summary>
        /// Specifies that a value of Enum type should be formatted as an integer regardless of the format setting.
        /// </summary>
        /// <remarks>
        /// This option doesn't affect the format setting declaring the opposite (where this option is not applied).
        /// For example, declaring a formatting settings which formats Enums to a string, this OPTION DOESN'T affect formatting
        /// </remarks>
        EnumsAsIntegers = 16,

        /// <summary>
        /// Represents all options
        /// </summary>
        All = None | ObjectIdAsQuid | DorverenTypesAsString | NullToDbNull | BoolAsChar | EnumsAsIntegers
    }
}
