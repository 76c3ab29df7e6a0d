/*
 * Wraps an SSO link failure, passing only the inner exception and a null message to the base.
 */
using System;
using AlnoLix.Resource;

namespace AlnoLix.Tools
{
    [Serializable]
    public class DWCoreSSOLinkException : DWCoreException
    {
        public DWCoreSSOLinkException(Exception inner) :
            base((int)Errors.ERR_SSO_LINK_EXCEPTION, inner, null)
        {
        }
    }
}
