/*
 * Forwards crypto calls by reflection to static methods of a type located by name at startup,
 * either in this assembly or in the one holding CommonException. Each public wrapper hands its
 * arguments and a fixed method name to CallMethod, which resolves, caches and invokes the method.
 * The wrapper then casts the result to string. If the type or a method is absent, calls throw
 * InvalidOperationException rather than failing at load.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using ZalneZa.Common.Exceptions;

namespace ZalneZa.Common
{
	internal static class CryptographyProxy
	{
		public const string PasswordPostFix = "?pW:DwC?";
		public const string OneWayCryptedPostFix = "?oW:DwC?";
		public const string TwoWayCryptedPostFix = "?tW:DwC?";

		private static Type _cryptographyType;

		/// <summary>
		/// A per-name MethodInfo cache that CallMethod fills on first use. The concurrent
		/// dictionary lets threads read and add at the same time.
		/// </summary>
		private static ConcurrentDictionary<string, MethodInfo> _methods;

		private const string CryptographyTypeName = "ZalneZa.Common.CryptographyInternal";

		/// <summary>
		/// Runs once before first use; if both lookups fail, _cryptographyType stays null and every
		/// later call fails in CallMethod.
		/// </summary>
		static CryptographyProxy()
		{
			_methods = new ConcurrentDictionary<string, MethodInfo>();
			_cryptographyType = Assembly.GetExecutingAssembly().GetType(CryptographyTypeName);
			if (_cryptographyType == null)
			{
				var testAssembly = typeof (CommonException).Assembly;
				if (testAssembly != null)
				{
					_cryptographyType = testAssembly.GetType(CryptographyTypeName);
				}
			}
		}

		/// <summary>
		/// Null, empty or whitespace text gives false; otherwise the result is true only when the
		/// text ends with the two-way suffix.
		/// </summary>
		public static bool IsCrypted(string text)
		{
			if (String.IsNullOrWhiteSpace(text))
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

		/// <summary>
		/// Lookup is by name alone, over static public and non-public members, so the target type
		/// needs exactly one method per name, and the arguments must match its parameters in count
		/// and type.
		/// </summary>
		private static object CallMethod(string name, params object[] parameters)
		{
			if (_cryptographyType == null)
			{
				throw new InvalidOperationException("Cryptography not available");
			}
			MethodInfo methodInfo;
			if (!_methods.TryGetValue(name, out methodInfo))
			{
				methodInfo = _cryptographyType.GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
				if (methodInfo == null)
				{
					throw new InvalidOperationException("Cryptography not available");
				}
				_methods.TryAdd(name, methodInfo);
			}
			// The target is null because the method is static. Exceptions thrown inside it arrive
			// wrapped in TargetInvocationException, and a non-string result becomes null through
			// the callers' as cast.
			return methodInfo.Invoke(null, parameters);
		}
	}
}
