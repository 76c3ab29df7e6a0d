/*
 * Holds a single process-wide session id in a static field: Initialize stores it and throws if one
 * is already set, and Close clears it so Initialize may run again.
 */
using System;

namespace ZalneZa.Common.Application
{
    public abstract class ClientSession
    {
        public static SessionId Session { get { return _session; } }

        private ClientSession()
        {
        }

        public static void Initialize(SessionId session)
        {
            if (_session != null)
            {
                throw new InvalidOperationException("Client session can be initialized just once.");
            }

            _session = session;
        }

        public static void Close()
        {
            _session = null;
        }

        private static SessionId _session;
    }
}
