using ZalneZa.Common;

namespace ZalneZa.Service.Common.Config
{
    /// <summary>
    /// Factory for service instances.
    /// </summary>
    public interface IServiceInstanceFactory
    {
        /// <summary>
        /// Creates a service instance based on descriptor and identity.
        /// </summary>
        /// <param name="descriptor">Descriptor in case generic wrapper.</param>
        /// <param name="identity">Identity in settings.</param>
        /// <returns>Server instance.</returns>
        ServiceInstance Create(ApplicationDescriptor descriptor, int identity);
    }
}
