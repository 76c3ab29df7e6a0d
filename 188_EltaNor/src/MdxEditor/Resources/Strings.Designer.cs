namespace EltaNor.MdxEditor.Resources {
    /// <summary>
    ///   Klasa zasobu wyszukuj¹ca lokalizowane ci¹gi itp.
    /// </summary>
    // Ta klasa zosta³a wygenerowana automatycznie za pomoc¹ klasy StronglyTypedResourceBuilder
    // przez narzêdzie takie jak ResGen lub Visual Studio.
    // Aby dodaæ lub usun¹æ element, nale¿y edytowaæ plik .ResX, a nastêpnie ponownie uruchomiæ narzêdzie ResGen
    // z opcj¹ /str lub ponownie uruchomiæ program Visual Studio.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wyst¹pienie klasy ResourceManager u¿ywanej przez tê klasê.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("EltaNor.MdxEditor.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Zastêpuje w³aœciwoœæ CurrentUICulture bie¿¹cego w¹tku dla wszystkich
        ///   przypadków przeszukiwania zasobów u¿ywaj¹c tej silnie typizowanej klasy zasobu.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g podobny do „Edytor obliczeñ - ”.
        /// </summary>
        internal static string CALCULATION_DESIGNER {
            get {
                return ResourceManager.GetString("CALCULATION_DESIGNER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g podobny do OdœwierzaWyœwietl wyraŸenie.
        /// </summary>
        internal static string TOOLTIP_REFRESH {
            get {
                return ResourceManager.GetString("TOOLTIP_REFRESH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g podobny do ZapiszZachowaj zmiany.
        /// </summary>
        internal static string TOOLTIP_SAVE {
            get {
                return ResourceManager.GetString("TOOLTIP_SAVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g podobny do Zapisaæ zmiany?.
        /// </summary>
        internal static string WARNING_SAVE_CHANGES {
            get {
                return ResourceManager.GetString("WARNING_SAVE_CHANGES", resourceCulture);
            }
        }
    }
}
