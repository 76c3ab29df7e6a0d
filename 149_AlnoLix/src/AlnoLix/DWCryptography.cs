using System;
using System.Collections.Generic;
using System.Reflection;

using AlnoLix.Tools.Configuration;

namespace AlnoLix
{
    /// <summary>
    /// Manager class provides methods for various type of encryptions.
    /// </summary>
    public static class DWCryptography
    {
        #region constants
        /// <summary>
        /// Suffixes exposed to callers; this class does not use them itself.
        /// </summary>
        public const string PasswordPostFix = "?pW:DwC?";
        public const string OneWayCryptedPostFix = "?oW:DwC?";
        public const string TwoWayCryptedPostFix = "?tW:DwC?";
        /// <summary>
        /// The implementation is found by name through reflection. If this type is renamed or
        /// moved, every call fails with "Cryptography not available".
        /// </summary>
        private const string CryptographyTypeName = "AlnoLix.Tools.DWCryptographyInternal";
        #endregion

        #region data members
        private static Type cryptographyType;
        private static Dictionary<string, MethodInfo> methods;
        #endregion

        #region constructors
        /// <summary>
        /// Initializes the <see cref="DWCryptography"/> class.
        /// </summary>
        static DWCryptography()
        {
            // Looks in the executing assembly first, then in the assembly that holds
            // DWCoreConfiguration. A failed lookup is not thrown here; it is reported at the first
            // CallMethod, so type initialization itself does not fail.
            methods = new Dictionary<string, MethodInfo>();
            cryptographyType = Assembly.GetExecutingAssembly().GetType(CryptographyTypeName);
            if (cryptographyType == null)
            {
                Assembly asm  = typeof(DWCoreConfiguration).Assembly;
                if (asm != null)
                {
                    cryptographyType = asm.GetType(CryptographyTypeName);
                }
            }
        }
        #endregion

        #region public members
        /// <summary>
        /// Encrypts the password.
        /// </summary>
        public static string CodePassword(string user, string plainText, bool caseSensitive, string culture)
        {
            // Arguments are passed by position and must match the target's parameter order. A
            // result that is not a string comes back as null.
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
        /// <summary>
        /// Encrypts the string.
        /// </summary>
        /// <param name="plainString">The plain string.</param>
        /// <returns>Encrypted string.</returns>
        public static string Encrypt(string plainString)
        {
            return CallMethod("Encrypt", plainString) as string;
        }
        /// <summary>
        /// Encrypts the as ASCII.
        /// </summary>
        /// <param name="plainString">The plain string.</param>
        /// <returns>Encrypted string as ASCII string.</returns>
        public static string EncryptAsASCII(string plainString)
        {
            return CallMethod("EncryptAsASCII", plainString) as string;
        }
        /// <summary>
        /// Gets the MD5.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>MD5 of <paramref name="text"/></returns>
        public static string GetMD5(string text)
        {
            return CallMethod("GetMD5", text) as string;
        }
        /// <summary>
        /// Decrypts the string.
        /// </summary>
        /// <param name="encryptedString">The encrypted string.</param>
        /// <returns>Decrypted string.</returns>
        public static string Decrypt(string encryptedString)
        {
            return CallMethod("Decrypt", encryptedString) as string;
        }
        /// <summary>
        /// Decrypts the as ASCII.
        /// </summary>
        /// <param name="encryptedString">The encrypted string.</param>
        /// <returns>Decrypted string as ASCII characters.</returns>
        public static string DecryptAsASCII(string encryptedString)
        {
            return CallMethod("DecryptAsASCII", encryptedString) as string;
        }
        /// <summary>
        /// Hashes the string a11.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>Hash code.</returns>
        public static int HashStringA11(string text)
        {
            // Unboxes the result, so a null or non-int return throws instead of yielding a value.
            return (int)CallMethod("HashStringA11", text);
        }
        /// <summary>
        /// Hashes the 11.
        /// </summary>
        /// <param name="plainString">The plain string.</param>
        /// <returns>Hash string</returns>
        public static string Hash11(string plainString)
        {
            return CallMethod("Hash11", plainString) as string;
        }
        #endregion
        
        #region private members
        /// <summary>
        /// Calls the method.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns>Method execution return value</returns>
        private static object CallMethod(string name, params object[] parameters)
        {
            // Both a missing type and a missing method give the same InvalidOperationException.
            if (cryptographyType == null)
            {
                throw new InvalidOperationException("Cryptography not available");
            }
            MethodInfo method;
            // The cache is keyed by name only. GetMethod by name throws AmbiguousMatchException if
            // the target has overloads with that name.
            lock (methods)
            if (!methods.TryGetValue(name, out method))
            {
                method = cryptographyType.GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (method == null)
                {
                    throw new InvalidOperationException("Cryptography not available");
                }
                methods.Add(name, method);
            }
            // Static invoke with a null target. Exceptions raised by the target arrive wrapped in
            // TargetInvocationException.
            return method.Invoke(null, parameters);
        }
        #endregion
    }
}
