namespace EvroLix.ScriptingEditor.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("EvroLix.ScriptingEditor.Resources.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ERROR_FONTSIZE {
            get {
                return ResourceManager.GetString("ERROR_FONTSIZE", resourceCulture);
            }
        }
        
        internal static string ERROR_NODEBUGGER {
            get {
                return ResourceManager.GetString("ERROR_NODEBUGGER", resourceCulture);
            }
        }
        
        internal static string ERROR_SYNTAXHL_NOSUCHFILE {
            get {
                return ResourceManager.GetString("ERROR_SYNTAXHL_NOSUCHFILE", resourceCulture);
            }
        }
        
        internal static string FONT_BOLD {
            get {
                return ResourceManager.GetString("FONT_BOLD", resourceCulture);
            }
        }
        
        internal static string FONT_ITALIC {
            get {
                return ResourceManager.GetString("FONT_ITALIC", resourceCulture);
            }
        }
        
        internal static string INFO_DEBUGONOFF {
            get {
                return ResourceManager.GetString("INFO_DEBUGONOFF", resourceCulture);
            }
        }
    }
}
