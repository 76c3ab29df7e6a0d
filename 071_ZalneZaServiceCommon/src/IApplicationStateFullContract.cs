using System.ServiceModel;

namespace ZalneZa.Service.Common
{
    /// <summary>
    /// Common interface for stateful service implementations.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Allowed)]
    public interface IApplicationStateFullContract : IApplicationContract
    {
        /// <summary>
        /// Indicates that consumer is going to use a service.
        /// </summary>
        [OperationContract]
        void OpenSession();

        /// <summary>
        /// Indicates that consumer is still using a service.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void KeepAlive();

        /// <summary>
        /// Indicates that consumer doesn't need a service anymore and could be closed.
        /// </summary>
        [OperationContract]
        void CloseSession();
    }
}
