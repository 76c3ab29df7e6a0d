/*
 * Names the three SSO permissions that HasSsoPermission accepts in enum form.
 */
namespace AlnoLix.ServerAPI.Database
{
    public enum SsoPermissionType
    {
        Admin,
        Password,
        LoginAs
    }
}
