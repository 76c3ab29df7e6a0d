using System.Security;
using System.Threading;
using System.Security.Principal;
using System.Security.Claims;

namespace ZalneZa.Common.Security
{
    /// <summary>
    /// Contains extender methods for security-related classes.
    /// </summary>
    public static class SecurityExtenders
    {
        /// <summary>
        /// Gets identifier of user that is currently authenticated.
        /// </summary>
        /// <param name="system">Authentication system instance.</param>
        /// <returns>Identifier of the current user, or null if it is not available.</returns>
        public static string GetCurrentUser(this AuthenticationSystem system)
        {
            // NOTE: Defensive programming - Make sure that nobody calls this method on system that does not support getting current user.
            if (!system.SupportsCurrentUser)
            {
                return null;
            }

            string claimValue = null;

            // Systems are matched by Id against the known AuthenticationSystems entries, not by
            // reference.
            if (system.Id == AuthenticationSystems.Windows.Id)
            {
                WindowsIdentity identity = WindowsIdentity.GetCurrent();

                if (identity != null)
                    claimValue = identity.Name;
            }
            else if (system.Id == AuthenticationSystems.DorverenFs.Id)
            {
                // The identity comes from Thread.CurrentPrincipal, so on a thread without a claims
                // principal the result is null.
                ClaimsIdentity identity = Thread.CurrentPrincipal.Identity as ClaimsIdentity;
                if (identity != null)
                {
                    ClaimValue claim = Claims.Identity2.GetValue(identity);
                    if (claim != null)
                        claimValue = claim.Value;

                    // The Identity2 claim takes priority; Upn is used only when Identity2 is
                    // missing or empty.
                    if (string.IsNullOrEmpty(claimValue))
                    {
                        claim = Claims.Upn.GetValue(identity);
                        if (claim != null) 
                            claimValue = claim.Value;
                    }
                }
            }
            else if (system.Id == AuthenticationSystems.DorverenSs.Id)
            {
                ClaimsIdentity identity = Thread.CurrentPrincipal.Identity as ClaimsIdentity;

                if (identity != null)
                {
                    // This system reads only the Upn claim, with no Identity2 fallback.
                    ClaimValue claim = Claims.Upn.GetValue(identity);
                    if (claim != null)
                        claimValue = claim.Value;
                }
            }

            return claimValue;
        }
    }
}
