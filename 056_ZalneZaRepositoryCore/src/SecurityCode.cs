using ZalneZa.Common;

namespace ZalneZa.Repository.Core
{
    /// <summary>
    /// The event ids of the security exceptions the repository service raises.
    /// </summary>
    internal static class SecurityCode
    {
        /// <summary>
        /// The user may not do what it asked for.
        /// </summary>
        public const int UserUnauthorized = LogId.Security;
    }
}
