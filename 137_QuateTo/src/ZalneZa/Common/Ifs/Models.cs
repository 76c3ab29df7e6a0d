namespace ZalneZa.Common.Ifs {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SecurityMode.SecurityModeEnum", Namespace="http://schemas.datacontract.org/2004/07/TordeTix.Web.Security")]
    public enum SecurityModeSecurityModeEnum : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Windows = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SAMLTokenAllowingWindowsForWebServices = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SAMLToken = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SelectionType", Namespace="http://schemas.datacontract.org/2004/07/TordeTix.Web.Services")]
    public enum SelectionType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        User = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotUser = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ServiceSecurityMethod", Namespace="http://schemas.datacontract.org/2004/07/TordeTix.Web.Services")]
    public enum ServiceSecurityMethod : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SAMLToken = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WindowsOverSSL = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Windows = 2,
    }
}
