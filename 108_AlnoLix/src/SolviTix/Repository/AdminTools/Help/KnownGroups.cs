using ZalneZa.Common.ConsoleTools.Help;

namespace SolviTix.Repository.AdminTools.Help
{
    /// <summary>
    /// Defines the known argument groups
    /// </summary>
    internal static class KnownGroups
    {
        /// <summary>
        /// Registration group
        /// </summary>
        public static readonly GroupId Registration = GroupId.Create("Registration");

        /// <summary>
        /// Repository group
        /// </summary>
        public static readonly GroupId Repository = GroupId.Create("Repository");

        /// <summary>
        /// Import Export group
        /// </summary>
        public static readonly GroupId ImportExport = GroupId.Create("ImportExport");

        /// <summary>
        /// Link group
        /// </summary>
        public static readonly GroupId Link = GroupId.Create("Link");

        /// <summary>
        /// Database group
        /// </summary>
        public static readonly GroupId Database = GroupId.Create("Database");

        /// <summary>
        /// SSO group
        /// </summary>
        public static readonly GroupId SSO = GroupId.Create("SSO");

        /// <summary>
        /// Content group
        /// </summary>
        public static readonly GroupId Content = GroupId.Create("Content");
    }
}
