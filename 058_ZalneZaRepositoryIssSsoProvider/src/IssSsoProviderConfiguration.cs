/*
 * Holds the tenant that this provider's repository belongs to; the provider rejects a blank tenant
 * during configuration validation and fails authentication when a user's tenant claim differs,
 * ignoring case.
 */
namespace ZalneZa.Repository.IssSsoProvider {
    using System;
    
    using ZalneZa.Repository.SsoApi;
    using ZalneZa.Repository.SsoApi.Provider;
    
    using Strings = Resources.Strings_Exceptions;
    internal class IssSsoProviderConfiguration : SsoConfiguration {
        /// <inheritdoc />
        public IssSsoProviderConfiguration() : base(SsoProviderDefinitions.DorverenSs) {
            // The lambdas let the base configuration read and assign Tenant through its registered
            // name.
            this.RegisterProperty("Tenant", typeof(System.String), false, () => Tenant, value => Tenant = value);
        }
        
        /// <summary>Gets or sets the tenant of the user that will log in.</summary>
        public System.String Tenant { get; set; }
        
        protected override System.Version OldConfigurationLastVersion {
            get {
                return new Version(0, 0, 0, 0);
            }
        }
    }
}
