using System;
using System.Collections.Concurrent;
using System.Globalization;
using ZalneZa.Common.Utils;

namespace ZalneZa.Common.Application
{
    /// <summary>
    /// User contexts of the application, one for each session, each holding the context objects of
    /// its session (see <see cref="UserContextObject{T}"/>). A thread works in the session that
    /// WithSession sets, otherwise in the client session. A derived class supplies its own context
    /// data through CreateContextData.
    /// </summary>
    public abstract class UserContext : ContextSingleton<UserContext>
    {
        /// <summary>
        /// Data of one session; a derived context extends it with its own per-session state.
        /// </summary>
        protected class UserContextData
        {
            private readonly ConcurrentDictionary<string, object> _objects = new ConcurrentDictionary<string, object>();

            public UserContextData(SessionId sessionId)
            {
                SessionId = sessionId;
            }

            public SessionId SessionId { get; private set; }

            internal T GetOrAddObject<T>(string key, Func<T> factory)
            {
                return (T)_objects.GetOrAdd(key, k => factory());
            }

            internal void RemoveObject(string key)
            {
                object removed;
                _objects.TryRemove(key, out removed);
            }

            /// <summary>
            /// Disposes the context objects of the session.
            /// </summary>
            public virtual void Close()
            {
                foreach (var contextObject in _objects.Values)
                {
                    var disposable = contextObject as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }

                _objects.Clear();
            }
        }

        [ThreadStatic]
        private static SessionId _threadSession;

        private readonly ConcurrentDictionary<SessionId, UserContextData> _contexts = new ConcurrentDictionary<SessionId, UserContextData>();

        public static event EventHandler<SessionEventArgs> ContextCreated;
        public static event EventHandler<SessionEventArgs> ContextClosed;

        protected UserContext(bool allowSecondaryInstances)
            : base(allowSecondaryInstances)
        {
        }

        /// <summary>
        /// Determines whether a user context has been created.
        /// </summary>
        public static bool IsValid
        {
            get { return Instance != null; }
        }

        /// <summary>
        /// The tenant of the current session, as its security provider gives it; a session without
        /// one belongs to the single tenant.
        /// </summary>
        public static Tenant Tenant
        {
            get
            {
                var provider = CurrentData as ISecurityProvider;
                return provider != null ? provider.Tenant : Tenant.Single;
            }
        }

        /// <summary>
        /// The user of the current session, as its security provider gives it; a session without one
        /// belongs to the user the process runs as.
        /// </summary>
        public static string User
        {
            get
            {
                var provider = CurrentData as ISecurityProvider;
                return provider != null ? provider.User : Environment.UserName;
            }
        }

        public static CultureInfo Culture
        {
            get { return CultureInfo.CurrentUICulture; }
        }

        public static T Service<T>() where T : class
        {
            foreach (var instance in Instances)
            {
                var service = instance as T;
                if (service != null)
                {
                    return service;
                }
            }

            return TypedServiceProvider.AssertServiceNotSupported<T>();
        }

        public static T GetOrAddContextObject<T>(string key, Func<T> factory)
        {
            var data = CurrentData;
            if (data == null)
            {
                throw new InvalidOperationException("There is no user context for the current session.");
            }

            return data.GetOrAddObject(key, factory);
        }

        public static void RemoveContextObject(string key)
        {
            var data = CurrentData;
            if (data != null)
            {
                data.RemoveObject(key);
            }
        }

        /// <summary>
        /// Closes the sessions of the context and the context itself. It has no effect when there is
        /// no such context.
        /// </summary>
        public static void Close(ContextIdentity identity)
        {
            UserContext context = GetInstance(identity);
            if (context == null)
            {
                return;
            }

            foreach (var sessionId in context._contexts.Keys)
            {
                context.CloseSession(sessionId);
            }

            CloseInstance(identity);
        }

        public void CreateSession(SessionId sessionId)
        {
            CreateContext(sessionId, true);
        }

        public void CloseSession(SessionId sessionId)
        {
            UserContextData data;
            if (_contexts.TryRemove(sessionId, out data))
            {
                data.Close();
                OnContextEvent(ContextClosed, sessionId);
            }
        }

        /// <summary>
        /// The data of the current session in this context, or null when it has none.
        /// </summary>
        protected UserContextData Context
        {
            get
            {
                var sessionId = CurrentSession;
                UserContextData data;
                return sessionId != null && _contexts.TryGetValue(sessionId, out data) ? data : null;
            }
        }

        protected abstract UserContextData CreateContextData(SessionId sessionId);

        /// <summary>
        /// Creates the data of a session, or returns the data it already has. ContextCreated is raised
        /// for new data when raiseEvent is set.
        /// </summary>
        protected UserContextData CreateContext(SessionId sessionId, bool raiseEvent)
        {
            Validation.ArgumentValidator.IsNotNull("sessionId", sessionId);

            var created = false;
            var data = _contexts.GetOrAdd(sessionId, id =>
            {
                created = true;
                return CreateContextData(id);
            });

            if (created && raiseEvent)
            {
                OnContextEvent(ContextCreated, sessionId);
            }

            return data;
        }

        /// <summary>
        /// Makes the session current on this thread until the returned object is disposed.
        /// </summary>
        protected IDisposable WithSession(SessionId sessionId)
        {
            var previous = _threadSession;
            _threadSession = sessionId;
            return new EasyDispose(() => _threadSession = previous);
        }

        private static SessionId CurrentSession
        {
            get { return _threadSession ?? ClientSession.Session; }
        }

        /// <summary>
        /// The data of the current session in the first context that has it, secondaries first.
        /// </summary>
        private static UserContextData CurrentData
        {
            get
            {
                foreach (var instance in Instances)
                {
                    var data = instance != null ? instance.Context : null;
                    if (data != null)
                    {
                        return data;
                    }
                }

                return null;
            }
        }

        private void OnContextEvent(EventHandler<SessionEventArgs> handler, SessionId sessionId)
        {
            if (handler != null)
            {
                handler(this, new SessionEventArgs(sessionId));
            }
        }
    }
}
