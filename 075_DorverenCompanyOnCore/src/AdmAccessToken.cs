namespace Dorveren.CompanyOn.Core
{
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Json;
    using System.Web;

    /// <summary>
    /// ADM access token information is wrapped
    /// as data contract ADMAccessToken
    /// </summary>
    [DataContractAttribute]
    public class AdmAccessToken
    {
        /// <summary>
        /// Gets or sets Access token
        /// </summary>
        [DataMemberAttribute]
        public string access_token { get; set; }

        /// <summary>
        /// Gets or sets Token type
        /// </summary>
        [DataMemberAttribute]
        public string token_type { get; set; }

        /// <summary>
        /// Gets or sets Expire time of the token
        /// </summary>
        [DataMemberAttribute]
        public string expires_in { get; set; }

        /// <summary>
        /// Gets or sets Scope
        /// </summary>
        [DataMemberAttribute]
        public string scope { get; set; }
    }
}
