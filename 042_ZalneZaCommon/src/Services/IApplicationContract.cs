/*
 * WCF contract with three request-reply operations returning the infrastructure, contract and
 * implementation version strings.
 */
using System.ServiceModel;

namespace ZalneZa.Common.Services
{
  [ServiceContract]
  public interface IApplicationContract
  {
    [OperationContract]
    string GetInfrastructureVersion();

    [OperationContract]
    string GetContractVersion();

    [OperationContract]
    string GetImplementationVersion();
  }
}
