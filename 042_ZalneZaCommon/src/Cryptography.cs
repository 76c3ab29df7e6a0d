using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Web.Security;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common
{
    /// <summary>
    /// Thin front for a non-public encryption type that is located by name at type initialization
    /// and called through reflection, so this assembly needs no compile-time reference to it.
    /// </summary>
    static class Cryptography
    {
        /// <summary>
        /// Marker suffixes appended to processed text; IsCrypted only ever checks the two-way one.
        /// </summary>
        public const string PasswordPostFix = "?pW:DwC?";
        public const string OneWayCryptedPostFix = "?oW:DwC?";
        public const string TwoWayCryptedPostFix = "?tW:DwC?";
        private const string CryptographyTypeName = "ZalneZa.Common.CryptographyInternal";

        private static Type _cryptographyType;
        private static ConcurrentDictionary<string, MethodInfo> _methods = new ConcurrentDictionary<string, MethodInfo>();

        static Cryptography()
        {
            // The executing assembly is searched first, then the assembly that defines
            // CommonException. If neither holds the type, the field stays null and every call
            // fails later, not here.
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

        /// <summary>
        /// Returns false for null, empty or whitespace. Otherwise it only checks whether the text
        /// ends with TwoWayCryptedPostFix, so a value carrying the password or one-way suffix
        /// counts as not crypted.
        /// </summary>
        public static bool IsCrypted(string text)
        {
            if (String.IsNullOrWhiteSpace(text))
            {
                return false;
            }

            return text.EndsWith(Cryptography.TwoWayCryptedPostFix);
        }
        /// <summary>
        /// Create an encrypted string based on the username, the password and the case-sensitivity-parameter.
        /// </summary>
        /// <param name="user">The username</param>
        /// <param name="plainText">The plain text that should be crypted.</param>
        /// <param name="caseSensitive">Should the crypted string be case sensitive.</param>
        /// <returns>The code result.</returns>
        public static string CodePassword(string user, string plainText, bool caseSensitive, string culture = null)
        {
            // Only null is rejected here, so an empty user or password is passed on. The culture
            // may be null.
            ArgumentValidator.IsNotNull("user", user);
            ArgumentValidator.IsNotNull("plainText", plainText);

            return (CallMethod("CodePassword", new object[] { user, plainText, caseSensitive, culture }) as string);
        }
        /// <summary>
        /// Create an one way encryptet string based on an additional string and the plain text.
        /// </summary>
        /// <param name="additionalstring">The additional string.</param>
        /// <param name="plainText">The plain text that should be crypted.</param>
        /// <returns>The code result.</returns>
        public static string CodeOneWay(string additionalstring, string plainText)
        {
            // Unlike the other wrappers, this one also rejects empty strings for both arguments.
            ArgumentValidator.IsNotNullOrEmpty("additionalstring", additionalstring);
            ArgumentValidator.IsNotNullOrEmpty("plainText", plainText);

            return (CallMethod("CodeOneWay", new object[] { additionalstring, plainText }) as string);
        }
        /// <summary>
        /// Create a two way encryptet string based on the plain-text.
        /// </summary>
        /// <param name="plainText">The plain text that should be crypted.</param>
        /// <returns>The code result.</returns>
        public static string CodeTwoWay(string plainText)
        {
            ArgumentValidator.IsNotNull("plainText", plainText);

            return (CallMethod("CodeTwoWay", new object[] { plainText }) as string);
        }
        /// <summary>
        /// Create a two way encryptet string based on the plain-text.
        /// </summary>
        /// <param name="plainText">The plain text that should be crypted.</param>
        /// <returns>The code result.</returns>
        public static string CodeTwoWayAsAscii(string plainText)
        {
            ArgumentValidator.IsNotNull("plainText", plainText);

            return (CallMethod("CodeTwoWayAsAscii", new object[] { plainText }) as string);
        }
        /// <summary>
        /// Decodes a two way encryptet string based on the plain-text.
        /// </summary>
        /// <param name="encryptedstring">The encrypted text that should be decrypted.</param>
        /// <returns>The decode result.</returns>
        public static string DecodeTwoWay(string encryptedstring)
        {
            ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

            return (CallMethod("DecodeTwoWay", new object[] { encryptedstring }) as string);
        }
        /// <summary>
        /// Decodes a two way encryptet string based on the plain-text.
        /// </summary>
        /// <param name="encryptedstring">The encrypted text that should be decrypted.</param>
        /// <returns>The decode result.</returns>
        public static string DecodeTwoWayAsAscii(string encryptedstring)
        {
            ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

            return (CallMethod("DecodeTwoWayAsAscii", new object[] { encryptedstring }) as string);
        }

        /// <summary>
        /// Encrypt the given string.
        /// </summary>
        /// <param name="plainstring">The string that should be encrypted.</param>
        public static string Encrypt(string plainstring)
        {

            ArgumentValidator.IsNotNull("plainstring", plainstring);
            return (CallMethod("Encrypt", new object[] { plainstring }) as string);
        }

        /// <summary>
        /// Encrypts the ticket.
        /// </summary>
        /// <param name="ticket">The ticket.</param>
        /// <returns>The encrypted ticket as string.</returns>
        public static string EncryptTicket(byte[] ticket)
        {
            ArgumentValidator.IsNotNull("ticket", ticket);
            return (CallMethod("EncryptTicket", new object[] { ticket }) as string);
        }

        public static byte[] EncryptCredentials(byte[] input)
        {
            ArgumentValidator.IsNotNull("input", input);
            return (CallMethod("EncryptCredentials", new object[] { input }) as byte[]);
        }

        /// <summary>
        /// Encrypt the given string.
        /// </summary>
        /// <param name="plainstring">The string that should be encrypted.</param>
        public static string EncryptAsAscii(string plainstring)
        {
            ArgumentValidator.IsNotNull("plainstring", plainstring);
            return (CallMethod("EncryptAsAscii", new object[] { plainstring }) as string);
        }

        /// <summary>
        /// Decrypt the given string.
        /// </summary>
        /// <param name="encryptedstring">The string than should be decrypted.</param>
        public static string Decrypt(string encryptedstring)
        {
            ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);
            return (CallMethod("Decrypt", new object[] { encryptedstring }) as string);
        }

        /// <summary>
        /// Decrypts the ticket.
        /// </summary>
        /// <param name="ticket">The encrytped ticket as string.</param>
        /// <returns>byte[] with the raw ticket</returns>
        internal static byte[] DecryptTicket(string ticket)
        {
            ArgumentValidator.IsNotNull("ticket", ticket);
            return (CallMethod("DecryptTicket", new object[] { ticket }) as byte[]);
        }


        internal static byte[] DecryptCredentials(byte[] input)
        {
            ArgumentValidator.IsNotNull("input", input);
            return (CallMethod("DecryptCredentials", new object[] { input }) as byte[]); 
        }

        /// <summary>
        /// Decrypt the given string.
        /// </summary>
        /// <param name="encryptedstring">The string than should be decrypted.</param>
        public static string DecryptAsAscii(string encryptedstring)
        {
            ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);
            return (CallMethod("DecryptAsAscii", new object[] { encryptedstring }) as string);
        }
        public static string Hash11(string plainString)
        {
            ArgumentValidator.IsNotNull("plainString", plainString);
            return (CallMethod("Hash11", new object[] { plainString }) as string);
        }

        /// <summary>
        /// Resolves a static method of the located type by name, public or not, caches it and
        /// invokes it. The result is cast with "as" by the callers, so a return of an unexpected
        /// type comes back as null rather than throwing.
        /// </summary>
        private static object CallMethod(string name, params object[] parameters)
        {
            // Both a missing type and a missing method raise the same message, so the two cases
            // look alike to callers.
            if (_cryptographyType == null)
            {
                throw new InvalidOperationException("Cryptography not available");
            }

            MethodInfo method;

            // Two threads may both miss the cache and look up the same method. TryAdd keeps the
            // first entry and drops the other, which is harmless because both hold the same
            // MethodInfo.
            if (!_methods.TryGetValue(name, out method))
            {
                // Lookup by name alone throws AmbiguousMatchException if the type has overloads
                // with that name.
                method = _cryptographyType.GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (method == null)
                {
                    throw new InvalidOperationException("Cryptography not available");
                }

                _methods.TryAdd(name, method);
            }

            // Exceptions from the target method arrive wrapped in TargetInvocationException.
            return method.Invoke(null, parameters);
        }
    }
}
