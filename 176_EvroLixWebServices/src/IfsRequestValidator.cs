using System;
using System.Web;
using System.Web.Util;
using Microsoft.IdentityModel.Protocols.WSFederation; 

namespace EvroLix.WebServices
{
    public class IfsRequestValidator : RequestValidator
    {
        protected override bool IsValidRequestString(HttpContext context, string value, RequestValidationSource requestValidationSource, string collectionKey, out int validationFailureIndex)
        {
            // Set first because an out parameter must be assigned on every path, including the
            // early accept below.
            validationFailureIndex = 0;
            // Check for IfsRequestValidator -  WS-Federation passive sign-in response messages posted back to the relying parties  
            if (requestValidationSource == RequestValidationSource.Form && collectionKey.Equals("wresult", StringComparison.Ordinal))
            {
                // A post that does not parse as a sign-in response leaves message null and falls
                // through to the default check.
                SignInResponseMessage message = WSFederationMessage.CreateFromFormPost(context.Request) as SignInResponseMessage;
                if (message != null)
                {
                    return true;
                }
            }
            // For rest of the requests  
            return base.IsValidRequestString(context, value, requestValidationSource, collectionKey, out validationFailureIndex);
        }
    }
}
