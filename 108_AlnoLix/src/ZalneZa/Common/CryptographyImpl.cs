using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace ZalneZa.Common
{
	/// <summary>
	/// Implementation wrapper for external Cryptography-class (DWCryptography) for compatibility with Common.
	/// </summary>
	static class CryptographyImpl {
		// Fully qualified name of type within this assembly
		private const string CryptographyTypeName = "ZalneZa.Common.CryptographyInternal";

		// Posfix added at the end of password cryptography
		public const string PasswordPostFix = "?pW:DwC?";
		// Posfix added at the end of oneway cryptography to create more unique string
		public const string OneWayCryptedPostFix = "?oW:DwC?";
		// Posfix added at the end of twoway cryptography to create more unique string
		public const string TwoWayCryptedPostFix = "?tW:DwC?";
		
		// Type of internal implementation class (if avalible)
		private static Type _cryptographyType;

		// Cache method lookups
		private static ConcurrentDictionary<string, MethodInfo> _methods = new ConcurrentDictionary<string, MethodInfo>();

		/// <summary>
		/// Static constructor finds internal implementation class for later use.
		/// </summary>
		static CryptographyImpl()
		{
			// The implementation is looked up by name in this assembly first, then in the assembly
			// that defines CommonException. When neither has it, every call to CallMethod throws.
			_cryptographyType = Assembly.GetExecutingAssembly().GetType(CryptographyTypeName);
			if (_cryptographyType == null)
			{
				// Lookup type in the assembly holding the common exceptions.
				Assembly wanted = typeof(Exceptions.CommonException).Assembly;

				if (wanted != null)
				{
					_cryptographyType = wanted.GetType(CryptographyTypeName);
				}
			}
		}

		/// <summary>
		/// Checks whether the text ends with the two-way crypted postfix.
		/// </summary>
		public static bool IsCrypted(string text)
		{
			// Null, empty and whitespace-only text is never treated as crypted.
			if (string.IsNullOrWhiteSpace(text))
			{
				return false;
			}

			// Only the two-way postfix is checked. Text carrying the password or one-way postfix
			// is reported as not crypted.
			return text.EndsWith(TwoWayCryptedPostFix);
		}

		public static string CodePassword(string user, string plainText, bool caseSensitive, string culture)
		{
			return CallMethod("CodePassword", user, plainText, caseSensitive, culture) as string;
		}

		public static string CodeOneWay(string additionalstring, string plainText)
		{
			return CallMethod("CodeOneWay", additionalstring, plainText) as string;
		}

		public static string CodeTwoWay(string plainText)
		{
			return CallMethod("CodeTwoWay", plainText) as string;
		}

		public static string CodeTwoWayAsAscii(string plainText)
		{
			return CallMethod("CodeTwoWayAsAscii", plainText) as string;
		}

		public static string DecodeTwoWay(string encryptedstring)
		{
			return CallMethod("DecodeTwoWay", encryptedstring) as string;
		}

		public static string DecodeTwoWayAsAscii(string encryptedstring)
		{
			return CallMethod("DecodeTwoWayAsAscii", encryptedstring) as string;
		}

		public static string Encrypt(string plainstring)
		{
			return CallMethod("Encrypt", plainstring) as string;
		}

		public static string EncryptAsAscii(string plainstring)
		{
			return CallMethod("EncryptAsAscii", plainstring) as string;
		}

		public static string GetMd5(string text)
		{
			return CallMethod("GetMd5", text) as string;
		}

		public static string Decrypt(string encryptedstring)
		{
			return CallMethod("Decrypt", encryptedstring) as string;
		}

		public static string DecryptAsAscii(string encryptedstring)
		{
			return CallMethod("DecryptAsAscii", encryptedstring) as string;
		}

		public static string Hash11(string plainString)
		{
			return CallMethod("Hash11", plainString) as string;
		}

		/// <summary>
		/// Lookup method name and cache Reflection.MethodInfo reference if found.
		/// </summary>
		/// <param name="name">Name of method to invoke.</param>
		/// <param name="parameters">parameters to methods</param>
		static object CallMethod(string name, params object[] parameters)
		{
			if (_cryptographyType == null)
			{
				throw new InvalidOperationException("Cryptography not available");
			}

			MethodInfo method;
			// Lookups are cached by name alone, so the implementation must not overload these
			// methods. GetMethod would also throw an AmbiguousMatchException on an overload.
			if(!_methods.TryGetValue(name, out method))
			{
				method = _cryptographyType.GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
				if (method == null)
				{
					throw new InvalidOperationException("Cryptography not available");
				}
				// When two threads race, both resolve the same method and the second TryAdd simply
				// fails.
				_methods.TryAdd(name, method);
			}
			// Arguments are passed positionally and must match the implementation's signature. Any
			// exception it throws arrives wrapped in TargetInvocationException.
			return method.Invoke(null, parameters);
		}
	}
}
