/*
 * Gives a service contract a failover client. Each URL the factory lists for the remote realm and
 * contract gets a holder with at most one lazily built channel, and one holder is kept as the
 * current party that calls go to. A connection failure takes that party out for five seconds, and
 * the loop draws another valid party at random. When none is valid it waits five seconds and tries
 * again, throwing after twenty such waits. HandleException sorts each error into retry, abort
 * channel, deactivate party or rethrow, and a failure on a proxy that is not recoverable closes
 * the whole proxy. After Close, AssureValid makes the execute methods throw, while
 * TryExecuteMethod just returns false.
 */
using ZalneZa.Common;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;
using ZalneZa.Common.Exceptions;
using ZalneZa.Service.Common.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Threading.Tasks;
using ZalneZa.Common.Threading;
using System.Runtime.ExceptionServices;

namespace ZalneZa.Service.Common.Proxy {
    /// <summary>
    /// The instance itself is the lock for _currentProxies and for refreshing the party dictionary.
    /// </summary>
    public abstract class ServiceProxy<TContract> : EasyDispose, IApplicationContract, ISessionProvider where TContract : class, IApplicationContract {
        /// <summary>
        /// Wait between rounds when no party is valid: 5 * 1000 = 5000 ms, the same span after
        /// which a deactivated party turns valid again.
        /// </summary>
        private const int AutoRecoveryInterval = 5 * 1000; // ms
        /// <summary>
        /// Number of waits before giving up; at 5 s each, one call can wait about 100 s in total
        /// for a party to come back.
        /// </summary>
        private const int PartyRetries = 20;

        private readonly String _contract;
        private readonly Boolean _useWorkers;
        /// <summary>
        /// Built once on the first channel request and reused for every party.
        /// </summary>
        private ChannelFactory<TContract> _channelFactory;
        /// <summary>
        /// Keyed by upper-cased URL; it becomes null only in Close, which is what AssureValid
        /// tests.
        /// </summary>
        private Dictionary<String, RemotePartyProxies> _proxies;
        /// <summary>
        /// The party calls go to until it turns invalid; guarded by lock (this).
        /// </summary>
        private RemotePartyProxies _currentProxies;

        protected ServiceProxy(IServiceFactory factory, ApplicationRealm remoteService, String contractName, Boolean useWorkers) {
            Factory = factory;
            RemoteService = remoteService;
            _contract = contractName;
            _useWorkers = useWorkers;

            // For a realm named Billing and a contract Orders this gives Billing/Orders, used in
            // log and error text.
            Name = String.Format("{0}/{1}", RemoteService.Name, _contract);
            _proxies = new Dictionary<string, RemotePartyProxies>();
        }

        public abstract SessionId SessionId { get; }

        /// <summary>
        /// Closes every party gracefully (Close, not Abort) and clears the fields. It also runs
        /// from DoExecuteMethod when a non-recoverable proxy fails.
        /// </summary>
        public void Close() {
            if (_proxies != null) {
                foreach (var proxies in _proxies.Values) {
                    proxies.Close(false);
                }
            }
            _proxies = null;
            _channelFactory = null;
            _currentProxies = null;
        }

        protected IServiceFactory Factory { get; private set; }

        protected ApplicationRealm RemoteService { get; private set; }

        protected String Name { get; private set; }

        /// <summary>
        /// Reading it can turn a party valid again once its five seconds are over, because
        /// RemotePartyProxies.IsValid resets itself.
        /// </summary>
        protected Boolean IsValid {
            get {
                lock (this) {
                    return _currentProxies != null && _currentProxies.IsValid;
                }
            }
        }

        protected abstract Boolean IsRecoverable { get; }


        protected virtual void ConfigureChannelFactory(ChannelFactory<TContract> factory, EndpointSecurityMode securityMode) { }

        protected virtual void BeforeExecuteMethod() { }

        protected virtual void AfterExecutedMethod() { }

        /// <summary>
        /// Returning true makes HandleException rethrow the error. Returning false swallows it, and
        /// the execute loop goes on with its next pick.
        /// </summary>
        protected virtual Boolean OnServiceException(Exception e) {
            return true;
        }

        protected virtual void OnProxyOpened(TContract proxy) { }

        protected virtual void OnProxyClosing(TContract proxy) { }

        protected virtual void OnProxyClosed() { }

        protected virtual void LogError(Type type, Int32 id, Exception e, String format, params Object[] args) { }

        protected virtual void LogInfo(Type type, Int32 id, String format, params Object[] args) { }

        protected virtual void LogDebug(Type type, Int32 id, String format, params Object[] args) { }

        protected abstract Binding CreateBinding(EndpointSecurityMode securityMode);

        protected abstract EndpointAddress CreateEndpoint(EndpointSecurityMode securityMode, String uri);


        protected override void DestroyManagedResources() {
            Close();
            base.DestroyManagedResources();
        }


        /// <summary>
        /// The lambda stores the result in a captured local. ExecuteVoidMethod only returns after a
        /// successful call, so default(T) is never handed back in place of a result.
        /// </summary>
        protected T ExecuteMethod<T>(Func<TContract, T> method) {
            T result = default(T);
            ExecuteVoidMethod(proxy => result = method(proxy));
            return result;
        }

        protected async Task<T> ExecuteMethodAsync<T>(Func<TContract, Task<T>> method) {
            var value = default(T);
            await ExecuteVoidMethodAsync(async proxy => value = await method(proxy));
            return value;
        }

        /// <summary>
        /// Each pass asks PickRemoteParty for a party and runs the call. A false result means
        /// HandleException swallowed the error, so the loop picks again, which is another party if
        /// the failure deactivated the current one. The attempt counter grows only on rounds with
        /// no party and is never reset.
        /// </summary>
        protected void ExecuteVoidMethod(Action<TContract> method) {
            var attempt = 0;
            AssureValid();

            while (true) {
                var party = PickRemoteParty();
                // Attempts 0 to 19 sleep and retry; at attempt 20 the exception is thrown.
                if (party == null) {
                    LogInfo("Proxy for {0} tried all remote parties - round {1}. Waiting for next round.", Name, attempt);
                    if (attempt < PartyRetries) {
                        attempt++;
                        Thread.Sleep(AutoRecoveryInterval);
                        continue;
                    }

                    // Only the wording of the message depends on this choice.
                    var serviceType = RemoteService == ApplicationRealm.Configuration || _useWorkers ? "worker" : "manager";
                    throw new ServiceProxyException(GetType(), "There is no service {0} of '{1}' left to communicate with.", serviceType, RemoteService.Name);
                }

                if (DoExecuteMethod(method, party)) {
                    break;
                }
            }
        }

        /// <summary>
        /// Same loop as ExecuteVoidMethod, but it waits with Task.Delay, so no thread is blocked
        /// between rounds.
        /// </summary>
        protected async Task ExecuteVoidMethodAsync(Func<TContract, Task> method) {
            var attempt = 0;
            AssureValid();

            while (true) {
                var party = PickRemoteParty();
                if (party == null) {
                    LogInfo("Proxy for {0} tried all remote parties - round {1}. Waiting for next round.", Name, attempt);
                    if (attempt < PartyRetries) {
                        attempt++;
                        await Task.Delay(AutoRecoveryInterval);
                        continue;
                    }

                    var serviceType = RemoteService == ApplicationRealm.Configuration || _useWorkers ? "worker" : "manager";
                    throw new ServiceProxyException(GetType(), "There is no service {0} of '{1}' left to communicate with.", serviceType, RemoteService.Name);
                }

                if (await DoExecuteMethodAsync(method, party)) {
                    break;
                }
            }
        }

        
        /// <summary>
        /// Builds a fresh set of parties from the factory's current URLs instead of the shared
        /// dictionary, runs the call on each in parallel and blocks until all end. A swallowed
        /// error and a thrown exception both report CallFailure for that party key. A failure while
        /// IsRecoverable is false still closes this whole proxy through DoExecuteMethod.
        /// </summary>
        protected void ExecuteMethodEverywhere<T>(Func<TContract, T> method, IExecutionCallback<T> callback = null) {
            ArgumentValidator.IsNotNull("method", method);

            AssureValid();

            // ToDictionary throws if two URLs differ only in case, since both map to one
            // upper-cased key.
            var tasks = CreateProxies()
                            .Select(p => Task.Run(() => {
                                try {
                                    var result = default(T);
                                    if (DoExecuteMethod(proxy => result = method(proxy), p.Value)) {
                                        callback?.ProcessResult(p.Key, result);
                                    } else {
                                        callback?.CallFailure(p.Key);
                                    }
                                } catch (Exception) {
                                    callback?.CallFailure(p.Key);
                                } finally {
                                    // Force closing aborts the channel, because these parties are
                                    // never reused.
                                    p.Value.Close(true);
                                }
                            }))
                            .ToArray();

            Task.WaitAll(tasks);
        }


        protected T ExecuteMethodSpecific<T>(Func<TContract, T> method, String partyId) {
            T result = default(T);
            ExecuteVoidMethodSpecific(proxy => result = method(proxy), partyId);
            return result;
        }

        /// <summary>
        /// No failover here. partyId must match an upper-cased URL key, and reading Proxies may
        /// first refresh the dictionary when the current party is invalid. An error that
        /// HandleException swallowed becomes an exception here.
        /// </summary>
        protected void ExecuteVoidMethodSpecific(Action<TContract> method, String partyId) {
            AssureValid();

            RemotePartyProxies proxies;
            if (Proxies.TryGetValue(partyId, out proxies)) {
                if (!DoExecuteMethod(method, proxies)) {
                    throw new ServiceProxyException(GetType(), "Call to party '{0}' failed.", partyId);
                }
            } 
            else {
                throw new ServiceProxyException(GetType(), "Unknown party: '{0}'", partyId);
            }
        }


        /// <summary>
        /// Uses only the current party and only when it already holds a channel, so it never picks
        /// a party, creates a channel or waits. IsValidInternal skips the five-second reset, so a
        /// deactivated party is refused here until IsValid is read elsewhere.
        /// </summary>
        internal bool TryExecuteMethod(Action<TContract> method) {
            RemotePartyProxies proxies;
            lock (this) {
                proxies = _currentProxies;
                if (proxies == null || !proxies.IsValidInternal) {
                    return false;
                }
            }

            return DoExecuteMethod(method, proxies);
        }


        /// <summary>
        /// HandleException fills the flags through out parameters that write straight into these
        /// locals. Even when HandleException throws, the finally block therefore sees them, and
        /// ReleaseProxy and Close act on them.
        /// </summary>
        private bool DoExecuteMethod(Action<TContract> method, RemotePartyProxies proxies) {
            var success = false;
            var failure = false;
            var deactivate = false;
            IClientChannel clientChannel = null;
            AssureValid();

            try {
                var proxy = proxies.GetChannel();
                clientChannel = proxy as IClientChannel;
                // clientChannel stays null if GetChannel throws, so HandleException then skips the
                // faulted-channel check.
                if (proxy == null) {
                    throw new ServiceProxyException(GetType(), "No service channel created for contract '{0}'.", Name);
                }

                BeforeExecuteMethod();
                method(proxy);
                success = true;
            } catch (Exception e) {
                if (!HandleException(e, clientChannel, out failure, out deactivate)) {
                    throw;
                }
            } finally {
                // Runs even when the call never started, for example when opening the channel
                // failed.
                AfterExecutedMethod();
                // On success both flags are false and the open channel is kept for the next call.
                proxies.ReleaseProxy(failure, deactivate);

                if (failure && !IsRecoverable) {
                    Close();
                }
            }

            return success;
        }

        /// <summary>
        /// Mirrors DoExecuteMethod; the await holds off the finally block until the task completes.
        /// </summary>
        private async Task<bool> DoExecuteMethodAsync(Func<TContract, Task> method, RemotePartyProxies proxies) {
            var success = false;
            var failure = false;
            var deactivate = false;
            IClientChannel clientChannel = null;
            AssureValid();

            try {
                var proxy = proxies.GetChannel();
                clientChannel = proxy as IClientChannel;
                if (proxy == null) {
                    throw new ServiceProxyException(GetType(), "No service channel created for contract '{0}'.", Name);
                }

                BeforeExecuteMethod();
                await method(proxy);
                success = true;
            } catch (Exception e) {
                if (!HandleException(e, clientChannel, out failure, out deactivate)) {
                    throw;
                }
            } finally {
                AfterExecutedMethod();
                proxies.ReleaseProxy(failure, deactivate);

                if (failure && !IsRecoverable) {
                    Close();
                }
            }

            return success;
        }

        /// <summary>
        /// These go through ExecuteMethod, so they get the same failover as any contract call.
        /// </summary>
        public String GetInfrastructureVersion() {
            return ExecuteMethod(proxy => proxy.GetInfrastructureVersion());
        }

        public String GetContractVersion() {
            return ExecuteMethod(proxy => proxy.GetContractVersion());
        }

        public String GetImplementationVersion() {
            return ExecuteMethod(proxy => proxy.GetImplementationVersion());
        }

        /// <summary>
        /// Returns true when the error is absorbed and the caller should try again, false when it
        /// must be rethrown, and it may throw its own ServiceProxyException. failure makes
        /// ReleaseProxy abort and drop the channel; deactivate takes the party out for five
        /// seconds.
        /// </summary>
        private Boolean HandleException(Exception e, IClientChannel clientChannel, out bool failure, out bool deactivate) {
            failure = false;
            deactivate = false;

            // A recoverable proxy just drops the party. Otherwise the proxy counts as failed and
            // will be closed, and OnServiceException decides whether the error escapes.
            if (e is SessionTimeoutException) {
                deactivate = true;
                if (IsRecoverable) {
                    return true;
                }
                failure = true;
                return !OnServiceException(e);
            }

            // Service-side errors leave the channel and the party as they are.
            if (e is CommonException) {
                return !OnServiceException(e);
            }

            // Checked before CommunicationException, from which FaultException derives, so service
            // faults are not taken for connection loss.
            if (e is FaultException) {
                return !OnServiceException(e);
            }

            // Must come before the CommunicationException branch, its base class.
            if (e is ProtocolException) {

                var webE = (e.InnerException as System.Net.WebException);
                if (webE != null) {
                    String error;
                    // The manager may report its error in a response header. If no header value is
                    // read, control falls through to the generic connection failure below.
                    ManagerError? opResult = ManagerErrorHeader.TryReadHeader(webE.Response.Headers, out error);

                    if (opResult.HasValue) {
                        var doThrow = true;

                        switch (opResult) 
                        {
                            // Busy and Retry leave the party active and its channel open, so the
                            // same party is called again at once with no delay.
                            case ManagerError.ManagerBusy:
                            case ManagerError.Retry:
                                doThrow = false;
                                break;
                            default:
                                failure = true;
                                deactivate = true;

                                LogDebug("Proxy {0}/{1} failed: {2}. Retrying...", RemoteService, _contract, opResult.Value);
                                break;
                        }
                        
                        // A non-recoverable proxy throws here, adding the detail text only when
                        // the header gave one. The flags are already set, so the proxy still gets
                        // closed.
                        if (doThrow && !IsRecoverable) {
                            if (String.IsNullOrEmpty(error)) {
                                throw new ServiceProxyException(GetType(), "Proxy cannot recover from connection failure. Error received from service manager: {0}", opResult);
                            }
                            throw new ServiceProxyException(GetType(), "Proxy cannot recover from connection failure. Error received from service manager: {0}. Error Detail: {1}", opResult, error);
                        }
                        return true;
                    }
                }

                failure = true;
                deactivate = true;

                if (!IsRecoverable) {
                    throw new ServiceProxyException(GetType(), e, "Proxy cannot recover from connection failure.");
                }

                LogDebug("Proxy {0}/{1} failed: {2}. Retrying...", RemoteService, _contract, e.Message);
                return true;
            }

            // Any other communication error counts as connection loss: the channel is aborted, the
            // party is out for five seconds, and the call is retried only when the proxy is
            // recoverable.
            if (e is CommunicationException) {
                failure = true;
                deactivate = true;

                if (!IsRecoverable) {
                    throw new ServiceProxyException(GetType(), e, "Proxy cannot recover from connection failure.");
                }

                LogDebug("Proxy {0}/{1} failed: {2}. Retrying...", RemoteService, _contract, e.Message);
                return true;
            }

            // TimeoutException is not a CommunicationException, so it needs its own branch with
            // the same handling.
            if (e is TimeoutException) {
                failure = true;
                deactivate = true;

                if (!IsRecoverable) {
                    throw new ServiceProxyException(GetType(), e, "Proxy cannot recover from connection failure.");
                }

                LogDebug("Proxy {0}/{1} timed out: {2}. Retrying...", RemoteService, _contract, e.Message);
                return true;
            }

            // Other errors keep the party active, but a faulted channel is marked for abort so the
            // next call builds a new one.
            if (clientChannel != null && clientChannel.State == CommunicationState.Faulted) {
                failure = true;
            }

            return !OnServiceException(e);
        }

        /// <summary>
        /// _proxies becomes null only in Close.
        /// </summary>
        private void AssureValid() {
            if (_proxies == null) {
                throw new ServiceProxyException(GetType(), "This proxy has been closed already or it failed completely.");
            }
        }

        /// <summary>
        /// Builds parties for the current URLs without touching _proxies; the caller must close
        /// them.
        /// </summary>
        private Dictionary<String, RemotePartyProxies> CreateProxies() {
            return Factory.GetServiceUrls(RemoteService, _contract, _useWorkers)
                            .ToDictionary(v => v.ToUpper(), v => new RemotePartyProxies(this, v));
        }

        /// <summary>
        /// Refreshes the dictionary only when there is no valid current party. Parties whose URL is
        /// gone are closed and removed, and new URLs are added. Kept parties retain their invalid
        /// state and timer.
        /// </summary>
        private Dictionary<String, RemotePartyProxies> Proxies {
            get {
                lock (this) {
                    if (_currentProxies == null || !_currentProxies.IsValid) {
                        var urls = Factory.GetServiceUrls(RemoteService, _contract, _useWorkers).ToList();
                        var parties = urls.Select(p => p.ToUpper()).ToList();

                        var toRemove = _proxies.Keys.Except(parties).ToList();
                        foreach (var remove in toRemove) {
                            _proxies[remove].Close(false);
                            _proxies.Remove(remove);
                        }

                        // The key is upper-cased, the channel goes to the URL as given (paths are case-sensitive off Windows).
                        foreach (var add in urls.Where(u => !_proxies.ContainsKey(u.ToUpper()))) {
                            // Where is lazy, so ContainsKey sees earlier adds, and the first of
                            // two URLs differing only in case wins.
                            _proxies.Add(add.ToUpper(), new RemotePartyProxies(this, add));
                        }
                    }

                    return _proxies;
                }
            }
        }

        /// <summary>
        /// The channel factory is created on first use from the first security mode seen and is
        /// reused for all later parties; each call still builds an endpoint for remoteParty. If
        /// Open throws, the error passes out unwrapped. If OnProxyOpened throws, the channel is
        /// closed, or aborted when closing fails, and the error is wrapped.
        /// </summary>
        private TContract CreateAndConfigureChannel(EndpointSecurityMode securityMode, String remoteParty) {
            if (_channelFactory == null) {
                var binding = CreateBinding(securityMode);
                if (binding == null) {
                    throw new ServiceProxyException(GetType(), "Binding for channel factory has not been created.");
                }

                _channelFactory = new ChannelFactory<TContract>(binding);
                ConfigureChannelFactory(_channelFactory, securityMode);
            }

            var proxy = _channelFactory.CreateChannel(CreateEndpoint(securityMode, remoteParty));
            var clientChannel = proxy as IClientChannel;
            if (proxy == null) {
                throw new ServiceProxyException(GetType(), "Channel factory has not created a channel.");
            }

            clientChannel.Open();
            try {
                OnProxyOpened(proxy);
            } catch (Exception e) {
                try {
                    clientChannel.Close();
                } catch {
                    clientChannel.Abort();
                }

                throw new ServiceProxyException(GetType(), e, "Proxy failed to initialize a channel.");
            }

            return proxy;
        }

        /// <summary>
        /// Keeps the current party while it is valid, so calls stick to one party. Only when it
        /// turns invalid is a new one drawn at random from the other valid parties. Null means none
        /// is valid, which makes the callers wait a round.
        /// </summary>
        private RemotePartyProxies PickRemoteParty() {
            lock (this) {
                if (_currentProxies == null || !_currentProxies.IsValid) {
                    // Reading Proxies here may refresh the URL list first.
                    var candidates = Proxies.Select(p => p.Value)
                                            .Where(p => p != _currentProxies && p.IsValid)
                                            .ToList();

                    if (candidates.Count == 0) {
                        _currentProxies = null;
                    } else if (candidates.Count == 1) {
                        _currentProxies = candidates[0];
                    } else {
                        // With three valid candidates, Next(3) yields 0, 1 or 2.
                        var random = new Random();
                        _currentProxies = candidates.ElementAt(random.Next(candidates.Count));
                    }
                }

                return _currentProxies;
            }
        }

        /// <summary>
        /// These overloads fill in the concrete type and the fixed id 60.
        /// </summary>
        protected void LogError(Exception e, String format, params object[] args) {
            LogError(GetType(), 60, e, format, args);
        }

        protected void LogError(String format, params object[] args) {
            LogError(GetType(), 60, null, format, args);
        }

        protected void LogInfo(String format, params Object[] args) {
            LogInfo(GetType(), 60, format, args);
        }

        protected void LogDebug(String format, params Object[] args) {
            LogInfo(GetType(), 60, format, args);
        }


        /// <summary>
        /// Holds at most one channel for one URL, plus a validity flag and its timestamp; its own
        /// instance is the lock for these fields.
        /// </summary>
        private class RemotePartyProxies {
            private ServiceProxy<TContract> _parent;
            private TContract _channel;
            private Boolean _isValid;
            /// <summary>
            /// DateTime ticks at the moment of deactivation, or MaxValue after Close.
            /// </summary>
            private Int64 _invalidTime;
            private String _party;


            public RemotePartyProxies(ServiceProxy<TContract> parent, String party) {
                _parent = parent;
                _party = party;

                _isValid = true;
            }

            public Boolean IsValid {
                get {
                    lock (this) {
                        if (!_isValid) {
                            // 5 * 1000 * 10000 ticks at 100 ns each is 5 s. After Close,
                            // _invalidTime is MaxValue.Ticks, the difference is negative, and the
                            // party never comes back.
                            if (DateTime.UtcNow.Ticks - _invalidTime >= (5L * 1000L * 10000L)) { // it's in 5s
                                _invalidTime = 0;
                                _isValid = true;
                            }
                        }

                        return _isValid;
                    }
                }
            }

            public TContract GetChannel() {
                // Passes the _channel field by reference to ThreadHelper.EnsureInitialized. After
                // ReleaseProxy has cleared the field, the next call asks the parent to build a new
                // channel for this URL.
                return ThreadHelper.EnsureInitialized(ref _channel, () => _parent.CreateAndConfigureChannel(_parent.Factory.GetServiceSecurityMode(_parent.RemoteService), _party), this);
            }

            /// <summary>
            /// Order matters: the abort must run before the channel reference is dropped. With
            /// deactivate but no failure, as for a recoverable session timeout, the channel is only
            /// dropped, not aborted.
            /// </summary>
            public void ReleaseProxy(Boolean failure, Boolean deactivate) {
                lock (this) {
                    if (failure && _channel != null) {
                        ((IClientChannel)_channel).Abort();
                    }

                    // An invalid party never keeps a channel.
                    if (!_isValid || failure) {
                        _channel = default(TContract);
                    }

                    if (deactivate && _isValid) {
                        _channel = default(TContract);
                        _invalidTime = DateTime.UtcNow.Ticks;
                        _isValid = false;
                    }
                }
            }

            /// <summary>
            /// Marks the party invalid for good and closes its channel, gracefully or by Abort.
            /// Errors from the hooks or the channel are swallowed, and OnProxyClosed then does not
            /// run. _channel itself is left set.
            /// </summary>
            public void Close(Boolean force) {
                lock (this) {
                    _isValid = false;
                    _invalidTime = DateTime.MaxValue.Ticks;

                    if (_channel != null) {
                        try {
                            _parent.OnProxyClosing(_channel);

                            if (force) {
                                ((IClientChannel)_channel).Abort();
                            } else {
                                ((IClientChannel)_channel).Close();
                            }

                            _parent.OnProxyClosed();
                        } catch { }
                    }
                }
            }

            /// <summary>
            /// Read without the lock and without the five-second reset, unlike IsValid.
            /// </summary>
            internal bool IsValidInternal {
                get {
                    return _isValid && _channel != null;
                }
            }
        }

        /// <summary>
        /// proxyId is the party's upper-cased URL key.
        /// </summary>
        protected interface IExecutionCallback<in T> {
            void ProcessResult(String proxyId, T methodCallResult);

            void CallFailure(String proxyId);
        }
    }
}
