/*
 * Passes encryption, decryption and hashing calls by name, through reflection, to a static type
 * named by CryptographyTypeName. The static constructor looks that type up once, first in the
 * executing assembly and then in the assembly that declares CommonException. Each public wrapper
 * checks its arguments and hands them to CallMethod. CallMethod finds the method with the same
 * name, caches it in _methods and invokes it. If the type was never found, every wrapper call
 * throws InvalidOperationException.
 */
using ZalneZa.Common.Validation;
using System;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Reflection;

namespace ZalneZa.Common
{
	/// <summary>
	///  Encrypts and decrypts the given strings.
	/// </summary>
	/// <example>
	/// string clear = "my secret string whose encrypted value is to be stored in a database";
	/// string encrypted = Cryptography.Encrypt(clear);
	/// string decrypted = Cryptography.Decrypt(encrypted);
	/// Debug.Assert(clear == decrypted);
	/// </example>    
	/// <remarks>
	/// <para>
	/// Besides Encrypt and Decrypt methods also <see cref="Hash11"/> and other methods like  <see cref="EncryptTicket"/>,
	/// <see cref="EncryptCredentials"/>, <see cref="DecryptTicket"/> and <see cref="DecryptCredentials"/> are supported.
	/// </para>
	/// </remarks>
	internal static class Cryptography
	{
		/// <summary>
		/// Of these markers, only TwoWayCryptedPostFix is tested in this class, by IsCrypted.
		/// </summary>
		public const string PasswordPostFix = "?pW:DwC?";
		public const string OneWayCryptedPostFix = "?oW:DwC?";
		public const string TwoWayCryptedPostFix = "?tW:DwC?";

		private const string CryptographyTypeName = "ZalneZa.Common.CryptographyInternal";

		/// <summary>
		/// Set only in the static constructor; it stays null when neither assembly holds the type,
		/// and CallMethod checks it on every call.
		/// </summary>
		private static readonly Type _cryptographyType;
		/// <summary>
		/// The concurrent map lets the static wrappers run on many threads; if two threads race,
		/// both resolve the same method and the first TryAdd wins.
		/// </summary>
		private static readonly ConcurrentDictionary<string, MethodInfo> _methods = new ConcurrentDictionary<string, MethodInfo>();

		static Cryptography()
		{
			_cryptographyType = Assembly.GetExecutingAssembly().GetType(CryptographyTypeName);
			if (_cryptographyType == null)
			{
				// Second lookup, in the assembly that declares CommonException, used when the
				// executing assembly does not hold the target type.
				var assembly = typeof (Exceptions.CommonException).Assembly;
				if (assembly != null)
				{
					_cryptographyType = assembly.GetType(CryptographyTypeName);
				}
			}
		}

		public static bool IsCrypted(string text)
		{
			if (string.IsNullOrWhiteSpace(text))
				return false;

			// Null, empty and whitespace text return false, as does text ending in the one-way or
			// password marker; only the two-way marker counts.
			return text.EndsWith(TwoWayCryptedPostFix);
		}

		#region Password/User specific codings
		public static string CodePassword(string user, string plainText, bool caseSensitive, string culture = null)
		{
			// Only null is rejected here, so an empty user or password passes; caseSensitive and
			// culture, which may be null, are forwarded unchanged.
			ArgumentValidator.IsNotNull("user", user);
			ArgumentValidator.IsNotNull("plainText", plainText);

			// The cast uses as, so a return of another type yields null rather than an exception;
			// every wrapper below works the same way.
			return CallMethod("CodePassword", user, plainText, caseSensitive, culture) as string;
		}
		#endregion

		#region One way encoding
		public static string CodeOneWay(string additionalstring, string plainText)
		{
			// Unlike the other wrappers, this one also rejects empty strings.
			ArgumentValidator.IsNotNullOrEmpty("additionalstring", additionalstring);
			ArgumentValidator.IsNotNullOrEmpty("plainText", plainText);

			return CallMethod("CodeOneWay", additionalstring, plainText) as string;
		}
		#endregion

		#region Two way encoding
		public static string CodeTwoWay(string plainText)
		{
			ArgumentValidator.IsNotNull("plainText", plainText);

			return CallMethod("CodeTwoWay", plainText) as string;
		}

		public static string CodeTwoWayAsAscii(string plainText)
		{
			ArgumentValidator.IsNotNull("plainText", plainText);

			return CallMethod("CodeTwoWayAsAscii", plainText) as string;
		}

		public static string DecodeTwoWay(string encryptedstring)
		{
			ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

			return CallMethod("DecodeTwoWay", encryptedstring) as string;
		}

		public static string DecodeTwoWayAsAscii(string encryptedstring)
		{
			ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

			return CallMethod("DecodeTwoWayAsAscii", encryptedstring) as string;
		}
		#endregion

		#region Legacy: Encrypt / Decrypt
		public static string Encrypt(string plainstring)
		{
			ArgumentValidator.IsNotNull("plainstring", plainstring);

			return CallMethod("Encrypt", plainstring) as string;
		}

		public static string EncryptTicket(byte[] ticket)
		{
			ArgumentValidator.IsNotNull("ticket", ticket);

			return CallMethod("EncryptTicket", ticket) as string;
		}

		public static byte[] EncryptCredentials(byte[] input)
		{
			ArgumentValidator.IsNotNull("input", input);

			return CallMethod("EncryptCredentials", input) as byte[];
		}

		public static string EncryptAsAscii(string plainstring)
		{
			ArgumentValidator.IsNotNull("plainstring", plainstring);

			return CallMethod("EncryptAsAscii", plainstring) as string;
		}

		public static string Decrypt(string encryptedstring)
		{
			ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

			return CallMethod("Decrypt", encryptedstring) as string;
		}

		internal static byte[] DecryptTicket(string ticket)
		{
			ArgumentValidator.IsNotNull("ticket", ticket);

			return CallMethod("DecryptTicket", ticket) as byte[];
		}

		internal static byte[] DecryptCredentials(byte[] input)
		{
			ArgumentValidator.IsNotNull("input", input);

			return CallMethod("DecryptCredentials", input) as byte[];
		}

		public static string DecryptAsAscii(string encryptedstring)
		{
			ArgumentValidator.IsNotNull("encryptedstring", encryptedstring);

			return CallMethod("DecryptAsAscii", encryptedstring) as string;
		}
		#endregion

		#region Hash
		public static string Hash11(string plainString)
		{
			ArgumentValidator.IsNotNull("plainString", plainString);

			return CallMethod("Hash11", plainString) as string;
		}
		#endregion

		/// <summary>
		/// Arguments go to the target in the order given. GetMethod matches by name alone, so
		/// several overloads with that name raise AmbiguousMatchException, and exceptions from the
		/// target come back wrapped in TargetInvocationException.
		/// </summary>
		private static object CallMethod(string name, params object[] parameters)
		{
			if (_cryptographyType == null)
			{
				throw new InvalidOperationException("Cryptography not available");
			}

			MethodInfo methodInfo;
			// The cache is checked first, so the reflection search runs once per name.
			if (!_methods.TryGetValue(name, out methodInfo))
			{
				methodInfo = _cryptographyType.GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

				if (methodInfo == null)
				{
					// A name the type lacks gives the same message as an absent type, and nothing
					// is cached, so the search is repeated on the next call.
					throw new InvalidOperationException("Cryptography not available");
				}

				// If another thread has already added this name, TryAdd keeps that entry, and this
				// call goes on with its own equivalent MethodInfo.
				_methods.TryAdd(name, methodInfo);
			}

			//can be null if methods returns void (_methods.GetOrAdd can't return null)
			return methodInfo.Invoke(null, parameters);
		}
	}
}
