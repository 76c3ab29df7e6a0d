/*
 * Static front for cryptographic operations whose code sits in another type, found by name and
 * called by reflection. The static constructor looks for ZalneZa.Common.CryptographyInternal in
 * the executing assembly, then in the assembly holding CommonException. Each public method checks
 * its arguments and calls CallMethod with its own name. The result is cast with as, so a return
 * value of another type comes back as null. SsoConfiguration stores its encrypted properties
 * through Encrypt and Decrypt.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace ZalneZa.Common
{
	internal static class Cryptography
	{
		public const string PasswordPostFix = "?pW:DwC?";

		public const string OneWayCryptedPostFix = "?oW:DwC?";

		public const string TwoWayCryptedPostFix = "?tW:DwC?";

		private const string CryptographyTypeName = "ZalneZa.Common.CryptographyInternal";

		private static Type _cryptographyType;

		private static ConcurrentDictionary<string, MethodInfo> _methods;

		/// <summary>
		/// Runs once per AppDomain. If the type is not found, _cryptographyType stays null without
		/// an error, and the failure is deferred to the first CallMethod.
		/// </summary>
		static Cryptography()
		{
			Cryptography._methods = new ConcurrentDictionary<string, MethodInfo>();
			Cryptography._cryptographyType = Assembly.GetExecutingAssembly().GetType("ZalneZa.Common.CryptographyInternal");
			if (Cryptography._cryptographyType == null)
			{
				Assembly assembly = typeof(ZalneZa.Common.Exceptions.CommonException).Assembly;
				if (assembly != null)
				{
					Cryptography._cryptographyType = assembly.GetType("ZalneZa.Common.CryptographyInternal");
				}
			}
		}

		/// <summary>
		/// Null or whitespace text gives false. The literal checked equals TwoWayCryptedPostFix,
		/// and EndsWith(string) compares using the current culture.
		/// </summary>
		public static bool IsCrypted(string text)
		{
			if (string.IsNullOrWhiteSpace(text))
			{
				return false;
			}
			return text.EndsWith("?tW:DwC?");
		}

		/// <summary>
		/// culture may be null and is passed on as is; only user and plainText must be non-null,
		/// and an empty string is allowed for both.
		/// </summary>
		public static string CodePassword(string user, string plainText, bool caseSensitive, string culture = null)
		{
			ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("user", user, null);
			ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("plainText", plainText, null);
			return Cryptography.CallMethod("CodePassword", new object[] { user, plainText, caseSensitive, culture }) as string;
		}

		/// <summary>
		/// The only method here that rejects empty strings as well as null.
		/// </summary>
		public static string CodeOneWay(string additionalstring, string plainText)
		{
			ZalneZa.Common.Validation.ArgumentValidator.IsNotNullOrEmpty("additionalstring", additionalstring, null);
			ZalneZa.Common.Validation.ArgumentValidator.IsNotNullOrEmpty("plainText", plainText, null);
			return Cryptography.CallMethod("CodeOneWay", new object[] { additionalstring, plainText }) as string;
		}

		public static string CodeTwoWay(string plainText)
		{
			ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("plainText", plainText, null);
			return Cryptography.CallMethod("CodeTwoWay", new object[] { plainText }) as string;
		}

		public static string CodeTwoWayAsAscii(string plainText)
		{
			ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("plainText", plainText, null);
			return Cryptography.CallMethod("CodeTwoWayAsAscii", new object[] { plainText }) as string;
		}

		public static string DecodeTwoWay(string encryptedstring)
		{
			ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("encryptedstring", encryptedstring, null);
			return Cryptography.CallMethod("DecodeTwoWay", new object[] { encryptedstring }) as string;
		}

		public static string DecodeTwoWayAsAscii(string encryptedstring)
		{
			ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("encryptedstring", encryptedstring, null);
			return Cryptography.CallMethod("DecodeTwoWayAsAscii", new object[] { encryptedstring }) as string;
		}

		public static string Encrypt(string plainstring)
		{
			ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("plainstring", plainstring, null);
			return Cryptography.CallMethod("Encrypt", new object[] { plainstring }) as string;
		}

		public static string EncryptTicket(byte[] ticket)
		{
			ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("ticket", ticket, null);
			return Cryptography.CallMethod("EncryptTicket", new object[] { ticket }) as string;
		}

		public static byte[] EncryptCredentials(byte[] input)
		{
			ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("input", input, null);
			return Cryptography.CallMethod("EncryptCredentials", new object[] { input }) as byte[];
		}

		public static string EncryptAsAscii(string plainstring)
		{
			ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("plainstring", plainstring, null);
			return Cryptography.CallMethod("EncryptAsAscii", new object[] { plainstring }) as string;
		}

		public static string Decrypt(string encryptedstring)
		{
			ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("encryptedstring", encryptedstring, null);
			return Cryptography.CallMethod("Decrypt", new object[] { encryptedstring }) as string;
		}

		internal static byte[] DecryptTicket(string ticket)
		{
			ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("ticket", ticket, null);
			return Cryptography.CallMethod("DecryptTicket", new object[] { ticket }) as byte[];
		}

		internal static byte[] DecryptCredentials(byte[] input)
		{
			ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("input", input, null);
			return Cryptography.CallMethod("DecryptCredentials", new object[] { input }) as byte[];
		}

		public static string DecryptAsAscii(string encryptedstring)
		{
			ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("encryptedstring", encryptedstring, null);
			return Cryptography.CallMethod("DecryptAsAscii", new object[] { encryptedstring }) as string;
		}

		public static string Hash11(string plainString)
		{
			ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("plainString", plainString, null);
			return Cryptography.CallMethod("Hash11", new object[] { plainString }) as string;
		}

		/// <summary>
		/// Looks up the named static method once, caches it and invokes it with the given
		/// arguments, which must match that method's parameters in count and type.
		/// </summary>
		private static object CallMethod(string name, params object[] parameters)
		{
			object obj;
			if (Cryptography._cryptographyType == null)
			{
				throw new InvalidOperationException("Cryptography not available");
			}
			// The cache is keyed by method name alone, so each name maps to one MethodInfo for the
			// whole process.
			if (!Cryptography._methods.TryGetValue(name, out MethodInfo value))
			{
				// The search includes non-public members, and since it is by name only, the target
				// type must have a single static method of each name.
				value = Cryptography._cryptographyType.GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
				if (value == null)
				{
                    throw new InvalidOperationException("Cryptography not available");
                }
				// Two threads may both resolve the same name; TryAdd keeps the first, and both
				// hold the same method.
				Cryptography._methods.TryAdd(name, value);
			}
			// A null target is used because the methods are static. An exception thrown inside the
			// called method arrives wrapped in TargetInvocationException.
			obj = value.Invoke(null, parameters);
			return obj;
		}
	}
}
