/*
 * Looks up the server library's localized texts by key in the
 * "AlnoLix.ServerLibrary.Strings.Server" table of this assembly, through one shared
 * ResourceManager.
 */
namespace AlnoLix.ServerLibrary
{
    /// <summary>
    /// The server library's strings (src/Resources/Strings.Server.restext).
    /// </summary>
    internal static class Strings_Server
    {
        private static readonly System.Resources.ResourceManager ResourceManager =
            new System.Resources.ResourceManager("AlnoLix.ServerLibrary.Strings.Server", typeof(Strings_Server).Assembly);

        internal static string DbInterface_Description
        {
            // Uses the thread's current UI culture.
            get { return ResourceManager.GetString("DbInterface_Description"); }
        }
    }
}
