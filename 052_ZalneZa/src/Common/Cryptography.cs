using System;
using System.Collections.Concurrent;
using System.Reflection;

using ZalneZa.Common.Validation;
using ZalneZa.Common.Exceptions;

namespace ZalneZa.Common
{
    /// <summary>
    /// Forwards to CryptographyInternal by reflection. The type is looked up first in this
    /// assembly, then in the assembly that defines CommonException.
    /// </summary>
    internal static class Cryptography
    {
        /// <summary>
        /// Post fix that indicates a clear password
        /// </summary>
        public const string PasswordPostFix = @"?pW:DwC?";
        /// <summary>
        /// Post fix that indicates an one way encrypted password
        /// </summary>
        public const string OneWayCryptedPostFix = @"?oW:DwC?";
        /// <summary>
        /// Post fix that indicates an two way encrypted password
        /// </summary>
        public const string TwoWayCryptedPostFix = @"?tW:DwC?";

        private const string CryptographyTypeName = "ZalneZa.Common.CryptographyInternal";

        private static Type _cryptographyType;
        private static ConcurrentDictionary<string, MethodInfo> _methods;


        static Cryptography()
        {
            _methods = new ConcurrentDictionary<string, MethodInfo>();

            // When neither assembly has the type, construction still succeeds; every call then
            // throws "Cryptography not available".
            _cryptographyType = Assembly.GetExecutingAssembly().GetType(CryptographyTypeName);
            if (_cryptographyType == null)
            {
                var assembly = typeof(CommonException).Assembly;
                if (assembly != null)
                {
                    _cryptographyType = assembly.GetType(CryptographyTypeName);
                }
            }
        }


        #region Methods

        /// <summary>
        /// Check is given text is cryptographed
        /// </summary>
        /// <param name="text">Text to check</param>
        /// <returns>Value that indicates if text is cryptographed</returns>
        public static bool IsCrypted(String text)
        {
            return String.IsNullOrWhiteSpace(text) == false && text.EndsWith(TwoWayCryptedPostFix);
        }

        /// <summary>
        /// Generates a code based on login name and password
        /// </summary>
        /// <param name="user">User that requests the password</param>
        /// <param name="plainText">Code of the day</param>
        /// <param name="caseSensitive">Value ehich indicates if uppercase and lowercase letters are different from eachother</param>
        /// <param name="culture">Culture to use in translation to uppercase and lowercase letters</param>
        /// <returns>Cryptographed text</returns>
        public static string CodePassword(string user, string plainText, bool caseSensitive, string culture = null)
        {
            ArgumentValidator.IsNotNull("user", user);
            ArgumentValidator.IsNotNull("plainText", plainText);

            return CallMethod("CodePassword", new object[] { user, plainText, caseSensitive, culture }) as string;
        }

        /// <summary>
        /// Codes a plaintext with a one way algorithmen
        /// </summary>
        /// <param name="additionalstring">Additional string</param>
        /// <param name="plainText">Plaintext to code</param>
        /// <returns>Cryptographed text</returns>
        public static string CodeOneWay(string additionalstring, string plainText)
        {
            ArgumentValidator.IsNotNullOrEmpty("additionalstring", additionalstring);
            ArgumentValidator.IsNotNullOrEmpty("plainText", plainText);

            return CallMethod("CodeOneWay", new object[] { additionalstring, plainText }) as string;
        }

        /// <summary>
        /// Codes a plaintext with a two way algorithmen
        /// </summary>
        /// <param name="plainText">Plaintext to code</param>
        /// <returns>Cryptographed text</returns>
        public static string CodeTwoWay(string plainText)
        {
            ArgumentValidator.IsNotNull("plainText", plainText);

            return CallMethod("CodeTwoWay", new object[] { plainText }) as string;
        }

        /// <summary>
        /// Codes a plaintext with a two way algorithmen in which characters aret converted to ascii
        /// </summary>
        /// <param name="plainText">Plaintext to code</param>
        /// <returns>Cryptographed text</returns>
        public static string CodeTwoWayAsAscii(string plainText)
        {
            ArgumentValidator.IsNotNull("plainText", plainText);

            return CallMethod("CodeTwoWayAsAscii", new object[] { plainText }) as string;
        }

        /// <summary>
        /// Decodes a cryptographed text
        /// </summary>
        /// <param name="encryptedstring">Cryptographed text</param>
        /// <returns>Plaintext</returns>
        public static string DecodeTwoWay(string encryptedstring)
        {
            ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

            return CallMethod("DecodeTwoWay", new object[] { encryptedstring }) as string;
        }

        /// <summary>
        /// Decodes a cryptographed text in which characters are converted from ascii
        /// </summary>
        /// <param name="encryptedstring">Cryptographed text</param>
        /// <returns>Plaintext</returns>
        public static string DecodeTwoWayAsAscii(string encryptedstring)
        {
            ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

            return CallMethod("DecodeTwoWayAsAscii", new object[] { encryptedstring }) as string;
        }

        /// <summary>
        /// Encrpyts a text
        /// </summary>
        /// <param name="plainstring">Plaintext</param>
        /// <returns>Cryptographed text</returns>
        public static string Encrypt(string plainstring)
        {
            ArgumentValidator.IsNotNull("plainstring", plainstring);

            return CallMethod("Encrypt", new object[] { plainstring }) as string;
        }

        /// <summary>
        /// Encrpyts a text
        /// </summary>
        /// <param name="ticket">Plaintext converted to byte array as UTF8</param>
        /// <returns>Cryptographed text</returns>
        public static string EncryptTicket(byte[] ticket)
        {
            ArgumentValidator.IsNotNull("ticket", ticket);

            return CallMethod("EncryptTicket", new object[] { ticket }) as string;
        }

        /// <summary>
        /// Encrpyts a text
        /// </summary>
        /// <param name="input">Plaintext converted to byte array as UTF8</param>
        /// <returns>Cryptographed text</returns>
        public static byte[] EncryptCredentials(byte[] input)
        {
            ArgumentValidator.IsNotNull("input", input);

            return CallMethod("EncryptCredentials", new object[] { input }) as byte[];
        }

        /// <summary>
        /// Encrpyts a text in which characters are converted to ascii
        /// </summary>
        /// <param name="plainstring">Plaintext</param>
        /// <returns>Cryptographed text</returns>
        public static string EncryptAsAscii(string plainstring)
        {
            ArgumentValidator.IsNotNull("plainstring", plainstring);

            return CallMethod("EncryptAsAscii", new object[] { plainstring }) as string;
        }

        /// <summary>
        /// Decrypts a cryptogrpahed text
        /// </summary>
        /// <param name="encryptedstring">Cryptographed text</param>
        /// <returns>Plaintext</returns>
        public static string Decrypt(string encryptedstring)
        {
            ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

            return CallMethod("Decrypt", new object[] { encryptedstring }) as string;
        }

        /// <summary>
        /// Decrypts a cryptogrpahed text
        /// </summary>
        /// <param name="ticket">Cryptographed text</param>
        /// <returns>Plaintext converted to byte array as UTF8</returns>
        internal static byte[] DecryptTicket(string ticket)
        {
            ArgumentValidator.IsNotNull("ticket", ticket);

            return CallMethod("DecryptTicket", new object[] { ticket }) as byte[];
        }

        /// <summary>
        /// Decrypts a cryptogrpahed text
        /// </summary>
        /// <param name="input">Cryptographed text</param>
        /// <returns>Plaintext converted to byte array as UTF8</returns>
        internal static byte[] DecryptCredentials(byte[] input)
        {
            ArgumentValidator.IsNotNull("input", input);

            return CallMethod("DecryptCredentials", new object[] { input }) as byte[];
        }

        /// <summary>
        /// Decrypts a cryptogrpahed text in which characters are converted from ascii
        /// </summary>
        /// <param name="encryptedstring">Cryptographed text</param>
        /// <returns>Plaintext</returns>
        public static string DecryptAsAscii(string encryptedstring)
        {
            ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

            return CallMethod("DecryptAsAscii", new object[] { encryptedstring }) as string;
        }

        /// <summary>
        /// Calculates a hashcode
        /// </summary>
        /// <param name="plainString">Text to calculate the hashcode for</param>
        /// <returns>The hashcode</returns>
        public static string Hash11(string plainString)
        {
            ArgumentValidator.IsNotNull("plainString", plainString);

            return CallMethod("Hash11", new object[] { plainString }) as string;
        }


        /// <summary>
        /// Resolves a static method by name only, public or not, and caches it. If the type has
        /// more than one method with the same name, GetMethod throws an AmbiguousMatchException.
        /// </summary>
        private static object CallMethod(string name, params object[] parameters)
        {
            if (_cryptographyType == null)
            {
                throw new InvalidOperationException("Cryptography not available");
            }

            MethodInfo methodInfo;
            // Two threads may both resolve the same name; TryAdd keeps the first, and either
            // result can be used.
            if (!_methods.TryGetValue(name, out methodInfo))
            {
                methodInfo = _cryptographyType.GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (methodInfo == null)
                {
                    throw new InvalidOperationException("Cryptography not available");
                }
                else
                {
                    _methods.TryAdd(name, methodInfo);
                }
            }

            // Exceptions thrown inside the method reach the caller wrapped in a
            // TargetInvocationException. A result of another type becomes null through the "as"
            // cast in each wrapper.
            return methodInfo.Invoke(null, parameters);
        }

        #endregion
    }
}
