/*
 * Gives one static property per caption key. Each property is a GetString call on a
 * ResourceManager created on first use, with the static Culture passed to every lookup.
 */
namespace AlnoLix.Resource {
    /// <summary>
    /// The captions of the configuration scopes (EnumExtenders), read from the table
    /// "AlnoLix.Resource.Strings.Tools" of this assembly.
    /// </summary>
    public class Strings_Tools {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Strings_Tools() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The check and the assignment are not locked, so two threads may each build a
                // manager, and the later one replaces the earlier.
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("AlnoLix.Resource.Strings.Tools", typeof(Strings_Tools).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// While null, lookups use the thread's current UI culture.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture { get; set; }
        
        public static string ConfigurationScope_User {
            // Gives null when the key is absent from the table.
            get { return ResourceManager.GetString("ConfigurationScope_User", Culture); }
        }
        
        public static string ConfigurationScope_Machine {
            get { return ResourceManager.GetString("ConfigurationScope_Machine", Culture); }
        }
        
        public static string ConfigurationScope_Enterprise {
            get { return ResourceManager.GetString("ConfigurationScope_Enterprise", Culture); }
        }
        
        public static string ConfigurationScope_Service {
            get { return ResourceManager.GetString("ConfigurationScope_Service", Culture); }
        }
    }
}
