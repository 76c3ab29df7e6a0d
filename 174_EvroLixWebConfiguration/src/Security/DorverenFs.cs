using System;
using System.ServiceModel;
using EvroLix.WebConfiguration.Configuration;
using ZalneZa.Common.Security.Ifs;

namespace EvroLix.WebConfiguration.Security
{
	/// <summary>The addresses of an IFS (federation) server, built from its https base address.</summary>
	public static class DorverenFs
	{
		public static string GetFederationMetadataUrl(string ifsServerHttps)
		{
			return Combine(ifsServerHttps, "FederationMetadata/2007-06/FederationMetadata.xml");
		}

		public static string GetIssuerUrl(string ifsServerHttps)
		{
			return Combine(ifsServerHttps, "services/trust/13/usernamemixed");
		}

		public static string GetIssuerTrustUrl(string ifsServerHttps)
		{
			return Combine(ifsServerHttps, "services/trust");
		}

		public static string GetMexUrl(string ifsServerHttps)
		{
			return Combine(ifsServerHttps, "services/trust/mex");
		}

		internal static string Combine(string baseUrl, string path)
		{
			return baseUrl.TrimEnd('/') + "/" + path;
		}
	}

	/// <summary>The IFS server's ConfigurationService (IConfigurationService over basic http).</summary>
	public class DorverenFsConfigurationService : IDisposable
	{
		private readonly ChannelFactory<IConfigurationService> factory;
		private readonly IConfigurationService service;

		public DorverenFsConfigurationService(string ifsServerHttp)
		{
			factory = new ChannelFactory<IConfigurationService>(new BasicHttpBinding(),
				new EndpointAddress(DorverenFs.Combine(ifsServerHttp, "ConfigurationService")));
			service = factory.CreateChannel();
		}

		/// <summary>Whether the server's ConfigurationService answers at the address; the failure is handed out.</summary>
		public static bool ValidateUrl(string ifsServerUrl, out Exception exception)
		{
			exception = null;
			try
			{
				using (DorverenFsConfigurationService service = new DorverenFsConfigurationService(ifsServerUrl))
					service.service.GetVersion();
				return true;
			}
			catch (Exception e)
			{
				exception = e;
				return false;
			}
		}

		/// <summary>The thumbprint-free base64 signing certificate of the server's token issuer.</summary>
		public string GetSigningCertificate()
		{
			return service.GetADFSSigningCertificate(false);
		}

		/// <summary>Registers (or replaces) the relying-party application of the web services.</summary>
		public void CreateApplication(SettingsBag settingsBag, string name, string url, string logoutUrl)
		{
			service.AddOrReplaceApplication(new Application
			{
				Name = name,
				URL = url,
				RelyingPartyIdentifier = url,
				Description = settingsBag.VirutalDirectoryName,
				Status = ApplicationStatusEnum.Active,
			});
		}

		public void Dispose()
		{
			if (factory.State == CommunicationState.Faulted)
				factory.Abort();
			else
				factory.Close();
		}
	}
}
