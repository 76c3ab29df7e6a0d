using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.SsoApi.Provider;

namespace ZalneZa.Repository.FsSsoProvider
{
	/// <summary>
	/// Provides a factory for the FS SSO provider.
	/// </summary>
	internal sealed class SsoProviderFactory : Repository.SsoApi.Provider.SsoProviderFactory
	{
		/// <summary>
		/// Overrides when derived class create a proper provider instance.
		/// </summary>
		/// <returns>A new instance of the provider</returns>
		public override ISsoProvider Create()
		{
			// Each call returns a new, unconfigured provider; the static constructor runs once per
			// process.
			return new FsSsoProvider();
		}
	}
}
