namespace ZalneZa.Common.Security.OAuth1
{
    /// <summary>
    /// Signature method
    /// </summary>
    public enum SignatureMethod
    {
        /// <summary>
        /// HMAC/SHA1
        /// </summary>
        HmacSha1,
        /// <summary>
        /// RSA/SHA1
        /// </summary>
        RsaSha1,
        /// <summary>
        /// Plain Text
        /// </summary>
        PlainText,
    }
}
