namespace ZalneZa.Common.Ifs {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ifs.dorveren.com", ConfigurationName="IFSProvisioning.IProvisioningService")]
    public interface IProvisioningService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/GetCustomers", ReplyAction="http://ifs.dorveren.com/IProvisioningService/GetCustomersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/GetCustomersSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols" +
            "")]
        System.Collections.Generic.List<Customer> GetCustomers(string filter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/InsertCustomer", ReplyAction="http://ifs.dorveren.com/IProvisioningService/InsertCustomerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/InsertCustomerSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols" +
            "")]
        void InsertCustomer(Customer customer);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/UpdateCustomer", ReplyAction="http://ifs.dorveren.com/IProvisioningService/UpdateCustomerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/UpdateCustomerSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols" +
            "")]
        void UpdateCustomer(Customer customer);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/DeleteCustomer", ReplyAction="http://ifs.dorveren.com/IProvisioningService/DeleteCustomerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/DeleteCustomerSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols" +
            "")]
        void DeleteCustomer(Customer customer);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/CopyTenant", ReplyAction="http://ifs.dorveren.com/IProvisioningService/CopyTenantResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/CopyTenantSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols" +
            "")]
        void CopyTenant(string customerName, Tenant fromTenant, Tenant toTenant);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/DeleteTenant", ReplyAction="http://ifs.dorveren.com/IProvisioningService/DeleteTenantResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/DeleteTenantSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols" +
            "")]
        void DeleteTenant(string customerName, Tenant tenant);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/GetApplications", ReplyAction="http://ifs.dorveren.com/IProvisioningService/GetApplicationsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/GetApplicationsSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols" +
            "")]
        System.Collections.Generic.List<Application> GetApplications();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/GetComputerName", ReplyAction="http://ifs.dorveren.com/IProvisioningService/GetComputerNameResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/GetComputerNameSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols" +
            "")]
        string GetComputerName();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/ActivateApplication", ReplyAction="http://ifs.dorveren.com/IProvisioningService/ActivateApplicationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/ActivateApplicationSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols" +
            "")]
        void ActivateApplication(string applicationName, string domain, string userId, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/GetEnvironmentTypes", ReplyAction="http://ifs.dorveren.com/IProvisioningService/GetEnvironmentTypesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/GetEnvironmentTypesSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols" +
            "")]
        System.Collections.Generic.List<string> GetEnvironmentTypes();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/GetApplicationTypes", ReplyAction="http://ifs.dorveren.com/IProvisioningService/GetApplicationTypesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/GetApplicationTypesSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols" +
            "")]
        System.Collections.Generic.List<string> GetApplicationTypes();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/IsUserKnownInIFSAndAttributeServiceCaller", ReplyAction="http://ifs.dorveren.com/IProvisioningService/IsUserKnownInIFSAndAttributeServiceCallerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/IsUserKnownInIFSAndAttributeServiceCallerSoapExce" +
            "ptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols" +
            "")]
        bool IsUserKnownInIFSAndAttributeServiceCaller(string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/AddUserFromActiveDirectoryAsAttributeService" +
            "Caller", ReplyAction="http://ifs.dorveren.com/IProvisioningService/AddUserFromActiveDirectoryAsAttributeServiceCaller" +
            "Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/AddUserFromActiveDirectoryAsAttributeServiceCaller" +
            "SoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols" +
            "")]
        void AddUserFromActiveDirectoryAsAttributeServiceCaller(string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/GetVersion", ReplyAction="http://ifs.dorveren.com/IProvisioningService/GetVersionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/GetVersionSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols" +
            "")]
        string GetVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/GetClaims", ReplyAction="http://ifs.dorveren.com/IProvisioningService/GetClaimsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/GetClaimsSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols" +
            "")]
        System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<string>>> GetClaims();
    }
    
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
