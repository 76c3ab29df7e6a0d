/*
 * Exposes cryptographic operations as static wrappers that forward to static methods of the same
 * name on a type found by name at runtime, first in the executing assembly and then in the
 * assembly that declares CommonException. Each wrapper checks its arguments, then CallMethod looks
 * up the method once per name, caches it in a concurrent dictionary and invokes it. Results are
 * cast with as, so a return of another type comes back as null. When the type or method cannot be
 * found, the call throws InvalidOperationException.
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
        /// <summary>
        /// Suffixes that mark how a string was encoded; IsCrypted checks only the two-way one.
        /// </summary>
        public const string PasswordPostFix    = "?pW:DwC?";
        public const string OneWayCryptedPostFix  = "?oW:DwC?";
        public const string TwoWayCryptedPostFix  = "?tW:DwC?";

        private const string CryptographyTypeName = "ZalneZa.Common.CryptographyInternal";
        private static Type _cryptographyType;
        private static ConcurrentDictionary<string, MethodInfo> _methods = new ConcurrentDictionary<string, MethodInfo>();
        /// <summary>
        /// Runs once, before first use; if the type is found in neither assembly, _cryptographyType
        /// stays null and every wrapper throws.
        /// </summary>
        static Cryptography()
        {
            _cryptographyType = Assembly.GetExecutingAssembly().GetType(CryptographyTypeName);
            if (_cryptographyType == null)
            {
                // Try to get the Type from the Common assembly which is required by
                // every assembly through the CommonException class.
                var commonAssembly = typeof(CommonException).Assembly;
                if (commonAssembly != null)
                {
                    _cryptographyType = commonAssembly.GetType(CryptographyTypeName);
                }
            }
        }

        public static bool IsCrypted(string text)
        {
            // Null, empty and whitespace-only text are never treated as encrypted.
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }
            return text.EndsWith(TwoWayCryptedPostFix);
        }

        public static string CodePassword(string user, string plainText, bool caseSensitive, string culture = null)
        {
            ArgumentValidator.IsNotNull("user", user);
            ArgumentValidator.IsNotNull("plainText", plainText);
            // A null culture is passed through unchanged as a null argument.
            return CallMethod("CodePassword", user, plainText, caseSensitive, culture) as string;
        }
        public static string CodeOneWay(string additionalstring, string plainText)
        {
            // Unlike the other wrappers, this one also rejects empty strings.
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

        private static object CallMethod(string name, params object[] parameters)
        {
            if (_cryptographyType == null)
            {
                throw new InvalidOperationException("Cryptography not available");
            }
            MethodInfo method;
            // Two threads may both miss the cache and both use reflection; TryAdd keeps the first
            // entry, and each thread uses the MethodInfo it found.
            if (!_methods.TryGetValue(name, out method))
            {
                // The lookup uses the name only, so the target's parameter list must match the
                // arguments passed; if several overloads share the name, GetMethod throws
                // AmbiguousMatchException instead of returning null.
                method = _cryptographyType.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
                if (method == null)
                {
                    throw new InvalidOperationException("Cryptography not available");
                }
                _methods.TryAdd(name, method);
            }
            // The target is null because the methods are static; an exception thrown inside the
            // invoked method arrives wrapped in TargetInvocationException.
            return method.Invoke(null, parameters);
        }
    }
}
