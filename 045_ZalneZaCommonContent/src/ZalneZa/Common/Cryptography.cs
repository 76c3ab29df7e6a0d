/*
 * Forwards each cryptographic operation by name, through reflection, to static methods of a type
 * found by its full name. The type is looked up first in the executing assembly and then in the
 * assembly that defines CommonException. It is resolved once in the static constructor, and each
 * method is resolved on first use and cached in a concurrent dictionary. Every public wrapper
 * checks its arguments and casts the result with as, so a result of another type comes back as
 * null.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common
{
  internal static class Cryptography
  {
    public const string PasswordPostFix = "?pW:DwC?";
    public const string OneWayCryptedPostFix = "?oW:DwC?";
    public const string TwoWayCryptedPostFix = "?tW:DwC?";

    private const string CryptographyTypeName = "ZalneZa.Common.CryptographyInternal";
    private static Type _cryptographyType;
    private static ConcurrentDictionary<string, MethodInfo> _methods;

    static Cryptography()
    {
      _methods = new ConcurrentDictionary<string, MethodInfo>();

      // If both lookups fail, _cryptographyType stays null. Type loading still succeeds, and every
      // call later throws InvalidOperationException.
      _cryptographyType = Assembly.GetExecutingAssembly().GetType(CryptographyTypeName);

      if (_cryptographyType == null)
      {
        var assembly = typeof(CommonException).Assembly;
        if (assembly != null)
        {
          _cryptographyType = assembly.GetType(CryptographyTypeName);
        }
      }
    }

    /// <summary>
    /// Blank text is never reported as crypted. Otherwise only the two-way marker suffix counts;
    /// the other two markers are not checked here.
    /// </summary>
    public static bool IsCrypted(string text)
    {
      if (string.IsNullOrWhiteSpace(text))
      {
        return false;
      }

      return text.EndsWith(TwoWayCryptedPostFix);
    }

    /// <summary>
    /// Only null is rejected, so empty user or text is passed on. culture is forwarded as given,
    /// null by default.
    /// </summary>
    public static string CodePassword(string user, string plainText, bool caseSensitive, string culture = null)
    {
      ArgumentValidator.IsNotNull("user", user);
      ArgumentValidator.IsNotNull("plainText", plainText);

      return CallMethod("CodePassword", new object[] { user, plainText, caseSensitive, culture }) as string;
    }

    public static string CodeOneWay(string additionalstring, string plainText)
    {
      // Unlike the other wrappers, this one also rejects empty strings.
      ArgumentValidator.IsNotNullOrEmpty("additionalstring", additionalstring);
      ArgumentValidator.IsNotNullOrEmpty("plainText", plainText);

      return CallMethod("CodeOneWay", new object[] { additionalstring, plainText }) as string;
    }

    public static string CodeTwoWay(string plainText)
    {
      ArgumentValidator.IsNotNull("plainText", plainText);

      return CallMethod("CodeTwoWay", new object[] { plainText }) as string;
    }

    public static string CodeTwoWayAsAscii(string plainText)
    {
      ArgumentValidator.IsNotNull("plainText", plainText);

      return CallMethod("CodeTwoWayAsAscii", new object[] { plainText }) as string;
    }

    public static string DecodeTwoWay(string encryptedstring)
    {
      ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

      return CallMethod("DecodeTwoWay", new object[] { encryptedstring }) as string;
    }

    public static string DecodeTwoWayAsAscii(string encryptedstring)
    {
      ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

      return CallMethod("DecodeTwoWayAsAscii", new object[] { encryptedstring }) as string;
    }

    public static string Encrypt(string plainstring)
    {
      ArgumentValidator.IsNotNull("plainstring", plainstring);

      return CallMethod("Encrypt", new object[] { plainstring }) as string;
    }

    public static string EncryptTicket(byte[] ticket)
    {
      ArgumentValidator.IsNotNull("ticket", ticket);

      return CallMethod("EncryptTicket", new object[] { ticket }) as string;
    }

    public static byte[] EncryptCredentials(byte[] input)
    {
      ArgumentValidator.IsNotNull("input", input);

      return CallMethod("EncryptCredentials", new object[] { input }) as byte[];
    }

    public static string EncryptAsAscii(string plainstring)
    {
      ArgumentValidator.IsNotNull("plainstring", plainstring);

      return CallMethod("EncryptAsAscii", new object[] { plainstring }) as string;
    }

    public static string Decrypt(string encryptedstring)
    {
      ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

      return CallMethod("Decrypt", new object[] { encryptedstring }) as string;
    }
    internal static byte[] DecryptTicket(string ticket)
    {
      ArgumentValidator.IsNotNull("ticket", ticket);

      return CallMethod("DecryptTicket", new object[] { ticket }) as byte[];
    }
    internal static byte[] DecryptCredentials(byte[] input)
    {
      ArgumentValidator.IsNotNull("input", input);

      return CallMethod("DecryptCredentials", new object[] { input }) as byte[];
    }

    public static string DecryptAsAscii(string encryptedstring)
    {
      ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

      return CallMethod("DecryptAsAscii", new object[] { encryptedstring }) as string;
    }

    public static string Hash11(string plainString)
    {
      ArgumentValidator.IsNotNull("plainString", plainString);

      return CallMethod("Hash11", new object[] { plainString }) as string;
    }

    /// <summary>
    /// Passing an object[] to the params parameter uses that array directly as the argument list.
    /// </summary>
    private static object CallMethod(string name, params object[] parameters)
    {
      if (_cryptographyType == null)
      {
        throw new InvalidOperationException("Cryptography not available");
      }

      MethodInfo method;
      if (!_methods.TryGetValue(name, out method))
      {
        // The lookup is by name only and includes non-public methods. A type with several
        // overloads of that name makes GetMethod throw AmbiguousMatchException.
        method = _cryptographyType.GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

        if (method == null)
        {
          throw new InvalidOperationException("Cryptography not available");
        }

        // Two threads may both resolve the same name; TryAdd keeps the first, and both still
        // invoke an equivalent MethodInfo.
        _methods.TryAdd(name, method);
      }

      // The target is null because the methods are static. Exceptions thrown inside them arrive
      // wrapped in TargetInvocationException.
      return method.Invoke(null, parameters);
    }
  }
}
