/*
 * Specializes the library user context so that the context data for each session is created as a
 * private nested type built from that session id.
 */
using ZalneZa.Common;
using ZalneZa.Common.Application;

namespace SolviTix.Repository.AdminTools
{
    public class UserContext : ZalneZa.Common.Application.UserContext
    {
        public UserContext()
            : base(true)
        {
        }

        protected override UserContextData CreateContextData(SessionId sessionId)
        {
            return new AdminToolsUserData(sessionId);
        }

        /// <summary>
        /// Adds no members; it only passes the session id to its base.
        /// </summary>
        private class AdminToolsUserData : UserContextData
        {
            public AdminToolsUserData(SessionId sessionId)
                : base(sessionId)
            {
            }
        }
    }
}
