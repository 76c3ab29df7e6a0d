namespace ZalneZa.Common.Ifs {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="IFSConfig.IConfigurationService")]
    public interface IConfigurationService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConfigurationService/GetApplications", ReplyAction="http://tempuri.org/IConfigurationService/GetApplicationsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/GetApplicationsSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        System.Collections.Generic.List<Common.Ifs.Application> GetApplications();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConfigurationService/CanActivateApplication", ReplyAction="http://tempuri.org/IConfigurationService/CanActivateApplicationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/CanActivateApplicationSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        int CanActivateApplication(string applicationName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConfigurationService/GetComputerName", ReplyAction="http://tempuri.org/IConfigurationService/GetComputerNameResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/GetComputerNameSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        string GetComputerName();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConfigurationService/AddOrReplaceApplication", ReplyAction="http://tempuri.org/IConfigurationService/AddOrReplaceApplicationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/AddOrReplaceApplicationSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        void AddOrReplaceApplication(Common.Ifs.Application application);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConfigurationService/VerifyApplication", ReplyAction="http://tempuri.org/IConfigurationService/VerifyApplicationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/VerifyApplicationSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        Common.Ifs.Application VerifyApplication(Common.Ifs.Application application);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConfigurationService/GetTrustedIssuersXML", ReplyAction="http://tempuri.org/IConfigurationService/GetTrustedIssuersXMLResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/GetTrustedIssuersXMLSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        string GetTrustedIssuersXML();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConfigurationService/GetTokenIssuerURL", ReplyAction="http://tempuri.org/IConfigurationService/GetTokenIssuerURLResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/GetTokenIssuerURLSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        string GetTokenIssuerURL();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConfigurationService/GetApplicationURL", ReplyAction="http://tempuri.org/IConfigurationService/GetApplicationURLResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/GetApplicationURLSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        string GetApplicationURL();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConfigurationService/GetApplicationVersion", ReplyAction="http://tempuri.org/IConfigurationService/GetApplicationVersionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/GetApplicationVersionSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        string GetApplicationVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConfigurationService/GetProvisioningServiceURL", ReplyAction="http://tempuri.org/IConfigurationService/GetProvisioningServiceURLResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/GetProvisioningServiceURLSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        string GetProvisioningServiceURL(Common.Ifs.ServiceSecurityMethod securityMethod);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConfigurationService/GetProvisioningServiceMetadataURL", ReplyAction="http://tempuri.org/IConfigurationService/GetProvisioningServiceMetadataURLResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/GetProvisioningServiceMetadataURLSoapExceptionFa" +
            "ult", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        string GetProvisioningServiceMetadataURL();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConfigurationService/GetAttributeServiceURL", ReplyAction="http://tempuri.org/IConfigurationService/GetAttributeServiceURLResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/GetAttributeServiceURLSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        string GetAttributeServiceURL(Common.Ifs.ServiceSecurityMethod securityMethod);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConfigurationService/GetAttributeServiceMetadataURL", ReplyAction="http://tempuri.org/IConfigurationService/GetAttributeServiceMetadataURLResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/GetAttributeServiceMetadataURLSoapExceptionFaul" +
            "t", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        string GetAttributeServiceMetadataURL();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConfigurationService/IsServiceSecurityMethodEnabled", ReplyAction="http://tempuri.org/IConfigurationService/IsServiceSecurityMethodEnabledResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/IsServiceSecurityMethodEnabledSoapExceptionFault" +
            "", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        bool IsServiceSecurityMethodEnabled(Common.Ifs.ServiceSecurityMethod securityMethod);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConfigurationService/GetSecurityMode", ReplyAction="http://tempuri.org/IConfigurationService/GetSecurityModeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/GetSecurityModeSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        Common.Ifs.SecurityModeSecurityModeEnum GetSecurityMode();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConfigurationService/IsADFSConfigured", ReplyAction="http://tempuri.org/IConfigurationService/IsADFSConfiguredResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/IsADFSConfiguredSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        bool IsADFSConfigured();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConfigurationService/GetDomain", ReplyAction="http://tempuri.org/IConfigurationService/GetDomainResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/GetDomainSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        string GetDomain();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConfigurationService/GetADFSEncryptionCertificate", ReplyAction="http://tempuri.org/IConfigurationService/GetADFSEncryptionCertificateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/GetADFSEncryptionCertificateSoapExceptionFau" +
            "lt", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        string GetADFSEncryptionCertificate(bool formatted);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConfigurationService/GetADFSSigningCertificate", ReplyAction="http://tempuri.org/IConfigurationService/GetADFSSigningCertificateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/GetADFSSigningCertificateSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        string GetADFSSigningCertificate(bool formatted);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConfigurationService/GetIDPXMLContent", ReplyAction="http://tempuri.org/IConfigurationService/GetIDPXMLContentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/GetIDPXMLContentSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        string GetIDPXMLContent(bool stripped);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConfigurationService/GetApplicationTypes", ReplyAction="http://tempuri.org/IConfigurationService/GetApplicationTypesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/GetApplicationTypesSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        System.Collections.Generic.List<string> GetApplicationTypes();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConfigurationService/GetVersion", ReplyAction="http://tempuri.org/IConfigurationService/GetVersionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/GetVersionSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        string GetVersion();
    }
}
