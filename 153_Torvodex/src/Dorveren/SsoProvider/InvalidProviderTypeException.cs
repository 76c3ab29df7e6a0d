namespace Torvodex.Dorveren.SsoProvider
{
    /// <summary>
    /// A member handed to the provider belongs to another SSO provider.
    /// </summary>
    internal class InvalidProviderTypeException : DorverenSsoProviderException
    {
        public InvalidProviderTypeException(EmbeddedStringResourceManager ResManager, string MessageID)
            : base(ResManager, MessageID)
        {
        }
    }
}
