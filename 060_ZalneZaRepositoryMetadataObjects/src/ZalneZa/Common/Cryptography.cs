/*
 * Routes every cryptographic operation by reflection to static methods of a type named
 * CryptographyInternal. The static constructor resolves that type once, looking first in the
 * executing assembly and then in the assembly that defines CommonException. Each public wrapper
 * checks its arguments and then calls CallMethod with the target method's name. CallMethod
 * resolves the MethodInfo on first use, caches it by name in a concurrent dictionary and invokes
 * it without an instance. Results are converted with "as", so a target returning some other type
 * yields null rather than an exception.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.CompilerServices;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common
{
    // Forward methods implemented in Security for backward compatibility.
    static class Cryptography
    {
        /// <summary>
        /// Null when neither assembly defines the type; from then on every wrapper except IsCrypted
        /// throws InvalidOperationException.
        /// </summary>
        static Type _cryptographyType;
        /// <summary>
        /// Keyed by method name alone, so the target type must declare one method per name;
        /// GetMethod(name, flags) throws AmbiguousMatchException when overloads share a name.
        /// </summary>
        static ConcurrentDictionary<string, MethodInfo> _methods;

        static Cryptography()
        {
            _methods = new ConcurrentDictionary<string, MethodInfo>();
            // First look in current assembly for cryptography functions (Security forward to Common).
            _cryptographyType = Assembly.GetExecutingAssembly().GetType("ZalneZa.Common.CryptographyInternal");

            // Then look in Common for cryptography functions (Security lib first)
            if (_cryptographyType == null)
            {
                // Second lookup, used only when the executing assembly has no such type.
                Assembly assembly = typeof(CommonException).Assembly;
                if (assembly != null)
                {
                    _cryptographyType = assembly.GetType("ZalneZa.Common.CryptographyInternal");
                }
            }
        }

        public static bool IsCrypted(string text)
        {
            // Null, empty or whitespace-only text is reported as not encrypted without any further
            // check.
            if (String.IsNullOrWhiteSpace(text))
                return false;
            // Only the fixed trailing marker is tested, so any string ending with it counts as
            // encrypted, whatever comes before it. This EndsWith overload compares using the
            // current culture.
            return text.EndsWith("?tW:DwC?");
        }

        public static string CodePassword(string user, string plainText, bool caseSensitive, string culture = null)
        {
            ArgumentValidator.IsNotNull("user", user);
            ArgumentValidator.IsNotNull("plainText", plainText);

            // Arguments reach the target in this exact order: user, plainText, caseSensitive,
            // culture. A null culture is passed on unchanged.
            return CallMethod("CodePassword", user, plainText, caseSensitive, culture) as string;
        }

        public static string CodeOneWay(string additionalstring, string plainText)
        {
            // Unlike the other wrappers, this one also rejects empty strings, not only null.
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

            // A byte[] cannot convert to object[], so params wraps the array as a single argument,
            // as the target signature expects.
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
        /// Throws InvalidOperationException when the type is missing or has no static method with
        /// this name, public or not. Parameter count and types are checked only by Invoke itself.
        /// </summary>
        static object CallMethod(string name, params object[] parameters)
        {
            if (_cryptographyType == null)
                throw new InvalidOperationException("Cryptography not available");

            MethodInfo mi;
            // Two threads can both miss the cache and resolve the same method; TryAdd keeps the
            // first entry, and both callers still invoke a valid MethodInfo.
            if (!_methods.TryGetValue(name, out mi))
            {
                mi = _cryptographyType.GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (mi == null)
                    throw new InvalidOperationException("Cryptography not available");

                _methods.TryAdd(name, mi);
            }

            // The null target works because only static methods are looked up. Any exception
            // thrown inside the target arrives wrapped in TargetInvocationException.
            return mi.Invoke(null, parameters);
        }
    }
}
