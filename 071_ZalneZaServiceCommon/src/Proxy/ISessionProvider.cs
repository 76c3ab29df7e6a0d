using ZalneZa.Common;

namespace ZalneZa.Service.Common.Proxy
{
    /// <summary>
    /// A common interface for session-aware operation context providers implemented for specific service types.
    /// </summary>
    public interface ISessionProvider
    {
        /// <summary>
        /// Gets a session ID for current operation context.
        /// </summary>
        SessionId SessionId { get; }
    }
}
