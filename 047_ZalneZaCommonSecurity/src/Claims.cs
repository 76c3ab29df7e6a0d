namespace ZalneZa.Common.Security
{
    using System.Linq;
    using System.Security.Claims;

    /// <summary>
    /// The claims a federated identity carries, known by their claim type URIs.
    /// </summary>
    public static class Claims
    {
        public static readonly Claim Identity2 = new Claim("http://schemas.dorveren.com/claims/Identity2");

        public static readonly Claim Upn = new Claim(ClaimTypes.Upn);

        /// <summary>
        /// The values the identity holds for the claim, or null when it holds none.
        /// </summary>
        public static ClaimValue GetValue(this Claim claim, ClaimsIdentity identity)
        {
            var values = identity.FindAll(claim.Type).Select(c => c.Value).ToList();

            return values.Count == 0 ? null : new ClaimValue(claim, values);
        }
    }
}
