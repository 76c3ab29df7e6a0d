/*
 * Gives typed access to the core's localized messages. The resource table is loaded once through a
 * shared ResourceManager, and each message is looked up by its key in Culture.
 */
namespace EltaNor.Common.Resources {
    /// <summary>
    /// The messages of the object model core, read from the table "EltaNor.Common.Resources.Strings"
    /// of this assembly (Strings.restext beside this file).
    /// </summary>
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Strings() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Created on first use and kept for all later lookups.
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("EltaNor.Common.Resources.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// When left null, lookups use the current thread's UI culture.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture { get; set; }
        
        internal static string Exception_AddingObject {
            // GetString returns null when the key is missing from the table and from its
            // fallbacks.
            get { return ResourceManager.GetString("Exception_AddingObject", Culture); }
        }
        
        internal static string Error_PackageConversion {
            get { return ResourceManager.GetString("Error_PackageConversion", Culture); }
        }
        
        internal static string Error_NewerPackageVersion {
            get { return ResourceManager.GetString("Error_NewerPackageVersion", Culture); }
        }
    }
}
