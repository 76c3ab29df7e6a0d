using System;
using System.Linq;
using EvroLix.WebConfiguration.Configuration;
using Microsoft.Web.Administration;

namespace EvroLix.WebConfiguration.IIS
{
	/// <summary>The https binding of an IIS 7 web site for federated (IFS) sign-in.</summary>
	public static class IIS7Bindings
	{
		private const string Const_HttpsBindingInformation = "*:443:";

		/// <summary>
		/// Adds an https binding on port 443 with the application certificate, unless the site
		/// already has one; the settings bag is told either way.
		/// </summary>
		public static void CreateBinding(ServerManager iis, Site site, SettingsBag settings)
		{
			ConfigurationElementCollection bindings = site.GetCollection("bindings");
			ConfigurationElement existing = bindings.FirstOrDefault(b => string.Equals((string)b["protocol"], "https", StringComparison.OrdinalIgnoreCase));
			if (existing != null)
			{
				settings.SendMessage(Messages.GetMsg_IIS_HttpsBindingIsAlreadyAvailable((string)existing["bindingInformation"]));
				return;
			}
			ConfigurationElement binding = bindings.CreateElement("binding");
			binding["protocol"] = "https";
			binding["bindingInformation"] = Const_HttpsBindingInformation;
			if (!string.IsNullOrEmpty(settings.IfsApplicationCertificateThumbprint))
			{
				binding["certificateHash"] = settings.IfsApplicationCertificateThumbprint;
				binding["certificateStoreName"] = "My";
				settings.SendMessage(Messages.GetMsg_IIS_HttpsBindingIsAlreadyAvailableUsingCertificate(Const_HttpsBindingInformation, settings.IfsApplicationCertificateThumbprint));
			}
			else
			{
				settings.SendMessage(Messages.GetMsg_IIS_HttpsBindingIsAlreadyAvailableNoCertificateDefined(Const_HttpsBindingInformation));
			}
			bindings.Add(binding);
			iis.CommitChanges();
		}
	}
}
