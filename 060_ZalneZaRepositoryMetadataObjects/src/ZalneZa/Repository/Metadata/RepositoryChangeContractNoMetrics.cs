using System;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata 
{
    /// <summary>
    /// The implementation of the RepositoryChange WCF contract
    /// on the Repository metadata notifier endpoint.
    /// </summary>
    public class RepositoryChangeContractNoMetrics : InfrastructureContracts, IRepositoryChange
    {
        /// <summary>
        /// Stores the hosting Repository manager
        /// </summary>
        private readonly RepositoryManager _manager;

        /// <summary>
        /// Initializes a new instance of the RepositoryChangeContractNoMetrics class.
        /// </summary>
        /// <param name="manager">The repository manager.</param>
        public RepositoryChangeContractNoMetrics(IRepositoryManager manager) 
        {
            // The "as" cast leaves the field null when the manager is not a RepositoryManager, so
            // every later call through it would then throw a NullReferenceException.
            _manager = manager as RepositoryManager;
        }

        /// <summary>
        /// Called when a repository registration has changed.
        /// </summary>
        /// <param name="notification">The notification.</param>
        public void RepositoryRegistrationChanged(RepositoryRegistrationNotification notification)
        {
            // Only notifications that pass the base class check are forwarded; others are dropped
            // silently.
            if (IsNotificationValid(notification))
            {
                _manager.OnRegistrationChanged(notification.Change, notification.Registration);
            }
        }

        /// <summary>
        /// Called when a a single object has changed.
        /// </summary>
        /// <param name="notification">The notification.</param>
        public void ObjectChanged(ObjectNotification notification)
        {
            if (IsNotificationValid(notification))
            {
                _manager.OnRepositoryObjectChanged(notification);
            }
        }

        /// <summary>
        /// Called when a a number of objects have changed.
        /// </summary>
        /// <param name="notification">The notification.</param>
        public void ObjectsChanged(ObjectsNotification notification)
        {
            if (IsNotificationValid(notification))
            {
                if (notification.Objects != null)
                {
                    // A null Objects list is ignored, and each item is forwarded on its own, in
                    // list order.
                    notification.Objects.ForEach(item => _manager.OnRepositoryObjectChanged(item));
                }
            }
        }

        /// <summary>
        /// Called when the repository descriptor has changed. (The admin player has presumably updated some settings)
        /// </summary>
        /// <param name="notification">The notification.</param>
        public void RepositoryDescriptorChanged(RepositoryDescriptorNotification notification)
        {
            if (IsNotificationValid(notification))
            {
                // The descriptor is handed to the settings object rather than to the manager's
                // change handlers.
                _manager.RepositorySettings.UpdateDescriptor(notification.Descriptor);
            }
        }

        /// <summary>
        ///  Gets the version of a named contract.
        /// </summary>
        /// <param name="contractName">The contract name.</param>
        /// <returns>The contract version.</returns>
        protected override string GetContractVersion(string contractName)
        {
            // Only this contract name gets a fixed version; any other name is answered by the base
            // class.
            if(contractName == "RepositoryChange")
            {
                return "1.0";    
            }
            return base.GetContractVersion(contractName);
        }

        /// <summary>
        /// Gets the version of the implementation.
        /// </summary>
        /// <param name="contractName">The contract name.</param>
        /// <returns>The implementation version.</returns>
        protected override string GetImplementationVersion(string contractName)
        {
            if (contractName == "RepositoryChange")
            {
                // The implementation version follows the assembly version, so it changes with each
                // build that bumps it.
                return GetType().Assembly.GetName().Version.ToString();
            }
            return base.GetImplementationVersion(contractName);
        }
    }
}
