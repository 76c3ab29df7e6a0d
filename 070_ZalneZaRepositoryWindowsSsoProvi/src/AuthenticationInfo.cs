/*
 * Holds the directory bind settings taken from the provider configuration. When the configuration
 * names an admin user, the admin user and password replace the caller's; otherwise the caller's
 * values are used, with empty strings turned into null.
 */
using System.DirectoryServices;

namespace ZalneZa.Repository.WindowsSsoProvider
{
  internal class AuthenticationInfo
  {
    private AuthenticationInfo()
    {
    }

    public string Domain { get; private set; }

    public AuthenticationTypes Authentication { get; private set; }

    public string User { get; private set; }

    public string Password { get; private set; }

    public static AuthenticationInfo Create(
      WindowsSsoProviderConfiguration configuration,
      string user = null,
      string password = null)
    {
      user = string.IsNullOrEmpty(user) ? null : user;
      password = string.IsNullOrEmpty(password) ? null : password;
      return new AuthenticationInfo()
      {
        Domain = configuration.Domain,
        Authentication = configuration.AuthenticationType,
        User = string.IsNullOrEmpty(configuration.AdminUser) ? user : configuration.AdminUser,
        Password = string.IsNullOrEmpty(configuration.AdminUser) ? password : configuration.AdminUserPassword
      };
    }
  }
}
