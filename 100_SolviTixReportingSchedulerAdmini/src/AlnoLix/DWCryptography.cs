/*
 * Forwards each public crypto call, by method name and through reflection, to a static method of a
 * type found by its full name. The type is looked up first in the executing assembly and then in
 * the assembly that holds DWCoreConfiguration. The static constructor resolves the type once.
 * CallMethod resolves each method name on first use, caches the MethodInfo, and invokes it with
 * the caller's arguments in order. Every wrapper casts the result to string, except HashStringA11,
 * which unboxes an int.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AlnoLix.Tools.Configuration;

namespace AlnoLix
{
    internal static class DWCryptography
    {
        #region Constants
        public const string PasswordPostFix = "?pW:DwC?";

        public const string OneWayCryptedPostFix = "?oW:DwC?";

        public const string TwoWayCryptedPostFix = "?tW:DwC?";

        private const string CryptographyTypeName = "AlnoLix.Tools.DWCryptographyInternal";
        #endregion

        #region Static

        private static Type cryptographyType;

        /// <summary>
        /// Cache of resolved methods keyed by method name, shared by all callers and guarded by
        /// locking on the dictionary itself.
        /// </summary>
        private static Dictionary<string, MethodInfo> methods;

        /// <summary>
        /// Runs once before any member is used; if neither assembly has the type, cryptographyType
        /// stays null and every later call throws InvalidOperationException from CallMethod rather
        /// than failing here.
        /// </summary>
        static DWCryptography()
        {
            methods = new Dictionary<string, MethodInfo>();
            cryptographyType = Assembly.GetExecutingAssembly().GetType(CryptographyTypeName);

            if (cryptographyType == null)
            {
                Assembly assembly = typeof(DWCoreConfiguration).Assembly;
                if (assembly != null)
                {
                    cryptographyType = assembly.GetType(CryptographyTypeName);
                }
            }
        }
   
        #region Methods

        /// <summary>
        /// The "as String" cast yields null instead of throwing when the invoked method returns
        /// null or a non-string, and the same holds for every string wrapper below.
        /// </summary>
        public static string CodePassword
            (string user, string plainText, bool caseSensitive, string culture)
        {
            return CallMethod("CodePassword", user, plainText, caseSensitive, culture) as String;
        }

        public static string CodeOneWay(string additionalString, string plainText)
        {
            return CallMethod("CodeOneWay", additionalString, plainText) as String;
        }

        public static string CodeTwoWay(string plainText)
        {
            return CallMethod("CodeTwoWay", plainText) as String;
        }

        public static string CodeTwoWayAsASCII(string plainText)
        {
            return CallMethod("CodeTwoWayAsASCII", plainText) as String;
        }

        public static string DecodeTwoWay(string encryptedString)
        {
            return CallMethod("DecodeTwoWay", encryptedString) as String;
        }

        public static string DecodeTwoWayAsASCII(string encryptedString)
        {
            return CallMethod("DecodeTwoWayAsASCII", encryptedString ) as String;
        }

        public static string Encrypt(string plainString)
        {
            return CallMethod("Encrypt", plainString) as String;
        }

        public static string EncryptAsASCII(string plainString)
        {
            return CallMethod("EncryptAsASCII", plainString) as String;
        }

        public static string GetMD5(string text)
        {
            return CallMethod("GetMD5", text) as String;
        }

        public static string Decrypt(string encryptedString)
        {
            return CallMethod("Decrypt", encryptedString) as String;
        }

        public static string DecryptAsASCII(string encryptedString)
        {
            return CallMethod("DecryptAsASCII", encryptedString) as String;
        }

        public static int HashStringA11(string text)
        {
            // Unlike the string wrappers, this cast throws NullReferenceException if the invoked
            // method returns null and InvalidCastException if it returns anything other than an
            // int.
            return (int)CallMethod("HashStringA11", text);
        }

        public static string Hash11(string plainString)
        {
            return CallMethod("Hash11", plainString) as String;
        }

        #endregion

        /// <summary>
        /// Call method from cryptography type
        /// </summary>
        /// <param name="name"> Name of method </param>
        /// <param name="parameters"> Parameters to sent to method </param>
        /// <returns> Result of method </returns>
        /// <exception cref="InvalidOperationException">Cryptography not available</exception>
        private static object CallMethod(string name, params object[] parameters)
        {
            if (cryptographyType == null)
            {
                throw new InvalidOperationException("Cryptography not available");
            }

            MethodInfo method;
            // The lock covers only the cache lookup and insert, so two threads can't add the same
            // name twice; the Invoke below runs outside it.
            lock (methods)
            if (!methods.TryGetValue(name, out method))
            {
                // The lookup is by name only, including non-public statics, so a target type with
                // several overloads of one name makes GetMethod throw AmbiguousMatchException.
                method = cryptographyType.GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (method == null)
                {
                    throw new InvalidOperationException("Cryptography not available");
                }
                methods.Add(name, method);
            }

            // The target is null because the methods are static; the argument count and types must
            // match the target's signature or Invoke throws, and exceptions thrown by the target
            // arrive wrapped in TargetInvocationException.
            return method.Invoke(null, parameters);
        }
        #endregion
    }
}
