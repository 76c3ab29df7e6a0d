using System;
using System.Collections.Concurrent;
using System.Reflection;

using ZalneZa.Common.Exceptions;

namespace ZalneZa.Common
{
    /// <summary>
    /// Internal bridge for exchanging cryptography handler
    /// </summary>
    internal static class CryptographyBridge
    {
        /// <summary>
        /// Post fix for a password string
        /// </summary>
        public const string PasswordPostFix = "?pW:DwC?";
        /// <summary>
        /// Post fix for a oneway crypted string
        /// </summary>
        public const string OneWayCryptedPostFix = "?oW:DwC?";
        /// <summary>
        /// Post fix for a twoway crypted string
        /// </summary>
        public const string TwoWayCryptedPostFix = "?tW:DwC?";

        /// <summary>
        /// The implementation type is looked up by name at run time, so this bridge compiles
        /// without a direct reference to it.
        /// </summary>
        private const string CryptographyTypeName = "ZalneZa.Common.CryptographyInternal";

        private static Type _cryptographyType;
        private static ConcurrentDictionary<string, MethodInfo> _methods;

        /// <summary>
        /// Static constructor
        /// </summary>
        static CryptographyBridge()
        {
            _methods = new ConcurrentDictionary<string, MethodInfo>();
            // This assembly is searched first, then the assembly holding CommonException; if
            // neither has the type, every call throws InvalidOperationException.
            _cryptographyType = Assembly.GetExecutingAssembly().GetType(CryptographyTypeName);

            if(_cryptographyType == null)
            {
                Assembly assemblyCommon = typeof(CommonException).Assembly;
                if (assemblyCommon != null)
                    _cryptographyType = assemblyCommon.GetType(CryptographyTypeName);
            }
        }

        /// <summary>
        /// Check if the text seems to be encrypted 
        /// </summary>
        /// <param name="text">The text to check</param>
        /// <returns>True if the text seems to be crypted</returns>
        public static bool IsCrypted(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return false;
            // Only the two-way postfix counts as encrypted; password and one-way postfixed text
            // return false.
            return text.EndsWith(TwoWayCryptedPostFix);
        }

        /// <summary>
        /// Encodes a string for saving as a password
        /// </summary>
        /// <param name="user">The logon name</param>
        /// <param name="plainText">The clear text password</param>
        /// <param name="caseSensitive">Define if the encrypted string is case sensitive</param>
        /// <param name="culture">The culture setting for the user (e.g. "en-US")</param>
        /// <returns>The crypted string</returns>
        public static string CodePassword(string user, string plainText, bool caseSensitive, string culture)
        {
            // Results are cast with "as", so a non-string return gives null instead of an
            // exception.
            return CallMethod("CodePassword", user, plainText, caseSensitive, culture) as string;
        }

        /// <summary>
        /// Code a string one way only and can not decoded again
        /// </summary>
        /// <param name="additionalstring">Will be added before the string to encrypt</param>
        /// <param name="plainText">String to be encrypted</param>
        /// <returns>Returns the encrypted String. Returns null if the action fails</returns>
        public static string CodeOneWay(string additionalstring, string plainText)
        {
            return CallMethod("CodeOneWay", additionalstring, plainText) as string;
        }

        /// <summary>
        /// Encodes a string using the simple XoR encryption algorithm. The result is two-way encrypted to be save in XML Files
        /// </summary>
        /// <param name="plainText">Encrypts a String</param>
        /// <returns>Returns the Encrypted string encoded with Base64 algorithm</returns>
        public static string CodeTwoWay(string plainText)
        {
            return CallMethod("CodeTwoWay", plainText) as string;
        }


        /// <summary>
        /// Encodes a string using the simple XoR encryption algorithm. The result is two-way encrypted to be save in XML Files
        /// </summary>
        /// <param name="plainText">The string to encrypt</param>
        /// <returns>The encrypted string</returns>
        public static string CodeTwoWayAsAscii(string plainText)
        {
            return CallMethod("CodeTwoWayAsAscii", plainText) as string;
        }


        /// <summary>
        /// Decodes a string using the simple XoR encryption algorithm
        /// </summary>
        /// <param name="encryptedstring">The 2-way encrypted string</param>
        /// <returns>The decrypted string. Returns null if the action Fails</returns>
        public static string DecodeTwoWay(string encryptedstring)
        {
            return CallMethod("DecodeTwoWay", encryptedstring) as string;
        }


        /// <summary>
        /// Decodes a string using the simple XoR encryption algorithm
        /// </summary>
        /// <param name="encryptedstring">The 2-way encrypted string</param>
        /// <returns>The decrypted string</returns>
        public static string DecodeTwoWayAsAscii(string encryptedstring)
        {
            return CallMethod("DecodeTwoWayAsAscii", encryptedstring) as string;
        }


        /// <summary>
        /// Encrypt a string using the visual character transformation provider
        /// </summary>
        /// <param name="plainstring">The string to be encrypted.</param>
        /// <returns>The encrypted string</returns>
        public static string Encrypt(string plainstring)
        {
            return CallMethod("Encrypt", plainstring) as string;
        }

        /// <summary>
        /// Encrypts this string using Encoding.ASCII
        /// </summary>
        /// <param name="plainstring">The string to encrypt</param>
        /// <returns>The encrypted string</returns>
        public static string EncryptAsAscii(string plainstring)
        {
            return CallMethod("EncryptAsAscii", plainstring) as string;
        }

        /// <summary>
        /// Internal version for crypto exchange
        /// </summary>
        /// <param name="text">The text to hash</param>
        /// <returns>The hash</returns>
        public static string GetMd5(string text)
        {
            return CallMethod("GetMd5", text) as string;
        }

        /// <summary>
        /// Decrypt a string using the visual character transformation provider
        /// </summary>
        /// <param name="encryptedstring">The string to be decrypted.</param>
        /// <returns>The plain Text.</returns>
        public static string Decrypt(string encryptedstring)
        {
            return CallMethod("Decrypt", encryptedstring) as string;
        }

        /// <summary>
        /// Decrypts this string using Encoding.ASCII. *WARNING:* this is not the same
        /// as a single byte encoding (which creates a string with two bytes of output for
        /// every character rather than one).
        /// </summary>
        /// <param name="encryptedstring">The string to decrypt.</param>
        /// <returns>Returns a decrypted string</returns>
        public static string DecryptAsAscii(string encryptedstring)
        {
            return CallMethod("DecryptAsAscii", encryptedstring) as string;
        }

        /// <summary>
        /// Make a 11 byte hash of a string
        /// </summary>
        /// <param name="plainString">The string to hash</param>
        /// <returns>The hash</returns>
        public static string Hash11(string plainString)
        {
            return CallMethod("Hash11", plainString) as string; 
        }

        /// <summary>
        /// Call crypto method using reflection, internal use
        /// </summary>
        /// <param name="name">The method name to call</param>
        /// <param name="parameters">Optional method parameters</param>
        /// <returns>Method result</returns>
        private static object CallMethod(string name, params object[] parameters)
        {
            if(_cryptographyType == null)
                throw new InvalidOperationException("Cryptography not available");

            MethodInfo dispatch;
            if (!_methods.TryGetValue(name, out dispatch))
            {
                // Methods are found by name alone, so overloads of the same name on the
                // implementation type make GetMethod throw AmbiguousMatchException.
                dispatch = _cryptographyType.GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (dispatch == null)
                    throw new InvalidOperationException("Cryptography not available");
                // TryAdd may lose a race with another thread caching the same method; both hold
                // the same MethodInfo, so the result is unaffected.
                _methods.TryAdd(name, dispatch); 
            }
            // Exceptions thrown by the target arrive wrapped in TargetInvocationException.
            return dispatch.Invoke(null, parameters);
        }

    }
}
