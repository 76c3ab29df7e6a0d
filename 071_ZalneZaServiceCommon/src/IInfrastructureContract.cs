using System.ServiceModel;

namespace ZalneZa.Service.Common
{
    /// <summary>
    /// Service contract for infrastructure services. These services don't have ApplicationSessionValue
    /// soap header in explicit header output setting.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.NotAllowed)]
    public interface IInfrastructureContract
    {
        /// <summary>
        /// Gets version for shared assemblies (like ZalneZa.Common.dll). In format 0.0.0.0.
        /// </summary>
        /// <returns>Version in format 0.0.0.0.</returns>
        [OperationContract]
        string GetInfrastructureVersion();

        /// <summary>
        /// Gets version for <see cref="T:ZalneZa.Service.Xyz.Contract" /> assembly.
        /// </summary>
        /// <returns>Version in format 0.0.0.0.</returns>
        [OperationContract]
        string GetContractVersion();

        /// <summary>
        /// Gets version for <see cref="T:ZalneZa.Service.Xyz.Service" /> assembly.
        /// </summary>
        /// <returns>Version in format 0.0.0.0.</returns>
        [OperationContract]
        string GetImplementationVersion();
    }
}
