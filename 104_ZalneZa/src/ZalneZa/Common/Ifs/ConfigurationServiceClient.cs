using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Diagnostics;

namespace ZalneZa.Common.Security.Ifs {

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    public class ConfigurationServiceClient : ClientBase<IConfigurationService>, IConfigurationService {
        
        public ConfigurationServiceClient() {
        }
        
        public ConfigurationServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ConfigurationServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ConfigurationServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ConfigurationServiceClient(Binding binding, EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public List<Application> GetApplications()
        {
            return Channel.GetApplications();
        }

        public int CanActivateApplication(string applicationName)
        {
            return Channel.CanActivateApplication(applicationName);
        }

        public string GetComputerName()
        {
            return Channel.GetComputerName();
        }

        public void AddOrReplaceApplication(Application application)
        {
            Channel.AddOrReplaceApplication(application);
        }

        public Application VerifyApplication(Application application)
        {
            return Channel.VerifyApplication(application);
        }

        public string GetTrustedIssuersXML()
        {
            return Channel.GetTrustedIssuersXML();
        }

        public string GetTokenIssuerURL()
        {
            return Channel.GetTokenIssuerURL();
        }

        public string GetApplicationURL()
        {
            return Channel.GetApplicationURL();
        }

        public string GetApplicationVersion()
        {
            return Channel.GetApplicationVersion();
        }

        public string GetProvisioningServiceURL(ServiceSecurityMethod securityMethod)
        {
            return Channel.GetProvisioningServiceURL(securityMethod);
        }

        public string GetProvisioningServiceMetadataURL()
        {
            return Channel.GetProvisioningServiceMetadataURL();
        }

        public string GetAttributeServiceURL(ServiceSecurityMethod securityMethod)
        {
            return Channel.GetAttributeServiceURL(securityMethod);
        }

        public string GetAttributeServiceMetadataURL()
        {
            return Channel.GetAttributeServiceMetadataURL();
        }

        public bool IsServiceSecurityMethodEnabled(ServiceSecurityMethod securityMethod)
        {
            return Channel.IsServiceSecurityMethodEnabled(securityMethod);
        }

        public SecurityModeSecurityModeEnum GetSecurityMode()
        {
            return Channel.GetSecurityMode();
        }

        public bool IsADFSConfigured()
        {
            return Channel.IsADFSConfigured();
        }

        public string GetDomain()
        {
            return Channel.GetDomain();
        }

        public string GetADFSEncryptionCertificate(bool formatted)
        {
            return Channel.GetADFSEncryptionCertificate(formatted);
        }

        public string GetADFSSigningCertificate(bool formatted)
        {
            return Channel.GetADFSSigningCertificate(formatted);
        }

        public string GetIDPXMLContent(bool stripped)
        {
            return Channel.GetIDPXMLContent(stripped);
        }

        public List<string> GetApplicationTypes()
        {
            return Channel.GetApplicationTypes();
        }

        public string GetVersion()
        {
            return Channel.GetVersion();
        }
    }
    
}
