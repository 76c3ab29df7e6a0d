using System;
using System.Collections.Concurrent;
using System.Reflection;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common
{
    /// <summary>
    /// Proxy for accessing Protocol Cryptography functions
    /// </summary>
    /// <remarks>
    /// Use of Cryptography is optional.
    /// Provide 'ZalneZa.Common.Cryptography.internal.dll' 
    /// to enable:
    /// - encrypting and decrypting of configuration data in app.config or web.config
    /// - passwords hashing
    /// </remarks>
    internal static class Cryptography
    {
        #region Constants

        /// <summary>
        /// Constant postfix indicating the string is coded
        /// </summary>
        public const string PasswordPostFix = "?pW:DwC?";

        /// <summary>
        /// Constant postfix indicating the string is coded
        /// </summary>
        public const string OneWayCryptedPostFix = "?oW:DwC?";

        /// <summary>
        /// Constant postfix indicating the string is coded two way
        /// </summary>
        public const string TwoWayCryptedPostFix = "?tW:DwC?";

        #endregion

        #region Fields

        /// <summary>
        /// Full name of the optional implementation type; every call is routed to static methods of
        /// this type by name, so renaming it there disables all cryptography here.
        /// </summary>
        private const string CryptographyTypeName = "ZalneZa.Common.CryptographyInternal";
        private static Type _cryptographyType;
        private static ConcurrentDictionary<string, MethodInfo> _methods;

        #endregion

        #region Constructors

        /// <summary>
        /// Resolution happens once per process: if the implementation is not loaded when this type
        /// is first touched, every later call fails even if the assembly appears afterwards.
        /// </summary>
        static Cryptography()
        {
            _methods = new ConcurrentDictionary<string, MethodInfo>();

            // try this assembly
            _cryptographyType = Assembly.GetExecutingAssembly().GetType(CryptographyTypeName);

            // Fall back to the assembly that defines CommonException, so the implementation can
            // live beside the exception types rather than in this assembly.
            if (_cryptographyType == null)
            {
                // try Common Exception assembly
                Assembly assemblyToCheck = typeof(CommonException).Assembly;
                if (assemblyToCheck != null)
                {
                    _cryptographyType = assemblyToCheck.GetType(CryptographyTypeName);
                }
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Checks encrypted messages
        /// </summary>
        /// <param name="text">text to check</param>
        /// <returns>true if string was crypted false otherwise</returns>
        public static bool IsCrypted(string text)
        {
            // Null, empty and whitespace input count as not crypted instead of throwing, so
            // configuration values can be checked without a null test first.
            if (string.IsNullOrWhiteSpace(text))
                return false;
            // Only the two-way postfix is recognised; values ending in the password or one-way
            // postfix report false because they cannot be decoded.
            return text.EndsWith(TwoWayCryptedPostFix);
        }

        /// <summary>
        /// Code a password
        /// </summary>
        /// <param name="user">user string to be used in salt</param>
        /// <param name="plainText">string to be coded</param>
        /// <param name="caseSensitive">indicates whether to be salted</param>
        /// <param name="culture">culture</param>
        /// <returns></returns>
        public static string CodePassword(string user, string plainText, bool caseSensitive, string culture = null)
        {
            // Validation happens here so a missing argument surfaces as an argument error rather
            // than as a reflection invocation failure.
            ArgumentValidator.IsNotNull("user", user);
            ArgumentValidator.IsNotNull("plainText", plainText);

            // The argument order must match the implementation's parameter order exactly, because
            // Invoke binds by position and the optional culture is passed explicitly, even when
            // null.
            return CallMethod("CodePassword", user, plainText, caseSensitive, culture) as string;
        }

        /// <summary>
        /// Code a string one way without reverse option
        /// </summary>
        /// <param name="additionalstring">additionalstring</param>
        /// <param name="plainText">string to be coded</param>
        /// <returns>Encoded string</returns>
        public static string CodeOneWay(string additionalstring, string plainText)
        {
            // Unlike the other entry points, empty strings are rejected here as well as null.
            ArgumentValidator.IsNotNullOrEmpty("additionalstring", additionalstring);
            ArgumentValidator.IsNotNullOrEmpty("plainText", plainText);

            // The cast returns null rather than throwing if the implementation returns a different
            // type.
            return CallMethod("CodeOneWay", additionalstring, plainText) as string;
        }

        /// <summary>
        /// Code a string two way with option to decode
        /// </summary>
        /// <param name="plainText">string to be coded</param>
        /// <returns>Encoded string</returns>
        public static string CodeTwoWay(string plainText)
        {
            ArgumentValidator.IsNotNull("plainText", plainText);

            return CallMethod("CodeTwoWay", plainText) as string;
        }

        /// <summary>
        /// Code a string two way with option to decode
        /// </summary>
        /// <param name="plainText">string to be coded</param>
        /// <returns></returns>
        public static string CodeTwoWayAsAscii(string plainText)
        {
            ArgumentValidator.IsNotNull("plainText", plainText);

            return CallMethod("CodeTwoWayAsAscii", plainText) as string;
        }

        /// <summary>
        /// Decode string two way coded before
        /// </summary>
        /// <param name="encryptedstring">Encoded string</param>
        /// <returns>Decoded string</returns>
        public static string DecodeTwoWay(string encryptedstring)
        {
            ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

            return CallMethod("DecodeTwoWay", encryptedstring) as string;
        }

        /// <summary>
        /// Decode string two way coded before
        /// </summary>
        /// <param name="encryptedstring">Encoded string</param>
        /// <returns></returns>
        public static string DecodeTwoWayAsAscii(string encryptedstring)
        {
            ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

            return CallMethod("DecodeTwoWayAsAscii", encryptedstring) as string;
        }

        /// <summary>
        /// Code a string - encrypt 
        /// </summary>
        /// <param name="plainstring">string to be coded</param>
        /// <returns>Encoded string</returns>
        public static string Encrypt(string plainstring)
        {
            ArgumentValidator.IsNotNull("plainstring", plainstring);

            return CallMethod("Encrypt", plainstring) as string;
        }

        /// <summary>
        /// Code data - encrypt 
        /// </summary>
        /// <param name="ticket">ticket to be coded</param>
        /// <returns></returns>
        public static string EncryptTicket(byte[] ticket)
        {
            ArgumentValidator.IsNotNull("ticket", ticket);

            return CallMethod("EncryptTicket", ticket) as string;
        }

        /// <summary>
        /// Code data as bytes - encrypt
        /// </summary>
        /// <param name="input">string to be coded</param>
        /// <returns>encoded bytes</returns>
        public static byte[] EncryptCredentials(byte[] input)
        {
            ArgumentValidator.IsNotNull("input", input);

            return CallMethod("EncryptCredentials", input) as byte[];
        }

        /// <summary>
        /// Code a string as ascii - encrypt 
        /// </summary>
        /// <param name="plainstring">string to be coded</param>
        /// <returns>Encoded string</returns>
        public static string EncryptAsAscii(string plainstring)
        {
            ArgumentValidator.IsNotNull("plainstring", plainstring);

            return CallMethod("EncryptAsAscii", plainstring) as string;
        }

        /// <summary>
        /// Decode string coded before - decrypt
        /// </summary>
        /// <param name="encryptedstring">Encoded string</param>
        /// <returns>Decoded string</returns>
        public static string Decrypt(string encryptedstring)
        {
            ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

            return CallMethod("Decrypt", encryptedstring) as string;
        }

        /// <summary>
        /// Decode ticket coded before
        /// </summary>
        /// <param name="ticket">Encoded string</param>
        /// <returns>Decoded data</returns>
        internal static byte[] DecryptTicket(string ticket)
        {
            ArgumentValidator.IsNotNull("ticket", ticket);

            return CallMethod("DecryptTicket", ticket) as byte[];
        }

        /// <summary>
        /// Decode data coded before - decrypt
        /// </summary>
        /// <param name="input">Encoded string</param>
        /// <returns>Decoded string as bytes</returns>
        internal static byte[] DecryptCredentials(byte[] input)
        {
            ArgumentValidator.IsNotNull("input", input);

            return CallMethod("DecryptCredentials", input) as byte[];
        }

        /// <summary>
        /// Decode string coded before, as given an ascii coded string, decrypt it
        /// </summary>
        /// <param name="encryptedstring">Encoded string</param>
        /// <returns>Decoded string</returns>
        public static string DecryptAsAscii(string encryptedstring)
        {
            ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

            return CallMethod("DecryptAsAscii", encryptedstring) as string;
        }

        /// <summary>
        /// Hash string to hexadecimal string
        /// </summary>
        /// <param name="plainString">String to hash</param>
        /// <returns>Hashed string</returns>
        public static string Hash11(string plainString)
        {
            ArgumentValidator.IsNotNull("plainString", plainString);

            return CallMethod("Hash11", plainString) as string;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Looks up the named static method on the loaded type, caching each MethodInfo in a
        /// thread-safe dictionary so reflection lookup runs once per name.
        /// </summary>
        private static object CallMethod(string name, params object[] parameters)
        {
            // Throws the same error whether the implementation type or a single method is missing,
            // so callers cannot tell the two apart.
            if (_cryptographyType == null)
            {
                throw new InvalidOperationException("Cryptography not available");
            }

            MethodInfo info;
            if (!_methods.TryGetValue(name, out info))
            {
                // GetMethod by name alone throws AmbiguousMatchException if the implementation has
                // overloads of that name.
                info = _cryptographyType.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public);
                if (info == null)
                {
                    throw new InvalidOperationException("Cryptography not available");
                }

                // Two threads may resolve the same name at once; TryAdd keeps the first result and
                // the duplicate is simply discarded, which is harmless because both resolve to the
                // same method.
                _methods.TryAdd(name, info);
            }

            // Exceptions thrown inside the implementation arrive wrapped in
            // TargetInvocationException.
            return info.Invoke(null, parameters);
        }

        #endregion
    }
}
