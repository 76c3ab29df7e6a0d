/*
 * Holds the provider identity, configuration and login credentials shared by every provider, and
 * runs the configuration lifecycle. The provider-type GUIDs come from SsoDefinition for built-in
 * providers or are passed in for custom ones. Configure must succeed before GetConfiguration or
 * any member query. InitializeContext stores the credentials that subclasses read through UserName
 * and UserPassword, and the virtual Internal hooks let subclasses add steps, defaulting to
 * success.
 */
using ZalneZa.Repository.Sso;
using ZalneZa.Repository.SsoApi;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalneZa.Repository.SsoProvider
{
    internal abstract class SsoProviderBase : ISsoProviderBase
    {
        protected SsoProviderBase(SsoDefinition.Provider providerType)
        {
            Provider = providerType;
            ProviderType = SsoDefinition.GetProviderId(Provider);
            ProviderGroupType = SsoDefinition.GetProviderGroupId(Provider);
            ProviderUserType = SsoDefinition.GetProviderUserId(Provider);
            // GetType returns the runtime subclass, so log entries name the concrete provider.
            ClassName = GetType().FullName;
        }

        protected SsoProviderBase(Guid providerId, Guid providerGroupId, Guid providerUserId)
        {
            Provider = SsoDefinition.Provider.Custom;
            ProviderType = providerId;
            ProviderGroupType = providerGroupId;
            ProviderUserType = providerUserId;
            ClassName = GetType().FullName;
        }

        public Guid ProviderType { get; private set; }
        public Guid ProviderGroupType { get; private set; }
        public Guid ProviderUserType { get; private set; }

        /// <summary>
        /// Write-only: the assigned logger goes to Log.Init, and the log calls here go through
        /// Log.Singleton.
        /// </summary>
        public ISsoProviderLog Logger { set { Log.Init(value); } }
        public ISsoCryptography Cryptography { protected get; set; }

        public List<Tuple<string, Type>> GetConfigurationDefinition()
        {
            Log.Singleton.LogMethod(LogId.ConfigDefinition, ClassName, "GetConfigurationDefinition");

            SsoConfiguration configuration = CreateConfiguration();
            return configuration.Definition.ToList();
        }

        /// <summary>
        /// Builds a throwaway configuration from the supplied name-value pairs and serializes it,
        /// leaving the provider's own Configuration untouched.
        /// </summary>
        public string TransformConfiguration(string interfaceVersion, List<Tuple<string, string>> values)
        {
            Log.Singleton.LogMethodParameter(LogId.TransformConfig, ClassName, "TransformConfiguration", 1, interfaceVersion);

            SsoConfiguration configuration = CreateConfiguration();
            configuration.SetValues(values);

            return GetConfigurationStream(configuration, interfaceVersion);
        }

        public bool Configure(string parameters)
        {
            Log.Singleton.LogMethodParameter(LogId.Initialize, ClassName, "Init", 1, parameters);

            // On a failed load Configuration is reset to null, so no half-loaded settings remain;
            // ConfigureInternal runs only after a successful load.
            Configuration = CreateConfiguration();
            if (!Configuration.Load(parameters))
            {
                Configuration = null;
                return false;
            }

            return ConfigureInternal();
        }

        public string GetConfiguration(string interfaceVersion)
        {
            return GetConfigurationStream(Configuration, interfaceVersion);
        }

        public bool InitializeContext(string user, string password)
        {
            Log.Singleton.LogMethodParameter(LogId.Initialize, ClassName, "Init", 1, user);
            // The password itself is never logged, only *** or null.
            Log.Singleton.LogMethodParameter(LogId.Initialize, ClassName, "Init", 2, (password != null) ? "***" : null);

            UserName = user;
            UserPassword = password;

            return InitializeContextInternal();
        }

        public void Close()
        {
            Log.Singleton.LogMethod(LogId.Close, ClassName, "Close");

            CloseInternal();
        }

        public SsoDefinition.Provider Provider { get; private set; }
        public SsoConfiguration Configuration { get; private set; }

        protected string ClassName { get; private set; }
        protected string UserName { get; private set; }
        protected string UserPassword { get; private set; }

        protected abstract SsoConfiguration CreateConfiguration();
        protected virtual bool ConfigureInternal()
        {
            return true;
        }

        protected virtual bool InitializeContextInternal()
        {
            return true;
        }

        protected virtual void CloseInternal() { }

        private string GetConfigurationStream(SsoConfiguration config, string interfaceVersion)
        {
            // new Version throws for a malformed string such as "1". For example, "1.10" and "1.2"
            // take the first branch, while "1.11" and "2.0" take the second.
            Version version = new Version(interfaceVersion);
            if (version.Major == 1 && version.Minor <= 10)
                return config.Save(true);

            return config.Save(false); // To remove cipher password
        }
    }
}
