using System;
using System.ServiceModel;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Contracts;
using ZalneZa.Service.Common;

namespace ZalneZa.Repository.Metadata 
{
    /// <summary>
    /// Handler for messages received from repositories, in this case the data services and Web.
    /// </summary>
    internal class RepositoryChangeHandler : IRepositoryChange
    {
        /// <summary>
        /// Stores the hosting Repository manager
        /// </summary>
        private readonly RepositoryManager _manager;

        /// <summary>
        /// Initializes a new instance of the RepositoryChangeHandler class.
        /// </summary>
        /// <param name="manager">The repository manager.</param>
        public RepositoryChangeHandler(IRepositoryManager manager) 
        {
            // The "as" cast leaves the field null for other IRepositoryManager types, and
            // registration changes would then fail with a NullReferenceException.
            _manager = manager as RepositoryManager;
        }

        /// <summary>
        /// Called when a repository registration has changed.
        /// </summary>
        /// <param name="notification">The notification.</param>
        public void RepositoryRegistrationChanged(RepositoryRegistrationNotification notification)
        {
            // Unlike the notifier endpoint, no validity check is made here, so a null notification
            // throws.
            _manager.OnRegistrationChanged(notification.Change, notification.Registration);
        }

        /// <summary>
        /// Called when a a single object has changed.
        /// </summary>
        /// <param name="notification">The notification.</param>
        public void ObjectChanged(ObjectNotification notification)
        {
            // This handler only serves registration changes; every other member of the contract
            // throws NotSupportedException.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Called when a a number of objects have changed.
        /// </summary>
        /// <param name="notification">The notification.</param>
        public void ObjectsChanged(ObjectsNotification notification)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Called when the repository descriptor has changed. (The admin player has presumably updated some settings)
        /// </summary>
        /// <param name="notification">The notification.</param>
        public void RepositoryDescriptorChanged(RepositoryDescriptorNotification notification)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the infrastructure version.
        /// </summary>
        /// <returns>The infrastructure version.</returns>
        public string GetInfrastructureVersion()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the contract version.
        /// </summary>
        /// <returns>The contract version.</returns>
        public string GetContractVersion()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the implementation version.
        /// </summary>
        /// <returns>The implementation version.</returns>
        public string GetImplementationVersion()
        {
            throw new NotSupportedException();
        }
    }
}
