namespace ZalneZa.Common.Security
{
    using ZalneZa.Common.Validation;

    /// <summary>
    /// The access key and the secret it is signed with (OAuth1 consumer key and secret).
    /// </summary>
    public sealed class SecurityKeys
    {
        public SecurityKeys(string accessKey, string secretKey)
        {
            ArgumentValidator.IsNotNull("accessKey", accessKey);
            ArgumentValidator.IsNotNull("secretKey", secretKey);

            AccessKey = accessKey;
            SecretKey = secretKey;
        }

        public string AccessKey { get; private set; }

        public string SecretKey { get; private set; }
    }
}
