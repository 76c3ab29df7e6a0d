using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.SsoApi.Provider;

namespace ZalneZa.Repository.FsSsoProvider
{
	/// <summary>
	/// Provides configuration for the SSO Provider.
	/// </summary>
	internal class FsSsoProviderConfiguration : SsoConfiguration
	{
		/// <summary>
		/// Initializes a new instance of the <b>FsSsoProviderConfiguration</b> class.
		/// </summary>
		public FsSsoProviderConfiguration()
			: base(SsoProviderDefinitions.DorverenFs)
		{
			// The third argument is false for the server URL and tenant and true for the admin
			// credentials.
			RegisterProperty("FederationServerUrl", typeof(string), false, () => FederationServerUrl, value => FederationServerUrl = value);
			RegisterProperty("Tenant", typeof(string), false, () => Tenant, value => Tenant = value);
			RegisterProperty("AdminUser", typeof(string), true, () => AdminUser, value => AdminUser = value);
			RegisterProperty("AdminUserPassword", typeof(string), true, () => AdminUserPassword, value => AdminUserPassword = value);
		}

		/// <summary>
		/// Gets or sets the IFS Federation Server address url.
		/// </summary>
		/// <value>The server url.</value>
		public string FederationServerUrl
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the tenant.
		/// </summary>
		/// <value>The tenant.</value>
		public string Tenant
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the IFS admin user.
		/// </summary>
		/// <value>The admin user.</value>
		public string AdminUser
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the IFS admin user password.
		/// </summary>
		/// <value>The admin user password.</value>
		public string AdminUserPassword
		{
			get;
			set;
		}

		protected override System.Version OldConfigurationLastVersion
		{
			get { return new System.Version(0, 0, 0, 0); }
		}
	}
}
