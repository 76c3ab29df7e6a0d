using System;

namespace ZalneZa.Common.Database.Common
{
    /// <summary>
    /// Specifies formatting setting
    /// </summary>
    [Flags]
    public enum FormattingOptions
    {
        /// <summary>
        /// No options
        /// </summary>
        None = 0,

        /// <summary>
        /// Encloses string in quotes.
        /// </summary>
        EncloseStringWithQuotes = 1,

        /// <summary>
        /// Formats DateTime to an expression.
        /// </summary>
        DateTimeAsExpression = 2,

        /// <summary>
        /// Formats enum values to integers.
        /// </summary>
        EnumsAsIntegers = 4,

        /// <summary>
        /// Converts bool type to char.
        /// </summary>
        BoolAsChar = 8,

        /// <summary>
        /// Represents all options.
        /// </summary>
        All = None | EncloseStringWithQuotes | DateTimeAsExpression | EnumsAsIntegers | BoolAsChar
    }
}
