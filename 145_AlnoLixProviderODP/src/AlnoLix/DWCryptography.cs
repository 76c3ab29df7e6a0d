/*
 * Forwards cryptographic calls by reflection to a type found by name, looked up first in the
 * executing assembly and then in the assembly that holds DWCoreConfiguration. Each public method
 * passes its arguments to CallMethod under the same name as itself. CallMethod resolves the static
 * method once, caches it, and invokes it. If the type or the method is missing, the call throws
 * InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace AlnoLix
{
	/// <summary>
	/// Provides the cryptographic capabilities. 
	/// </summary>
    static class DWCryptography
	{
		#region Constants

		public const string PasswordPostFix = "?pW:DwC?";

		public const string OneWayCryptedPostFix = "?oW:DwC?";

		public const string TwoWayCryptedPostFix = "?tW:DwC?";

        /// <summary>
        /// The full type name looked up by reflection; if it matches no type, cryptographyType
        /// stays null and every call fails.
        /// </summary>
        private const string CryptographyTypeName = "AlnoLix.Tools.DWCryptographyInternal";

		#endregion

		#region Fields

        private static Type cryptographyType;
        /// <summary>
        /// Cache of resolved methods keyed by name, shared by all callers and filled lazily by
        /// CallMethod.
        /// </summary>
        private static Dictionary<String, MethodInfo> methods;

		#endregion

        static DWCryptography()
        {
            methods = new Dictionary<String, MethodInfo>();
            // The static constructor never throws when the type is missing; the failure waits
            // until the first call.
            cryptographyType = Assembly.GetExecutingAssembly().GetType(CryptographyTypeName);

            if(cryptographyType == null) {
                Assembly auxAssebmly = typeof(Tools.Configuration.DWCoreConfiguration).Assembly;
                if(auxAssebmly != null) {
                    cryptographyType = auxAssebmly.GetType(CryptographyTypeName);
                }
            }
        }

        public static string CodePassword(String user, String plainText, Boolean caseSensitive, String culture)
        {
            // Arguments are passed by position, so the target must take exactly this order and
            // these types, or Invoke throws; the as cast turns a non-string result into null.
            return CallMethod("CodePassword", user, plainText, caseSensitive, culture) as String;
        }

        public static string CodeOneWay(String additionalString, String plainText)
        {
            return CallMethod("CodeOneWay", additionalString, plainText) as String;
        }

        public static string CodeTwoWay(String plainText)
        {
            return CallMethod("CodeTwoWay", plainText) as String;
        }

        public static string CodeTwoWayAsASCII(String plainText)
        {
            return CallMethod("CodeTwoWayAsASCII", plainText) as String;
        }

        public static string DecodeTwoWay(String encryptedString)
        {
            return CallMethod("DecodeTwoWay", encryptedString) as String;
        }

        public static string DecodeTwoWayAsASCII(String encryptedString)
        {
            return CallMethod("DecodeTwoWayAsASCII", encryptedString) as string;
        }

        public static string Encrypt(String plainString)
        {
            return CallMethod("Encrypt", plainString) as string;
        }

        public static string EncryptAsASCII(String plainString)
        {
            return CallMethod("EncryptAsASCII", plainString) as string;
        }

        public static string GetMD5(String text)
        {
            return CallMethod("GetMD5", text) as string;
        }

        public static string Decrypt(String encryptedString)
        {
            return CallMethod("Decrypt", encryptedString) as string;
        }

        public static string DecryptAsASCII(String encryptedString)
        {
            return CallMethod("DecryptAsASCII", encryptedString) as string;
        }

        public static int HashStringA11(String text)
        {
            // Unlike the others this unboxes directly, so a null result or a non-int result throws
            // instead of giving null.
            return (int)CallMethod("HashStringA11", text);
        }

        public static string Hash11(String plainString)
        {
            return CallMethod("Hash11", plainString) as string;
        }

        private static object CallMethod(String name, params Object[] parameters)
        {
            if(cryptographyType == null) {
                throw new InvalidOperationException("Cryptography not available");
            }

            MethodInfo method;
            // Method lookups are cached by name; the cache is a plain Dictionary, so access to it
            // is serialized by a lock.
            lock(methods) {
                if(!methods.TryGetValue(name, out method)) {
                    // GetMethod by name alone throws AmbiguousMatchException if the target has
                    // several overloads with this name.
                    method = cryptographyType.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
                    if(method == null) {
                        throw new InvalidOperationException("Cryptography not available");
                    }
                    methods.Add(name, method);
                }
            }
            // Invoke runs outside the lock with a null target because the method is static;
            // exceptions from the target arrive wrapped in TargetInvocationException.
            return method.Invoke(null, parameters);
        }
    }
}
