/*
 * Holds string constants for property names; ReportStyle and ReportLink carry the shorter values
 * Style and Link.
 */
namespace EltaNor.ObjectProperties.Common
{
    /// <summary>
    /// Constants for attribute names
    /// </summary>
    public static class Properties
    {
        /// <summary>
        /// Any differs from the plain names below by its prefix.
        /// </summary>
        public const string Any = "##ANY";
        public const string Name = "Name";
        public const string UniqueName = "UniqueName";
        public const string Description = "Description";
        public const string ReportStyle = "Style";
        public const string ReportLink = "Link";
    }
}
