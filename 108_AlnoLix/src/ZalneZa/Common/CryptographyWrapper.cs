/*
 * Forwards each cryptographic operation by name to a static method on a type found through
 * reflection. The static constructor resolves that type once, first in the executing assembly and
 * then in the assembly that defines CommonException. Every public wrapper passes its arguments to
 * CallMethod, which resolves the method, caches its MethodInfo and invokes it. Each result is cast
 * with as, so a non-string result comes back as null. The postfix constants mark which scheme
 * produced a stored string.
 */
using System;
using System.Reflection;
using ZalneZa.Common.Exceptions;

namespace ZalneZa.Common
{
    /// <summary>
    /// Wrapper class that calls hidden method ZalneZa.Common.CryptographyInternal
    /// which is included across all installers
    /// </summary>
    internal static class CryptographyWrapper
    {
        /// <summary>
        /// special postfix which needs to be added for passwords
        /// to identify the crypting scheme
        /// </summary>
        public const string PasswordPostFix = "?pW:DwC?";

        /// <summary>
        /// special postfix which needs to be added for oneway crypted strings
        /// to identify the crypting scheme
        /// </summary>
        public const string OneWayCryptedPostFix = "?oW:DwC?";

        /// <summary>
        /// special postfix which needs to be added for two way crypted strings
        /// to identify the crypting scheme
        /// </summary>
        public const string TwoWayCryptedPostFix = "?tW:DwC?";

        /// <summary>
        /// Full type name used by both lookups in the static constructor.
        /// </summary>
        private const string CryptographyTypeName = "ZalneZa.Common.CryptographyInternal";
        /// <summary>
        /// Stays null when neither assembly defines the type, and then every CallMethod call throws
        /// InvalidOperationException.
        /// </summary>
        private static Type _cryptographyType;

        /// <summary>
        /// Method cache keyed by method name and shared across threads, so concurrent callers can
        /// read and add entries without a lock.
        /// </summary>
        private static System.Collections.Concurrent.ConcurrentDictionary<string, MethodInfo> _methods;

        static CryptographyWrapper()
        {
            _methods = new System.Collections.Concurrent.ConcurrentDictionary<string, MethodInfo>();

            _cryptographyType = Assembly.GetExecutingAssembly().GetType(CryptographyTypeName);

            if (_cryptographyType == null)
            {
                var commonAssembly =
                    typeof(CommonException).Assembly;

                if (commonAssembly != null)
                {
                    _cryptographyType = commonAssembly.GetType(CryptographyTypeName);
                }
            }
        }

        public static bool IsCrypted(string text)
        {
            // Null, empty or whitespace-only text is treated as not crypted, which also keeps
            // EndsWith from running on null.
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }
            // Only the two-way postfix counts, so text ending in PasswordPostFix or
            // OneWayCryptedPostFix returns false.
            return text.EndsWith(TwoWayCryptedPostFix);
        }

        public static string CodePassword(string user,string plainText, bool caseSensitive, string culture)
        {
            // The arguments are passed positionally, so their order must match the target method's
            // parameter list.
            return CallMethod("CodePassword", user,plainText, caseSensitive, culture) as string;
        }

        public static string CodeOneWay(string additionalstring, string plainText)
        {
            return CallMethod("CodeOneWay", additionalstring, plainText) as string;
        }

        public static string CodeTwoWay(string plainText)
        {
            return CallMethod("CodeTwoWay", plainText) as string;
        }


        public static string CodeTwoWayAsAscii(string plainText)
        {
            return CallMethod("CodeTwoWayAsAscii", plainText) as string;
        }


        public static string DecodeTwoWay(string encryptedstring)
        {
            return CallMethod("DecodeTwoWay", encryptedstring) as string;
        }

        public static string DecodeTwoWayAsAscii(string encryptedstring)
        {
            return CallMethod("DecodeTwoWayAsAscii", encryptedstring) as string;
        }


        public static string Encrypt(string plainstring)
        {
            return CallMethod("Encrypt", plainstring) as string;
        }

        public static string EncryptAsAscii(string plainstring)
        {
            return CallMethod("EncryptAsAscii", plainstring) as string;
        }

        public static string GetMd5(string text)
        {
            return CallMethod("GetMd5", text) as string;
        }

        public static string Decrypt(string encryptedstring)
        {
            return CallMethod("Decrypt", encryptedstring) as string;
        }

        public static string DecryptAsAscii(string encryptedstring)
        {
            return CallMethod("DecryptAsAscii", encryptedstring) as string;
        }

        public static string Hash11(string plainString)
        {
            return CallMethod("Hash11", plainString) as string;
        }
        
        private static object CallMethod(string name, params object[] parameters)
        {
            if (_cryptographyType == null)
            {
                throw new InvalidOperationException("Cryptography not available");
            }

            MethodInfo method;

            if (!_methods.TryGetValue(name, out method))
            {
                
                // The lookup covers public and non-public static methods, matched by name only.
                method = _cryptographyType.GetMethod(
                    name,
                    BindingFlags.Static | BindingFlags.NonPublic|BindingFlags.Public);

                if (method == null)
                {
                    throw new InvalidOperationException("Cryptography not available");
                }

                // TryAdd ignores a key that is already present, so two threads resolving the same
                // name at once each carry on with their own MethodInfo.
                _methods.TryAdd(name, method);
            }

            // The target is null because the method is static. An exception thrown inside it
            // reaches the caller wrapped in a TargetInvocationException.
            return method.Invoke(null, parameters);
        }
    }
}
