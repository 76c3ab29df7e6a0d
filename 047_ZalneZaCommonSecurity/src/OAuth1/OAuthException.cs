/*
 * Exception for failed OAuth checks; every constructor passes ErrorMode.Permission, cast to int,
 * as the code to SecurityException along with the caller's type and message.
 */
using System;
using System.Runtime.Serialization;

namespace ZalneZa.Common.Security.OAuth1
{
  [Serializable]
  public class OAuthException : SecurityException
  {
    public OAuthException(Type type, string message) : base(type, (int)ErrorMode.Permission, message)
    {
    }

    public OAuthException(Type type, string message, params object[] args) :
        base(type, (int)ErrorMode.Permission, message, args)
    {
    }

    public OAuthException(Type type, Exception innerException, string message) :
        base(type, (int)ErrorMode.Permission, innerException, message)
    {
    }

    public OAuthException(Type type, Exception innerException, string message, params object[] args) :
        base(type, (int)ErrorMode.Permission, innerException, message, args)
    {
    }

    /// <summary>
    /// Rebuilds the exception during deserialization, which the Serializable attribute relies on.
    /// </summary>
    protected OAuthException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
  }
}
