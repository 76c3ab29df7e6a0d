/*
 * Tracks which user and transaction repository code runs under, in one of two modes chosen at
 * construction. In service mode both values live in per-session RepositoryUserContextData as
 * thread-local slots, which RepositoryMessageExtender fills from each stateful request header and
 * clears once the response is written. In direct mode they come from an IRepositoryUserContext
 * service, and WithUser scopes form a thread-local stack of TemporaryUserContext objects. WithUser
 * and WithSystemUser switch to a session keyed by the registration id and return a disposable that
 * restores the previous session, user and transaction. All static members reach the live object
 * through Instance, which depends on the identity the constructor saves.
 */
using System;
using System.Diagnostics;
using System.Threading;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;
using ZalneZa.Common.Xml;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Service.Common.Behaviors;
namespace ZalneZa.Repository.Core
{
    /// <summary>
    /// Repository specialization of the UserContext class.
    /// 
    /// This class contains the functionality to manage the user context within the Repository instance. There is no
    /// object of this class created, instead its static methods and properties can be used to access or change the context.
    /// 
    /// In order to specify user in a temporary scope a code block like a using clause can be defined using the WithUser
    /// method:
    /// <code>
    /// using (RepositoryUserContext.WithUser(_regId, userDescriptor, _transaction))
    /// {
    ///     //Perform the actions as the defined user
    /// }
    /// </code>
    /// After leaving the WithUser block the previous user and transaction will be restored.
    /// If an unhandled exception occurs within the block then the previous user information will be restored
    /// before the exception is rethrown.
    /// </summary>
    public class RepositoryUserContext : UserContext
    {
        /// <summary>
        /// Per-session data that holds a separate user and transaction for each thread, plus one
        /// system user shared by every thread of the session, and that answers security queries for
        /// the session through ISecurityProvider.
        /// </summary>
        protected class RepositoryUserContextData : UserContextData, ISecurityProvider
        {
            public RepositoryUserContextData(SessionId sessionId) : base(sessionId)
            {
                UserDescriptor = new ThreadLocal<UserDescriptor>();
                Transaction = new ThreadLocal<ObjectId>();
            }

            public ThreadLocal<UserDescriptor> UserDescriptor { get; private set; }

            public ThreadLocal<ObjectId> Transaction { get; private set; }

            public UserDescriptor SystemUser { get; set; }


            #region IDisposable support
            public override void Close()
            {
                base.Close();

                // Disposes the thread-local slots and nulls the properties; the scope-restoring
                // code in WithSessionInternal checks these properties for null so it leaves a
                // closed session alone.
                UserDescriptor.Dispose();
                UserDescriptor = null;
                Transaction.Dispose();
                Transaction = null;
            }
            #endregion

            #region ISecurityProvider implementation

            bool ISecurityProvider.IsTenantAvailable
            {
                get
                {
                    // Tenant information is unavailable only for a Repository-realm application of
                    // type RepositorySSO; every other combination reports a tenant.
                    return !(ApplicationContext.Descriptor.Realm == ApplicationRealm.Repository && (ApplicationContext.Descriptor.Type == ApplicationType.RepositorySSO));
                }
            }

            bool ISecurityProvider.IsUserAvailable
            {
                get
                {
                    // A user counts as available only when the current thread has assigned a
                    // non-null descriptor; values set by other threads are never seen.
                    return UserDescriptor.IsValueCreated && UserDescriptor.Value != null;
                }
            }

            ObjectId ISecurityProvider.UserId
            {
                get
                {
                    return (UserDescriptor.IsValueCreated && UserDescriptor.Value != null) ? UserDescriptor.Value.Id : null;
                }
            }

            Tenant ISecurityProvider.Tenant
            {
                get
                {
                    // The result is always either Invalid or Single.
                    if (!((ISecurityProvider)this).IsTenantAvailable)
                        return Tenant.Invalid;

                    return Tenant.Single;
                }
            }

            string ISecurityProvider.User
            {
                get
                {
                    return (UserDescriptor.IsValueCreated && UserDescriptor.Value != null) ? UserDescriptor.Value.Name : null;
                }
            }
            #endregion ISecurityProvider implementation
        }

        private class RepositoryMessageExtender : IFrameworkMessageExtender
        {
            #region IFrameworkMessageExtender implementation
            /// <summary>
            /// Header handling applies only to stateful calls, so stateless calls never touch the
            /// user context.
            /// </summary>
            public bool AppliesTo(FrameworkBehaviorParameters parameters)
            {
                return parameters.StateFull;
            }

            public object GetMessageContext(FrameworkBehaviorParameters parameters)
            {
                // The current session's data becomes the message context that is later passed to
                // WriteResponseCustomHeader.
                return Instance.Context;
            }

            public void ReadSystemRequestCustomHeader(System.ServiceModel.Channels.Message message, FrameworkBehaviorParameters parameters)
            {                
            }

            public void ReadRequestCustomHeader(System.ServiceModel.Channels.Message message, XmlLoader loader, FrameworkBehaviorParameters parameters)
            {
                // Copies the user and transaction carried in the request header into the calling
                // thread's slots of the current session. An empty transaction id is stored as
                // null, so later null checks, such as the active-transaction test in WithUser,
                // treat it as no transaction.
                RepositoryMessageHeader repoHeader = new RepositoryMessageHeader();
                repoHeader.Read(loader);

                var context = Instance.Context;
                context.UserDescriptor.Value = repoHeader.User;
                context.Transaction.Value = ObjectId.IsNullOrEmpty(repoHeader.Transaction) ? null : repoHeader.Transaction;
            }

            public void ReadResponseCustomHeader(XmlLoader loader, FrameworkBehaviorParameters parameters)
            {
                // Nothing to do on response
            }

            public void WriteRequestCustomHeader(System.Xml.XmlDictionaryWriter writer, FrameworkBehaviorParameters parameters, object messageContext)
            {
            }

            public void WriteResponseCustomHeader(System.Xml.XmlDictionaryWriter writer, FrameworkBehaviorParameters parameters, object messageContext)
            {
                // Clears the thread's user and transaction after the response is written, so a
                // later request handled on the same thread does not start with the previous
                // caller's values.
                var context = messageContext as RepositoryUserContextData;
                context.UserDescriptor.Value = null;
                context.Transaction.Value = null;
            }
            #endregion //IFrameworkMessageExtender implementation
        }

        /// <summary>
        /// Saves this object's identity into the static _identity that Instance uses, so a context
        /// must be constructed before any static member is used, and the most recently constructed
        /// one is the one they reach.
        /// </summary>
        public RepositoryUserContext(bool serviceMode) : base(false) // Create a non-Singleton context that is thread safe
        {
            // Save the context object unique identity
            _identity = Identity;

            _serviceMode = serviceMode;
            // Only service mode registers the header extender; in direct mode the values come from
            // ContextService instead.
            if (_serviceMode)
            {
                // Add custom message header checker and responder into the service behavior
                FrameworkBehaviorRegistry.RegisterMessageExtender(new RepositoryMessageExtender());
            }
        }

        /// <summary>
        /// Get the current user descriptor.
        /// </summary>
        public static UserDescriptor UserDescriptor
        {
            get
            {
                // In direct mode this returns the user of the innermost open WithUser(user) scope
                // on this thread, or otherwise the service's current user. In service mode it
                // reads the session's slot for this thread and returns null when there is no
                // current session.
                if (!Instance._serviceMode)
                {
                    var tempCtxt = Instance._nonServiceModeTemporaryContext.Value;
                    return tempCtxt != null ? tempCtxt.UserDescriptor : Instance.ContextService.CurrentUser;
                }
                else
                {
                    var ctxt = Instance.Context;
                    return ctxt == null ? null : ctxt.UserDescriptor.Value;
                }
            }
        }

        public static bool IsUserAvailable
        {
            // In service mode this is always true, even before any header has set a user, so
            // UserDescriptor can still return null.
            get { return Instance._serviceMode || Instance.ContextService.IsUserAvailable; }
        }

        public static ObjectId TransactionId
        {
            get
            {
                if (!Instance._serviceMode)
                {
                    return Instance.ContextService.CurrentTransaction;
                }
                else
                {
                    var ctxt = Instance.Context;
                    return ctxt == null ? null : ctxt.Transaction.Value;
                }
            }
            set
            {
                // Direct mode writes the transaction to the service and then also copies it into
                // the current session's thread slot when a session exists; service mode updates
                // only that slot.
                if (!Instance._serviceMode)
                {
                    Instance.ContextService.CurrentTransaction = value;
                }

                var ctxt = Instance.Context;
                if (ctxt != null)
                    ctxt.Transaction.Value = value;
            }
        }


        /// <summary>
        /// Set a new user context within a C# code scope, returns the previous context when leaving the block.
        /// </summary>
        /// <param name="registrationId">The repository registration that identifies the session.</param>
        /// <param name="user">The new user.</param>
        /// <param name="transactionId">The transaction id. Also <c>null</c> is valid value.</param>
        /// <returns>The IDisposable return object just indicates when the code block is left</returns>
        public static IDisposable WithUser(ObjectId registrationId, UserDescriptor user, ObjectId transactionId = null)
        {
            ArgumentValidator.IsNotNull("user", user);
            return Instance.WithSessionInternal(registrationId, user, transactionId);
        }

        protected override UserContextData CreateContextData(SessionId sessionId)
        {
            return new RepositoryUserContextData(sessionId);
        }

        internal static bool IsService
        {
            get { return Instance._serviceMode; }
        }

        /// <summary>
        /// Set the system user of the registration within a C# code scope, returns the previous context when leaving the block.
        /// </summary>
        /// <param name="registrationId">The repository registration that identifies the session.</param>
        /// <param name="transactionId">The transaction id. Also <c>null</c> is valid value.</param>
        /// <returns>The IDisposable return object just indicates when the code block is left</returns>
        public static IDisposable WithSystemUser(ObjectId registrationId, ObjectId transactionId = null)
        {
            // A null user makes WithSessionInternal use the SystemUser that CreateSystemSession
            // stored for this registration.
            return Instance.WithSessionInternal(registrationId, null, transactionId);
        }

        /// <summary>
        /// Set a new user context within a C# code scope, returns the previous context when leaving the block.
        /// 
        /// This can only be used in a local scope on the current thread. It is not possible to use it when
        /// the current user is in a transaction.
        /// </summary>
        /// <param name="user">The new user.</param>
        /// <returns>The IDisposable return object just indicates when the code block is left</returns>
        public static IDisposable WithUser(UserDescriptor user)
        {
            // Refuses to change the user while this thread has a transaction in the current
            // session, and skips the check when there is no session. Unlike the registration
            // overload, this leaves the session and transaction unchanged.
            var ctxt = Instance.Context;
            if (ctxt != null && ctxt.Transaction.Value != null)
                throw new RepositoryException(typeof(RepositoryUserContext), 
                    "The user cannot be changed on the current thread because there is an active transaction for the current user.");

            return new TemporaryUserContext(user);
        }

        /// <summary>
        /// Creates a user context that is valid till the repository registration exists.
        /// </summary>
        /// <param name="registrationId"></param>
        /// <param name="systemUser"></param>
        internal static void CreateSystemSession(ObjectId registrationId, UserDescriptor systemUser)
        {
            // The registration id string becomes the session id, and WithSessionInternal and
            // CloseSystemSession build the same SessionId to reach this session and its
            // SystemUser.
            ArgumentValidator.IsNotNullOrEmpty("registrationId", registrationId);
            ArgumentValidator.IsNotNull("systemUser", systemUser);

            // First time the user has signed to the repository: Create user context and add it into the session dictionary.
            var ctxt = Instance.CreateContext(new SessionId(registrationId.ToString()), true);
            ((RepositoryUserContextData)ctxt).SystemUser = systemUser;

            ApplicationContext.Log.Debug(typeof(RepositoryUserContext), "System session for repository {0} created.", registrationId);
        }

        /// <summary>
        /// Removes the *named* session constrained by the repository registration identifier.
        /// 
        /// Normally sessions are closed automatically becase the repository threads work within
        /// the scope of an HTTP request. However if there are threads running in the background
        /// that are not accociated with HTTP calls then the session needs explicitly closed
        /// with this method when the registration id is closed.
        /// </summary>
        /// <param name="registrationId"></param>
        internal static void CloseSystemSession(ObjectId registrationId)
        {
            Instance.CloseSession(new SessionId(registrationId.ToString()));

            ApplicationContext.Log.Debug(typeof(RepositoryUserContext), "System session for repository {0} closed.", registrationId);
        }

        /// <summary>
        /// The session is switched first because Context returns the current session's data, so the
        /// user and transaction are then set on that session's slots for this thread.
        /// </summary>
        private IDisposable WithSessionInternal(ObjectId registrationId, UserDescriptor user, ObjectId transactionId)
        {
            ArgumentValidator.IsNotNullOrEmpty("registrationId", registrationId);

            // First switch session
            IDisposable prevSession = WithSession(new SessionId(registrationId.ToString()));

            // Then setup user descriptor and transaction id
            var ctxt = Context;

            // A null user falls back to the session's SystemUser, which stays null unless
            // something sets it, as CreateSystemSession does.
            if (user == null)
                user = ctxt.SystemUser;

            // The previous values are read from the session just switched to, not from the session
            // that was active before the call.
            var prevUser = ctxt.UserDescriptor.Value;
            var prevTransaction = ctxt.Transaction.Value;
            ctxt.UserDescriptor.Value = user;
            ctxt.Transaction.Value = transactionId;

            // On dispose the previous session is restored first. The captured ctxt, which is the
            // switched-to session and not the now-current one, then gets its earlier user and
            // transaction back, and the null checks skip this if that session has been closed. For
            // example, WithSystemUser(R) nested inside WithUser(R, A) puts A back on R when the
            // inner scope ends.
            return new EasyDispose(() =>
            {
                prevSession.Dispose();

                var ud = ctxt.UserDescriptor;
                if (ud != null)
                    ud.Value = prevUser;

                var tr = ctxt.Transaction;
                if (tr != null)
                    tr.Value = prevTransaction;
            });
        }

        //Hight performance accessors
        private static RepositoryUserContext Instance
        {
            // Every static member resolves the live object through the saved identity, and the
            // cast yields null if that singleton is not a RepositoryUserContext.
            get { return ContextSingleton<UserContext>.GetInstance(_identity) as RepositoryUserContext; }
        }

        private RepositoryUserContextData Context
        {
            get { return base.Context as RepositoryUserContextData; }
        }

        private IRepositoryUserContext ContextService
        {
            get
            {
                // Resolved on first use and then cached; only the direct-mode paths read it.
                if(_contextService == null)
                    _contextService = UserContext.Service<IRepositoryUserContext>();

                return _contextService;
            }
        }

        //Context per application identity, useful when multiple repositories are run in same app domain
        private static ContextIdentity _identity;

        //Service mode vs. Direct usage
        private readonly bool _serviceMode;
        private IRepositoryUserContext _contextService;
        /// <summary>
        /// Per-thread head of a linked stack of open WithUser(user) scopes in direct mode; null
        /// means no temporary user is active on this thread.
        /// </summary>
        private readonly ThreadLocal<TemporaryUserContext> _nonServiceModeTemporaryContext = new ThreadLocal<TemporaryUserContext>();

        /// <summary>Temporary user switch on the current thread.</summary>
        private class TemporaryUserContext : IDisposable
        {
            /// <summary>
            /// _oldUser is used only in service mode and _previousContext only in direct mode; each
            /// records what Dispose has to put back.
            /// </summary>
            private readonly UserDescriptor _currentUser;
            private readonly UserDescriptor _oldUser;
            private readonly TemporaryUserContext _previousContext;

            /// <summary>
            /// In direct mode this pushes the scope onto the thread's stack. In service mode it
            /// swaps the user in the current session's thread slot, and does nothing when there is
            /// no session.
            /// </summary>
            public TemporaryUserContext(UserDescriptor user)
            {
                _currentUser = user;

                if (!RepositoryUserContext.Instance._serviceMode)
                {
                    _previousContext = RepositoryUserContext.Instance._nonServiceModeTemporaryContext.Value;
                    RepositoryUserContext.Instance._nonServiceModeTemporaryContext.Value = this;
                }
                else
                {
                    var ctxt = RepositoryUserContext.Instance.Context;
                    if (ctxt != null)
                    {
                        _oldUser = ctxt.UserDescriptor.Value;
                        ctxt.UserDescriptor.Value = user;
                    }
                }
            }

            /// <summary>
            /// Scopes must be disposed in reverse order of creation. With WithUser(A) followed by
            /// WithUser(B), disposing B restores A, but disposing A first would restore the state
            /// from before A while B is still open.
            /// </summary>
            public void Dispose()
            {
                if (!RepositoryUserContext.Instance._serviceMode)
                {
                    RepositoryUserContext.Instance._nonServiceModeTemporaryContext.Value = _previousContext;
                }
                else
                {
                    var ctxt = RepositoryUserContext.Instance.Context;
                    if (ctxt != null)
                        ctxt.UserDescriptor.Value = _oldUser;
                }
            }

            public UserDescriptor UserDescriptor
            {
                get { return _currentUser; }
            }
        }
    }
}
