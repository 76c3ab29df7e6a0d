using System.ServiceModel;

namespace ZalneZa.Service.Common
{
    /// <summary>
    /// Predecessor of statefull service contract.
    /// </summary>
    [ServiceContract]
    public interface IApplicationContract
    {
        /// <summary>
        /// Gets version for shared assemblies (like ZalneZa.Common.dll).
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
