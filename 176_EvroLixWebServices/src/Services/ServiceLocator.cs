/*
 * Single shared service container that the web services use to find their helpers by interface
 * type. The first read of Instance creates the container and registers one instance of each
 * service. Later reads return the same container, so every registered service is shared by all
 * requests. GetService<T> wraps the untyped lookup with a cast.
 */
using System;
using System.ComponentModel.Design;
using EvroLix.WebServices.Services.Credentials;
using LogIDs = EvroLix.WebServices.LogIDs;
using IHttpContextHelper = ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.IHttpContextHelper;
using IHttpSession = ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.IHttpSession;
using IUrlBuilder = ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.IUrlBuilder;
using HttpContextHelper = ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.HttpContextHelper;
using HttpSession = ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.HttpSession;
using UrlBuilder = ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.UrlBuilder;

namespace EvroLix.WebServices.Services
{
    internal class ServiceLocator : ServiceContainer
    {
        /// <summary>
        /// Lock object for the first creation of the container.
        /// </summary>
        private static readonly object padlock = new object();
        /// <summary>
        /// Set once under the lock and never replaced afterwards.
        /// </summary>
        private static ServiceLocator _locator;


        public ServiceLocator()
        {
            Log.WriteDebug(LogIDs.Services, "Entered ServiceLocator.ctor");
        }

        public static ServiceLocator Instance
        {
            get
            {
                // The outer check skips the lock once the container exists; the inner check keeps
                // two threads that both saw null from creating two containers.
                if (_locator == null)
                {
                    lock (padlock)
                    {
                        if (_locator == null)
                        {
                            Log.WriteDebug(LogIDs.Services, "Entered ServiceLocator.Instance: Create services");
                            _locator = new ServiceLocator();
                            _locator.AddService(typeof(IHttpSession), new HttpSession());
                            // Must be registered before UrlBuilder, because the UrlBuilder
                            // constructor below looks up the context helper; ServiceContainer
                            // returns null for a type not yet added.
                            _locator.AddService(typeof(IHttpContextHelper), new HttpContextHelper());
                            _locator.AddService(typeof(IUrlBuilder), new UrlBuilder(_locator.GetService<IHttpContextHelper>()));
                            _locator.AddService(typeof(ICosContextHandler), new CosContextHandler());
                            _locator.AddService(typeof(ILoginFromService), new LoginFromService());
                            _locator.AddService(typeof(ILogoutFromService), new LogoutFromService());
                            _locator.AddService(typeof(IRequestHelper), new RequestHelper());
                            _locator.AddService(typeof(ISimpleCosObjectBuilder), new SimpleCosObjectBuilder());
                            _locator.AddService(typeof(ILanguageHandler), new LanguageHandler());
                            _locator.AddService(typeof(IReportMetaDataConverter), new ReportMetaDataConverter());
                            _locator.AddService(typeof(IFSProvider), new IFSProvider());
                            _locator.AddService(typeof(ICredentialsFactory), new CredentialsFactory());
                            _locator.AddService(typeof(IEnvironment), new Environment());
                        }
                    }                   
                }
                return _locator;
            }
        }

        public T GetService<T>()
        {
            // For an interface that was never registered, the lookup returns null and the cast
            // passes that null on.
            return (T)GetService(typeof(T));
        }
    }
}
