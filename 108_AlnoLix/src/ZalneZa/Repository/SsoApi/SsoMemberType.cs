/*
 * Member kinds start at 1, so the default value 0 is neither User nor Group.
 */
namespace ZalneZa.Repository.SsoApi {
    public enum SsoMemberType {
        User = 1,
        Group = 2
    }
}
