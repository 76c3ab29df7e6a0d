/*
 * Exposes named messages of the EvroLix.ObjectModel.Resources.Strings resource through one lazily
 * created ResourceManager. Each property looks its key up with GetString, which resolves against
 * the calling thread's UI culture at the moment of the read.
 */
namespace EvroLix.ObjectModel.Resources
{
    /// <summary>
    /// The messages of EvroLix.ObjectModel.Resources.Strings (its .resx is absent), read from Strings.restext.
    /// </summary>
    internal class Strings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is created on first use without locking, so concurrent first reads
                // may each build one, and the last assignment wins.
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("EvroLix.ObjectModel.Resources.Strings", typeof(Strings).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// GetString gives null when the key is absent, so callers may receive null here.
        /// </summary>
        internal static string Error_Application_NoLanguages { get { return ResourceManager.GetString("Error_Application_NoLanguages"); } }
        internal static string Error_Application_NoLanguageVariable { get { return ResourceManager.GetString("Error_Application_NoLanguageVariable"); } }
        internal static string Warning_Application_LanguageNotExists { get { return ResourceManager.GetString("Warning_Application_LanguageNotExists"); } }
        internal static string Warning_Application_NoLanguageSelected { get { return ResourceManager.GetString("Warning_Application_NoLanguageSelected"); } }
    }
}
