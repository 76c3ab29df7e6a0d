/*
 * Gives WCF one service instance per client session, keyed by an id carried in a custom SOAP
 * header. The endpoint behavior installs one provider as both instance context provider and
 * message inspector. A known id reuses its InstanceContext. An unknown id gets a new context, but
 * only if the request action names OpenSession. The context goes back as correlation state, so
 * BeforeSendReply can end the use, flag a CloseSession reply for expiry and clear the session id.
 * A timer calls the idle callback for contexts that are unused and past the timeout.
 */
using ZalneZa.Service.Common;

using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Extenders;
using ZalneZa.Service.Common.Exceptions;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Timers;

namespace ZalneZa.Service.Common.Behaviors
{
  class SessionEndpointBehavior :
    IEndpointBehavior
  {
    public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
    {
    }

    public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
    {
    }

    public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
    {
      // One instance must fill both roles, because the inspector methods work on contexts that
      // this provider created and tracks.
      SessionInstanceContextProvider sessionProvider = new SessionInstanceContextProvider();
      endpointDispatcher.DispatchRuntime.InstanceContextProvider = sessionProvider;
      endpointDispatcher.DispatchRuntime.MessageInspectors.Add(sessionProvider);
    }

    public void Validate(ServiceEndpoint endpoint)
    {
    }
  }

  /// <summary>
  /// Extension attached to each session InstanceContext. It counts requests in progress and records
  /// the last activity time used to decide expiry.
  /// </summary>
  class SessionInstanceContextInfo : IExtension<InstanceContext>
  {
    public SessionInstanceContextInfo(InstanceContext instanceContext)
    {
      _instanceContext = instanceContext;
      TimeStamp        = DateTime.UtcNow;
    }

    public void Use()
    {
      System.Threading.Interlocked.Increment(ref _uses);
    }

    public void StopUse()
    {
      System.Threading.Interlocked.Decrement(ref _uses);
    }

    public DateTime TimeStamp
    {
      get;
      private set;
    }

    public void UpdateTimeStamp()
    {
      TimeStamp = DateTime.UtcNow;
    }

    public bool ForceExpire
    {
      get;
      set;
    }

    /// <summary>
    /// Does nothing until NotifyIdle has supplied WCF's idle callback.
    /// </summary>
    public void Expire()
    {
      if (_idleCallback != null)
      {
        _idleCallback(_instanceContext);
      }
    }

    /// <summary>
    /// A context with any request in progress never expires. Otherwise it expires when a
    /// CloseSession reply set ForceExpire, or when last activity plus ConnectionTimeout seconds has
    /// passed. With a timeout of 60 and last use at 10:00:00 UTC, it expires after 10:01:00.
    /// </summary>
    public bool IsExpired()
    {
      if (_uses > 0)
      {
        return false;
      }

      return ForceExpire || ((TimeStamp + TimeSpan.FromSeconds(Infrastructure.ConnectionTimeout)) < DateTime.UtcNow);
    }

    public void SetIdleCallback(InstanceContextIdleCallback callback)
    {
      _idleCallback = callback;
    }

    public void Attach(InstanceContext owner)
    {
    }

    public void Detach(InstanceContext owner)
    {
    }

    private readonly InstanceContext _instanceContext;
    private InstanceContextIdleCallback _idleCallback;
    private int _uses;
  }

  class SessionInstanceContextProvider :
      IInstanceContextProvider, IDispatchMessageInspector
  {
    private const string SessionHeaderName      = "Session";
    private const string SessionHeaderNamespace = "http://framework.example/BIFramework";
    private const string ActionHeaderName       = "Action";
    private const string AddressingNamespace    = "http://www.w3.org/2005/08/addressing";

    private readonly ConcurrentDictionary<string, InstanceContext> _instanceContexts;
    private readonly string _closeSessionName;
    private readonly string _openSessionName;

    public SessionInstanceContextProvider()
    {
      _instanceContexts = new ConcurrentDictionary<string, InstanceContext>();
      _closeSessionName = StaticReflection.GetMemberName<IApplicationStateFullContract>(c => c.CloseSession());
      _openSessionName  = StaticReflection.GetMemberName<IApplicationStateFullContract>(c => c.OpenSession());

      var timer = new Timer();

      timer.Elapsed += OnRemoveExpiredInstances;
      // The timer scans twice per timeout period. With ConnectionTimeout 60 the interval is 30000
      // ms, so the callback fires at most about half a timeout after expiry.
      timer.Interval = (TimeSpan.FromSeconds(Infrastructure.ConnectionTimeout).TotalMilliseconds / 2.0);
      timer.Enabled  = true;
    }

    /// <summary>
    /// WCF calls this for each incoming message, and a null return makes it create a new context
    /// and call InitializeInstanceContext. A found session is marked in use and its timestamp
    /// refreshed, so the timer cannot expire it mid-request.
    /// </summary>
    public InstanceContext GetExistingInstanceContext(Message message, IContextChannel channel)
    {
      string sessionId = GetSessionIdOrThrow(message);
      InstanceContext sessionContext;

      if (_instanceContexts.TryGetValue(sessionId, out sessionContext))
      {
        SessionInstanceContextInfo instanceContextInfo = sessionContext.Extensions.Find<SessionInstanceContextInfo>();
      
        instanceContextInfo.Use();
        instanceContextInfo.UpdateTimeStamp();
      
        ServerSessionProvider.SessionId = sessionId;
        
        return sessionContext;
      }

      return null;
    }

    public void InitializeInstanceContext(InstanceContext instanceContext, Message message, IContextChannel channel)
    {
      string actionName = GetActionName(message);
      string sessionId  = GetSessionIdOrThrow(message);

      // The action only has to contain the OpenSession member name, ignoring case. Any other
      // request for an unknown or already removed session id is rejected as a timeout.
      if (actionName.IndexOf(_openSessionName, StringComparison.OrdinalIgnoreCase) < 0)
      {
        throw new SessionTimeoutException(GetType(), "Session '{0}' might have timeouted or the session is beeing initialized with invalid request action. Expected initialization request action '{1}', current request action '{2}'.", sessionId, _openSessionName, actionName);
      }

      SessionInstanceContextInfo instanceContextInfo = new SessionInstanceContextInfo(instanceContext);

      // Counts the opening request as one use; BeforeSendReply decrements it when the reply goes
      // out.
      instanceContextInfo.Use();
      instanceContext.Extensions.Add(instanceContextInfo);

      if (_instanceContexts.TryAdd(sessionId, instanceContext) == false)
      {
        throw new FrameworkCommunicationException(GetType(), "Session '{0}' is already created on server.", sessionId);
      }

      // Removing the entry when the context closes lets the same session id be opened again later.
      instanceContext.Closing += (s, e) =>
        {
          InstanceContext dummy;
          _instanceContexts.TryRemove(sessionId, out dummy);
        };

      ServerSessionProvider.SessionId = sessionId;
    }

    public bool IsIdle(InstanceContext instanceContext)
    {
      SessionInstanceContextInfo instanceContextInfo = instanceContext.Extensions.Find<SessionInstanceContextInfo>();

      return instanceContextInfo.IsExpired();
    }

    public void NotifyIdle(InstanceContextIdleCallback callback, InstanceContext instanceContext)
    {
      SessionInstanceContextInfo instanceContextInfo = instanceContext.Extensions.Find<SessionInstanceContextInfo>();

      instanceContextInfo.SetIdleCallback(callback);
    }

    /// <summary>
    /// The returned context comes back as correlationState in BeforeSendReply.
    /// </summary>
    public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
    {
      return instanceContext;
    }

    public void BeforeSendReply(ref Message reply, object correlationState)
    {
      if (correlationState == null)
      {
        ServerSessionProvider.SessionId = null;
        return;
      }

      InstanceContext sessionInstanceContext    = (InstanceContext) correlationState;
      SessionInstanceContextInfo instanceContextInfo = sessionInstanceContext.Extensions.Find<SessionInstanceContextInfo>();

      if (reply != null)
      {
        string actionName = GetActionName(reply);

        // Only sets ForceExpire; the context stays registered until the timer finds it expired and
        // calls the idle callback.
        if (actionName.IndexOf(_closeSessionName, StringComparison.OrdinalIgnoreCase) >= 0)
        {
          instanceContextInfo.ForceExpire = true;
        }
      }

      ServerSessionProvider.SessionId = null;

      instanceContextInfo.StopUse();
    }

    private static string GetActionName(Message message)
    {
      return message.Headers.GetHeader<string>(ActionHeaderName, AddressingNamespace);
    }

    private void OnRemoveExpiredInstances(object sender, ElapsedEventArgs e)
    {
      RemoveExpiredInstanceContexts();
    }

    private void RemoveExpiredInstanceContexts()
    {
      // The list is built before any callback runs, so Closing handlers that remove dictionary
      // entries act after the scan is done.
      var expiredContextInfos = _instanceContexts.Values.Select(c => c.Extensions.Find<SessionInstanceContextInfo>()).Where(i => i.IsExpired()).ToList();

      foreach (var instanceInfo in expiredContextInfos)
      {
        instanceInfo.Expire();
      }
    }

    /// <summary>
    /// Every message handled by this provider must carry the session header; without it, both
    /// lookup and initialization throw.
    /// </summary>
    private string GetSessionIdOrThrow(Message message)
    {
      int index = message.Headers.FindHeader(SessionHeaderName, SessionHeaderNamespace);

      if (index >= 0)
      {
        return message.Headers.GetHeader<string>(index);
      }

      throw new FrameworkCommunicationException(GetType(), "Header '{0}' that contains session is expected in request, but none has been found.", SessionHeaderName);
    }
  }
}
