using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Repository.Sso;
using ZalneZa.Repository.SsoApi;

namespace ZalneZa.Repository.SsoProvider
{
    #region Namespace alias declarations

    using Version = System.Version;

    #endregion

    /// <summary>
    /// Shared provider core. It owns the loaded configuration and the caller's credentials, and
    /// logs each entry point. Derived classes supply CreateConfiguration and the optional *Internal
    /// hooks.
    /// </summary>
    internal abstract class SsoProviderBase : ISsoProviderBase
    {
        #region Construction

        protected SsoProviderBase(Sso.SsoDefinition.Provider providerType)
        {
            Provider = providerType;
            ProviderType = Sso.SsoDefinition.GetProviderId(Provider);
            ProviderGroupType = Sso.SsoDefinition.GetProviderGroupId(Provider);
            ProviderUserType = Sso.SsoDefinition.GetProviderUserId(Provider);
            ClassName = GetType().FullName;
        }
        
        /// <summary>
        /// Used for custom providers that bring their own type ids instead of a predefined
        /// provider.
        /// </summary>
        protected SsoProviderBase(Guid providerId, Guid providerGroupId, Guid providerUserId)
        {
            Provider = Sso.SsoDefinition.Provider.Custom;
            ProviderType = providerId;
            ProviderGroupType = providerGroupId;
            ProviderUserType = providerUserId;
            ClassName = GetType().FullName;
        }

        #endregion

        #region ISsoProviderBase Members

        public Guid ProviderType { get; private set; }

        public Guid ProviderGroupType { get; private set; }

        public Guid ProviderUserType { get; private set; }

        /// <summary>
        /// Write-only. The value is only forwarded to Log.Init.
        /// </summary>
        public ISsoProviderLog Logger { set { Log.Init(value); } }

        /// <summary>
        /// Cryptography functionality used to encrypt or decrypt information from and to the
        /// configuration xml stream.
        /// </summary>
        public ISsoCryptography Cryptography { protected get; set; }

        public List<Tuple<string, Type>> GetConfigurationDefinition()
        {
            Log.Singleton.LogMethod(LogId.ConfigDefinition, ClassName, "GetConfigurationDefinition");

            // We need to create a configuration instance so that the configuration definition 
            // is available for us.
            SsoConfiguration configuration = CreateConfiguration();

            // Return the definition. We create a copy of the definition.
            return configuration.Definition.ToList();
        }

        /// <summary>
        /// Works on a throw-away configuration and leaves Configuration untouched.
        /// </summary>
        public string TransformConfiguration(string interfaceVersion, List<Tuple<string, string>> values)
        {
            Log.Singleton.LogMethodParameter(LogId.TransformConfig, ClassName, 
                "TransformConfiguration", 1, interfaceVersion);

            // First create a configuration
            SsoConfiguration configuration = CreateConfiguration();
            
            // Then initialize the configuration with the passed in data.
            configuration.SetValues(values);

            // Transform it into a stream
            return GetConfigurationStream(configuration, interfaceVersion);
        }

        public bool Configure(string parameters)
        {
            Log.Singleton.LogMethodParameter(LogId.Initialize, ClassName, "Init", 1, parameters);

            // Create the configuration instance
            Configuration = CreateConfiguration();
            // On failure Configuration is reset to null. GetConfiguration then has nothing to
            // save, so it needs a successful Configure first.
            if (!Configuration.Load(parameters))
            {
                Configuration = null; // Nullify it if we couldn't be loaded.
                return false; // Return false
            }

            // Inform the derived class that we have been configured.
            return ConfigureInternal();
        }

        /// <summary>
        /// Precondition: Configure has returned true. Otherwise config is null inside
        /// GetConfigurationStream.
        /// </summary>
        public string GetConfiguration(string interfaceVersion)
        {
            return GetConfigurationStream(Configuration, interfaceVersion);
        }

        public bool InitializeContext(string user, string password)
        {
            Log.Singleton.LogMethodParameter(LogId.Initialize, ClassName, "Init", 1, user);
            // The password is never logged. Only "***" or null is written, showing whether one was
            // given.
            Log.Singleton.LogMethodParameter(LogId.Initialize, ClassName, "Init", 2, password == null ? null : "***");

            // Record the user name and password for later use. We will use these on requests.
            UserName = user;
            UserPassword = password;

            // Inform derived class that it should initialize the context.
            return InitializeContextInternal();
        }

        public void Close()
        {
            Log.Singleton.LogMethod(LogId.Close, ClassName, "Close");
            CloseInternal();
        }

        #endregion
        
        #region Members

        /// <summary>
        /// Provides access to the provider type
        /// </summary>
        public Sso.SsoDefinition.Provider Provider { get; private set; }

        /// <summary>
        /// Provides access to the configuration instance.
        /// </summary>
        public SsoConfiguration Configuration { get; private set; }

        /// <summary>
        /// Gets the name of the class of this instance.
        /// </summary>
        protected string ClassName { get; private set; }

        protected string UserName { get; private set; }

        protected string UserPassword { get; private set; }

        #endregion

        #region Methods

        protected abstract SsoConfiguration CreateConfiguration();

        /// <summary>
        /// This method is called when the provider needs to be initialized with configuration values
        /// This method is only called from Configure.
        /// </summary>
        protected virtual bool ConfigureInternal()
        {
            return true;
        }

        /// <summary>
        /// This method is called to allow initialization for authentication environment.
        /// This method is only called from InitializeContext.
        /// </summary>
        protected virtual bool InitializeContextInternal()
        {
            return true;
        }

        protected virtual void CloseInternal()
        {
        }

        /// <summary>
        /// interfaceVersion needs at least "major.minor". A null or malformed string makes the
        /// Version constructor throw. "1.2", "1.9" and "1.10" get the legacy format (Save(true)).
        /// "1.11", "2.0" and "0.5" get the latest format.
        /// </summary>
        private string GetConfigurationStream(SsoConfiguration config, string interfaceVersion)
        {
            Version parsedVersion = new Version(interfaceVersion);
            if ((parsedVersion.Major == 1) && (parsedVersion.Minor <= 10))
            {
                // return version 1.10
                return config.Save(true);
            }

            // return last version.
            return config.Save(false);
        }

        #endregion
    }
}
