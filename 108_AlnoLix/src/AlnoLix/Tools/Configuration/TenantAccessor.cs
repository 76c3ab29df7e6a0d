/*
 * Finds the tenant for the current call. It first looks for a Tenant message header with an empty
 * namespace in the current WCF operation context, then for a tenant claim on the first identity of
 * the thread's claims principal. Each attempt swallows its own exceptions, so a failure falls
 * through to the next, and null is returned when neither gives a value.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Microsoft.IdentityModel.Claims;

namespace AlnoLix.Tools.Configuration
{
    internal class TenantAccessor
    {
        private const String TenantHeader = "Tenant";

        public static String GetTenant()
        {
            try
            {
                if (OperationContext.Current != null)
                {
                    var messageHeaders = OperationContext.Current.IncomingMessageHeaders;
                    var index = messageHeaders.FindHeader(TenantHeader, String.Empty);
                    if (index != -1)
                        return messageHeaders.GetHeader<String>(index);
                }
            }
            catch (Exception) { }

            try
            {
                var principal = Thread.CurrentPrincipal;
                if (principal is IClaimsPrincipal)
                {
                    var claimsPrincipal = principal as IClaimsPrincipal;
                    if (claimsPrincipal.Identities.Count > 0)
                    {
                        // The claim type is matched case-insensitively, and only the first
                        // identity is checked.
                        var tenantClaim = claimsPrincipal.Identities[0].Claims.FirstOrDefault(
                            claim => String.Compare(claim.ClaimType, "http://schemas.dorveren.com/claims/Tenant", true) == 0);
                        if (tenantClaim != null)
                            return tenantClaim.Value;
                    }
                }
                    
            }
            catch (Exception) { }

            return null;
        }
    }
}
