/*
 * Forwards each public call by reflection to a static method of the same name on a type found by
 * its full name. The type is looked for first in the executing assembly, then in the assembly that
 * holds DWCoreConfiguration. It is resolved once in the static constructor, while MethodInfo
 * objects are looked up lazily and cached per name under a lock, so later calls skip the
 * reflection search. Each wrapper casts the invoked result to its return type. A missing type or
 * method makes the call throw InvalidOperationException.
 */
using System;
using System.Reflection;
using System.Collections.Generic;

namespace AlnoLix
{
    internal static class DWCryptography
    {
        /// <summary>
        /// Full type name used by the static constructor; if no loaded assembly has a type with
        /// this name, every call throws.
        /// </summary>
        private const string CryptographyTypeName = "AlnoLix.Tools.DWCryptographyInternal";

        public const string PasswordPostFix = "?pW:DwC?";
        public const string OneWayCryptedPostFix = "?oW:DwC?";
        public const string TwoWayCryptedPostFix = "?tW:DwC?";

        private static Type cryptographyType;
        private static Dictionary<string, MethodInfo> methods;

        /// <summary>
        /// Runs once before first use and leaves cryptographyType null when neither assembly
        /// contains the type, so CallMethod then throws on each call.
        /// </summary>
        static DWCryptography()
        {
            DWCryptography.methods = new Dictionary<string, MethodInfo>();
            // Aktuelle assembly checken
            DWCryptography.cryptographyType = Assembly.GetExecutingAssembly().GetType(DWCryptography.CryptographyTypeName);
            if (DWCryptography.cryptographyType == null)
            {
                // andere assembly checken
                Assembly defaultAssembly = Assembly.GetAssembly(typeof(AlnoLix.Tools.Configuration.DWCoreConfiguration));
                if (defaultAssembly != null)
                {
                    DWCryptography.cryptographyType = defaultAssembly.GetType(DWCryptography.CryptographyTypeName);
                }
            }
        }

        public static string CodePassword(string user, string plainText, bool caseSensitive, string culture)
        {
            return DWCryptography.CallMethod("CodePassword", user, plainText, caseSensitive, culture) as String;
        }

        public static string CodeOneWay(string additionalString, string plainText)
        {
            return DWCryptography.CallMethod("CodeOneWay", additionalString, plainText) as String;
        }

        public static string CodeTwoWay(string plainText)
        {
            return DWCryptography.CallMethod("CodeTwoWay", plainText) as String;
        }

        public static string CodeTwoWayAsASCII(string plainText)
        {
            return DWCryptography.CallMethod("CodeTwoWayAsASCII", plainText) as String;
        }

        public static string DecodeTwoWay(string encryptedString)
        {
            return DWCryptography.CallMethod("DecodeTwoWay", encryptedString) as String;
        }

        public static string DecodeTwoWayAsASCII(string encryptedString)
        {
            return DWCryptography.CallMethod("DecodeTwoWayAsASCII", encryptedString) as String;
        }

        public static string Encrypt(string plainString)
        {
            return DWCryptography.CallMethod("Encrypt", plainString) as String;
        }

        public static string EncryptAsASCII(string plainString)
        {
            return DWCryptography.CallMethod("EncryptAsASCII", plainString) as String;
        }

        public static string GetMD5(string text)
        {
            return DWCryptography.CallMethod("GetMD5", text) as String;
        }

        public static string Decrypt(string encryptedString)
        {
            return DWCryptography.CallMethod("Decrypt", encryptedString) as String;
        }

        public static string DecryptAsASCII(string encryptedString)
        {
            return DWCryptography.CallMethod("DecryptAsASCII", encryptedString) as String;
        }

        /// <summary>
        /// Unlike the string wrappers, this unboxes the result, so it depends on the target method
        /// returning an int.
        /// </summary>
        public static int HashStringA11(string text)
        {
            return (int)DWCryptography.CallMethod("HashStringA11", text);
        }

        public static string Hash11(string plainString)
        {
            return DWCryptography.CallMethod("Hash11", plainString) as String;
        }

        /// <summary>
        /// Arguments are passed positionally as given, so each wrapper's argument order must match
        /// the parameter order of the target method.
        /// </summary>
        private static object CallMethod(string name, params object[] parameters)
        {
            if (DWCryptography.cryptographyType == null)
            {
                throw new InvalidOperationException("Cryptography not available");
            }

            MethodInfo method;
            // The lock makes the lookup and the Add on the shared dictionary one step, so two
            // threads asking for the same name cannot both add it.
            lock (DWCryptography.methods)
            if (!DWCryptography.methods.TryGetValue(name, out method))
            {
                // Public and non-public static methods are both accepted; the first successful
                // lookup is cached and reused for every later call with that name.
                method = DWCryptography.cryptographyType.GetMethod(
                    name,
                    BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic
                    );

                if (method == null)
                {
                    throw new InvalidOperationException("Cryptography not available");
                }

                DWCryptography.methods.Add(name, method);
            }

            // The target is null because only static methods are looked up.
            return method.Invoke(null, parameters);
        }
    }
}
