/*
 * Implements ILogConfiguration on the client side by handing each call to ServiceProxy's
 * ExecuteMethod as a lambda over the service contract. The constructor fixes the realm as Log and
 * the service name as "LogConfiguration". CreateProxy supplies the base class with a
 * LogConfigurationClient built from an application binding for the requested security mode and the
 * remote address it is given.
 */
using System.Collections.Generic;
using System.ServiceModel;
using ZalneZa.Common;
using ZalneZa.Common.Services;
using ZalneZa.Log.DataContracts;

namespace ZalneZa.Log.Proxy
{
    class LogConfigurationProxy : ServiceProxy<ILogConfiguration, LogConfigurationClient>, ILogConfiguration
    {
        /// <summary>
        /// useWorkers is passed to the base unchanged, while the realm and service name are fixed
        /// here.
        /// </summary>
        public LogConfigurationProxy(IServiceFactory factory, bool useWorkers)
            : base(factory, ApplicationRealm.Log, "LogConfiguration", useWorkers)
        {
        }

        #region ILogConfiguration implementation
        public LogFilter GetFilter(ObjectId servicePartId, string name)
        {
            // The arguments are captured by the lambda, so the same values are sent whichever
            // client instance ExecuteMethod passes in.
            return ExecuteMethod(service => service.GetFilter(servicePartId, name));
        }

        public System.Collections.Generic.List<LogFilter> GetFiltersByService(ObjectId servicePartId)
        {
            return ExecuteMethod(service => service.GetFiltersByService(servicePartId));
        }

        public string GetInfrastructureVersion()
        {
            return ExecuteMethod(proxy => proxy.GetInfrastructureVersion());
        }

        public string GetContractVersion()
        {
            return ExecuteMethod(proxy => proxy.GetContractVersion());
        }

        public string GetImplementationVersion()
        {
            return ExecuteMethod(proxy => proxy.GetImplementationVersion());
        }
        #endregion ILogConfiguration interface

        #region Protected methods
        /// <summary>
        /// A new binding is created for each client, and remoteParty must parse as an absolute URI,
        /// otherwise the EndpointAddress constructor throws UriFormatException.
        /// </summary>
        protected override LogConfigurationClient CreateProxy(EndpointSecurityMode securityMode, string remoteParty)
        {
            //  Create binding
            var binding = Infrastructure.CreateApplicationBinding(false, securityMode, false, Factory);

            //  Create proxy
            return new LogConfigurationClient(binding, new EndpointAddress(remoteParty));
        }
        #endregion Protected methods
    }
}
