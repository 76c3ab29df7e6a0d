/*
 * Looks up the caller's tenant, first in a "Tenant" header of the current WCF incoming message and
 * then in a tenant claim on the thread's current principal. Each step swallows its exceptions, so
 * a failure moves on to the next source, and null is returned when neither source gives a value.
 */
using System.Linq;
using System.Security.Claims;
using System.Security.Principal;
using System.ServiceModel;
using System.Threading;

namespace ZalneZa.Repository.OldClient.Configuration
{
    /// <summary>
    /// This class provides a static accessor to return the tenant id of the user
    /// </summary>
    internal class TenantAccessor
    {
        /// <summary>
        /// Header identifying the tenant in the SOAP headers
        /// </summary>
        private const string TenantHeader = "Tenant";

        /// <summary>
        /// Gets the tenant.
        /// </summary>
        /// <returns>The associated Tenant of the calling user</returns>
        public static string GetTenant()
        {
            // Retrieve the "Tenant" header that may have been passed in the incoming message headers.
            try
            {
                if (OperationContext.Current != null)
                {
                    var headers = OperationContext.Current.IncomingMessageHeaders;
                    // The header is matched by name with an empty namespace; FindHeader returns -1
                    // when it is absent, which falls through to the claims lookup.
                    int i = headers.FindHeader(TenantHeader, string.Empty);
                    if (i != -1)
                    {
                        return headers.GetHeader<string>(i);
                    }
                }
            }
            catch (System.Exception)
            {
            }

            // If no tenant header present, retrieve from the claims.
            try
            {
                IPrincipal principal = Thread.CurrentPrincipal;
                // Principals that are not ClaimsPrincipal are skipped outright.
                if (principal is ClaimsPrincipal)
                {
                    ClaimsPrincipal claimsPrincipal = (ClaimsPrincipal)principal;
                    if (claimsPrincipal.Identities.Any())
                    {
                        // Only the first identity's claims are searched, and the claim type is
                        // compared ignoring case.
                        var tenantClaim = claimsPrincipal.Identities.First().Claims.FirstOrDefault(
                            claim => string.Compare(claim.Type, "http://schemas.dorveren.com/claims/Tenant", true) == 0);
                        if (tenantClaim != null)
                        {
                            return tenantClaim.Value;
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }

            // Reached when there is no operation context or header, no claims principal, no
            // matching claim, or when either lookup threw.
            return null;
        }
    }
}
