namespace ZalneZa.Common.Ifs {
    using System.CodeDom.Compiler;
    
    
    [GeneratedCodeAttribute("ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ifs.dorveren.com", ConfigurationName="IFSProvisioning.IProvisioningService")]
    public interface IProvisioningService {
        
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/GetCustomersSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/GetCustomers", ReplyAction="http://ifs.dorveren.com/IProvisioningService/GetCustomersResponse")]
        System.Collections.Generic.List<Customer> GetCustomers(string filter);
        
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/InsertCustomerSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/InsertCustomer", ReplyAction="http://ifs.dorveren.com/IProvisioningService/InsertCustomerResponse")]
        void InsertCustomer(Customer customer);
        
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/UpdateCustomerSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/UpdateCustomer", ReplyAction="http://ifs.dorveren.com/IProvisioningService/UpdateCustomerResponse")]
        void UpdateCustomer(Customer customer);
        
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/DeleteCustomerSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/DeleteCustomer", ReplyAction="http://ifs.dorveren.com/IProvisioningService/DeleteCustomerResponse")]
        void DeleteCustomer(Customer customer);
        
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/CopyTenantSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/CopyTenant", ReplyAction="http://ifs.dorveren.com/IProvisioningService/CopyTenantResponse")]
        void CopyTenant(string customerName, Tenant fromTenant, Tenant toTenant);
        
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/DeleteTenantSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/DeleteTenant", ReplyAction="http://ifs.dorveren.com/IProvisioningService/DeleteTenantResponse")]
        void DeleteTenant(string customerName, Tenant tenant);
        
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/GetApplicationsSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/GetApplications", ReplyAction="http://ifs.dorveren.com/IProvisioningService/GetApplicationsResponse")]
        System.Collections.Generic.List<Application> GetApplications();
        
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/GetComputerNameSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/GetComputerName", ReplyAction="http://ifs.dorveren.com/IProvisioningService/GetComputerNameResponse")]
        string GetComputerName();
        
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/ActivateApplicationSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/ActivateApplication", ReplyAction="http://ifs.dorveren.com/IProvisioningService/ActivateApplicationResponse")]
        void ActivateApplication(string applicationName, string domain, string userId, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/GetEnvironmentTypes", ReplyAction="http://ifs.dorveren.com/IProvisioningService/GetEnvironmentTypesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/GetEnvironmentTypesSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        System.Collections.Generic.List<string> GetEnvironmentTypes();
        
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/GetApplicationTypesSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/GetApplicationTypes", ReplyAction="http://ifs.dorveren.com/IProvisioningService/GetApplicationTypesResponse")]
        System.Collections.Generic.List<string> GetApplicationTypes();
        
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/IsUserKnownInIFSAndAttributeServiceCallerSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/IsUserKnownInIFSAndAttributeServiceCall" +
            "er", ReplyAction="http://ifs.dorveren.com/IProvisioningService/IsUserKnownInIFSAndAttributeServiceCal" +
            "lerResponse")]
        bool IsUserKnownInIFSAndAttributeServiceCaller(string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/AddUserFromActiveDirectoryAsAttributeSer" +
            "viceCaller", ReplyAction="http://ifs.dorveren.com/IProvisioningService/AddUserFromActiveDirectoryAsAttribut" +
            "eServiceCallerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/AddUserFromActiveDirectoryAsAttributeSer" +
            "viceCallerSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        void AddUserFromActiveDirectoryAsAttributeServiceCaller(string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/GetVersion", ReplyAction="http://ifs.dorveren.com/IProvisioningService/GetVersionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/GetVersionSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        string GetVersion();
        
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://ifs.dorveren.com/IProvisioningService/GetClaimsSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        [System.ServiceModel.OperationContractAttribute(Action="http://ifs.dorveren.com/IProvisioningService/GetClaims", ReplyAction="http://ifs.dorveren.com/IProvisioningService/GetClaimsResponse")]
        System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<string>>> GetClaims();
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SecurityMode.SecurityModeEnum", Namespace="http://schemas.datacontract.org/2004/07/TordeTix.Web.Security")]
    public enum SecurityModeSecurityModeEnum : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Windows = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SAMLTokenAllowingWindowsForWebServices = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SAMLToken = 3,
    }

    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SelectionType", Namespace="http://schemas.datacontract.org/2004/07/TordeTix.Web.Services")]
    public enum SelectionType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        User = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotUser = 2,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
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
