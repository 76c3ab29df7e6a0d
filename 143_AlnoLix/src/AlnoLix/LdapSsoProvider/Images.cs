/*
 * Supplies the LDAP icon file names to the shared image catalogue and installs them as its single
 * instance, but only when no other instance has been registered first.
 */
using ZalneZa.Repository.SsoProvider;

namespace AlnoLix.LdapSsoProvider
{
    class Images : ZalneZa.Repository.SsoProvider.Images
    {
        private Images()
        {
            ProviderIconName = "Ldap_16.png";
            ProviderLargeIconName = "Ldap_32.png";
            GroupIconName = "LdapGroup_16.png";
            GroupLargeIconName = "LdapGroup_32.png";
            UserIconName = "LdapUser_16.png";
            UserLargeIconName = "LdapUser_32.png";
        }

        public static void Init()
        {
            if (ZalneZa.Repository.SsoProvider.Images.Instance == null)
                ZalneZa.Repository.SsoProvider.Images.Instance = new Images();
        }
    }
}
