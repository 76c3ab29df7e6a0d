/*
 * WCF service contract whose three operations each return a version string: infrastructure,
 * contract and implementation.
 */
namespace ZalneZa.Common.Services {
    using System.ServiceModel;

    [ServiceContract]
    public interface IApplicationContract {
        [OperationContract]
        string GetInfrastructureVersion();

        [OperationContract]
        string GetContractVersion();

        [OperationContract]
        string GetImplementationVersion();
    }
}
