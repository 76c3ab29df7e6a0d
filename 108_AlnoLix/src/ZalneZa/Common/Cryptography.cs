/*
 * Forwards each cryptographic operation by reflection to a type that is looked up by name once,
 * first in the executing assembly and then in the assembly holding CommonException. Each public
 * method passes its own name and arguments to CallMethod, which finds a static method of that
 * name, caches it in a concurrent dictionary and invokes it. Results are cast with as, so a result
 * that is not a string comes back as null. If the type or a method cannot be found, the call
 * throws InvalidOperationException rather than failing when the class loads.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;

#pragma warning disable 1591

namespace ZalneZa.Common
{
	internal static class Cryptography
	{
		public const string PasswordPostFix = "?pW:DwC?";
		public const string OneWayCryptedPostFix = "?oW:DwC?";
		public const string TwoWayCryptedPostFix = "?tW:DwC?";
		private const string CryptographyTypeName = "ZalneZa.Common.CryptographyInternal";
		/// <summary>
		/// Stays null when neither assembly contains the type, and CallMethod checks for that on
		/// every call.
		/// </summary>
		private static Type _cryptographyType;
		private static readonly ConcurrentDictionary<string, MethodInfo> _methods = new ConcurrentDictionary<string, MethodInfo>();
        
		static Cryptography()
		{
			_cryptographyType = Assembly.GetExecutingAssembly().GetType(CryptographyTypeName);

			if (_cryptographyType == null)
			{
				// Cryptography assembly can not be executed, lets try finding it, by asking the 'Common' assembly, by typeof().
				Assembly assembly = typeof(ZalneZa.Common.Exceptions.CommonException).Assembly;
				if (assembly != null)
				{
					_cryptographyType = assembly.GetType(CryptographyTypeName);
				}
			}
		}

		/// <summary>
		/// Only the two-way suffix counts, so text ending with the password or one-way suffix
		/// returns false, as does null or whitespace.
		/// </summary>
		public static bool IsCrypted(string text)
		{
			if (string.IsNullOrWhiteSpace(text))
			{
				return false;
			}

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
        
		private static object CallMethod(string name, params object[] parameters)
		{
			if (_cryptographyType == null)
			{
				throw new InvalidOperationException("Cryptography not available");
			}

			MethodInfo methodInfo;
			// Two concurrent callers may both miss and resolve the same method. TryAdd keeps the
			// first entry and drops the second, and both hold the same MethodInfo.
			if (!_methods.TryGetValue(name, out methodInfo))
			{
				// The lookup is by name only and accepts public and non-public static methods, so
				// the target's parameters must match the arguments passed here in count and order.
				methodInfo = _cryptographyType.GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
				if (methodInfo == null)
				{
					throw new InvalidOperationException("Cryptography not available");
				}

				_methods.TryAdd(name, methodInfo);
			}

			// The target is null because the method is static. Exceptions thrown inside the
			// invoked method arrive wrapped in TargetInvocationException.
			return methodInfo.Invoke(null, parameters);
		}
	}
}

#pragma warning restore 1591
