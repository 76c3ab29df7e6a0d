/*
 * Supplies the LDAP provider's user interface to the SsoProviderUi base. Sign-in needs both a user
 * name and a password, the current user cannot be detected, and factory overrides create the LDAP
 * configuration, settings control and register form. CreateHelper combines the entered credentials
 * with the loaded configuration into an LdapHelper.
 */
namespace AlnoLix.LdapSsoProvider
{
  using System.Windows.Forms;
  using ZalneZa.Repository.Sso;
  using ZalneZa.Repository.SsoApi;
  using ZalneZa.Repository.SsoProvider;

  internal class LdapSsoProviderUi : SsoProviderUi
  {
    internal LdapSsoProviderUi()
      : base(SsoDefinition.Provider.Ldap)
    {
      Images.Init();
    }

    protected override bool RequiresUserName
    {
      get
      {
        return true;
      }
    }

    protected override bool RequiresUserPassword
    {
      get
      {
        return true;
      }
    }

    protected override bool KnowsCurrentUser
    {
      get
      {
        return false;
      }
    }

    protected override SsoConfiguration CreateConfiguration()
    {
      return new LdapSsoProviderConfiguration(this.Cryptography);
    }

    protected override SsoSettingsControl CreateSettingsControl()
    {
      return new SettingsControl();
    }

    protected override SsoRegisterForm CreateRegisterForm(ISsoProviderHelp providerHelp)
    {
      return new RegisterForm(this, providerHelp);
    }

    /// <summary>
    /// The as cast passes null when Configuration is not an LdapSsoProviderConfiguration.
    /// </summary>
    internal LdapHelper CreateHelper()
    {
      return new LdapHelper(this.UserName, this.UserPassword, this.Configuration as LdapSsoProviderConfiguration, this.ProviderType);
    }
  }
}
