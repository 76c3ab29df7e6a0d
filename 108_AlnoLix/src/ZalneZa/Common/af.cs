using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ZalneZa.Common.Exceptions;

namespace ZalneZa.Common
{
  /// <summary>
  /// Provides cryptography methods
  /// </summary>
  internal static class af
  {
    /// <summary>
    /// 2 way crypted string postfix
    /// </summary>
    public const string PasswordPostFix = "?pW:DwC?";

    /// <summary>
    /// 1 way crypted string postfix
    /// </summary>
    public const string OneWayCryptedPostFix = "?oW:DwC?";

    /// <summary>
    /// 2 way crypted string postfix
    /// </summary>
    public const string TwoWayCryptedPostFix = "?tW:DwC?";

    /// <summary>
    /// The type is looked up by name at runtime, so renaming or moving it makes every call throw
    /// InvalidOperationException.
    /// </summary>
    private const string CryptographyTypeName = "ZalneZa.Common.CryptographyInternal";

    private static readonly Type _cryptographyType;

    /// <summary>
    /// Caches the MethodInfo lookups by method name; a concurrent dictionary lets parallel callers
    /// fill it, and a lost TryAdd race only repeats the lookup.
    /// </summary>
    private static readonly ConcurrentDictionary<string, MethodInfo> _methods = new ConcurrentDictionary<string, MethodInfo>();


    /// <summary>
    /// Searches this assembly first, then the assembly that defines CommonException; if neither has
    /// the type, the field stays null and each call fails in CallMethod.
    /// </summary>
    static af()
    {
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
    /// Determines whether the specified string is crypted.
    /// </summary>
    /// <param name="text">string to analyze</param>
    /// <returns><c>true</c> if text is crypted; otherwise <c>false</c>.</returns>
    public static bool IsCrypted(string text)
    {
      // Null, empty or whitespace text counts as not crypted.
      if (string.IsNullOrWhiteSpace(text))
      {
        return false;
      }

      // Only the two-way postfix is checked; text ending in the one-way or password postfix
      // returns false.
      return text.EndsWith(TwoWayCryptedPostFix);
    }

    /// <summary>
    /// Codes password
    /// </summary>
    /// <param name="user">the user.</param>
    /// <param name="plainText">the plainText.</param>
    /// <param name="caseSensitive">if set to <c>true</c> [case sensitive].</param>
    /// <param name="culture">the culture.</param>
    /// <returns>passord coded</returns>
    public static string CodePassword(string user, string plainText, bool caseSensitive, string culture)
    {
      // Passes the arguments through by position, so their order must match the target method's
      // parameter list.
      return CallMethod("CodePassword", user, plainText, caseSensitive, culture) as string;
    }

    /// <summary>
    /// Recowing one way encrypted string with an additional text
    /// </summary>
    /// <param name="additionalstring">Additional text</param>
    /// <param name="plainText">one way encrypted text</param>
    /// <returns>passord coded</returns>
    public static string CodeOneWay(string additionalstring, string plainText)
    {
      return CallMethod("CodeOneWay", additionalstring, plainText) as string;
    }

    /// <summary>
    /// Codes two way encrypted string
    /// </summary>
    /// <param name="plainText">plain text</param>
    /// <returns>passord coded</returns>
    public static string CodeTwoWay(string plainText)
    {
      return CallMethod("CodeTwoWay", plainText) as string;
    }

    /// <summary>
    /// Codes two way encrypted string as ASCII
    /// </summary>
    /// <param name="plainText">text</param>
    /// <returns>password coded</returns>
    public static string CodeTwoWayAsAscii(string plainText)
    {
      return CallMethod("CodeTwoWayAsAscii", plainText) as string;
    }

    /// <summary>
    /// Reverses two way encrypted string
    /// </summary>
    /// <param name="encryptedstring">encrypted string</param>
    /// <returns>decoded password</returns>
    public static string DecodeTwoWay(string encryptedstring)
    {
      return CallMethod("DecodeTwoWay", encryptedstring) as string;
    }

    /// <summary>
    /// Reverses two way encrypted string in ASCII
    /// </summary>
    /// <param name="encryptedstring">encrypted string</param>
    /// <returns>decoded password</returns>
    public static string DecodeTwoWayAsAscii(string encryptedstring)
    {
      return CallMethod("DecodeTwoWayAsAscii", encryptedstring) as string;
    }

    /// <summary>
    /// Encrypts a specified text with a private algorithm.
    /// </summary>
    /// <param name="plainstring">The plain string.</param>
    /// <returns>The encrypted string.</returns>
    public static string Encrypt(string plainstring)
    {
      return CallMethod("Encrypt", plainstring) as string;
    }

    /// <summary>
    /// Encrypts a specified text with a private algorithm return encrypted string as ASCII.
    /// </summary>
    /// <param name="plainstring">The plain string.</param>
    /// <returns>The encrypted string.</returns>
    public static string EncryptAsAscii(string plainstring)
    {
      return CallMethod("EncryptAsAscii", plainstring) as string;
    }

    /// <summary>
    /// Gets MD5 hash of the string.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <returns>MD5 hash</returns>
    public static string GetMd5(string text)
    {
      return CallMethod("GetMd5", text) as string;
    }

    /// <summary>
    /// Reverses encrypted string
    /// </summary>
    /// <param name="encryptedstring">encrypted string</param>
    /// <returns>decoded text</returns>
    public static string Decrypt(string encryptedstring)
    {
      return CallMethod("Decrypt", encryptedstring) as string;
    }

    /// <summary>
    /// Decrypts the specified text that was encrypted using a private algorithm expects the encrypted string to be in 7-bit ASCII format.
    /// </summary>
    /// <param name="encryptedstring">The encrypted string.</param>
    /// <returns>The decrypted string.</returns>
    public static string DecryptAsAscii(string encryptedstring)
    {
      return CallMethod("DecryptAsAscii", encryptedstring) as string;
    }

    /// <summary>
    /// Generates a 11 character hash from a string.
    /// </summary>
    public static string Hash11(string plainString)
    {
      return CallMethod("Hash11", plainString) as string;
    }

    /// <summary>
    /// Calls method by name in CryptographyInternal
    /// </summary>
    /// <param name="name">method's name</param>
    /// <param name="parameters">parameters</param>
    /// <returns>result of the method</returns>
    private static object CallMethod(string name, params object[] parameters)
    {
      // The same exception is used when the type or the method is missing, so callers cannot tell
      // which one it was.
      if (_cryptographyType == null)
      {
        throw new InvalidOperationException("Cryptography not available");
      }

      MethodInfo method;

      if (!_methods.TryGetValue(name, out method))
      {
        method = _cryptographyType.GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

        if (method == null)
        {
          throw new InvalidOperationException("Cryptography not available");
        }

        _methods.TryAdd(name, method);
      }

      // Static invocation, so the target is null; errors raised inside the target arrive wrapped
      // in TargetInvocationException.
      return method.Invoke(null, parameters);
    }
  }
}
