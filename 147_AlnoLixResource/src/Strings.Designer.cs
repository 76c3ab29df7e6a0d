#pragma warning disable 1591

namespace AlnoLix.Resource {
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen vorzunehmen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AlnoLix.Resource.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string COMPANY_EMAIL {
            get {
                return ResourceManager.GetString("COMPANY_EMAIL", resourceCulture);
            }
        }
        
        public static string COMPANY_NAME {
            get {
                return ResourceManager.GetString("COMPANY_NAME", resourceCulture);
            }
        }
        
        public static string COMPANY_WWW {
            get {
                return ResourceManager.GetString("COMPANY_WWW", resourceCulture);
            }
        }
        
        public static string COPYRIGHT {
            get {
                return ResourceManager.GetString("COPYRIGHT", resourceCulture);
            }
        }
        
        public static string COPYRIGHT_SHORT {
            get {
                return ResourceManager.GetString("COPYRIGHT_SHORT", resourceCulture);
            }
        }
        
        public static string Oracle {
            get {
                return ResourceManager.GetString("Oracle", resourceCulture);
            }
        }
        
        public static string PRODUCT_CATEGORY {
            get {
                return ResourceManager.GetString("PRODUCT_CATEGORY", resourceCulture);
            }
        }
        
        public static string PRODUCT_DESCRIPTION {
            get {
                return ResourceManager.GetString("PRODUCT_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string PRODUCT_NAME {
            get {
                return ResourceManager.GetString("PRODUCT_NAME", resourceCulture);
            }
        }
        
        public static string PRODUCT_NAME_LONG {
            get {
                return ResourceManager.GetString("PRODUCT_NAME_LONG", resourceCulture);
            }
        }
        
        public static string Replication_UnableToRetrieveSourceVersion {
            get {
                return ResourceManager.GetString("Replication_UnableToRetrieveSourceVersion", resourceCulture);
            }
        }
        
        public static string Replication_UnableToRetrieveTargetVersion {
            get {
                return ResourceManager.GetString("Replication_UnableToRetrieveTargetVersion", resourceCulture);
            }
        }
        
        public static string SQLServer {
            get {
                return ResourceManager.GetString("SQLServer", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
