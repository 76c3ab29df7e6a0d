using System;
using System.Collections.Concurrent;
using System.Reflection;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common
{
    /// <summary>
    /// Cryptography wrapper.
    /// </summary>
    internal static class Cryptography
    {
        /// <summary>
        /// Password postfix.
        /// </summary>
        public const string PasswordPostFix = "?pW:DwC?";

        /// <summary>
        /// OneWayCrypted postfix.
        /// </summary>
        public const string OneWayCryptedPostFix = "?oW:DwC?";

        /// <summary>
        /// TwoWayCrypted postfix.
        /// </summary>
        public const string TwoWayCryptedPostFix = "?tW:DwC?";

        /// <summary>
        /// The helper type is looked up by name at run time, so renaming or moving it breaks every
        /// method here with "Cryptography not available" and no compile error.
        /// </summary>
        private const string CryptographyTypeName = "ZalneZa.Common.CryptographyInternal";
        /// <summary>
        /// Stays null when neither assembly holds the helper type; every public call then throws in
        /// CallMethod instead of the type initializer failing.
        /// </summary>
        private static readonly Type _cryptographyType;
        private static readonly ConcurrentDictionary<string, MethodInfo> _methods = new ConcurrentDictionary<string, MethodInfo>();

        /// <summary>
        /// Static constructor.
        /// </summary>
        static Cryptography()
        {
            // The executing assembly is searched first, and the assembly that defines
            // CommonException only when this lookup returns null.
            _cryptographyType = Assembly.GetExecutingAssembly().GetType(CryptographyTypeName);

            if (_cryptographyType == null)
            {
                //Try to find it on Common Assembly
                var assembly = typeof(CommonException).Assembly;

                if (assembly != null)
                {
                    _cryptographyType = assembly.GetType(CryptographyTypeName);
                }
            }
        }

        /// <summary>
        /// Gets if a given password is already crypted or represents an plain text password.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static bool IsCrypted(string text)
        {
            // Null, empty and whitespace-only text all count as plain text.
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }

            // Only the two-way postfix is checked, so text ending in the password or one-way
            // postfix is reported as not crypted; the comparison follows the current culture.
            return text.EndsWith(TwoWayCryptedPostFix);
        }

        /// <summary>
        /// Create a coded password, using the user name in the nonce.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="plainText">The plainstring.</param>
        /// <param name="caseSensitive">case sensitive or not.</param>
        /// <param name="culture">culture.</param>
        /// <returns></returns>
        public static string CodePassword(string user, string plainText, bool caseSensitive, string culture = null)
        {
            ArgumentValidator.IsNotNull("user", user);
            ArgumentValidator.IsNotNull("plainText", plainText);

            // The null check on culture is skipped on purpose, as it is optional; a null result
            // and a result of any type other than string both come back as null.
            return CallMethod("CodePassword", user, plainText, caseSensitive, culture) as string;
        }

        /// <summary>
        /// Create a password equivalent that can not be decoded back, but that can be used to sort out of query. 
        /// </summary>
        /// <param name="additionalstring">The string to be added to the password when encripting.</param>
        /// <param name="plainText">Plain text.</param>
        /// <returns>Coded password.</returns>
        public static string CodeOneWay(string additionalstring, string plainText)
        {
            // Unlike the other wrappers, an empty string is rejected here as well as null.
            ArgumentValidator.IsNotNullOrEmpty("additionalstring", additionalstring);
            ArgumentValidator.IsNotNullOrEmpty("plainText", plainText);

            return CallMethod("CodeOneWay", additionalstring, plainText) as string;
        }

        /// <summary>
        /// Encode a two way encrypted string.
        /// </summary>
        /// <param name="plainText">Plain text.</param>
        /// <returns>Encoded password.</returns>
        public static string CodeTwoWay(string plainText)
        {
            ArgumentValidator.IsNotNull("plainText", plainText);

            return CallMethod("CodeTwoWay", plainText) as string;
        }

        /// <summary>
        /// Encode a two way encrypted string as ASCII.
        /// </summary>
        /// <param name="plainText">Plain text.</param>
        /// <returns>Encoded password.</returns>
        public static string CodeTwoWayAsAscii(string plainText)
        {
            ArgumentValidator.IsNotNull("plainText", plainText);

            return CallMethod("CodeTwoWayAsAscii", plainText) as string;
        }

        /// <summary>
        /// Decode a two way encrypted string.
        /// </summary>
        /// <param name="encryptedstring">The encrypted string.</param>
        /// <returns>Clear text password.</returns>
        public static string DecodeTwoWay(string encryptedstring)
        {
            ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

            return CallMethod("DecodeTwoWay", encryptedstring) as string;
        }

        /// <summary>
        /// Decode a two way encrypted string as Ascii.
        /// </summary>
        /// <param name="encryptedstring">The encrypted string.</param>
        /// <returns>Clear text password.</returns>
        public static string DecodeTwoWayAsAscii(string encryptedstring)
        {
            ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

            return CallMethod("DecodeTwoWayAsAscii", encryptedstring) as string;
        }

        /// <summary>
        /// Encrypt a given string.
        /// </summary>
        /// <param name="plainstring">The plainstring.</param>
        /// <returns>The encrypted string.</returns>
        public static string Encrypt(string plainstring)
        {
            ArgumentValidator.IsNotNull("plainstring", plainstring);

            return CallMethod("Encrypt", plainstring) as string;
        }

        /// <summary>
        /// Encrypt a given string.
        /// </summary>
        /// <param name="ticket">The cookie.</param>
        /// <returns>The encrypted string.</returns>
        public static string EncryptTicket(byte[] ticket)
        {
            ArgumentValidator.IsNotNull("ticket", ticket);

            return CallMethod("EncryptTicket", ticket) as string;
        }

        /// <summary>
        /// Encrypt user credentials.
        /// </summary>
        /// <param name="input">Credentials.</param>
        /// <returns>Encrypted credentials.</returns>
        public static byte[] EncryptCredentials(byte[] input)
        {
            ArgumentValidator.IsNotNull("input", input);

            return CallMethod("EncryptCredentials", input) as byte[];
        }

        /// <summary>
        /// Encrypt a given string and returns it its utf7 representation.
        /// </summary>
        /// <param name="plainstring">The plainstring.</param>
        /// <returns>The encrypted string.</returns>
        public static string EncryptAsAscii(string plainstring)
        {
            ArgumentValidator.IsNotNull("plainstring", plainstring);

            return CallMethod("EncryptAsAscii", plainstring) as string;
        }

        /// <summary>
        /// Decrypt a given encripted string.
        /// </summary>
        /// <param name="encryptedstring">The encryptedstring.</param>
        /// <returns>Decrypted string.</returns>
        public static string Decrypt(string encryptedstring)
        {
            ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

            return CallMethod("Decrypt", encryptedstring) as string;
        }

        /// <summary>
        /// Decrypt ticket.
        /// </summary>
        /// <param name="ticket">Encoded ticket.</param>
        /// <returns>Decoded ticket.</returns>
        internal static byte[] DecryptTicket(string ticket)
        {
            ArgumentValidator.IsNotNull("ticket", ticket);

            return CallMethod("DecryptTicket", ticket) as byte[];
        }

        /// <summary>
        /// Decrypt user credentials.
        /// </summary>
        /// <param name="input">Credentials.</param>
        /// <returns>Decrypted credentials.</returns>
        internal static byte[] DecryptCredentials(byte[] input)
        {
            ArgumentValidator.IsNotNull("input", input);

            return CallMethod("DecryptCredentials", input) as byte[];
        }

        /// <summary>
        /// Decrypt a given encripted string returning it utf7 representation.
        /// </summary>
        /// <param name="encryptedstring">The encryptedstring.</param>
        /// <returns>Decrypted string.</returns>
        public static string DecryptAsAscii(string encryptedstring)
        {
            ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

            return CallMethod("DecryptAsAscii", encryptedstring) as string;
        }

        /// <summary>
        /// Hashs with 11 strings.
        /// </summary>
        /// <param name="plainString">Plain text to hash.</param>
        /// <returns>11 string.</returns>
        public static string Hash11(string plainString)
        {
            ArgumentValidator.IsNotNull("plainString", plainString);

            return CallMethod("Hash11", plainString) as string;
        }

        /// <summary>
        /// Resolves a method on the helper type by name, caching it per name, and invokes it as
        /// static; arguments must match the helper's signature, since no overload choice is made.
        /// </summary>
        private static object CallMethod(string name, params object[] parameters)
        {
            // Checked on every call, so a missing helper type surfaces only when a method is first
            // used.
            if (_cryptographyType == null)
            {
                throw new InvalidOperationException("Cryptography not available");
            }

            MethodInfo method;

            if (!_methods.TryGetValue(name, out method))
            {
                // GetMethod throws AmbiguousMatchException if the helper has several overloads
                // with this name.
                method = _cryptographyType.GetMethod(name, BindingFlags.Public | BindingFlags.Static | BindingFlags.NonPublic);

                if (method == null)
                {
                    throw new InvalidOperationException("Cryptography not available");
                }

                // Two threads may resolve the same name at once; TryAdd keeps the first entry and
                // the other thread still uses its own equal MethodInfo.
                _methods.TryAdd(name, method);
            }

            // Exceptions thrown by the helper arrive wrapped in TargetInvocationException.
            return method.Invoke(null, parameters);
        }
    }
}
