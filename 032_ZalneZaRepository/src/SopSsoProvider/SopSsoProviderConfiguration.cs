/*
 * Supplies the configuration object that SopSsoProvider.CreateConfiguration returns. It is bound
 * to the same DorverenSop definition as the provider and adds no settings of its own.
 */
using System;
using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.SsoApi.Provider;

namespace ZalneZa.Repository.SopSsoProvider
{
    /// <summary>
    /// The configuration of the individual S&amp;OP provider
    /// </summary>
    internal class SopSsoProviderConfiguration : SsoConfiguration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SopSsoProviderConfiguration"/> class.
        /// </summary>
        public SopSsoProviderConfiguration()
            : base(SsoProviderDefinitions.DorverenSop)
        {
        }

        /// <summary>
        /// Gets the old configuration last version.
        /// </summary>
        /// <value>The old configuration last version.</value>
        protected override Version OldConfigurationLastVersion
        {
            get { return new Version(0, 0, 0, 0); }
        }
    }
}
