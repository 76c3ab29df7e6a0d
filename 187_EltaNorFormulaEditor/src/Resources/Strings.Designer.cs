namespace EltaNor.FormulaEditor.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Strings() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("EltaNor.FormulaEditor.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string EDIT_CALCULATION {
            get {
                return ResourceManager.GetString("EDIT_CALCULATION", resourceCulture);
            }
        }
        
        internal static string EDIT_CUSTOM_MDX {
            get {
                return ResourceManager.GetString("EDIT_CUSTOM_MDX", resourceCulture);
            }
        }
        
        internal static string EDIT_CUSTOM_SQL {
            get {
                return ResourceManager.GetString("EDIT_CUSTOM_SQL", resourceCulture);
            }
        }
        
        internal static string EDIT_FORMULA {
            get {
                return ResourceManager.GetString("EDIT_FORMULA", resourceCulture);
            }
        }
        
        internal static string ERROR_NOVAR {
            get {
                return ResourceManager.GetString("ERROR_NOVAR", resourceCulture);
            }
        }
        
        internal static string EditValueCaption {
            get {
                return ResourceManager.GetString("EditValueCaption", resourceCulture);
            }
        }
        
        internal static string Message_Formula_Contains_Errors {
            get {
                return ResourceManager.GetString("Message_Formula_Contains_Errors", resourceCulture);
            }
        }
        
        internal static string READONLY_MDX_DEFINITION {
            get {
                return ResourceManager.GetString("READONLY_MDX_DEFINITION", resourceCulture);
            }
        }
        
        internal static string READONLY_SQL_DEFINITION {
            get {
                return ResourceManager.GetString("READONLY_SQL_DEFINITION", resourceCulture);
            }
        }
        
        internal static string READONLY_XML_DEFINITION {
            get {
                return ResourceManager.GetString("READONLY_XML_DEFINITION", resourceCulture);
            }
        }
    }
}
