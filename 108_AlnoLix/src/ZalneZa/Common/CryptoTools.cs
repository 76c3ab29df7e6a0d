/*
 * Forwards crypto requests by name, through reflection, to static methods of a separately located
 * type. The static constructor resolves that type once. Every public method then passes its
 * arguments to CallMethod, which looks the method up by name, caches the MethodInfo in a
 * concurrent dictionary, invokes it statically and casts the result to string. The postfix
 * constants mark text by its ending, and IsCrypted recognises only the two-way one.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using ZalneZa.Common.Exceptions;

namespace ZalneZa.Common
{
    /// <summary>
    /// Provides tooling for working with crypted text.
    /// </summary>
    /// <remarks>
    ///  Crypted text is indicated by an unique postfix.
    /// </remarks>
    internal static class CryptoTools
    {
        public const string PasswordPostFix = "?pW:DwC?";
        public const string OneWayCryptedPostFix = "?oW:DwC?";
        public const string TwoWayCryptedPostFix = "?tW:DwC?";

        //  Format "[Namespace].[Type]"
        private const string CryptographyTypeName = "ZalneZa.Common.CryptographyInternal";

        private static readonly Type _cryptographyType;
        private static ConcurrentDictionary<string, MethodInfo> _methods = new ConcurrentDictionary<string, MethodInfo>();

        /// <summary>
        /// Searches the executing assembly first and falls back to the assembly holding
        /// CommonException; if neither has the type, the field stays null and every later call
        /// throws in CallMethod.
        /// </summary>
        static CryptoTools()
        {
            // Try to find cryptography type (current assembly)...
            _cryptographyType = Assembly.GetExecutingAssembly().GetType(CryptographyTypeName);

            if (_cryptographyType == null)
            {
                // ... not found, try to find by type ...
                var assembly = typeof(CommonException).Assembly;

                if (assembly != null)
                {
                    _cryptographyType = assembly.GetType(CryptographyTypeName);
                }
            }
        }

        /// <summary>
        /// Null, empty or whitespace text is never treated as crypted; otherwise only a trailing
        /// TwoWayCryptedPostFix counts, so text ending in the password or one-way postfix returns
        /// false.
        /// </summary>
        public static bool IsCrypted(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return false;

            return text.EndsWith(TwoWayCryptedPostFix);
        }

        public static string CodePassword(string user, string plainText, bool caseSensitive, string culture)
        {
            return CallMethod("CodePassword", user, plainText, caseSensitive, culture) as string;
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

        /// <summary>
        /// Arguments are passed in the given order and must match the target's parameter list. An
        /// exception thrown by the target surfaces wrapped in TargetInvocationException, and a
        /// non-string result becomes null at the callers' as-string cast.
        /// </summary>
        private static object CallMethod(string name, params object[] parameters)
        {
            if (_cryptographyType == null)
            {
                throw new InvalidOperationException("Cryptography not available");
            }

            //  Check method cache; thread safety not vital (worst case: we get the method multiple times and keep the last found)
            MethodInfo method;

            if (!_methods.TryGetValue(name, out method))
            {
                // Public and non-public static methods are both found; if the type declares more
                // than one overload with this name, GetMethod throws AmbiguousMatchException.
                method = _cryptographyType.GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);

                if (method == null)
                {
                    throw new InvalidOperationException("Cryptography not available");
                }

                // TryAdd leaves an entry already added by another thread in place, so concurrent
                // first calls may each look the method up, but the cache keeps the first one
                // stored.
                _methods.TryAdd(name, method);
            }

            // A null target is valid here because only static methods are looked up.
            return method.Invoke(null, parameters);
        }
    }
}
