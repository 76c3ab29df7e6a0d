using System;
using System.Linq;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;
using ZalneZa.Log;

namespace ZalneZa.Common.Application
{
    /// <summary>
    /// Application context. Contains various static helper properties.
    /// </summary>
    public abstract class ApplicationContext : ContextSingleton<ApplicationContext>, IExceptionLogger
    {
        private readonly IApplicationInfo _info;
        private readonly ApplicationDescriptor _application;
        private ILog _log;
        private string _path;

        protected abstract string RegistryRootPath { get; }

        /// <summary>
        /// Base construction runs first and sets Identity, so the check below knows whether this is
        /// the primary. CreateApplicationInfo is virtual and runs before derived constructors have
        /// set their fields.
        /// </summary>
        protected ApplicationContext(ApplicationDescriptor application, ILog log, bool allowSecondaryInstances = false)
            : base(allowSecondaryInstances)
        {
            ArgumentValidator.IsNotNull("application", application);
            _application = application;
            _info = CreateApplicationInfo();

            // Secondary instances cannot be responsible for global services
            if (Identity == ContextIdentity.Primary)
            {
                ArgumentValidator.IsNotNull("log", log);
                _log = log;

                // Registers the primary instance as the exception logger; Close(Primary)
                // unregisters it.
                FrameworkServices.RegisterService<IExceptionLogger>(Instance, true);
            }
        }

        /// <summary>
        /// Determines whether the application context has been properly initialized.
        /// </summary>
        public static bool IsValid
        {
            // Every other static member here dereferences Instance, so check this before using
            // them.
            get { return Instance != null; }
        }

        /// <summary>
        /// Gets the application descriptor from the initialized primary context instance.
        /// </summary>
        public static ApplicationDescriptor Descriptor
        {
            get
            {
                return Instance._application;
            }
        }

        /// <summary>
        /// Gets the application's root directory. This is same as <see cref="FrameworkEnvironment.ProcessExecutablePath"/>. 
        /// </summary>
        public static string RootPath
        {
            get
            {
                return Instance.GetApplicationPath();
            }
        }

        /// <summary>
        /// Gets the path to the registry root for the application, can use used by various utilities
        /// to store application-specific data in the registry.
        /// </summary>
        public static string RegistryRoot
        {
            get
            {
                return Instance.RegistryRootPath;
            }
        }

        /// <summary>
        /// Gets the information about application, eg. version. Use this to customize the the product's about info.
        /// </summary>
        public static IApplicationInfo Info
        {
            get
            {
                return Instance._info;
            }
        }

        public static ILog Log
        {
            get
            {
                return Instance._log;
            }
        }
        
        /// <summary>
        /// Returns the unique identifier for this application to be used in an audit trail for data modifications.  By default,
        /// the process name is returned unless the <see cref="AuditFeature"/> property is overridden and provides
        /// more detail in the form of the feature name.
        /// </summary>
        public static string AuditIdentifier
        {
            get
            {
                // With a process "app" and feature "Import" this gives "app - Import"; with no
                // feature, just "app".
                string featureName = Instance.AuditFeature;

                return string.Format("{0}{1}{2}",
                    Applications.CurrentProcessName,
                    string.IsNullOrWhiteSpace(featureName) ? string.Empty : " - ",
                    string.IsNullOrWhiteSpace(featureName) ? string.Empty : featureName);
            }
        }
        
        /// <summary>
        /// Creates assembly loader, that will search all application contexts for assemblies.
        /// </summary>
        public static AssemblyLoader CreateAssemblyLoader(string assemblyName, bool isSigned)
        {
            // Searches the paths of all contexts, secondaries first, but always with the primary's
            // version.
            return new AssemblyLoader(assemblyName, Info.Version, isSigned, Instances.Select(i => i.ApplicationPath));
        }

        /// <summary>
        /// Creates assembly loader, that will search application context for one assembly.
        /// </summary>
        public static AssemblyLoader CreateAssemblyLoader(ContextIdentity identity, string assemblyName, bool isSigned)
        {
            ApplicationContext context = GetInstance(identity);
            if (context == null)
            {
                return null;
            }

            return new AssemblyLoader(assemblyName, context._info.Version, isSigned, new[] { context.ApplicationPath });
        }

        public static T Service<T>() where T : class
        {
            foreach (var instance in Instances)
            {
                T service = instance.GetService<T>();
                if (service != null)
                {
                    return service;
                }
            }

            // Reached when no context provides T; the result of AssertServiceNotSupported is
            // returned.
            return TypedServiceProvider.AssertServiceNotSupported<T>();
        }

        /// <summary>
        /// Closes the application context. It has no effect when not initialized. 
        /// </summary>
        public static void Close()
        {
            Close(ContextIdentity.Primary);
        }

        /// <summary>
        /// Closes the application context. It has no effect when not initialized. 
        /// </summary>
        public static void Close(ContextIdentity identity)
        {
            ApplicationContext context = GetInstance(identity);
            if (context == null)
            {
                return;
            }

            // OnClosing runs before the log is closed, so overrides can still write to it.
            context.OnClosing();

            if (identity == ContextIdentity.Primary)
            {
                // Only the primary owns the log and the global exception logger; secondaries only
                // leave the registry.
                if (context._log != null)
                {
                    context._log.Close();
                    context._log = null;
                }

                // unregister core services
                FrameworkServices.UnregisterService(typeof(IExceptionLogger));
            }

            CloseInstance(identity);
        }

        void IExceptionLogger.LogException(CommonException e)
        {
            // Any failure while logging is swallowed, so reporting an exception can never throw
            // again.
            try
            {
                if (Log != null)
                {
                    Log.Error(e.Type, e.EventId, e, null);
                }
            }
            catch (Exception)
            {
                //suppress since log cannot call itself
            }
        }

        protected virtual string ApplicationPath
        {
            get
            {
                return FrameworkEnvironment.ProcessExecutablePath;
            }
        }

        /// <summary>
        /// Gets the secondary indentifier for this application to be used in an audit trail for data modifications.  This is usually
        /// the name of the feature that is being used to make changes.
        /// </summary>
        protected virtual string AuditFeature
        {
            get
            {
                return null;
            }
        }

        protected virtual IApplicationInfo CreateApplicationInfo()
        {
            return new ApplicationInfo();
        }

        protected virtual T GetService<T>() where T : class
        {
            return null;
        }

        protected virtual void OnClosing()
        {
        }

        /// <summary>
        /// The path is read once and cached. A failure becomes CommonException 70 and is retried on
        /// the next call, because _path stays null.
        /// </summary>
        private string GetApplicationPath()
        {
            if (_path == null)
            {
                try
                {
                    _path = ApplicationPath;
                }
                catch (Exception e)
                {
                    throw new CommonException(GetType(), 70, e, "Failed to retrieve the application path.");
                }
            }

            return _path;
        }
    }
}
