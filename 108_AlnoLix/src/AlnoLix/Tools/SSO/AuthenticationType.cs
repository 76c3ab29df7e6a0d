/*
 * Basic authentication (0) or custom authentication (1).
 */
using AlnoLix.Global;
using AlnoLix.Tools;

namespace AlnoLix.Tools.SSO
{
  public enum AuthenticationType
  {
    BasicAuthentication = 0,
    CustomAuthentication = 1
  }
}
