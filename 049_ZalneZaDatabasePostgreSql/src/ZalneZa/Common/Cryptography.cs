/*
 * Routes encryption, decryption and hashing calls by reflection to static methods of a type found
 * by name at run time. The static constructor looks for that type first in the executing assembly
 * and then in the assembly that defines CommonException. Each public method checks its arguments,
 * then passes them by method name through CallMethod, which caches the resolved MethodInfo. It
 * casts the result with as, so a result of another type comes back as null. If neither assembly
 * has the type, every call throws InvalidOperationException.
 */
using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Collections.Concurrent;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common
{
    internal static class Cryptography
    {
        /// <summary>
        /// Suffix constants; of these, only TwoWayCryptedPostFix is tested by any code shown here,
        /// in IsCrypted.
        /// </summary>
        public const string PasswordPostFix = "?pW:DwC?";

        public const string OneWayCryptedPostFix = "?oW:DwC?";
        public const string TwoWayCryptedPostFix = "?tW:DwC?";

        private const string CryptographyTypeName = "ZalneZa.Common.CryptographyInternal";

        /// <summary>
        /// Stays null when the named type is found in neither assembly.
        /// </summary>
        private static readonly Type _cryptographyType;
        /// <summary>
        /// Maps each method name to its resolved MethodInfo, so reflection lookup runs once per
        /// name.
        /// </summary>
        private static readonly ConcurrentDictionary<string, MethodInfo> _methods;

        static Cryptography()
        {
            _methods = new ConcurrentDictionary<string, MethodInfo>();

            _cryptographyType = Assembly.GetExecutingAssembly().GetType(CryptographyTypeName);
            if (_cryptographyType == null)
            {
                // Used as a second place to look for the type when the executing assembly lacks
                // it.
                var asm = typeof(CommonException).Assembly;
                if (asm != null)
                {
                    _cryptographyType = asm.GetType(CryptographyTypeName);
                }
            }
        }

        public static bool IsCrypted(string text)
        {
            // Null, empty and whitespace text count as not crypted.
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }

            // Only the two-way suffix is recognised, and string.EndsWith(string) uses a
            // culture-sensitive comparison.
            return text.EndsWith(TwoWayCryptedPostFix);
        }

        public static string CodePassword(string user, string plainText, bool caseSensitive, string culture = null)
        {
            ArgumentValidator.IsNotNull("user", user);
            ArgumentValidator.IsNotNull("plainText", plainText);

            // culture may be null and is passed through as is; user and plainText may be empty but
            // not null.
            return CallMethod("CodePassword", user, plainText, caseSensitive, culture) as string;
        }

        public static string CodeOneWay(string additionalstring, string plainText)
        {
            // Unlike the other wrappers, both arguments here must also be non-empty.
            ArgumentValidator.IsNotNullOrEmpty("additionalstring", additionalstring);
            ArgumentValidator.IsNotNullOrEmpty("plainText", plainText);

            return CallMethod("CodeOneWay", additionalstring, plainText) as string;
        }

        public static string CodeTwoWay(string plainText)
        {
            ArgumentValidator.IsNotNull("plainText", plainText);

            return CallMethod("CodeTwoWay", plainText) as string;
        }

        public static string CodeTwoWayAsAscii(string plainText)
        {
            ArgumentValidator.IsNotNull("plainText", plainText);

            return CallMethod("CodeTwoWayAsAscii", plainText) as string;
        }

        public static string DecodeTwoWay(string encryptedstring)
        {
            ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

            return CallMethod("DecodeTwoWay", encryptedstring) as string;
        }

        public static string DecodeTwoWayAsAscii(string encryptedstring)
        {
            ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

            return CallMethod("DecodeTwoWayAsAscii", encryptedstring) as string;
        }

        public static string Encrypt(string plainstring)
        {
            ArgumentValidator.IsNotNull("plainstring", plainstring);

            return CallMethod("Encrypt", plainstring) as string;
        }

        public static string EncryptTicket(byte[] ticket)
        {
            ArgumentValidator.IsNotNull("ticket", ticket);

            // A byte[] is not an object[], so params wraps it as one single argument rather than
            // spreading its bytes.
            return CallMethod("EncryptTicket", ticket) as string;
        }

        public static byte[] EncryptCredentials(byte[] input)
        {
            ArgumentValidator.IsNotNull("input", input);

            return CallMethod("EncryptCredentials", input) as byte[];
        }

        public static string EncryptAsAscii(string plainstring)
        {
            ArgumentValidator.IsNotNull("plainstring", plainstring);

            return CallMethod("EncryptAsAscii", plainstring) as string;
        }

        public static string Decrypt(string encryptedstring)
        {
            ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

            return CallMethod("Decrypt", encryptedstring) as string;
        }

        internal static byte[] DecryptTicket(string ticket)
        {
            ArgumentValidator.IsNotNull("ticket", ticket);

            return CallMethod("DecryptTicket", ticket) as byte[];
        }

        internal static byte[] DecryptCredentials(byte[] input)
        {
            ArgumentValidator.IsNotNull("input", input);

            return CallMethod("DecryptCredentials", input) as byte[];
        }

        public static string DecryptAsAscii(string encryptedstring)
        {
            ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

            return CallMethod("DecryptAsAscii", encryptedstring) as string;
        }

        public static string Hash11(string plainString)
        {
            ArgumentValidator.IsNotNull("plainString", plainString);

            return CallMethod("Hash11", plainString) as string;
        }

        /// <summary>
        /// Resolves the target method by name alone, so the number and types of parameters must
        /// match the target, or Invoke throws.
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
                // Public and non-public static methods are both searched; a name with several
                // overloads makes GetMethod throw AmbiguousMatchException.
                method = _cryptographyType.GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (method == null)
                {
                    throw new InvalidOperationException("Cryptography not available");
                }

                // If another thread stored the same name first, TryAdd returns false and this call
                // uses its own lookup, which finds the same method.
                _methods.TryAdd(name, method);
            }

            // The target is static, so the instance is null; exceptions thrown inside it reach the
            // caller wrapped in TargetInvocationException.
            return method.Invoke(null, parameters);
        }
    }
}
