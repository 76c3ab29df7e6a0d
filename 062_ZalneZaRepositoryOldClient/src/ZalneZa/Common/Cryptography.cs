/*
 * Forwards each cryptographic operation by name, through reflection, to static methods of a type
 * found once by its full name, first in the executing assembly and then in the assembly that
 * defines CommonException. Each public method checks its arguments, calls CallMethod with the
 * target method's name and casts the result with "as", so a result of another type comes back as
 * null. CallMethod caches each MethodInfo by name. If the type is not found, the static
 * constructor still succeeds and every later call throws InvalidOperationException. The postfix
 * constants mark a string by how it ends, as IsCrypted shows.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common
{
    /// <summary>
    /// This class gets password information and makes sure
    /// it is not sent in clear text.
    /// Don't let this class approach any passwords or public keys!
    /// </summary>
    internal static class Cryptography
    {
        /// <summary>
        /// The password post fix.
        /// </summary>
        public const string PasswordPostFix = "?pW:DwC?";

        /// <summary>
        /// The one way crypted post fix.
        /// </summary>
        public const string OneWayCryptedPostFix = "?oW:DwC?";

        /// <summary>
        /// The two way crypted post fix.
        /// </summary>
        public const string TwoWayCryptedPostFix = "?tW:DwC?";

        /// <summary>
        /// The cryptography type name.
        /// </summary>
        private const string CryptographyTypeName = "ZalneZa.Common.CryptographyInternal";

        /// <summary>
        /// The cryptography type.
        /// </summary>
        private static Type _cryptographyType;

        /// <summary>
        /// The methods.
        /// </summary>
        private static ConcurrentDictionary<string, MethodInfo> _methods;

        /// <summary>
        /// Initializes static members of the <see cref="Cryptography"/> class.
        /// </summary>
        static Cryptography()
        {
            // The cache is created first, so CallMethod can use it even when no type is found
            // below.
            _methods = new ConcurrentDictionary<string, MethodInfo>();
            // Assembly.GetType returns null instead of throwing when the name is absent, which is
            // what lets the second assembly be tried.
            _cryptographyType = Assembly.GetExecutingAssembly().GetType(CryptographyTypeName);
            if (_cryptographyType == null)
            {
                Assembly exceptionAssembly = typeof(CommonException).Assembly;
                if (exceptionAssembly != null)
                {
                    _cryptographyType = exceptionAssembly.GetType(CryptographyTypeName);
                }
            }
        }

        /// <summary>
        /// Determines whether the specified text is crypted.
        /// </summary>
        /// <param name="text">
        /// The text.
        /// </param>
        /// <returns>
        /// <c>true</c> if the specified text is crypted; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsCrypted(string text)
        {
            // Null, empty and whitespace-only text all count as not crypted.
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }

            // Only the two-way postfix is checked, so text ending in PasswordPostFix or
            // OneWayCryptedPostFix returns false; EndsWith without a comparison argument uses the
            // current culture.
            return text.EndsWith(TwoWayCryptedPostFix);
        }

        /// <summary>
        /// Codes the password.
        /// </summary>
        /// <param name="user">
        /// The user.
        /// </param>
        /// <param name="plainText">
        /// The plain text.
        /// </param>
        /// <param name="caseSensitive">
        /// The case sensitive.
        /// </param>
        /// <param name="culture">
        /// The culture.
        /// </param>
        /// <returns>
        /// Encrypted code
        /// </returns>
        public static string CodePassword(string user, string plainText, bool caseSensitive, string culture = null)
        {
            // user and plainText may be empty but not null.
            ArgumentValidator.IsNotNull("user", user);
            ArgumentValidator.IsNotNull("plainText", plainText);
            // culture defaults to null and is passed on as it is, so the target method must take
            // these four arguments in this order.
            return CallMethod("CodePassword", user, plainText, caseSensitive, culture) as string;
        }

        /// <summary>
        /// Codes the one way.
        /// </summary>
        /// <param name="additionalstring">
        /// The additionalstring.
        /// </param>
        /// <param name="plainText">
        /// The plain text.
        /// </param>
        /// <returns>
        /// Encrypted code
        /// </returns>
        public static string CodeOneWay(string additionalstring, string plainText)
        {
            // Stricter than the other wrappers: both arguments must be non-empty, not just
            // non-null.
            ArgumentValidator.IsNotNullOrEmpty("additionalstring", additionalstring);
            ArgumentValidator.IsNotNullOrEmpty("plainText", plainText);
            // Argument order here is additionalstring first and plainText second, and the target
            // must use the same order.
            return CallMethod("CodeOneWay", additionalstring, plainText) as string;
        }

        /// <summary>
        /// Codes the two way.
        /// </summary>
        /// <param name="plainText">
        /// The plain text.
        /// </param>
        /// <returns>
        /// Encrypted code
        /// </returns>
        public static string CodeTwoWay(string plainText)
        {
            // The name string given to CallMethod must exactly match a static method on the target
            // type, because GetMethod compares names with case.
            ArgumentValidator.IsNotNull("plainText", plainText);
            return CallMethod("CodeTwoWay", plainText) as string;
        }

        /// <summary>
        /// Codes the two way as ascii.
        /// </summary>
        /// <param name="plainText">
        /// The plain text.
        /// </param>
        /// <returns>
        /// Encrypted code
        /// </returns>
        public static string CodeTwoWayAsAscii(string plainText)
        {
            ArgumentValidator.IsNotNull("plainText", plainText);
            // Same forwarding as CodeTwoWay; only the target name differs, so the two are separate
            // cache entries.
            return CallMethod("CodeTwoWayAsAscii", plainText) as string;
        }

        /// <summary>
        /// Decodes the two way.
        /// </summary>
        /// <param name="encryptedstring">
        /// The encryptedstring.
        /// </param>
        /// <returns>
        /// Decoded
        /// </returns>
        public static string DecodeTwoWay(string encryptedstring)
        {
            ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);
            // An empty string passes validation; only null is rejected before the call.
            return CallMethod("DecodeTwoWay", encryptedstring) as string;
        }

        /// <summary>
        /// Decodes the two way as ascii.
        /// </summary>
        /// <param name="encryptedstring">
        /// The encryptedstring.
        /// </param>
        /// <returns>
        /// Decoded
        /// </returns>
        public static string DecodeTwoWayAsAscii(string encryptedstring)
        {
            ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);
            // Pairs with CodeTwoWayAsAscii in the same way that DecodeTwoWay pairs with
            // CodeTwoWay.
            return CallMethod("DecodeTwoWayAsAscii", encryptedstring) as string;
        }

        /// <summary>
        /// Encrypts the specified plainstring.
        /// </summary>
        /// <param name="plainstring">
        /// The plainstring.
        /// </param>
        /// <returns>
        /// Encrypted
        /// </returns>
        public static string Encrypt(string plainstring)
        {
            ArgumentValidator.IsNotNull("plainstring", plainstring);
            // The result is null if the target returns anything other than a string.
            return CallMethod("Encrypt", plainstring) as string;
        }

        /// <summary>
        /// Encrypts the ticket.
        /// </summary>
        /// <param name="ticket">
        /// The ticket.
        /// </param>
        /// <returns>
        /// Encrypted
        /// </returns>
        public static string EncryptTicket(byte[] ticket)
        {
            ArgumentValidator.IsNotNull("ticket", ticket);
            // A byte[] cannot be converted to object[], so C# wraps ticket as the single element
            // of parameters and the target receives one byte[] argument.
            return CallMethod("EncryptTicket", ticket) as string;
        }

        /// <summary>
        /// Encrypts the credentials.
        /// </summary>
        /// <param name="input">
        /// The input.
        /// </param>
        /// <returns>
        /// Encrypted bytes
        /// </returns>
        public static byte[] EncryptCredentials(byte[] input)
        {
            ArgumentValidator.IsNotNull("input", input);
            // The same single-element wrapping applies here, and "as byte[]" gives null for any
            // result that is not a byte array.
            return CallMethod("EncryptCredentials", input) as byte[];
        }

        /// <summary>
        /// Encrypts the as ascii.
        /// </summary>
        /// <param name="plainstring">
        /// The plainstring.
        /// </param>
        /// <returns>
        /// Encrypted
        /// </returns>
        public static string EncryptAsAscii(string plainstring)
        {
            ArgumentValidator.IsNotNull("plainstring", plainstring);
            // Same forwarding as Encrypt under a different target name.
            return CallMethod("EncryptAsAscii", plainstring) as string;
        }

        /// <summary>
        /// Decrypts the specified encryptedstring.
        /// </summary>
        /// <param name="encryptedstring">
        /// The encryptedstring.
        /// </param>
        /// <returns>
        /// Decrypted
        /// </returns>
        public static string Decrypt(string encryptedstring)
        {
            ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);
            // Shares the cache and lookup path with every other wrapper; it differs only in the
            // name passed.
            return CallMethod("Decrypt", encryptedstring) as string;
        }

        /// <summary>
        /// Decrypts the ticket.
        /// </summary>
        /// <param name="ticket">
        /// The ticket.
        /// </param>
        /// <returns>
        /// Decrypted
        /// </returns>
        internal static byte[] DecryptTicket(string ticket)
        {
            ArgumentValidator.IsNotNull("ticket", ticket);
            // Internal, like DecryptCredentials, so only this assembly can turn a ticket string
            // back into bytes.
            return CallMethod("DecryptTicket", ticket) as byte[];
        }

        /// <summary>
        /// Decrypts the credentials.
        /// </summary>
        /// <param name="input">
        /// The input.
        /// </param>
        /// <returns>
        /// Decrypted bytes
        /// </returns>
        internal static byte[] DecryptCredentials(byte[] input)
        {
            ArgumentValidator.IsNotNull("input", input);
            // The input array is passed through as it is, in the same way as EncryptCredentials.
            return CallMethod("DecryptCredentials", input) as byte[];
        }

        /// <summary>
        /// Decrypts the as ascii.
        /// </summary>
        /// <param name="encryptedstring">
        /// The encryptedstring.
        /// </param>
        /// <returns>
        /// Decrypted
        /// </returns>
        public static string DecryptAsAscii(string encryptedstring)
        {
            ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);
            // Same forwarding as Decrypt under the ASCII-named target.
            return CallMethod("DecryptAsAscii", encryptedstring) as string;
        }

        /// <summary>
        /// The hash 11.
        /// </summary>
        /// <param name="plainString">
        /// The plain string.
        /// </param>
        /// <returns>
        /// The Hash11
        /// </returns>
        public static string Hash11(string plainString)
        {
            ArgumentValidator.IsNotNull("plainString", plainString);
            // Only null is rejected; an empty string is forwarded.
            return CallMethod("Hash11", plainString) as string;
        }

        /// <summary>
        /// Calls the method.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <param name="parameters">
        /// The parameters.
        /// </param>
        /// <returns>
        /// Method return value
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Cryptography not available
        /// </exception>
        private static object CallMethod(string name, params object[] parameters)
        {
            // Checked on every call because the static constructor leaves the type null instead of
            // throwing.
            if (_cryptographyType == null)
            {
                throw new InvalidOperationException("Cryptography not available");
            }

            MethodInfo method;
            // A cache hit skips reflection; on a miss the search covers both public and non-public
            // static methods.
            if (!_methods.TryGetValue(name, out method))
            {
                // GetMethod by name alone throws AmbiguousMatchException if the type has several
                // static methods with that name, so each name must be unique there.
                method = _cryptographyType.GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (method == null)
                {
                    throw new InvalidOperationException("Cryptography not available");
                }

                // Two threads can both miss and look up the same method; TryAdd keeps the first
                // result, so the race only costs one extra lookup.
                _methods.TryAdd(name, method);
            }

            // The target is null because the methods are static; exceptions thrown inside come
            // back wrapped in TargetInvocationException, and a wrong argument count or type makes
            // Invoke itself throw.
            return method.Invoke(null, parameters);
        }
    }
}
