/*
 * Assembly-level attribute whose two properties build a new LDAP provider and provider UI on each
 * read, with the provider interface taken from the ServerLibrary alias.
 */
extern alias ServerLibrary;
using System;

[AttributeUsage(AttributeTargets.Assembly)]
public class SsoAttribute : Attribute
{
    public ServerLibrary::ZalneZa.Repository.SsoApi.ISsoProvider SsoProvider
    {
        get
        {
            return new AlnoLix.LdapSsoProvider.LdapSsoProvider();
        }
    }

    public ZalneZa.Repository.SsoApi.ISsoProviderUi SsoProviderUi
    {
        get
        {
            return new AlnoLix.LdapSsoProvider.LdapSsoProviderUi();
        }
    }
}
