using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Threading;
using ZalneZa.Common.Utils;
using System.Linq;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Services
{
    /// <summary>
    /// A base class for all proxy objects used to communicate with application remote services.
    /// </summary>
    /// <typeparam name="TContract">A tyoe representing service contract the proxy object is created for.</typeparam>
    /// <remarks>
    /// Proxy objects are used by service consumers to communicate with application remote services. Proxy objects hide all communication details in order to ease development process.
    /// </remarks>
    public abstract class ServiceProxy<TContract> : EasyDispose, IApplicationContract where TContract : class, IApplicationContract
    {
        /// <summary>
        /// Pause between rounds once every known party is invalid. It matches the 5000 ms ban
        /// window in RemotePartyProxies.IsValid, so after one sleep the parties banned in the
        /// previous round count as valid again.
        /// </summary>
        private const int AutoRecoveryInterval = 5000;
        /// <summary>
        /// Upper bound on empty rounds in ExecuteVoidMethod. With the 5000 ms sleep, a call can
        /// block for about 20 × 5 s = 100 s before it gives up with ServiceProxyException.
        /// </summary>
        private const int PartyRetries = 20;

        #region Fields

        private readonly string _contract;

        private readonly bool _useWorkers;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of ServiceProxy.
        /// </summary>
        /// <param name="factory">A context of the application.</param>
        /// <param name="remoteService">An instance of a realm that provides the service.</param>
        /// <param name="contractName">A name of a service contract the proxy object supports.</param>
        /// <param name="useWorkers">A flag that indicates whether this proxy should use load-balancer (provided by service hosts) or direct communication (provided by endpoint discovery).</param>
        protected ServiceProxy(IServiceFactory factory, ApplicationRealm remoteService, string contractName, bool useWorkers)
        {
            Factory = factory;
            RemoteService = remoteService;
            _contract = contractName;
            _useWorkers = useWorkers;
            Name = string.Format("{0}/{1}", RemoteService.Name, _contract);
            _proxies = new Dictionary<string, RemotePartyProxies>();
        }

        #endregion
        #region Private Fields

        private ChannelFactory<TContract> _channelFactory;

        /// <summary>
        /// Keyed by upper-cased service URL, filled lazily by the Proxies property. Close sets it
        /// to null, and every execute path then fails in AssureValid.
        /// </summary>
        private Dictionary<string, RemotePartyProxies> _proxies;

        /// <summary>
        /// The party that calls stick to while it stays valid. PickRemoteParty replaces it only
        /// after it is banned or when it is null.
        /// </summary>
        private RemotePartyProxies _currentProxies;

        #endregion
        #region Public Methods

        /// <summary>
        /// Closes this proxy and all communication channels associated with it.
        /// </summary>
        public void Close()
        {
            // Close can run more than once: from Dispose, and from DoExecuteMethod after a failure
            // that cannot be recovered. The null check makes the second call do nothing.
            if (_proxies != null)
            {
                foreach (var proxy in _proxies.Values)
                {
                    // A graceful close, not an abort. Each party swallows its own close errors, so
                    // one failing channel cannot stop the rest from closing.
                    proxy.Close(false);
                }
            }
            _proxies = null;
            _channelFactory = null;
            _currentProxies = null;
        }
            
        #endregion
        #region Protected Methods

        /// <summary>
        /// Provides an environment in which binding, contract and host service instance will be created.
        /// </summary>
        protected IServiceFactory Factory
        {
            get;
            private set;
        }

        /// <summary>
        /// A service representing a realm that acts as remote service provider.
        /// </summary>
        protected ApplicationRealm RemoteService
        {
            get;
            private set;
        }

        /// <summary>
        /// Name of this proxy.
        /// </summary>
        protected string Name
        {
            get;
            private set;
        }

        /// <summary>
        /// Determines whether this proxy has been created.
        /// </summary>
        protected bool IsCreated
        {
            get
            {
                // Locks on this, the same monitor as PickRemoteParty and Proxies, so the current
                // party cannot be swapped while it is read.
                lock (this)
                {
                    return _currentProxies != null && _currentProxies.IsValid;
                }
            }
        }

        /// <summary>
        /// Provides a way to customize channel factory used by the proxy to communicate with a given service.
        /// </summary>
        /// <param name="factory">An instance of channel factory representing the service channel.</param>
        /// <param name="securityMode">A security mode for the underlying binding.</param>
        /// <remarks>
        /// Override this method to add endpoint behaviors or make other modifications to channel factory.
        /// </remarks>
        protected virtual void ConfigureChannelFactory(ChannelFactory<TContract> factory, EndpointSecurityMode securityMode)
        {
            Infrastructure.AddEndpointBehaviors(factory.Endpoint);
            Infrastructure.CreateClientCredentials(factory.Endpoint, securityMode);
        }

        /// <summary>
        /// Called before a method on a service channel is called.
        /// </summary>
        protected virtual void BeforeExecuteMethod()
        {
        }

        /// <summary>
        /// Called after a method on a service channel has been called.
        /// </summary>
        protected virtual void AfterExecutedMethod()
        {
        }

        /// <summary>
        /// Called when an exception is caught during method call on a service channel.
        /// </summary>
        /// <param name="e">An exception caught during service method invocation.</param>
        /// <returns>True if exception has to be rethrown to the consumer</returns>
        protected virtual bool OnServiceException(Exception e)
        {
            // The default is to rethrow every application and fault exception. Subclasses return
            // false to swallow one, and the call then reports failure without retrying.
            return true;
        }

        /// <summary>
        /// Called when proxy is successfully created.
        /// </summary>
        /// <param name="proxy">A proxy being created.</param>
        protected virtual void OnProxyOpened(TContract proxy)
        {
        }

        /// <summary>
        /// Called prior to proxy closing.
        /// </summary>
        /// <param name="proxy">A proxy being closed.</param>
        protected virtual void OnProxyClosing(TContract proxy)
        {
        }

        /// <summary>
        /// Called after proxy closing.
        /// </summary>
        protected virtual void OnProxyClosed()
        {
        }

        /// <summary>
        /// Used to log proxy errors.
        /// </summary>
        /// <param name="type">Type producing log message.</param>
        /// <param name="id">Message identifier.</param>
        /// <param name="e">An exception associated with the error message to be logged.</param>
        /// <param name="format">Message format.</param>
        /// <param name="args">Message arguments.</param>
        protected virtual void LogError(Type type, int id, Exception e, string format, params object[] args)
        {
        }

        /// <summary>
        /// Used to log proxy informational messages.
        /// </summary>
        /// <param name="type">Type producing log message.</param>
        /// <param name="id">Message identifier.</param>
        /// <param name="format">Message format.</param>
        /// <param name="args">Message arguments.</param>
        protected virtual void LogInfo(Type type, int id, string format, params object[] args)
        {
        }

        /// <summary>
        /// Used to log proxy debug messages.
        /// </summary>
        /// <param name="type">Type producing log message.</param>
        /// <param name="id">Message identifier.</param>
        /// <param name="format">Message format.</param>
        /// <param name="args">Message arguments.</param>
        protected virtual void LogDebug(Type type, int id, string format, params object[] args)
        {
        }

        /// <summary>
        /// Logs a proxy error associated with an exception.
        /// </summary>
        /// <param name="e">An exception associated with the error message to be logged.</param>
        /// <param name="format">Message format.</param>
        /// <param name="args">Message arguments.</param>
        protected void LogError(Exception e, string format, params object[] args)
        {
            LogError(GetType(), 60, e, format, args);
        }

        /// <summary>
        /// Logs a proxy error.
        /// </summary>
        /// <param name="format">Message format.</param>
        /// <param name="args">Message arguments.</param>
        protected void LogError(string format, params object[] args)
        {
            LogError(GetType(), 60, null, format, args);
        }

        /// <summary>
        /// Logs a proxy informational message.
        /// </summary>
        /// <param name="format">Message format.</param>
        /// <param name="args">Message arguments.</param>
        protected void LogInfo(string format, params object[] args)
        {
            LogInfo(GetType(), 60, format, args);
        }

        /// <summary>
        /// Logs a proxy debug message.
        /// </summary>
        /// <param name="format">Message format.</param>
        /// <param name="args">Message arguments.</param>
        protected void LogDebug(string format, params object[] args)
        {
            LogDebug(GetType(), 60, format, args);
        }

        /// <summary>
        /// Implements <see cref="EasyDispose.DestroyManagedResources"/>.
        /// </summary>
        protected override void DestroyManagedResources()
        {
            Close();
            base.DestroyManagedResources();
        }

        #endregion

        #region Proxying Support

        /// <summary>
        /// A common interface for wcf service execution event handlers.
        /// </summary>
        /// <typeparam name="T">A type of the value returned by a service method.</typeparam>
        protected interface IExecutionCallback<in T>
        {
            /// <summary>
            /// Called when the service has returned a result. 
            /// </summary>
            /// <param name="proxyId">An identifier of the service instance (proxy) that returned the result.</param>
            /// <param name="methodCallResult">A result returned by the service method.</param>
            void ProcessResult(string proxyId, T methodCallResult);

            /// <summary>
            /// Called when a proxy experienced communication failure.
            /// </summary>
            /// <param name="proxyId">An identifier of the instance (or proxy) that has experienced a communication failure.</param>
            void CallFailure(string proxyId);
        }

        /// <summary>
        /// Executes a given wcf service method.
        /// </summary>
        /// <typeparam name="T">A type of the value returned by a service method.</typeparam>
        /// <param name="method">An anonymous method representing an invocation of a service method.</param>
        /// <returns>Returned value of the service method.</returns>
        protected T ExecuteMethod<T>(Func<TContract, T> method)
        {
            T value = default(T);
            // The closure copies the result out. If every attempt ends in a swallowed exception,
            // the caller gets default(T).
            ExecuteVoidMethod(proxy => value = method(proxy));
            return value;
        }

        /// <summary>
        /// Executes a given void wcf service method.
        /// </summary>
        /// <param name="method">An anonymous method representing an invocation of a service method.</param>
        protected void ExecuteVoidMethod(Action<TContract> method)
        {
            // Counts only rounds where no party was available. A failed call on a party that was
            // available does not count, because it bans that party and the loop picks again at
            // once.
            var partyBanCount = 0;
            AssureValid();
            while (true)
            {
                var party = PickRemoteParty();
                // if party is invalid (null)
                // it means all proxies are in recovery
                // or there are no proxies at all
                if (party == null)
                {
                    LogInfo(
                        "Proxy for {0} tried all remote parties - round {1}. Waiting for next round.",
                        Name,
                        partyBanCount);

                    // The check comes before the increment. This allows PartyRetries sleeps; the
                    // exception comes on round PartyRetries + 1.
                    if (partyBanCount >= PartyRetries)
                    {
                        throw new ServiceProxyException(
                            GetType(),
                            "There is no service manager of '{0}' left to communicate with.",
                            RemoteService.Name);
                    }

                    partyBanCount++;
                    Thread.Sleep(AutoRecoveryInterval);
                    continue;
                }

                // A false result means a recoverable communication failure, which has already
                // banned this party, or a swallowed service exception. The loop tries again only
                // when the party was banned.
                if (DoExecuteMethod(method, party) || party.IsValid) return;
            }
        }

        /// <summary>
        /// Executes a wcf service method using all currently availble wcf service instances (e.g. proxies) known to this WCF client and calls back into a given <see cref="IExecutionCallback{T}"/> object to process the returned result.
        /// </summary>
        /// <typeparam name="T">A type of the value returned by a service method.</typeparam>
        /// <param name="method">An anonymous method representing an invocation of a service method.</param>
        /// <param name="callback">An object receiving results of service invocation.</param>
        protected void ExecuteMethodEverywhere<T>(Func<TContract, T> method, IExecutionCallback<T> callback = null)
        {
            ArgumentValidator.IsNotNull("method", method);
            AssureValid();

            // Runs the call on each party in parallel. Results and failures reach the callback
            // from several threads, so the callback must be thread-safe. The parties are copied
            // under the lock, so a refresh on another thread cannot change them mid-loop.
            List<KeyValuePair<string, RemotePartyProxies>> parties;
            lock (this)
            {
                parties = Proxies.ToList();
            }
            foreach (var item in parties.AsParallel())
            {
                try
                {
                    T result = default(T);
                    // The callback gets a result when the call succeeded, and a failure when a
                    // recoverable error was swallowed.
                    if (DoExecuteMethod(proxy => result = method(proxy), item.Value) && (callback != null))
                    {
                        callback.ProcessResult(item.Key, result);
                    }
                    else if (callback != null)
                    {
                        callback.CallFailure(item.Key);
                    }
                }
                catch
                {
                    if (callback != null)
                    {
                        callback.CallFailure(item.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Executes a given wcf service method using specific wcf service instance (proxy).
        /// </summary>
        /// <typeparam name="T">A type of the value returned by a service method.</typeparam>
        /// <param name="method">An anonymous method representing an invocation of a service method.</param>
        /// <param name="partyId">An identifier of a wcf service instance (proxy) to use to call a given service method.</param>
        /// <returns></returns>
        protected T ExecuteMethodSpecific<T>(Func<TContract, T> method, string partyId)
        {
            T value = default(T);
            ExecuteVoidMethodSpecific(proxy => value = method(proxy), partyId);
            return value;
        }

        /// <summary>
        /// Executes a given void wcf service method using specific wcf service instance (proxy).
        /// </summary>
        /// <param name="method">An anonymous method representing an invocation of a service method.</param>
        /// <param name="partyId">An identifier of a wcf service instance (proxy) to use to call a given service method.</param>
        protected void ExecuteVoidMethodSpecific(Action<TContract> method, string partyId)
        {
            AssureValid();

            // Looking up Proxies may refresh the party list first, so an id that was valid a
            // moment ago can be gone by now.
            if (Proxies.TryGetValue(partyId, out RemotePartyProxies party))
            {
                // There is no retry; a communication failure on a recoverable proxy is reported.
                if (!DoExecuteMethod(method, party))
                {
                    throw new ServiceProxyException(GetType(), "Call to party '{0}' failed.", partyId);
                }
                return;
            }
            throw new ServiceProxyException(
                GetType(), "Unknown party: '{0}'", partyId);
        }

        private bool DoExecuteMethod(Action<TContract> method, RemotePartyProxies proxies)
        {
            var success = false;
            var failure = false;
            var gracefulFailure = false;
            IClientChannel channel = null;
            AssureValid();
            try
            {
                // Creates and opens the channel the first time it is used, so connection errors
                // from opening are handled by the catch blocks below too.
                var proxy = proxies.GetChannel();
                channel = (IClientChannel)proxy;
                if (proxy == null)
                {
                    throw new ServiceProxyException(GetType(), "No service channel created for contract '{0}'.", Name);
                }
                BeforeExecuteMethod();
                method(proxy);
                success = true;
            }
            catch (CommonException ce)
            {
                // these are application specific errors
                // they are rethrown unless the service exception handler decides otherwise
                if (OnServiceException(ce))
                {
                    throw;
                }
            }
            catch (FaultException fe)
            {
                if (OnServiceException(fe))
                {
                    throw;
                }
            }
            catch (CommunicationException ce)
            {
                // these are communication problems
                // a recoverable proxy retries the request with another remote party
                failure = true;
                // Marks the failure as graceful so ReleaseProxy bans this party for 5 s, and the
                // retry loop then moves on to another party.
                gracefulFailure = true;
                // Checked only after the flags are set, so the finally block still aborts the
                // channel and closes the whole proxy before this exception reaches the caller.
                if (!IsRecoverable)
                {
                    throw new ServiceProxyException(GetType(), ce, "Proxy cannot recover from connection failure.");
                }
                LogDebug(
                    "Proxy {0}/{1} failed: {2}. Retrying...",
                    RemoteService,
                    _contract,
                    ce.Message);
            }
            catch (TimeoutException te)
            {
                // we need to try recover from timeout exceptions (receive timeout usually)
                failure = true;
                gracefulFailure = true;
                if (!IsRecoverable)
                {
                    throw new ServiceProxyException(GetType(), te, "Proxy cannot recover from connection failure.");
                }
                LogDebug(
                    "Proxy {0}/{1} timed out: {2}. Retrying...",
                    RemoteService,
                    _contract,
                    te.Message);
            }
            catch (Exception e)
            {
                // if the communication object is in faulted state return the proxy back to the pool
                if ((channel != null) && (channel.State == CommunicationState.Faulted))
                {
                    // Any other exception throws the channel away only when the channel has
                    // faulted. The party stays valid, because gracefulFailure stays false.
                    failure = true;
                }

                // but we can inject behavior in here for all transport specific errors we want to hide from service consumer
                if (OnServiceException(e))
                {
                    throw;
                }
            }
            finally
            {
                // Always runs, even when an exception is rethrown. The stateful subclass relies on
                // this to turn the keep-alive timer back on.
                AfterExecutedMethod();
                proxies.ReleaseProxy(failure, gracefulFailure);
                // Abandons the whole proxy on any failure that cannot be recovered. Later calls
                // then fail in AssureValid.
                if (failure && !IsRecoverable)
                {
                    Close();
                }
            }
            return success;
        }

        #endregion

        #region Member

        /// <summary>
        /// Gets version of the infrastructure hosting the application service this proxy targets.
        /// </summary>
        /// <returns>A string containing version of the infrastructure.</returns>
        public string GetInfrastructureVersion()
        {
            return ExecuteMethod(proxy => proxy.GetInfrastructureVersion());
        }

        /// <summary>
        /// Gets the service contract version supported by the infrastructure this proxy targets.
        /// </summary>
        /// <returns>A string containing version of the application service contract.</returns>
        public string GetContractVersion()
        {
            return ExecuteMethod(proxy => proxy.GetContractVersion());
        }

        /// <summary>
        /// Gets the implementation version of the infrastructure this proxy targets.
        /// </summary>
        /// <returns>A string containing implementation version of the application service.</returns>
        public string GetImplementationVersion()
        {
            return ExecuteMethod(proxy => proxy.GetImplementationVersion());
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Per-URL state: one channel created lazily, plus a 5-second ban after a graceful
        /// communication failure. Every state change is guarded by the instance's own lock.
        /// </summary>
        private class RemotePartyProxies
        {
            private ServiceProxy<TContract> _parent;

            private TContract _channel;
            private bool _isValid;
            private long _invalidTime;
            private string _party;

            public RemotePartyProxies(ServiceProxy<TContract> parent, string party)
            {
                _parent = parent;
                _party = party;
                _isValid = true;
            }

            public bool IsValid
            {
                get
                {
                    lock (this)
                    {
                        if (!_isValid)
                        {
                            var now = DateTime.UtcNow.Ticks;
                            // The ban lasts 5000 ms from _invalidTime. After that the party
                            // becomes valid again the next time it is read. Close sets
                            // _invalidTime to MaxValue, so a closed party never comes back.
                            if (now - _invalidTime >= 5000 * TimeSpan.TicksPerMillisecond)
                            {
                                _invalidTime = 0L;
                                _isValid = true;
                            }
                        }
                        return _isValid;
                    }
                }
            }

            public TContract GetChannel()
            {
                // Lazily creates the channel once, using this object as the lock. After
                // ReleaseProxy sets _channel to null, the next call builds a new channel.
                return ThreadHelper.EnsureInitialized(
                    ref _channel,
                    () => _parent.CreateAndConfigureChannel(_parent.Factory.GetServiceSecurityMode(_parent.RemoteService), _party),
                    this);
            }

            public void ReleaseProxy(bool failure, bool deactivate)
            {
                lock (this)
                {
                    // A failed channel is aborted rather than closed, so no close handshake runs
                    // on a broken connection.
                    if (failure && !ReferenceEquals(_channel, null))
                    {
                        ((IClientChannel)_channel).Abort();
                    }
                    // Drops the channel reference so the next GetChannel creates a fresh one.
                    if (!_isValid || failure)
                    {
                        _channel = null;
                    }
                    // The ban starts only once. A second failure while the party is already banned
                    // does not extend the 5-second window.
                    if (deactivate && _isValid)
                    {
                        _channel = null;
                        _invalidTime = DateTime.UtcNow.Ticks;
                        _isValid = false;
                    }
                }
            }

            public void Close(bool force)
            {
                lock (this)
                {
                    // Marks the party as closed for good. With _invalidTime at MaxValue, the tick
                    // difference in IsValid stays negative, so the party never becomes valid
                    // again.
                    _isValid = false;
                    _invalidTime = DateTime.MaxValue.Ticks;

                    // A channel that was never created, or was already released, is null here. The
                    // catch that swallows everything covers that case and any error from closing.
                    try
                    {
                        _parent.OnProxyClosing(_channel);
                        if (force)
                        {
                            ((IClientChannel)_channel).Abort();
                        }
                        else
                        {
                            ((IClientChannel)_channel).Close();
                        }
                        _parent.OnProxyClosed();
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// The channel factory is built once, on first use, and shared by every party. The security
        /// mode passed then stays fixed for the factory's lifetime.
        /// </summary>
        private TContract CreateAndConfigureChannel(EndpointSecurityMode securityMode, string remoteParty)
        {
            // if the channel factory has not been created
            // we need to do it now
            if (_channelFactory == null)
            {
                var binding = CreateBinding(securityMode);
                if (binding == null)
                {
                    throw new ServiceProxyException(GetType(), "Binding for channel factory has not been created.");
                }

                _channelFactory = new ChannelFactory<TContract>(binding);
                // Behaviors must be added before the first CreateChannel. The factory is opened by
                // that call, and an opened factory cannot take more behaviors.
                ConfigureChannelFactory(_channelFactory, securityMode);
            }
            // create a communication object
            var channel = _channelFactory.CreateChannel(
                Infrastructure.CreateEndpointAddress(_channelFactory.Endpoint, securityMode, remoteParty));
            var trackable = (IClientChannel)channel;
            if (trackable == null)
            {
                throw new ServiceProxyException(GetType(), "Channel factory has not created a channel.");
            }
            // open the connection
            trackable.Open();
            // do post creation operations
            try
            {
                // If the hook fails, the channel is closed but still returned and stored. The next
                // call on it then fails as a communication error.
                OnProxyOpened(channel);
            }
            catch
            {
                // close the connection if anything bad happens
                trackable.Close();
            }
            return channel;
        }

        private RemotePartyProxies PickRemoteParty()
        {
            lock (this)
            {
                // check if we need to build valid proxy set first
                // if so we find the valid set
                // and if more than one is found we randomly pick one
                if (_currentProxies == null || !_currentProxies.IsValid)
                {
                    // Excludes the party that was just invalidated, so failover always moves to
                    // another URL even if its ban has already run out.
                    var validParties = Proxies
                        .Select(p => p.Value)
                        .Where(p => (p != _currentProxies) && p.IsValid)
                        .ToList();
                    if (validParties.Count == 0)
                    {
                        _currentProxies = null;
                    }
                    else if (validParties.Count == 1)
                    {
                        _currentProxies = validParties[0];
                    }
                    else
                    {
                        // A new Random on every pick. Two picks in quick succession can use the
                        // same time-based seed and choose the same party.
                        var random = new Random();
                        _currentProxies = validParties.ElementAt(random.Next(validParties.Count));
                    }
                }
                return _currentProxies;
            }
        }

        private void AssureValid()
        {
            if (_proxies == null)
            {
                throw new ServiceProxyException(GetType(), "This proxy has been closed already or it failed completely.");
            }
        }

        /// <summary>
        /// The URL list is refreshed only while there is no valid current party. While calls
        /// succeed on one party, no discovery lookup is made.
        /// </summary>
        private Dictionary<string, RemotePartyProxies> Proxies
        {
            get
            {
                lock (this)
                {
                    if ((_currentProxies == null) || !_currentProxies.IsValid)
                    {
                        // URLs are upper-cased so that endpoints differing only in letter case map
                        // to one entry.
                        var parties = Factory.GetServiceUrls(RemoteService, _contract, _useWorkers).Select(p => p.ToUpper()).ToList();
                        // drop proxies for non-existing services
                        foreach (var drop in _proxies.Keys.Except(parties).ToList())
                        {
                            // Parties that are no longer advertised are closed and removed. A
                            // removed party's channel is not reused even if its URL comes back
                            // later.
                            _proxies[drop].Close(false);
                            _proxies.Remove(drop);
                        }
                        // create proxies for new services
                        foreach (var add in parties.Except(_proxies.Keys))
                        {
                            _proxies.Add(add, new RemotePartyProxies(this, add));
                        }
                    }
                    return _proxies;
                }
            }
        }

        /// <summary>
        /// Order a proxy to create a binding (transport + encoding) used by the wcf client proxy.
        /// </summary>
        /// <param name="securityMode">A security mode for the newly created binding (as implemented by explicit overrides of this method).</param>
        /// <returns></returns>
        protected abstract Binding CreateBinding(EndpointSecurityMode securityMode);

        /// <summary>
        /// Gets a value indicating whether proxy is recoverable in case of a communication failure. Returned value is used to determine if a communication error should be considered fatal.
        /// </summary>
        protected abstract bool IsRecoverable
        {
            get;
        }

        #endregion
    }
}
