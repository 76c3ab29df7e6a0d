// -----------------------------------------------------------------------
namespace Torvodex.Dorveren.SsoProvider
{
    // -------------------------------------------------------------------
    internal class DorverenSsoProviderIdentifierIsNotUniqueException :
        DorverenSsoProviderException
    {
        // ---------------------------------------------------------------
        public DorverenSsoProviderIdentifierIsNotUniqueException(
            EmbeddedStringResourceManager ResManager,
            string MessageID, params string[] MessagerParameters) :
            base(ResManager, MessageID, MessagerParameters)
        {
        }
    }

    // -------------------------------------------------------------------
}
// -----------------------------------------------------------------------
