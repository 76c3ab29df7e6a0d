/*
 * Provider UI for the DorverenFs provider type. It requires a user name and password, keeps its
 * settings in an FsSsoProviderConfiguration, and builds an attribute service client from that
 * configuration.
 */
using ZalneZa.Common.Security.Ifs;
using ZalneZa.Repository.Sso;
using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.SsoProvider;

namespace SolviTix.Repository.FsSsoProvider
{
    internal class FsSsoProviderUI : SsoProviderUi
    {
        /// <summary>
        /// Runs once before the type is first used. The null check keeps any factory that was
        /// assigned earlier.
        /// </summary>
        static FsSsoProviderUI()
        {
            // This callback allows us to create the service with a configurable endpoint address
            // if we need to do this so. If, however, any endpoint address is bound to the service, 
            // it will be used instead.
            if (IfsServices.AttributeServiceFactory == null)
            {
                IfsServices.AttributeServiceFactory = (binding, endpoint) => new AttributeServiceEx(binding, endpoint);
            }
        }

        public FsSsoProviderUI()
            : base(SsoDefinition.Provider.DorverenFs)
        {
            Images.Init();
        }

        protected override bool RequiresUserName
        {
            get
            {
                return true;
            }
        }

        protected override bool RequiresUserPassword
        {
            get
            {
                return true;
            }
        }

        protected override bool KnowsCurrentUser
        {
            get
            {
                return true;
            }
        }

        protected override SsoConfiguration CreateConfiguration()
        {
            // The Cryptography instance set on this provider is handed to the configuration so it
            // can encrypt and decrypt its values.
            return new FsSsoProviderConfiguration(Cryptography);
        }

        protected override SsoSettingsControl CreateSettingsControl()
        {
            return new SettingsControl();
        }

        protected override SsoRegisterForm CreateRegisterForm(ISsoProviderHelp providerHelp)
        {
            return new RegisterForm(this, providerHelp);
        }

        /// <summary>
        /// Needs a successful Configure call first, because Configuration is null until then and
        /// the cast result is dereferenced. The configuration service only serves to build the
        /// descriptor and is closed or aborted when the using block ends. The result is null if the
        /// created service is not an AttributeServiceEx.
        /// </summary>
        internal AttributeServiceEx CreateService()
        {
            FsSsoProviderConfiguration config = (Configuration as FsSsoProviderConfiguration);
            using (ConfigurationService configurationService =
                            IfsServices.CreateConfigurationService(config.FederationServerUrl))
            {
                return IfsServices.CreateAttributeService(IfsDescriptor.Create(configurationService), config.AdminUser,
                    config.AdminUserPassword) as AttributeServiceEx;
            }
        }
    }
}
