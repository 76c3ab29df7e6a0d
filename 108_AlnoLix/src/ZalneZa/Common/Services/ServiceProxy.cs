/*
 * Lets subclasses call one remote contract on whichever of several servers is reachable, failing
 * over between them. The server list comes from IServiceFactory and is refreshed through the
 * Proxies property whenever the current server is missing or invalid. Each server gets a
 * RemotePartyProxies pool of reusable ClientBase proxies, which the subclass creates in
 * CreateProxy and ConfigureProxy sets up. A call picks a server, borrows an idle proxy, runs the
 * delegate and releases the proxy. Communication or timeout errors take the server out of rotation
 * for five seconds, so the next attempt goes elsewhere.
 */
using System;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using System.ServiceModel;
using ZalneZa.Common.Exceptions;

namespace ZalneZa.Common.Services
{
	public abstract class ServiceProxy<TContract, TProxy>
		where TContract: class
		where TProxy: ClientBase<TContract>
	{
		/// <summary>
		/// Wait between attempts while no valid server exists; with PartyRetries attempts this
		/// allows about 20 × 5 s = 100 s before ExecuteVoidMethod gives up.
		/// </summary>
		private const int AutoRecoveryInterval = 5000;					// Milliseconds - throttle creation if we are unable to
		private const int PartyRetries = 20;							//  find any alternative servers right away.

		protected readonly IServiceFactory Factory;
		private readonly ApplicationRealm _remoteService;
		private readonly string _contract;
		private readonly bool _useWorkers;

		/// <summary>
		/// Keyed by upper-cased server URL; entries are added and removed only inside the locked
		/// Proxies getter.
		/// </summary>
		private Dictionary<string, RemotePartyProxies> _proxies;
		/// <summary>
		/// Server that ExecuteVoidMethod keeps using for as long as it stays valid.
		/// </summary>
		private RemotePartyProxies _currentProxies;
		
		protected abstract TProxy CreateProxy(EndpointSecurityMode securityMode, string remoteParty);

		protected ServiceProxy(IServiceFactory factory, ApplicationRealm remoteService, string contractName, bool useWorkers)
		{
			Factory = factory;
			_remoteService = remoteService;
			_useWorkers = useWorkers;
			_contract = contractName;
			_proxies = new Dictionary<string, RemotePartyProxies>(); 
		}

		/// <summary>
		/// Gracefully closes every server's idle proxies and discards the server map, which ends
		/// the object's use; proxies still in use are left to finish.
		/// </summary>
		public void Close()
		{
			foreach(RemotePartyProxies proxies in _proxies.Values)
			{
				proxies.Close(false);
			}
			_proxies = null;
		}

		/// <summary>
		/// Refreshes the map only when the current server is null or invalid: proxies of servers no
		/// longer listed are closed, and new servers are added. URLs are upper-cased so that one
		/// server listed with different casing maps to a single entry. While the current server is
		/// healthy, the factory is not consulted.
		/// </summary>
		private Dictionary<string, RemotePartyProxies> Proxies
		{
			get
			{
				lock(this)
				{
					if(_currentProxies == null || !_currentProxies.IsValid)
					{
						List<string> parties = Factory.GetServiceUrls(_remoteService, _contract, _useWorkers).Select(p => p.ToUpper()).ToList();

						// Materialised before the loop because the lazy Except query would
						// otherwise enumerate the dictionary keys while entries are removed.
						List<string> existingProxies = _proxies.Keys.Except(parties).ToList();
						foreach(string partyId in existingProxies)
						{
							_proxies[partyId].Close(false);
							_proxies.Remove(partyId);
						}

						IEnumerable<string> newProxies = parties.Except(_proxies.Keys);
						foreach(string partyId in newProxies)
						{
							_proxies.Add(partyId, new RemotePartyProxies(partyId));
						}
					}

					return _proxies;
				}
			}
		}

		private TProxy CreateAndConfigureProxy(EndpointSecurityMode securityMode, string remoteParty)
		{
			TProxy proxy = CreateProxy(securityMode, remoteParty);
			return ConfigureProxy(proxy, securityMode);
		}

		/// <summary>
		/// Public and static so that proxies created elsewhere get the same behaviors and
		/// credentials. In certificate mode the expected service identity becomes the framework
		/// certificate just attached as the client certificate, because services present the
		/// certificate stored under the same name.
		/// </summary>
		public static TProxy ConfigureProxy(TProxy proxy, EndpointSecurityMode securityMode)
		{
			Infrastructure.AddEndpointBehaviors(proxy.Endpoint);
			Infrastructure.CreateClientCredentials(proxy.Endpoint, securityMode);

			if(securityMode == EndpointSecurityMode.Certificate)
			{
				proxy.Endpoint.Address = new EndpointAddress(proxy.Endpoint.Address.Uri, new X509CertificateEndpointIdentity(proxy.ClientCredentials.ClientCertificate.Certificate));
			}

			return proxy;
		}

		/// <summary>
		/// Keeps the current server while it is valid. Otherwise it chooses among valid servers
		/// other than the old current one: none gives null, one is taken directly, and with several
		/// a random pick spreads clients across them. Reading Proxies here also refreshes the
		/// server list, and the nested lock is re-entrant.
		/// </summary>
		private RemotePartyProxies PickRemoteParty()
		{
			lock(this)
			{
				if(_currentProxies == null || !_currentProxies.IsValid)
				{
					IEnumerable<RemotePartyProxies> candidates = from p in Proxies select p.Value;
					List<RemotePartyProxies> validProxies = candidates.Where(p => p != _currentProxies && p.IsValid).ToList();

					if(validProxies.Count == 0)
					{
						_currentProxies = null;
					}
					else if(validProxies.Count == 1)
					{
						_currentProxies = validProxies[0];
					}
					else
					{
						var random = new Random();
						_currentProxies = validProxies.ElementAt(random.Next(validProxies.Count));
					}
				}

				return _currentProxies;
			}
		}
		
		/// <summary>
		/// Executes a method against a remote server and returns it's result. If the method fails and fail over servers are
		/// available all other servers are tried. If no fail over servers are available an exception is thrown.
		/// </summary>
		// ReSharper disable UnusedMember.Local
		protected T ExecuteMethod<T>(Func<TProxy, T> method)
		{
			T result = default(T);
			ExecuteVoidMethod(proxy => { result = method.Invoke(proxy); });

			return result;
		}
		// ReSharper restore UnusedMember.Local

		/// <summary>
		/// Executes a method against a remote server. If the method fails and fail over servers are
		/// available all other servers are tried. If no fail over servers are available an exception is thrown.
		/// </summary>
		protected void ExecuteVoidMethod(Action<TProxy> method)
		{
			// Loops until one call succeeds. DoExecuteMethod returns false only after a
			// communication or timeout error, which invalidates that server, so the next pass
			// moves on. Retries are counted only while no server is valid, so failovers across
			// servers are not limited by PartyRetries.
			for(int part_retry = 0; true;)
			{
				RemotePartyProxies proxies = PickRemoteParty();
				if(proxies == null)
				{
					if(part_retry < PartyRetries)
					{
						part_retry++;
						Thread.Sleep(AutoRecoveryInterval);
						continue;
					}

					throw new CommonException(GetType(), 60, "There is no service manager of '{0}' left to communicate with.", _remoteService.Name);
				}

				if(DoExecuteMethod(method, proxies))
				{
					break;
				}
			}
		}

		/// <summary>
		/// Executes a method remotely against every know proxy/server.
		/// </summary>
		protected void ExecuteMethodEverywhere<T>(Func<TProxy, T> method, IExecutionCallback<T> callback = null)
		{
			// Runs against a snapshot so the server map can change while calls are in flight. Each
			// server's outcome goes to the callback: ProcessResult on success, CallFailure when
			// the call failed or threw. Without a callback, results and errors are discarded.
			foreach(KeyValuePair<string, RemotePartyProxies> entry in ProxiesSnapshot().AsParallel())
			{
				try
				{
					T result = default(T);
					if(DoExecuteMethod(proxy => { result = method.Invoke(proxy); }, entry.Value) && callback != null)
					{
						callback.ProcessResult(entry.Key, result);
					}
					else if(callback != null)
					{
						callback.CallFailure(entry.Key);
					}
				}
				catch
				{
					if(callback != null)
					{
						callback.CallFailure(entry.Key);
					}
				}
			}
		}

		/// <summary>
		/// Copies the entries under the lock; Proxies may refresh the map first.
		/// </summary>
		private List<KeyValuePair<string, RemotePartyProxies>> ProxiesSnapshot()
		{
			lock(this)
			{
				return Proxies.ToList();
			}
		}

		/// <summary>
		/// Executes a method on a specifically giving instance.
		/// </summary>
		protected void ExecuteVoidMethodSpecific(Action<TProxy> method, string partyId)
		{
			RemotePartyProxies proxies;
			// partyId must match the upper-cased URL key. An unknown key and a failed call both
			// throw, with no failover to other servers.
			if(Proxies.TryGetValue(partyId, out proxies))
			{
				if(!DoExecuteMethod(method, proxies))
				{
					throw new CommonException(GetType(), 60, "Call to party '{0}' could not be executed.", partyId);
				}
			}
			else
			{
				throw new CommonException(GetType(), 60, "Unknown party: '{0}'", partyId);
			}
		}

		/// <summary>
		/// Executes a remote method
		/// </summary>
		private bool DoExecuteMethod(Action<TProxy> method, RemotePartyProxies proxies)
        { 
        	bool executed = false;
			// Borrows an idle proxy or creates one in the service's security mode. Returns true
			// when the delegate completed and false after a communication or timeout error.
			// CommonException and FaultException are rethrown without changing the server's state,
			// so an application-level error does not trigger failover.
			RemotePartyProxy proxy = proxies.GetProxy(party => CreateAndConfigureProxy(Factory.GetServiceSecurityMode(_remoteService), party));
        	if(proxy == null)
        	{
        		throw new CommonException(GetType(), 60, "No service proxy created for contract '{0}'.", typeof(TContract).FullName);
        	}

        	bool failure = false;
        	bool deactivate = false;
        	try
        	{
				method(proxy.Proxy);
				executed = true;
			}
        	catch(CommonException)
        	{
        		throw;
        	}
			catch(FaultException)
			{
				throw;
			}
			catch(CommunicationException)
			{
				// The channel broke or timed out: the proxy is aborted and dropped, and the whole
				// server is taken out of rotation.
				failure = true;
				deactivate = true;
			}
			catch(TimeoutException)
			{
				failure = true;
				deactivate = true;
			}
			catch
			{
				// Any other error is rethrown. The proxy is discarded only if its channel ended up
				// faulted; otherwise it goes back to the pool.
				TProxy p = proxy.Proxy;
				if(p.State == CommunicationState.Faulted)
				{
					failure = true;
				}
				throw;
			}
			finally
			{
				// Always runs, so a borrowed proxy is never left marked as in use.
				proxies.ReleaseProxy(proxy, failure, deactivate);
			}

			return executed;
		}

		protected interface IExecutionCallback<in T>
		{
			void ProcessResult(string proxyId, T methodCallResult);
			void CallFailure(string proxyId);
		}

		/// <summary>
		/// Proxy pool for one server, with a validity flag that turns off after a communication
		/// failure and turns back on by itself five seconds later. Every member locks on the
		/// instance.
		/// </summary>
		private class RemotePartyProxies
		{
			public RemotePartyProxies(string party)
			{
				_party = party;
				_isValid = true;
				_proxies = new List<RemotePartyProxy>();
			}

			public bool IsValid
			{
				get
				{
					lock(this)
					{
						if(!_isValid)
						{
							// Recovery happens only when IsValid is read. Example: invalidated at
							// time T, a read at T plus 4 s still returns false, and one at T plus
							// 5 s makes the server valid again. After Close, _invalidTime is
							// DateTime.MaxValue.Ticks, so the difference is negative and the
							// server never recovers.
							if(DateTime.UtcNow.Ticks - _invalidTime >= 5000 * TimeSpan.TicksPerMillisecond)
							{
								_invalidTime = 0;
								_isValid = true;
							}
						}

						return _isValid;
					}
				}
			}

			public RemotePartyProxy GetProxy(Func<string, TProxy> createProxy)
			{
				lock(this)
				{
					// Reuses the first idle proxy and otherwise creates one, so the pool grows to
					// the peak number of concurrent calls to this server.
					RemotePartyProxy proxyContainer = _proxies.FirstOrDefault(p => !p.InUse);
					if(proxyContainer == null)
					{
						TProxy proxy = createProxy(_party);
						if(proxy == null)
						{
							return null;
						}

						proxyContainer = new RemotePartyProxy(proxy);
						_proxies.Add(proxyContainer);
					}

					proxyContainer.InUse = true;
					return proxyContainer;
				}
			}

			/// <summary>
			/// A failed proxy is aborted and removed, and while the server is invalid every
			/// returned proxy is removed from the pool as well. On deactivation all idle proxies
			/// are aborted and removed, and the server is marked invalid with the current time;
			/// proxies still in use are removed as their callers release them.
			/// </summary>
			public void ReleaseProxy(RemotePartyProxy proxy, bool failure, bool deactivate)
			{
				lock(this)
				{
					if(failure)
					{
						TProxy p = proxy.Proxy;
						p.Abort();
					}

					proxy.InUse = false;

					if(!_isValid || failure)
					{
						_proxies.Remove(proxy);
					}

					if(deactivate && _isValid)
					{
						foreach(RemotePartyProxy idle in _proxies.Where(p => !p.InUse))
						{
							idle.Proxy.Abort();
						}
						_proxies.RemoveAll(p => p.InUse == false);
						_invalidTime = DateTime.UtcNow.Ticks;
						_isValid = false;
					}
				}
			}

			/// <summary>
			/// Marks the server permanently invalid and closes or aborts idle proxies, ignoring
			/// errors from either. Proxies in use stay listed and are removed on release, because
			/// ReleaseProxy drops anything returned to an invalid server.
			/// </summary>
			public void Close(bool force)
			{
				lock(this)
				{
					_isValid = false;
					_invalidTime = DateTime.MaxValue.Ticks;

					// We could wait until things are done ... with many proxies though it could take a while ... all 
					// of them to become done.

					foreach(RemotePartyProxy proxy in _proxies.Where(p => !p.InUse))
					{
						try
						{
							if(force)
							{
								TProxy p = proxy.Proxy;
								p.Abort();
							}
							else
							{
								TProxy p = proxy.Proxy;
								p.Close();
							}
						}
						catch
						{
							// Ignore
						}
					}
					_proxies.RemoveAll(p => p.InUse == false);
				}
			}

			private bool _isValid;

			private List<RemotePartyProxy> _proxies;
			private long _invalidTime;
			private string _party;
		}

		/// <summary>
		/// Pairs a proxy with the in-use flag that GetProxy and ReleaseProxy change under the
		/// owning pool's lock.
		/// </summary>
		private class RemotePartyProxy
		{
			public RemotePartyProxy(TProxy proxy)
			{
				Proxy = proxy;
			}

			public TProxy Proxy { get; private set; }
			public bool InUse { get; set; }
		}
	}
}
