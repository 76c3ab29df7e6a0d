/*
 * WCF contract with the same three version queries as IApplicationContract, but declared with
 * sessions not allowed.
 */
namespace ZalneZa.Common.Services {
    using System.ServiceModel;

    /// <summary>
    /// SessionMode.NotAllowed makes WCF reject any binding that would open a session for this
    /// contract.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.NotAllowed)]
    public interface IInfrastructureContract {
        [OperationContract]
        string GetInfrastructureVersion();
        [OperationContract]
        string GetContractVersion();
        [OperationContract]
        string GetImplementationVersion();
    }
}
