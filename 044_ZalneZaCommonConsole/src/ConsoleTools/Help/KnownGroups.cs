/*
 * Holds the shared id of the "General" group of jobs.
 */
namespace ZalneZa.Common.Console.ConsoleTools.Help
{
    internal static class KnownGroups
    {
        public static readonly GroupId General = GroupId.Create("General");
    }
}
