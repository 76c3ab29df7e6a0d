/*
 * Enumerates the categories an LDAP error can fall under: general, server address, credentials,
 * root directory or authentication types.
 */
namespace AlnoLix.LdapSsoProvider
{
    internal enum LdapExceptionType
    {
        General,
        ServerAddress,
        Credentials,
        RootDirectory,
        AuthTypes
    }
}
