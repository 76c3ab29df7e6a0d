namespace AlnoLix.Tools.WebServices_Classes {
    using System.Xml.Serialization;
    using System.Collections.Generic;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("WebServiceSetting", Namespace="", IsNullable=false)]
    public partial class WebServiceSetting {
        
        public int Version;
        
        public bool UseDispatcher;
        
        public bool SingleCOSLogIn;
        
        public string CurrentCulture;
        
        public string DispatcherURL;
        
        public string COSName;
        
        public string ProjectName;
        
        public string ReportCatalogName;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("string", IsNullable=false)]
        public List<string> AvailableCOS;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("string", IsNullable=false)]
        public string[] Cultures;
        
        public bool UseAllAvailableCOS;
        
        public bool ShowInLogInPage;
        
        public bool AllowManualLogon;
    }
}
