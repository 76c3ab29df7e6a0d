using TordeTix.Web.ServiceModels;
using System;
using System.CodeDom.Compiler;
using System.ServiceModel;

[ServiceContract(ConfigurationName="IConfigurationService")]
[GeneratedCode("System.ServiceModel", "3.0.0.0")]
public interface IConfigurationService
{
    [OperationContract(Action="http://tempuri.org/IConfigurationService/AddOrReplaceApplication", ReplyAction="http://tempuri.org/IConfigurationService/AddOrReplaceApplicationResponse"), FaultContract(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/AddOrReplaceApplicationSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
    void AddOrReplaceApplication(Application application);

    [OperationContract(Action="http://tempuri.org/IConfigurationService/GetApplications", ReplyAction="http://tempuri.org/IConfigurationService/GetApplicationsResponse"), FaultContract(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/GetApplicationsSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
    Application[] GetApplications();

    [OperationContract(Action="http://tempuri.org/IConfigurationService/GetApplicationTypes", ReplyAction="http://tempuri.org/IConfigurationService/GetApplicationTypesResponse"), FaultContract(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/GetApplicationTypesSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
    string[] GetApplicationTypes();

    [OperationContract(Action="http://tempuri.org/IConfigurationService/GetApplicationURL", ReplyAction="http://tempuri.org/IConfigurationService/GetApplicationURLResponse"), FaultContract(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/GetApplicationURLSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
    string GetApplicationURL();

    [OperationContract(Action="http://tempuri.org/IConfigurationService/GetTrustedIssuersXML", ReplyAction="http://tempuri.org/IConfigurationService/GetTrustedIssuersXMLResponse"), FaultContract(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/GetTrustedIssuersXMLSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
    string GetTrustedIssuersXML();

    [FaultContract(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/GetTokenIssuerURLSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols"), OperationContract(Action="http://tempuri.org/IConfigurationService/GetTokenIssuerURL", ReplyAction="http://tempuri.org/IConfigurationService/GetTokenIssuerURLResponse")]
    string GetTokenIssuerURL();

    [OperationContract(Action="http://tempuri.org/IConfigurationService/GetAttributeServiceURL", ReplyAction="http://tempuri.org/IConfigurationService/GetAttributeServiceURLResponse"), FaultContract(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/GetAttributeServiceURLSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
    string GetAttributeServiceURL();

    [FaultContract(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/GetADFSEncryptionCertificateSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols"), OperationContract(Action="http://tempuri.org/IConfigurationService/GetADFSEncryptionCertificate", ReplyAction="http://tempuri.org/IConfigurationService/GetADFSEncryptionCertificateResponse")]
    string GetADFSEncryptionCertificate(bool formatted);

    [OperationContract(Action="http://tempuri.org/IConfigurationService/GetADFSSigningCertificate", ReplyAction="http://tempuri.org/IConfigurationService/GetADFSSigningCertificateResponse"), FaultContract(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/GetADFSSigningCertificateSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
    string GetADFSSigningCertificate(bool formatted);

    [FaultContract(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/GetIDPXMLContentSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols"), OperationContract(Action="http://tempuri.org/IConfigurationService/GetIDPXMLContent", ReplyAction="http://tempuri.org/IConfigurationService/GetIDPXMLContentResponse")]
    string GetIDPXMLContent(bool stripped);

    [OperationContract(Action="http://tempuri.org/IConfigurationService/GetVersion", ReplyAction="http://tempuri.org/IConfigurationService/GetVersionResponse"), FaultContract(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IConfigurationService/GetVersionSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
    string GetVersion();
}
