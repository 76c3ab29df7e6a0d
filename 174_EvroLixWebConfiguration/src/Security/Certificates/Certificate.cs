using System.Security.Cryptography.X509Certificates;
using EvroLix.WebConfiguration.Configuration;

namespace EvroLix.WebConfiguration.Security.Certificates
{
	/// <summary>The certificates an application's https binding can use: the machine's personal store.</summary>
	public static class Certificate
	{
		public static X509Store GetCertificates(SettingsBag settingsBag)
		{
			X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
			store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
			return store;
		}
	}
}
