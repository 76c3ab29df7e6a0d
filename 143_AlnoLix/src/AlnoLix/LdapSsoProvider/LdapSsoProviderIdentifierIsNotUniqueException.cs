/*
 * Exception subclass that adds no members and hands its resource manager, message ID and message
 * parameters unchanged to LdapSsoProviderException.
 */
namespace AlnoLix.LdapSsoProvider
{
    class LdapSsoProviderIdentifierIsNotUniqueException : LdapSsoProviderException
    {
        public LdapSsoProviderIdentifierIsNotUniqueException(EmbeddedStringResourceManager ResManager, string MessageID, params string[] MessagerParameters ) 
            : base(ResManager, MessageID, MessagerParameters )
        {
        }
    }

}
