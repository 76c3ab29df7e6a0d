/*
 * Kinds of SSO permission; HasSsoPermission in ISsoConnection takes one of these.
 */
namespace AlnoLix.ServerAPI.Database
{
  public enum SsoPermissionType
  {
    Admin = 0,
    Password = 1,
    LoginAs = 2
  }
}
