using System.Threading;

namespace ZalneZa.Common.Services
{
    /// <summary>
    /// What the framework behavior of one proxy or service endpoint works with: the proxy that
    /// owns it, whether its channel is session-full, and the service context the message
    /// extenders and operation aspects are taken from. ExecuteSystemCall is set, per thread, while
    /// a proxy sends its own keep-alive.
    /// </summary>
    public sealed class FrameworkBehaviorParameters
    {
        public FrameworkBehaviorParameters(object proxy, bool stateFull)
        {
            Proxy = proxy;
            StateFull = stateFull;
            ExecuteSystemCall = new ThreadLocal<bool>();
        }

        public object Proxy { get; private set; }

        public bool StateFull { get; private set; }

        public ServiceCoreContext ServiceContext { get; internal set; }

        public ThreadLocal<bool> ExecuteSystemCall { get; private set; }

        public bool EnforceSessionSecurity { get; set; }
    }
}
