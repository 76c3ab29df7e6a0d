namespace Ixritra.PM.Decision.UIControls.DWebService {
    
    
    /// <summary>
    /// The client's compression settings, sent with the calls marked with the ClientZipSoapExtension.
    /// Each Use flag tells whether the server is to take the matching setting.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ixritra.com/webservices/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://ixritra.com/webservices/", IsNullable=false)]
    public partial class CompressionHeader : System.Web.Services.Protocols.SoapHeader {
        
        public bool CompressionRequested;
        
        public bool UseCompressionRequested;
        
        public int AggressivenessLevel;
        
        public bool UseAggressivenessLevel;
        
        public int MinimumBodyLengthToCompress;
        
        public bool UseMinimumBodyLengthToCompress;
        
        public int CompressionVersion;
    }
    
    /// <summary>
    /// The locale the server is to use for the Decision data sources.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ixritra.com/webservices/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://ixritra.com/webservices/", IsNullable=false)]
    public partial class LangHeader : System.Web.Services.Protocols.SoapHeader {
        
        public string LocaleIdentifier;
    }
}
