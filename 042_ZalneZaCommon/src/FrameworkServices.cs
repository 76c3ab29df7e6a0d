using System;
using System.Collections.Concurrent;

namespace ZalneZa.Common
{
    /// <summary>
    /// Process-wide registry of framework services, such as the exception logger an application
    /// context registers. Service returns null for a service nobody registered.
    /// </summary>
    public static class FrameworkServices
    {
        private static readonly ConcurrentDictionary<Type, object> Services = new ConcurrentDictionary<Type, object>();

        public static void RegisterService<T>(T service, bool replace = false) where T : class
        {
            Validation.ArgumentValidator.IsNotNull("service", service);
            if (replace)
                Services[typeof(T)] = service;
            else if (!Services.TryAdd(typeof(T), service))
                throw new InvalidOperationException(string.Format("Service {0} is already registered.", typeof(T).Name));
        }

        public static void UnregisterService(Type serviceType)
        {
            object removed;
            Services.TryRemove(serviceType, out removed);
        }

        public static T Service<T>() where T : class
        {
            object service;
            return Services.TryGetValue(typeof(T), out service) ? (T)service : null;
        }
    }
}
