using QuateTo.Tools.CliTools.Help;

namespace ZalneZa.ApplicationStudio.AdminTools
{
    /// <summary>
    /// Represents known ids.
    /// </summary>
    internal static class KnownIds
    {
        /// <summary>
        /// Return the default job group.
        /// </summary>
        public static GroupId AllGroup = GroupId.Create("All jobs");
    }
}
