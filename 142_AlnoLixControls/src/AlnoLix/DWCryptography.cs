/*
 * Forwards every encoding, decoding and hashing request to static methods of a type named
 * AlnoLix.Tools.DWCryptographyInternal, which is found by reflection instead of being referenced
 * directly. The static constructor resolves that type once. Each public wrapper passes its own
 * name and its arguments to CallMethod, which finds the static method with the same name, caches
 * its MethodInfo and invokes it. If the type or a method cannot be found, the call throws
 * InvalidOperationException. The class also exposes three marker strings as public constants.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace AlnoLix
{
	/// <summary>
	/// Zusammenfassung für Crypto.
	/// </summary>
    internal static class DWCryptography
    {
        #region Private Members
        /// <summary>
        /// Geforderter PostFix für verschlüsselte Passwörter.
        /// </summary>
        public const string PasswordPostFix = "?pW:DwC?";

        /// <summary>
        /// Geforderter PostFix für im Einweg-Verfahren verschlüsselte Strings
        /// </summary>
        public const string OneWayCryptedPostFix = "?oW:DwC?";

        /// <summary>
        /// Geforderter PostFix für im Zweiweg-Verfahren verschlüsselte Strings
        /// </summary>
        public const string TwoWayCryptedPostFix = "?tW:DwC?";

        /// <summary>
        /// Full type name used in the reflection lookup. Every wrapper below depends on this type
        /// being found and on it having a static method with the matching name.
        /// </summary>
        private const string CryptographyTypeName = "AlnoLix.Tools.DWCryptographyInternal";

        /// <summary>
        /// The cryptography type from AlnoLix.Tools.
        /// </summary>
        private static Type cryptographyType;

        /// <summary>
        /// Cached method infos
        /// </summary>
        private static Dictionary<string, System.Reflection.MethodInfo> methods;
        #endregion

        #region static constructor
        /// <summary>
        /// Static Constructor
        /// </summary>
        static DWCryptography()
        {
            methods = new Dictionary<string, System.Reflection.MethodInfo>();
            // The executing assembly is searched first, and the assembly that contains
            // DWCoreConfiguration is tried only if that search fails. If neither has the type,
            // cryptographyType stays null, so nothing fails here and every later call throws from
            // CallMethod instead.
            cryptographyType = System.Reflection.Assembly.GetExecutingAssembly().GetType(CryptographyTypeName);
            if (cryptographyType == null)
            {
                // searching for cryptography class in AlnoLix.Tools...
                System.Reflection.Assembly assembly = typeof(Tools.Configuration.DWCoreConfiguration).Assembly;
                if (assembly != null)
                {
                    cryptographyType = assembly.GetType(CryptographyTypeName);
                }
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// The arguments are passed by position, so their order and types must match the target
        /// method's parameters, and the bool travels boxed.
        /// </summary>
        public static string CodePassword(string user, string plainText, bool caseSensitive, string culture)
        {
            return CallMethod("CodePassword", user, plainText, caseSensitive, culture) as string;
        }

        public static string CodeOneWay(string additionalString, string plainText)
        {
            return CallMethod("CodeOneWay", additionalString, plainText) as string;
        }

        public static string CodeTwoWay(string plainText)
        {
            return CallMethod("CodeTwoWay", plainText) as string;
        }

        public static string CodeTwoWayAsASCII(string plainText)
        {
            return CallMethod("CodeTwoWayAsASCII", plainText) as string;
        }

        public static string DecodeTwoWay(string encryptedString)
        {
            return CallMethod("DecodeTwoWay", encryptedString) as string;
        }

        public static string DecodeTwoWayAsASCII(string encryptedString)
        {
            return CallMethod("DecodeTwoWayAsASCII", encryptedString) as string;
        }

        public static string Encrypt(string plainString)
        {
            return CallMethod("Encrypt", plainString) as string;
        }

        public static string EncryptAsASCII(string plainString)
        {
            return CallMethod("EncryptAsASCII", plainString) as string;
        }

        public static string GetMD5(string text)
        {
            return CallMethod("GetMD5", text) as string;
        }

        public static string Decrypt(string encryptedString)
        {
            return CallMethod("Decrypt", encryptedString) as string;
        }

        public static string DecryptAsASCII(string encryptedString)
        {
            return CallMethod("DecryptAsASCII", encryptedString) as string;
        }

        /// <summary>
        /// Unlike the string wrappers, this one unboxes the result with a cast, so the target
        /// method must return an Int32.
        /// </summary>
        public static Int32 HashStringA11(String text)
        {
            return (Int32)CallMethod("HashStringA11", text);
        }

        public static string Hash11(string plainString)
        {
            return CallMethod("Hash11", plainString) as string;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Resolves the named static method of cryptographyType on first use and reuses the cached
        /// MethodInfo afterwards. For example, the first CodeTwoWay call looks up "CodeTwoWay" and
        /// stores it, and later calls skip GetMethod and go straight to Invoke.
        /// </summary>
        private static object CallMethod(string name, params object[] parameters)
        {
            if (cryptographyType == null)
            {
                throw new InvalidOperationException("Cryptography not available");
            }

            System.Reflection.MethodInfo method;
            // The lock covers only the lookup and the insertion below, so concurrent first calls
            // cannot add the same name twice. The Invoke runs outside the lock.
            lock (methods)
            if (!methods.TryGetValue(name, out method))
            {
                // Both public and non-public static methods are accepted, and they are matched by
                // name alone.
                method = cryptographyType.GetMethod(name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
                if (method == null)
                {
                    throw new InvalidOperationException("Cryptography not available");
                }
                methods.Add(name, method);
            }

            // No instance is passed because the target is static. An exception thrown inside the
            // target reaches the caller wrapped in a TargetInvocationException.
            return method.Invoke(null, parameters);
        }
        #endregion
    }
}
