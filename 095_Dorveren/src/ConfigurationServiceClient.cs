using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Net.Security;
using System.ServiceModel;
using System.ServiceModel.Channels;
using TordeTix.Web.ServiceModels;


[DebuggerStepThrough()]
[GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class ConfigurationServiceClient : ClientBase<IConfigurationService>, IConfigurationService
{
	
	public ConfigurationServiceClient()
	{
	}
	
	public ConfigurationServiceClient(string endpointConfigurationName) : 
			base(endpointConfigurationName)
	{
	}
	
	public ConfigurationServiceClient(string endpointConfigurationName, string remoteAddress) : 
			base(endpointConfigurationName, remoteAddress)
	{
	}
	
	public ConfigurationServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress) : 
			base(endpointConfigurationName, remoteAddress)
	{
	}
	
	public ConfigurationServiceClient(Binding binding, EndpointAddress remoteAddress) : 
			base(binding, remoteAddress)
	{
	}
	
	public TordeTix.Web.ServiceModels.Application[] GetApplications()
	{
		return base.Channel.GetApplications();
	}
	
	public void AddOrReplaceApplication(TordeTix.Web.ServiceModels.Application application)
	{
		base.Channel.AddOrReplaceApplication(application);
	}
	
	public string GetTrustedIssuersXML()
	{
		return base.Channel.GetTrustedIssuersXML();
	}
	
	public string GetTokenIssuerURL()
	{
		return base.Channel.GetTokenIssuerURL();
	}
	
	public string GetApplicationURL()
	{
		return base.Channel.GetApplicationURL();
	}
	
	public string GetAttributeServiceURL()
	{
		return base.Channel.GetAttributeServiceURL();
	}
	
	public string GetADFSEncryptionCertificate(bool formatted)
	{
		return base.Channel.GetADFSEncryptionCertificate(formatted);
	}
	
	public string GetADFSSigningCertificate(bool formatted)
	{
		return base.Channel.GetADFSSigningCertificate(formatted);
	}
	
	public string GetIDPXMLContent(bool stripped)
	{
		return base.Channel.GetIDPXMLContent(stripped);
	}
	
	public string[] GetApplicationTypes()
	{
		return base.Channel.GetApplicationTypes();
	}
	
	public string GetVersion()
	{
		return base.Channel.GetVersion();
	}
}
