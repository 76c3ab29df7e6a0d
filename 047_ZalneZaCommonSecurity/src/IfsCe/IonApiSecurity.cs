/*
 * Turns an ION API request into a principal: both public overloads reject null arguments, then
 * wrap their header source in a lookup function so one private routine does the checks. That
 * routine requires non-blank tenant and identity headers and a session, throwing SecurityException
 * with the ClientCertificateOrIonApiInvalid code on the first failure, and passes the two header
 * values as Tenant and Identity2 claims to Federation.CreateBiPrincipal.
 */
namespace ZalneZa.Common.Security.IfsCe
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Security.Principal;
    using System.Web;
    using ZalneZa.Common.Validation;

    public sealed class IonApiSecurity
    {
        internal const string TenantHeader = "X-Dorveren-TenantId";
        internal const string IdentityHeader = "X-Dorveren-Identity2";

        public static IPrincipal ValidateRequest(WebHeaderCollection headers, SessionId session)
        {
            ArgumentValidator.IsNotNull("headers", headers);
            ArgumentValidator.IsNotNull("session", session);
            return ValidateRequest(header => headers[header], session);
        }

        public static IPrincipal ValidateRequest(HttpRequest request, SessionId session)
        {
            ArgumentValidator.IsNotNull("request", request);
            ArgumentValidator.IsNotNull("session", session);
            return ValidateRequest(header => request.GetHeaderValue(header), session);
        }

        private static IPrincipal ValidateRequest(Func<string, string> getHeader, SessionId session)
        {            
            // Checks run tenant, identity, then session, so a request missing both headers reports
            // only the tenant failure.
            var tenant = getHeader(TenantHeader);
            if (string.IsNullOrWhiteSpace(tenant))
                throw new SecurityException(typeof(IonApiSecurity), SecurityException.Codes.ClientCertificateOrIonApiInvalid, "Tenant API security header is not valid.");

            var loggedOnUser = getHeader(IdentityHeader);
            if (string.IsNullOrWhiteSpace(loggedOnUser))
                throw new SecurityException(typeof(IonApiSecurity), SecurityException.Codes.ClientCertificateOrIonApiInvalid, "Identity API security header is not valid.");

            if (session == null)
                throw new SecurityException(typeof(IonApiSecurity), SecurityException.Codes.ClientCertificateOrIonApiInvalid, "No session found in the request.");

            // The header values become claims as they are, with no trimming or further validation
            // here.
            return Federation.CreateBiPrincipal(
                new List<ClaimValue>
                {
                    new ClaimValue(Claims.Tenant, tenant),
                    new ClaimValue(Claims.Identity2, loggedOnUser)
                }, session);
        }
    }
}
