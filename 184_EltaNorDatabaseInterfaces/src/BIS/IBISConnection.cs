using System;

namespace EltaNor.DatabaseInterfaces.BIS
{
#pragma warning disable 1591
    /// <summary>
    /// Connection to a BIS service host; it is disposable, so callers release it with Dispose or a
    /// using block.
    /// </summary>
    public interface IBISConnection : IDatabaseConnection, IDisposable
    {
        /// <summary>
        /// Follows the IServiceProvider pattern of lookup by type without implementing that
        /// interface.
        /// </summary>
        object GetService(Type service);

        /// <summary>
        ///    Executes a given service.
        /// </summary>
        /// <param name="serviceUName">Service's UName to be executed.</param>
        /// <param name="option">Execution performance type.</param>
        /// <returns>The result of type IBISResult which encapsulates the result of the execution.</returns>
        Object ExecuteService(String serviceUName, BISExecutionOption option);
    }

#pragma warning restore 1591
}
