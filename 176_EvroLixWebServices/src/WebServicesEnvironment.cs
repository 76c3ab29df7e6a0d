/*
 * A single process-wide object, created on first use, that loads the settings file once and serves
 * shared configuration. It provides single sign-on provider information cached per COS name, the
 * machine repository configuration, the temporary working folder and the loaded settings. Members
 * that touch shared state lock on the single instance itself. Instances come only from Singleton,
 * so that lock target is already set whenever one of them runs.
 */
namespace EvroLix.WebServices
{
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.IO;
    using ZalneZa.Repository.Sso;
    using AlnoLix.Tree;
    using AlnoLix.Tools.Configuration;
    using Resources;

    /// <summary>
    /// Singleton static class represeting the interface services are accessible by
    /// through singleton static class the a static attributes can be accessed
    /// </summary>
    public sealed class WebServicesEnvironment
    {
        private const string Const_WebServicesRegistryKeyName = "SOFTWARE\\TORVODEX AG\\OlapStudio\\WebServices";
        private const string Const_ServerVariable_ApplicationPhysicalPath = "APPL_PHYSICAL_PATH";

        // The instance of WSEnvironment singleton class
        private static WebServicesEnvironment m_refEnvironment;
        // Is used to get the infromation about the COS providers.
        private IRepositoryConfiguration m_refCosMachineConfiguration = null;
        private Settings m_refSettings;

        /// <summary>
        /// N.B. Hashtable contain ISsoProviderInformations object indexed by the COS
        /// </summary>
        private Hashtable m_hshCosProvidersTable = new Hashtable(6);

        /// <summary>
        /// WebServicesEnvironment constructor
        /// </summary>
        private WebServicesEnvironment()
        {
            // Settings are loaded from the config file once, when the singleton is first created,
            // and WSSettings returns this same object afterwards.
            m_refSettings = new Settings();
            m_refSettings.LoadConfigFile();
        }
        #region Public functions

        public ISsoProviderInformations GetSsoProviderInformations(string cos)
        {
            // The check and the insert run under one lock, so two requests for the same COS cannot
            // both add it, which would make Hashtable.Add throw on the duplicate key. A null cos
            // makes ContainsKey throw ArgumentNullException.
            lock (m_refEnvironment)
            {
                // Already cached
                if (this.m_hshCosProvidersTable.ContainsKey(cos))
                {
                    return this.m_hshCosProvidersTable[cos] as ISsoProviderInformations;
                }

                ISsoProviderInformations list = null;
                try
                {
                    // A failed lookup is logged and rethrown and nothing is cached, so the next
                    // call for that COS tries again.
                    list = Root.GetCustomSsoProviders(cos);
                    this.m_hshCosProvidersTable.Add(cos, list);
                }
                catch (Exception ex)
                {
                    Log.WriteDebug(ex);
                    throw ex;
                }

                return list;
            }
        }


        #endregion Public fuctions

        /// <summary>
        /// Singleton accessor
        /// </summary>
        public static WebServicesEnvironment Singleton
        {
            get
            {
                // The instance is created on first access and reused for the life of the process.
                if (m_refEnvironment == null)
                {
                    m_refEnvironment = new WebServicesEnvironment();
                }
                return m_refEnvironment;
            }
        }

        /// <summary>
        /// Returns the machine configuration extracted from the MachineConfig.xml file
        /// </summary>
        public IRepositoryConfiguration CosMachineConfiguration
        {
            get
            {
                lock (m_refEnvironment)
                {
                    try
                    {
                        // The core configuration is refreshed on every read, so each access
                        // returns current machine settings. If that fails, the last value obtained
                        // is returned, or null if none ever was.
                        DWCoreConfiguration.Singleton.Refresh();
                        m_refCosMachineConfiguration = DWCoreConfiguration.Singleton.GetMachineConfiguration();

                    }
                    catch (Exception ex)
                    {
                        Log.WriteDebug(ex);
                        Trace.Write("DWCoreConfiguration.Singleton.GetMachineConfiguration() failed!" + ex.Message);
                    }

                    return m_refCosMachineConfiguration;
                }
            }
        }

        /// <summary>
        /// Returns the working folder path used for generating temporary files
        /// </summary>
        public string WorkingFolderPath
        {
            get
            {
                // Needs a current HTTP request. The result is the "temp" folder under the
                // application's physical path, read from the APPL_PHYSICAL_PATH server variable.
                var currentPath = System.Web.HttpContext.Current.Request.ServerVariables[Const_ServerVariable_ApplicationPhysicalPath];
                return Path.Combine(currentPath, "temp");
            }
        }

        public Settings WSSettings
        {
            get
            {
                lock (m_refEnvironment)
                {
                    return m_refSettings;
                }
            }
        }
    }
}
