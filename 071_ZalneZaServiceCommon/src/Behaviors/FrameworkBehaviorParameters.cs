namespace ZalneZa.Service.Common.Behaviors
{
  /// <summary>
  /// What the framework behavior of one proxy endpoint works with: the proxy that owns it and
  /// whether its channel is session-full.
  /// </summary>
  public sealed class FrameworkBehaviorParameters
  {
    public FrameworkBehaviorParameters(object proxy, bool stateFull)
    {
      Proxy = proxy;
      StateFull = stateFull;
    }

    public object Proxy { get; private set; }

    public bool StateFull { get; private set; }
  }
}
