/*
 * Implements ILogService by routing each call through the inherited ServiceProxy helpers to a
 * LogServiceClient. AsyncLogger hands batches of entries to LogEntries. The three version getters
 * return strings from the same client.
 */
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Services;
using ZalneZa.Log.DataContracts;
using ZalneZa.Log.Service.Contracts;

namespace ZalneZa.Log.Proxy
{
    internal class LogServiceProxy : ServiceProxy<ILogService, LogServiceClient>, ILogService
    {
        #region construction

        /// <summary>
        /// Registers under ApplicationRealm.Log with the name "LogService"; useWorkers is passed to
        /// the base unchanged.
        /// </summary>
        public LogServiceProxy(IServiceFactory factory, bool useWorkers)
            : base(
                factory,
                ApplicationRealm.Log, "LogService", useWorkers)
        {
        }
        #endregion

        #region ILogService Members

        public void LogEntries(List<LogEntry> entries)
        {
            ExecuteVoidMethod((LogServiceClient service) => service.LogEntries(entries));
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

        #endregion
        /// <summary>
        /// Builds the client from the binding that Infrastructure.CreateApplicationBinding returns
        /// for the given security mode, with remoteParty as the endpoint address.
        /// </summary>
        protected override LogServiceClient CreateProxy(EndpointSecurityMode securityMode, string remoteParty)
        {
            return new LogServiceClient(Infrastructure.CreateApplicationBinding(false, securityMode, false, Factory), new System.ServiceModel.EndpointAddress(remoteParty));
        }


    }
}
