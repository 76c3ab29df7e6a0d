namespace ZalneZa.Common.Security
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Claims;

    /// <summary>
    /// The claims a federated identity carries, known by their claim type URIs.
    /// </summary>
    public static class Claims
    {
        public static readonly Claim Identity2 = new Claim("http://schemas.dorveren.com/claims/Identity2");

        public static readonly Claim Upn = new Claim(ClaimTypes.Upn);

        public static readonly Claim Tenant = new Claim("http://schemas.dorveren.com/claims/Tenant");

        public static readonly Claim CommonName = new Claim("http://schemas.xmlsoap.org/claims/CommonName");

        public static readonly Claim SecurityRole = new Claim("http://schemas.dorveren.com/claims/SecurityRole");

        public static readonly Claim BiToken = new Claim("http://schemas.dorveren.com/claims/BiToken");

        public static readonly Claim BiSession = new Claim("http://schemas.dorveren.com/claims/BiSession");

        private static readonly Claim[] Known = { Identity2, Upn, Tenant, CommonName, SecurityRole, BiToken, BiSession };

        /// <summary>
        /// The known claim of that type URI, or null.
        /// </summary>
        public static Claim Get(string type)
        {
            return Known.FirstOrDefault(c => c.Type == type);
        }

        /// <summary>
        /// The known claims the identity holds, each with all its values.
        /// </summary>
        public static IEnumerable<ClaimValue> ReadClaims(ClaimsIdentity identity)
        {
            return Known.Select(c => c.GetValue(identity)).Where(v => v != null);
        }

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
