/*
 * Forwards each cryptographic call by name, through reflection, to a static type looked up by its
 * full name, first in the executing assembly and then in the assembly holding CommonException. The
 * static constructor resolves that type once; each public method validates its arguments and
 * passes them to CallMethod, which finds the MethodInfo by name, caches it in a concurrent
 * dictionary and invokes it. If the type or a method cannot be found, calls throw
 * InvalidOperationException, while the suffix constants and IsCrypted keep working.
 */
using System;
using System.Reflection;
using System.Collections.Concurrent;

using ZalneZa.Common.Validation;

namespace ZalneZa.Common
{
	/// <summary>
	/// This class wraps the access to CryptographyInternal class.
	/// This is required as we don't want Cryptography class to part of 
	/// the source code so we make ZalneZaService.Common.Cryptography as a 
	/// link file and access the actual cryptography class via reflection without
	/// the type being linked to ZalneZaService.Common
	/// </summary>
	internal static class Cryptography
	{
        /// <summary>
        /// Of these suffixes only TwoWayCryptedPostFix is read here, by IsCrypted.
        /// </summary>
        public const string PasswordPostFix = "?pW:DwC?";
		public const string OneWayCryptedPostFix = "?oW:DwC?";
		public const string TwoWayCryptedPostFix = "?tW:DwC?";

		private const string CryptographyTypeName = "ZalneZa.Common.CryptographyInternal";

		static Cryptography()
		{
			_methods = new ConcurrentDictionary<string, MethodInfo>();

            // The executing assembly is searched first, so a copy of the type compiled into it
            // wins over the one in the CommonException assembly.
            _cryptographyType = Assembly.GetExecutingAssembly().GetType(CryptographyTypeName);

            if (_cryptographyType == null)
            {
                Assembly utilitiesAssembly = typeof(ZalneZa.Common.Exceptions.CommonException).Assembly;
                if (utilitiesAssembly != null)
                {
                    _cryptographyType = utilitiesAssembly.GetType(CryptographyTypeName);
                }
            }
		}

		public static bool IsCrypted(string text)
		{
			// Null, empty or whitespace-only text counts as not crypted; otherwise only the ending
			// is checked, so any text ending in TwoWayCryptedPostFix returns true without being
			// decoded.
			if (string.IsNullOrWhiteSpace(text))
			{
				return false;
			}

			return text.EndsWith(TwoWayCryptedPostFix);
		}


		public static string CodePassword(string user, string plainText, bool caseSensitive, string culture = null)
		{
			ArgumentValidator.IsNotNull("user", user);
			ArgumentValidator.IsNotNull("plainText", plainText);

			// The result is cast with as, so a non-string return from the target gives null rather
			// than an exception; culture may be passed on as null.
			return CallMethod(MethodOf.CodePassword, user, plainText, caseSensitive, culture) as string;
		}
		public static string CodeOneWay(string additionalstring, string plainText)
		{
			// Unlike the other wrappers, this one rejects empty strings as well as null.
			ArgumentValidator.IsNotNullOrEmpty("additionalstring", additionalstring);
			ArgumentValidator.IsNotNullOrEmpty("plainText", plainText);

			return CallMethod(MethodOf.CodeOneWay, additionalstring, plainText) as string;
		}

		public static string CodeTwoWay(string plainText)
		{
			ArgumentValidator.IsNotNull("plainText", plainText);

			return CallMethod(MethodOf.CodeTwoWay, plainText) as string;
		}
		public static string CodeTwoWayAsAscii(string plainText)
		{
			ArgumentValidator.IsNotNull("plainText", plainText);

			return CallMethod(MethodOf.CodeTwoWayAsAscii, plainText) as string;
		}

		public static string DecodeTwoWay(string encryptedstring)
		{
			ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

			return CallMethod(MethodOf.DecodeTwoWay, encryptedstring) as string;
		}
		public static string DecodeTwoWayAsAscii(string encryptedstring)
		{
			ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

			return CallMethod(MethodOf.DecodeTwoWayAsAscii, encryptedstring) as string;
		}

		public static string Encrypt(string plainstring)
		{
			ArgumentValidator.IsNotNull("plainstring", plainstring);

			return CallMethod(MethodOf.Encrypt, plainstring) as string;
		}
		
        public static string EncryptTicket(byte[] ticket)
		{
			ArgumentValidator.IsNotNull("ticket", ticket);

			return CallMethod(MethodOf.EncryptTicket, ticket) as string;
		}
        
		public static byte[] EncryptCredentials(byte[] input)
        {
            ArgumentValidator.IsNotNull("input", input);

            return CallMethod(MethodOf.EncryptCredentials, input) as byte[];
        }

		public static string EncryptAsAscii(string plainstring)
		{
			ArgumentValidator.IsNotNull("plainstring", plainstring);

			return CallMethod(MethodOf.EncryptAsAscii, plainstring) as string;
		}
		public static string Decrypt(string encryptedstring)
		{
			ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

			return CallMethod(MethodOf.Decrypt, encryptedstring) as string;
		}
		
        internal static byte[] DecryptTicket(string ticket)
		{
			ArgumentValidator.IsNotNull("ticket", ticket);

			return CallMethod(MethodOf.DecryptTicket, ticket) as byte[];
		}
		
        internal static byte[] DecryptCredentials(byte[] input)
        {
            ArgumentValidator.IsNotNull("input", input);

            return CallMethod(MethodOf.DecryptCredentials, input) as byte[];
        }

		public static string DecryptAsAscii(string encryptedstring)
		{
			ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

			return CallMethod(MethodOf.DecryptAsAscii, encryptedstring) as string;
		}
		public static string Hash11(string plainString)
		{
			ArgumentValidator.IsNotNull("plainString", plainString);

			return CallMethod(MethodOf.Hash11, plainString) as string;
		}

		/// <summary>
		/// Calls the method with the given name on the underlying <see cref="Type"/>.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="parameters"></param>
		private static object CallMethod(string name, params object[] parameters)
		{
            // Set only by the static constructor; null here means neither assembly contained the
            // type.
            if (_cryptographyType == null)
            {
                throw new InvalidOperationException("Cryptography not available");
            }

			MethodInfo method;
			// On a cache miss the method is looked up by name, public or not; parallel callers may
			// both look it up, and TryAdd keeps whichever arrives first. If the target overloads a
			// name, GetMethod throws AmbiguousMatchException.
			if (!_methods.TryGetValue(name, out method))
			{
				method = _cryptographyType.GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);

                if (method == null)
                {
                    throw new InvalidOperationException("Cryptography not available");
                }

				_methods.TryAdd(name, method);
			}

			// Static call with a null target; the arguments must match the target's signature in
			// count and type, and exceptions thrown inside arrive wrapped in
			// TargetInvocationException.
			return method.Invoke(null, parameters);
		}

		private static Type _cryptographyType;
		private static ConcurrentDictionary<string, MethodInfo> _methods;


		// This struct is just here to get a type-safe method name as string constants cannot be used in attributes
		private struct MethodOf
		{
			/// <summary>
			/// Each constant equals the name of the member it calls, so it must change together
			/// with that method on the target type.
			/// </summary>
			public const string CodeOneWay = "CodeOneWay";
			public const string CodePassword = "CodePassword";
			public const string CodeTwoWay = "CodeTwoWay";
			public const string CodeTwoWayAsAscii = "CodeTwoWayAsAscii";
			public const string DecodeTwoWay = "DecodeTwoWay";
			public const string DecodeTwoWayAsAscii = "DecodeTwoWayAsAscii";
			public const string Encrypt = "Encrypt";
			public const string EncryptTicket = "EncryptTicket";
			public const string EncryptCredentials = "EncryptCredentials";
			public const string EncryptAsAscii = "EncryptAsAscii";
			public const string Decrypt = "Decrypt";
			public const string DecryptTicket = "DecryptTicket";
			public const string DecryptCredentials = "DecryptCredentials";
			public const string DecryptAsAscii = "DecryptAsAscii";
            public const string Hash11 = "Hash11";
		}
	}
}
