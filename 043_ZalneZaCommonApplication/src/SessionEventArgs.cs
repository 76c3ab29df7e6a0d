using System;

namespace ZalneZa.Common.Application
{
    /// <summary>
    /// The session a user context was created or closed for.
    /// </summary>
    public class SessionEventArgs : EventArgs
    {
        public SessionEventArgs(SessionId session)
        {
            Session = session;
        }

        public SessionId Session { get; private set; }
    }
}
