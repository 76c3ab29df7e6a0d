/*
 * Authentication schemes for the service; Unknown is zero.
 */
namespace EvroLix.WSDataProvider
{
  public enum WSAuthenticationType
  {
    Unknown,
    Basic,
    DecisionWare,
    Windows,
    Kerberos,
    Http,
    NT,
    LDAP,
    Database,
    SingleSignOn,
    WinDomain
  }
}
