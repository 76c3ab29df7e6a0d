using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Security.Principal;
using System.Threading;

using ZalneZa.Common.Security.Iss;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Security
{
   public static class Federation
   {
      private const string FederationType = "Federation";

      public static bool IsFederated(IPrincipal principal)
      {
         if (principal == null)
         {
            return false;
         }

         return IsFederated(principal.Identity);
      }

      public static bool IsFederated(IIdentity identity)
      {
         if (identity == null)
         {
            return false;
         }

         // ClaimsIdentity reports IsAuthenticated whenever its authentication type is set, so
         // identities built by WithFederation pass this check.
         return identity is ClaimsIdentity && identity.IsAuthenticated && identity.AuthenticationType == FederationType;
      }

      public static IDisposable WithFederation(IEnumerable<ClaimValue> claims)
      {
         ArgumentValidator.IsNotNull("claims", claims);

         IPrincipal originalPrincipal = Thread.CurrentPrincipal;

         Thread.CurrentPrincipal =
            new ClaimsPrincipal(
               new ClaimsIdentity(claims.Select(c => new System.Security.Claims.Claim(c.Claim.Type, c.Value)), FederationType));

         // Disposing puts back the principal captured above, so nested scopes must be disposed
         // innermost first or a stale principal returns.
         return new EasyDispose(() => Thread.CurrentPrincipal = originalPrincipal);
      }

      /// <summary>
      /// Checks the BI token of a principal against its BI session. How a BI token is issued is
      /// held by no part of this build, so no token can be proven: every such principal is refused.
      /// </summary>
      public static void ValidateBiPrincipal(IEnumerable<ClaimValue> claims)
      {
         ArgumentValidator.IsNotNull("claims", claims);

         throw new InvalidOperationException("The BI token of the principal cannot be validated.");
      }
   }
}
