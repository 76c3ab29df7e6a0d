/*
 * Holds string keys, each equal to its constant's name, for Windows, LDAP and SU. Const values are
 * compiled into calling code, so changing one means rebuilding the callers.
 */
namespace AlnoLix.SsoProvider
{
    public class SsoHelpTopics
    {
        public const string DWCORE_WINDOWS_SETTING = "DWCORE_WINDOWS_SETTING";
        public const string DWCORE_WINDOWS_PROVIDER = "DWCORE_WINDOWS_PROVIDER";
        public const string DWCORE_LDAP_SETTING = "DWCORE_LDAP_SETTING";
        public const string DWCORE_LDAP_PROVIDER = "DWCORE_LDAP_PROVIDER";
        public const string DWCORE_LDAP_LOGON = "DWCORE_LDAP_LOGON";
        public const string DWCORE_SU_SETTING = "DWCORE_SU_SETTING";
        public const string DWCORE_SU_PROVIDER = "DWCORE_SU_PROVIDER";
    }
}
