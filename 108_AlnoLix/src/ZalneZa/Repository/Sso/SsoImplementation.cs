/*
 * Unknown is -1, outside the values 0 and 1 used by Old and New.
 */
namespace ZalneZa.Repository.Sso {
    internal enum SsoImplementation {
        Unknown = -1,
        Old = 0,
        New = 1
    }
}
