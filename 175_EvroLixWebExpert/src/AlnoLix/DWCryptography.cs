using System;
using System.Collections.Generic;
using System.Reflection;

namespace AlnoLix
{
  /// <summary>
  /// This class provides some cryptography related mechanism for the onVision
  /// applications.
  /// </summary>
  internal static class DWCryptography
  {
    /// <summary>
    /// The cryptography is provided indirectly during runtime
    /// by using the reflection mechanism to get an initialized instance
    /// of the DWCryptography class.
    /// </summary>
    private const string CryptographyTypeName =
        "AlnoLix.Tools.DWCryptographyInternal";

    /// <summary>
    /// The last part of the encryption string. Is required for our
    /// password conform encryption.
    /// </summary>
    public const string PasswordPostFix = "?pW:DwC?";
    /// <summary>
    /// The last part of the encryption string. Is required for our
    /// one way encryption.
    /// </summary>
    public const string OneWayCryptedPostFix = "?oW:DwC?";
    /// <summary>
    /// The last part of the encryption string. Is required for our
    /// encryption.
    /// </summary>
    public const string TwoWayCryptedPostFix = "?tW:DwC?";

    /// <summary>
    /// Contains Type of cryptography class
    /// </summary>
    private static Type cryptographyType;
    /// <summary>
    /// Contains the method information of the targeted decryption method
    /// to improve performance.
    /// </summary>
    private static Dictionary<string, MethodInfo> methods;

    /// <summary>
    /// Get the cryptography type during initialization
    /// </summary>
    static DWCryptography()
    {
      // The cache is created before the type lookup so that it is never null, even when the lookup
      // finds nothing.
      methods = new Dictionary<string, MethodInfo>();
      // The first attempt searches the assembly that contains this class. The core assembly is
      // used only when the type is not found here.
      cryptographyType = Assembly.GetExecutingAssembly().GetType(CryptographyTypeName);

      // try different approach to find the type
      if (cryptographyType == null)
      {
          // get type from assembly containing core, do not use recent assembly where this is defined (does not work in netcore engine)
          Assembly coreAssembly = typeof(Tools.Configuration.DWCoreConfiguration).Assembly;
          // When neither assembly defines the type, cryptographyType stays null. The class still
          // initializes, and the failure is deferred until the first CallMethod.
          if(coreAssembly != null)
              cryptographyType = coreAssembly.GetType(CryptographyTypeName);
      }
    }

    /// <summary>
    /// Creates a encrypted string.
    /// </summary>
    /// <param name="user">The storage user which wants to encode the string.
    /// <remarks>This parameter is not used at the moment but should be
    /// used in connection with a resulting password policy if it does not work
    /// any more with the machine depending key. The current ssytem uses a
    /// machine depending static key for the encryption. In the future it could
    /// becomes dynamic to improve the security of the system.</remarks></param>
    /// <param name="plainText">The string which must be encrypted.</param>
    /// <param name="caseSensitive">If set to true the result will be more
    /// secure. Due to compatibility issues it is inactive. Do not set ast
    /// true.</param>
    /// <param name="culture">The 'current culture' which must be the same
    /// as the belonging decrypt function call.
    /// <remarks>This parameter is not used at the moment but could be
    /// used to improve the security. Give the culture of the calling code
    /// to the method by this parameter. Do not use 'Thread.CurrentChulture'
    /// because of Compatibility reasons. Use 'CultureInfo.InvariantCulture' by
    /// now.</remarks></param>
    /// <returns>Encrypted string.</returns>
    public static String CodePassword(string user, string plainText, bool caseSensitive, string culture)
    {
      // The argument order must match the target's parameter list exactly, because the arguments
      // are bound by position, not by name.
      return CallMethod("CodePassword", new Object[] { user, plainText, caseSensitive, culture }) as string;
    }


    /// <summary>
    /// Creates a 'One Way' encrypted string which is compatible with the
    /// 'one way' encryption methods used in CCF file creation.
    /// The additionalString is used to generate an unique hash result.
    /// </summary>
    /// <param name="additionalString">this string contains an info about
    /// certain property. If this string changes then some other properties
    /// are valid. The additionalString may be null or empty string.</param>
    /// <param name="plainText">The string which must be encrypted.</param>
    /// <returns>Encrypted string.</returns>
    public static String CodeOneWay(string additionalString, string plainText)
    {
      // Null or empty additionalString is passed through unchanged. Any handling of it belongs to
      // the target method.
      return CallMethod("CodeOneWay", new Object[] { additionalString, plainText }) as string;
    }

    /// <summary>
    /// Creates a 'Two Way' encrypted string which is compatible with the
    /// 'Two way' encryption methods used in CCF file creation.
    /// </summary>
    /// <param name="plainText">The string which must be encrypted.</param>
    /// <returns>Encrypted string.</returns>
    public static String CodeTwoWay(string plainText)
    {
      // Using "as string" means that a null return, or a non-string return, comes back to the
      // caller as null.
      return CallMethod("CodeTwoWay", new Object[] { plainText }) as string;
    }

    /// <summary>
    /// Creates a 'Two Way' encrypted string as ASCII string which is compatible with the
    /// 'Two way' encryption methods used in CCF file creation.
    /// </summary>
    /// <param name="plainText">The string which must be encrypted.</param>
    /// <returns>Encrypted string.</returns>
    public static String CodeTwoWayAsASCII(string plainText)
    {
      return CallMethod("CodeTwoWayAsASCII", new Object[] { plainText }) as string;
    }

    /// <summary>
    /// Decrypts a string which was encrypted using the CodeTwoWay method.
    /// </summary>
    /// <param name="encryptedString">The encrypted string.</param>
    /// <returns>The decoded string.</returns>
    public static String DecodeTwoWay(string encryptedString)
    {
      return CallMethod("DecodeTwoWay", new Object[] { encryptedString }) as string;
    }

    /// <summary>
    /// Decrypt a string encrypted with DWCryptography.CodeTwoWayAsASCII
    /// </summary>
    public static String DecodeTwoWayAsASCII(string encryptedString)
    {
      return CallMethod("DecodeTwoWayAsASCII", new Object[] { encryptedString }) as string;
    }

    /// <summary>
    /// Creates a encrypted string. This method is compatible with other
    /// encryption methods which like to use these encryption method.
    /// To write a new encryption method use the CodePassword method.
    /// </summary>
    /// <param name="plainString">The string which must be encrypted.</param>
    /// <returns>Encrypted string or null on error.</returns>
    public static String Encrypt(string plainString)
    {
      // Null is also what reaches the caller when the target reports an error by returning null.
      return CallMethod("Encrypt", new Object[] { plainString }) as string;
    }

    /// <summary>
    /// Creates a encrypted string containing only ASCII characters. This method is compatible with other
    /// encryption methods which like to use these encryption method.
    /// To write a new encryption method use the CodePassword method.
    /// </summary>
    /// <param name="plainString">The string which must be encrypted.</param>
    /// <returns>Encrypted string or null on error.</returns>
    public static String EncryptAsASCII(string plainString)
    {
      return CallMethod("EncryptAsASCII", new Object[] { plainString }) as string;
    }

    /// <summary>
    /// Use for transport measures only.
    /// This method wraps the standard md5 algorithm of .NET.
    /// The text is converted into a byte array using APSI-encoding
    /// </summary>
    /// <param name="text">The text for the md5 calculation</param>
    /// <returns>md5 representation</returns>
    public static String GetMD5(string text)
    {
      // Only the string result is passed back. How the text is encoded and formatted is decided
      // entirely by the target method.
      return CallMethod("GetMD5", new Object[] { text }) as string;
    }

    /// <summary>
    /// Decrypt a string which was encrypted using Encrypt mthod.
    /// </summary>
    /// <param name="encryptedString">The encrypted string.</param>
    /// <returns>The decoded string.</returns>
    public static String Decrypt(string encryptedString)
    {
      return CallMethod("Decrypt", new Object[] { encryptedString }) as string;
    }

    /// <summary>
    /// Decrypt a string which was encrypted using EncryptAsASCII mthod.
    /// </summary>
    /// <param name="encryptedString">The encrypted string.</param>
    /// <returns>The decoded string.</returns>
    public static String DecryptAsASCII(string encryptedString)
    {
      return CallMethod("DecryptAsASCII", new Object[] { encryptedString }) as string;
    }

    /// <summary>
    /// Hashing function A11
    /// PLEASE use this method for writing data into CCF. 
    /// The .NET internal function s.GetHashCode() returns
    /// values only valid within a process.
    /// </summary>
    public static int HashStringA11(string text)
    {
      // The result is unboxed directly, not converted. A null return throws a
      // NullReferenceException, and a boxed value of any type other than int throws an
      // InvalidCastException, so the target method must return exactly int.
      return (int)CallMethod("HashStringA11", new Object[] { text });
    }

    /// <summary>
    /// A11 hash function without salt value. May be used for session key creation.
    /// </summary>
    /// <param name="plainString">string to be hashed</param>
    /// <returns>A11 hash of plainString</returns>
    public static string Hash11(string plainString)
    {
      // This method has a different name from HashStringA11 and returns a string instead of an
      // int, so each one is cached and resolved separately.
      return CallMethod("Hash11", new Object[] { plainString }) as string;
    }

    /// <summary>
    /// Calls the encryption class using reflection. For performance reasons
    /// the encryption methods are cached.
    /// </summary>
    /// <param name="name">The targeted decryption method.</param>
    /// <param name="parameters">The decryption method parameters.</param>
    /// <returns>The result of the encryption.</returns>
    private static object CallMethod(string name, params object[] parameters)
    {
      // Every public wrapper ends up here, so a missing implementation type shows up as this
      // exception on the first call, not during type initialization.
      if (cryptographyType == null)
      {
        throw new InvalidOperationException("Cryptography not available");
      }

      MethodInfo method;
      lock (methods)
      if (!methods.TryGetValue(name, out method))
      {
        // The lookup is by name only and includes non-public members. If the target type has more
        // than one overload with this name, GetMethod throws an AmbiguousMatchException instead of
        // returning null.
        method = cryptographyType.GetMethod(name, BindingFlags.Public | BindingFlags.Static | BindingFlags.NonPublic);
        if (method == null)
        {
          // This uses the same message as a missing type, so callers cannot tell a missing method
          // from a missing type.
          throw new InvalidOperationException("Cryptography not available");
        }
        // Only successful lookups are cached. A name that is not found is searched again on every
        // call and throws every time.
        methods.Add(name, method);
      }
      // Static methods are invoked with a null target. Any exception thrown inside the target
      // method reaches the caller wrapped in a TargetInvocationException. A wrong argument count
      // or type fails here too, because the arrays built by the public wrappers are never checked
      // against the target's signature.
      return method.Invoke(null, parameters);
    }
  }
}
