/*
 * Offers the same three version operations as the application contract, but SessionMode.NotAllowed
 * forbids sessionful bindings for it.
 */
using System.ServiceModel;

namespace ZalneZa.Common.Services
{
  [ServiceContract(SessionMode = SessionMode.NotAllowed)]
  public interface IInfrastructureContract
  {
    [OperationContract]
    string GetInfrastructureVersion();

    [OperationContract]
    string GetContractVersion();

    [OperationContract]
    string GetImplementationVersion();
  }
}
