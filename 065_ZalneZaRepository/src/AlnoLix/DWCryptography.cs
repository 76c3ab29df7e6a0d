/*
 * Forwards each cryptography call by name, through reflection, to a static method of a type found
 * at run time. The type is looked for first in the executing assembly and then in the assembly
 * that holds DWCoreConfiguration. The static constructor locates that type once. CallMethod looks
 * up each target method on its first use, caches the MethodInfo by name and invokes it. Each
 * public wrapper passes its arguments in order and casts the result.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Reflection;

using AlnoLix.Tools.Configuration;

#endregion

namespace AlnoLix
{
    internal static class DWCryptography
    {
        #region Constants

        public const string PasswordPostFix = "?pW:DwC?";
        public const string OneWayCryptedPostFix = "?oW:DwC?";
        public const string TwoWayCryptedPostFix = "?tW:DwC?";

        /// <summary>
        /// Looked up by full name. If neither assembly defines it, cryptographyType stays null and
        /// every call throws InvalidOperationException.
        /// </summary>
        private const string CryptographyTypeName = "AlnoLix.Tools.DWCryptographyInternal";
        
        #endregion

        #region Static Members

        /// <summary>
        /// Runs once before first use and never throws for a missing type, so that failure only
        /// shows when a wrapper is called.
        /// </summary>
        static DWCryptography()
        {
            methods = new Dictionary<string, MethodInfo>();
            cryptographyType = Assembly.GetExecutingAssembly().GetType(CryptographyTypeName);

            if (cryptographyType == null)
            {
                Assembly core = typeof(DWCoreConfiguration).Assembly;

                if (core != null)
                {
                    cryptographyType = core.GetType(CryptographyTypeName);
                }
            }
        }

        public static string CodePassword(string user, string plainText, bool caseSensitive, string culture)
        {
            // Arguments go into the params array in this order, so they must match the target's
            // parameter list. The as string cast yields null when the target returns null or a
            // non-string.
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

        public static int HashStringA11(string text)
        {
            // Unboxes the result directly, so a null or non-int return throws instead of giving a
            // default value.
            return (int)CallMethod("HashStringA11", text);
        }

        public static string Hash11(string plainString)
        {
            return CallMethod("Hash11", plainString) as string;
        }

        #endregion
        
        #region Members

        /// <summary>
        /// Looks the method up by name only, ignoring parameter types, among public and non-public
        /// statics. A missing type and a missing method both surface as InvalidOperationException.
        /// An exception raised inside the target arrives wrapped in TargetInvocationException by
        /// MethodInfo.Invoke.
        /// </summary>
        private static object CallMethod(string name, params object[] parameters)
        {
            if (cryptographyType == null)
            {
                throw new InvalidOperationException("Cryptography not available");
            }

            MethodInfo method;
            // The MethodInfo cache is a plain Dictionary, so its use is serialized by a lock.
            lock (methods)
            if (!methods.TryGetValue(name, out method))
            {
                // Only the lookup and the cache insert sit under the lock. The Invoke below runs
                // outside it, so calls into the target are not serialized.
                method = cryptographyType.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
                if (method == null)
                {
                    throw new InvalidOperationException("Cryptography not available");
                }

                // A failed lookup throws before this point, so misses are never cached and are
                // retried on the next call.
                methods.Add(name, method);
            }

            // The target is static, so the instance argument is null.
            return method.Invoke(null, parameters);
        }
        #endregion

        #region Fields

        /// <summary>
        /// Null when neither assembly defines the type, and checked on every call.
        /// </summary>
        private static Type cryptographyType;
        private static Dictionary<string, MethodInfo> methods;
        #endregion
    }
}
