#region Using

using System;
using System.ServiceModel;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Service.Common;

#endregion

namespace ZalneZa.Repository.Contracts
{
    /// <summary>
    /// The repository change notification service contract.
    /// </summary>
    [ServiceContract]
    public interface IRepositoryChange : IInfrastructureContract
    {
        /// <summary>
        /// Notification of changes in an Repository registration.
        /// </summary>
        /// <param name="notification">The notification.</param>
        [OperationContract()]
        void RepositoryRegistrationChanged(RepositoryRegistrationNotification notification);

        /// <summary>
        /// Notification of changes of an <see cref="Object"/>.
        /// </summary>
        /// <param name="notification">The notification.</param>
        [OperationContract()]
        void ObjectChanged(ObjectNotification notification);

        /// <summary>
        /// Notification of changes of mulitple <see cref="Object">Objects</see> of an object type.
        /// </summary>
        /// <param name="notification">The notification.</param>
        [OperationContract()]
        void ObjectsChanged(ObjectsNotification notification);

        /// <summary>
        /// Notification of changes in an repository descriptor.
        /// </summary>
        /// <param name="notification">The notification.</param>
        [OperationContract()]
        void RepositoryDescriptorChanged(RepositoryDescriptorNotification notification);
    }
}
