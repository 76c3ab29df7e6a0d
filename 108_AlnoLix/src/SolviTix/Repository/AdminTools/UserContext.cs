/*
 * Gives the admin tools their own UserContext: CreateContextData builds session data from a nested
 * type, and the base class is constructed with false.
 */
using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.Tools.Work.Interfaces;
using AlnoLix.Tools.Licensing;
using AlnoLix.Tools.Licensing.Interfaces;

namespace SolviTix.Repository.AdminTools
{
    public class UserContext : ZalneZa.Common.Application.UserContext
    {
        /// <summary>
        /// Adds no members; it only passes the session ID to UserContextData.
        /// </summary>
        private class AdminToolsUserData : UserContextData
        {
            public AdminToolsUserData(SessionId sessionId)
                : base(sessionId)
            { }
        }

        /// <summary>
        /// The base class gets its per-session data from this factory, so each session's data is an
        /// AdminToolsUserData.
        /// </summary>
        protected override ZalneZa.Common.Application.UserContext.UserContextData CreateContextData(SessionId sessionId)
        {
            return new AdminToolsUserData(sessionId);
        }

        public UserContext()
            : base(false)
        { }
    }
}
