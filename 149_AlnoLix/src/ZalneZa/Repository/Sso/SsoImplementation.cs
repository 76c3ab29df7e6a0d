/*
 * SSO implementation choices, with Unknown at -1 beside Old and New.
 */
namespace ZalneZa.Repository.Sso
{
    internal enum SsoImplementation {
        Unknown = -1,
        Old = 0,
        New = 1
    }
}
