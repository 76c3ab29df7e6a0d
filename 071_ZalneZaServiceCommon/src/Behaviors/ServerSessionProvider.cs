/*
 * Stores the current session id in the logical call context, so only code running in that call's
 * flow sees it.
 */
using System.Runtime.Remoting.Messaging;

namespace ZalneZa.Service.Common.Behaviors
{
  public class ServerSessionProvider
  {
    private const string SessionIdKey = "BI-CUSTOM-SESSION-ID";

    public static string SessionId
    {
      get { return CallContext.GetData(SessionIdKey) as string; }
      set { CallContext.SetData(SessionIdKey, value); }
    }
  }
}
