// Stand-in for SharePoint's server object model (Microsoft.SharePoint.dll, namespace
// Microsoft.SharePoint.Administration.Claims): a claim and its encoded form, which SharePoint uses as
// the login name of the users who hold that claim. The encoding here is the stand-in's own:
// "c:0|type|value type|original issuer|value".
namespace Microsoft.SharePoint.Administration.Claims
{
    public enum SPOriginalIssuerType
    {
        Unknown,
        Windows,
        TrustedProvider,
        ClaimProvider,
        SecurityTokenService
    }

    public static class SPOriginalIssuers
    {
        public static string Format(SPOriginalIssuerType issuerType)
        {
            return issuerType.ToString();
        }
    }

    public partial class SPClaim
    {
        private readonly string encoded;

        public SPClaim(string claimType, string value, string valueType, string originalIssuer)
        {
            encoded = string.Join("|", "c:0", claimType, valueType, originalIssuer, value);
        }

        public string ToEncodedString()
        {
            return encoded;
        }
    }
}
