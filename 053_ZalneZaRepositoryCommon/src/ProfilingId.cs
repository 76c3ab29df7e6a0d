namespace ZalneZa.Repository.Common
{
    /// <summary>
    /// Numeric identifiers of profiling events, kept in one contiguous block starting at 4000; a
    /// new ID must not reuse one of these values.
    /// </summary>
    public class ProfilingId
    {
        /// <summary>Profiling ID for Profiling event</summary>
        public const int ProfilingEvent = 4000;

        /// <summary>Profiling ID for BI authentication</summary>
        public const int Authenticate = 4001;

        /// <summary>Profiling ID for BI ticket authentication</summary>
        public const int AuthenticateTicket = 4002;

        /// <summary>Profiling ID for auditing model objects usage</summary>
        public const int AuditModelUsage = 4003;

        /// <summary>Profiling ID for retrieving user or group permissions</summary>
        public const int GetUserOrGroupPermissions = 4004;

        /// <summary>Profiling ID for retrieving effective alea roles</summary>
        public const int GetEffectiveAleaRoles = 4005;
    }
}
