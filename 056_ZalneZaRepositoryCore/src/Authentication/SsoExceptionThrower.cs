/*
 * Rethrows a SecurityException as it is and wraps any other exception in a new SecurityException
 * with code 80, keeping the original as the inner exception, so SSO callers see one exception
 * type. Throw never returns normally.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Security;
using AuthenticationException = ZalneZa.Common.Security.AuthenticationException;
using SecurityException = ZalneZa.Common.Security.SecurityException;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Service.Common;

namespace ZalneZa.Repository.Core.Authentication
{
  internal static class SsoExceptionThrower
  {
    public static void Throw(Exception e)
    {
      if (!(e is SecurityException))
      {
        throw new SecurityException(typeof(SsoExceptionThrower), 80, e, "Non-SSO exception was thrown within SSO context. See inner exception.");
      }
      throw e;
    }
  }
}
