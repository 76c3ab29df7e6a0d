/*
 * Keeps one factory per application descriptor, creating and caching a ServiceInstanceFactory on
 * the first lookup of an unknown descriptor, so later Get calls with an equal descriptor return
 * that same instance.
 */
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Validation;

namespace ZalneZa.Service.Common.Config
{
    internal class ServiceInstanceFactories : IServiceInstanceFactories
    {
        private readonly Dictionary<ApplicationDescriptor, IServiceInstanceFactory> _factories;

        internal ServiceInstanceFactories()
        {
            _factories = new Dictionary<ApplicationDescriptor, IServiceInstanceFactory>();
        }

        public void Register(IServiceInstanceFactory factory)
        {
            ArgumentValidator.IsNotNull(nameof(factory), factory);
            ArgumentValidator.IsNotNull("factory.Descriptor", factory.Descriptor);
            // Indexer assignment replaces any factory already registered for an equal descriptor
            // instead of throwing.
            _factories[factory.Descriptor] = factory;
        }

        public IServiceInstanceFactory Get(ApplicationDescriptor descriptor)
        {
            IServiceInstanceFactory service;
            if (!_factories.TryGetValue(descriptor, out service))
            {
                service = new ServiceInstanceFactory(descriptor);
                // Going through Register reuses its null checks and caches the new factory under
                // its own Descriptor.
                Register(service);
            }
            return service;
        }
    }

    public interface IServiceInstanceFactories
    {
        void Register(IServiceInstanceFactory factory);

        IServiceInstanceFactory Get(ApplicationDescriptor descriptor);
    }
}
