using System;
using System.Linq;
using ZalneZa.Service.Common;

namespace ZalneZa.Repository.Metadata
{
    /// <summary>
    /// Base of the infrastructure contracts the repository manager serves (RepositoryChangeContractNoMetrics):
    /// answers the IInfrastructureContract versions for the contract the derived class implements.
    /// </summary>
    public abstract class InfrastructureContracts : IInfrastructureContract
    {
        /// <summary>
        /// The name of the served contract: its interface's name without the leading "I" ("RepositoryChange").
        /// </summary>
        protected string ContractName
        {
            get
            {
                var contract = GetType().GetInterfaces().FirstOrDefault(i => i != typeof(IInfrastructureContract) && typeof(IInfrastructureContract).IsAssignableFrom(i));
                return contract == null ? string.Empty : contract.Name.Substring(1);
            }
        }

        public string GetInfrastructureVersion()
        {
            return Infrastructure.Version.ToString();
        }

        public string GetContractVersion()
        {
            return GetContractVersion(ContractName);
        }

        public string GetImplementationVersion()
        {
            return GetImplementationVersion(ContractName);
        }

        protected virtual string GetContractVersion(string contractName)
        {
            return "1.0";
        }

        protected virtual string GetImplementationVersion(string contractName)
        {
            return typeof(InfrastructureContracts).Assembly.GetName().Version.ToString();
        }

        /// <summary>
        /// A notification is handled only when it carries data.
        /// </summary>
        protected virtual bool IsNotificationValid(NotificationData notification)
        {
            return notification != null;
        }
    }
}
