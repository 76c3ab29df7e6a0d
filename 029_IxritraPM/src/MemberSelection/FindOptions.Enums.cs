namespace Ixritra.PM.MemberSelection
{
    using System.Text.RegularExpressions;

    /// <summary>
    /// Enumerator to capture where the find should occur.
    /// </summary>
    public enum FindInOption
    {
        /// <summary>
        /// Only search in the search tree.
        /// </summary>
        InLocal, // default

        /// <summary>
        /// Search in member names.
        /// </summary>
	    InNames,                // same as "In Member Unique Name"
	
        /// <summary>
        /// Search in member descriptions.
        /// </summary>
	    InDescriptions,

        /// <summary>
        /// Search in member attributes.
        /// </summary>
        InAttributes,

        /// <summary>
        /// Find members with a specific attribute filter.
        /// </summary>
        AttributeFilter
    }

    /// <summary>
    /// Enumerator to capture how the search text should match.
    /// </summary>
    public enum FindTypeOption
    {
        /// <summary>
        /// Match anywhere in the text.
        /// </summary>
        Anywhere,

        /// <summary>
        /// Match at the beginning of the text.
        /// </summary>
        Beginning,

        /// <summary>
        /// Match at the end of the text.
        /// </summary>
        End,

        /// <summary>
        /// Match at the beginning and the end of the text.
        /// </summary>
        BeginningAndEnd,

        /// <summary>
        /// Match whole words only.
        /// </summary>
        WholeWords
    }

}
