using System;
using System.Reflection;
using System.Collections.Generic;

namespace AlnoLix
{
	/// <summary>
	/// Encodes and decodes strings
	/// </summary>
	/// <remarks>
	/// This class is seperated into two classes because of the masked exe!
	/// Many decompilers like reflector, show unmasked binaries! This will help
	/// to hide some of the critical logic - it is not the absolut protection.
	/// </remarks>
	static internal class DWCryptography
	{
		#region Constants
		/// <summary>
		/// Describes a string, that should be appended to passwords.
		/// </summary>
		/// <remarks>
		/// After this string arbitary characters like "&lt;y&gt;%(Sä!a!" can appear.
		/// </remarks>
		public const string PasswordPostFix = "?pW:DwC?";

		/// <summary>
		/// Describes a string, that should be appended to one way encoded strings.
		/// </summary>
		/// <remarks>
		/// After this string arbitary characters like "&lt;y&gt;%(Sä!a!" can appear.
		/// </remarks>
		public const string OneWayCryptedPostFix = "?oW:DwC?";

		/// <summary>
		/// Describes a string, that should be appended to two way encoded strings.
		/// </summary>
		/// <remarks>
		/// After this string arbitary characters like "Dy&lt;z7:ö" can appear.
		/// </remarks>
		public const string TwoWayCryptedPostFix = "?tW:DwC?";
		#endregion

		#region Members
		/// <summary>
		/// The implementing type is looked up by name at run time in this assembly, or else in the
		/// assembly holding DWCoreConfiguration.
		/// </summary>
		private const string CryptographyTypeName = "AlnoLix.Tools.DWCryptographyInternal";
		private static Type cryptographyType;
		/// <summary>
		/// Caches MethodInfo by name; its use is serialized by a lock.
		/// </summary>
		private static Dictionary<string, MethodInfo> methods;
		#endregion

		#region Instance Management
		static DWCryptography()
		{
			methods = new Dictionary<string, MethodInfo>();
			cryptographyType = Assembly.GetExecutingAssembly().GetType(CryptographyTypeName);
			// A missing type is not an error here; every later call throws
			// InvalidOperationException instead.
			if (cryptographyType == null)
			{
				Assembly assembly = typeof(Tools.Configuration.DWCoreConfiguration).Assembly;
				if (assembly != null)
					cryptographyType = assembly.GetType(CryptographyTypeName);
			}
		}
		#endregion

		#region Static Methods
		/// <summary>
		/// Codes a password namely without CRC32
		/// </summary>
		/// <param name="user">The username</param>
		/// <param name="plainText">The password</param>
		/// <param name="caseSensitive">Use lower case</param>
		/// <param name="culture">The culture hint</param>
		/// <returns>The encoded password</returns>
		public static string CodePassword(string user, string plainText, bool caseSensitive, string culture)
		{
			// Calls go by name through reflection, so the implementing type must have a static
			// method of this name whose parameters fit these arguments.
			return CallMethod("CodePassword", user, plainText, caseSensitive, culture) as string;
		}

		/// <summary>
		/// One way hash a string
		/// </summary>
		/// <param name="additionalString">This string can be for example the user name.</param>
		/// <param name="plainText">The plain text</param>
		/// <returns>The encoded text</returns>
		/// <remarks>
		/// HINT - OBSERVE: The additional string will not be hashed. It will be concatinated to the result of plainText after it has been hashed.
		/// </remarks>
		public static string CodeOneWay(string additionalString, string plainText)
		{
			return CallMethod("CodeOneWay", additionalString, plainText) as string;
		}

		/// <summary>
		/// Codes the given string rijndael encoding without a key, so the encoded text can be decoded
		/// </summary>
		/// <param name="plainText">The plain text</param>
		/// <returns>The encoded text</returns>
		public static string CodeTwoWay(string plainText)
		{
			return CallMethod("CodeTwoWay", plainText) as string;
		}

		/// <summary>
		/// Codes the given string rijndael encoding without a key, it will be converted as an ASCII string. 
		/// The encoded text can be decoded
		/// </summary>
		/// <param name="plainText">The plain text</param>
		/// <returns>The encoded text</returns>
		/// <remarks>
		/// This method must be used to assure that the encoder in the web client uses the same encoding (ASCII) as the decoder.
		///</remarks>
		public static string CodeTwoWayAsASCII(string plainText)
		{
			return CallMethod("CodeTwoWayAsASCII", plainText) as string;
		}

		/// <summary>
		/// Decodes the given string rijndael encoding without a key
		/// </summary>
		/// <param name="encryptedString">The encrypted string</param>
		/// <returns>The decoded string</returns>
		public static string DecodeTwoWay(string encryptedString)
		{
			return CallMethod("DecodeTwoWay", encryptedString) as string;
		}

		
		/// <summary>
		/// Decodes the given string rijndael encoding without a key
		/// </summary>
		/// <param name="encryptedString">The encrypted string</param>
		/// <returns>The decoded string</returns>
		public static string DecodeTwoWayAsASCII(string encryptedString)
		{
			return CallMethod("DecodeTwoWayAsASCII", encryptedString) as string;
		}

		/// <summary>
		/// Encrypts the given string using the RijndaelManaged class and turns
		/// it to a Base64 encoded string
		/// </summary>
		/// <param name="plainString">plain string</param>
		/// <returns>
		/// encrypted as Base 64
		/// </returns>
		public static string Encrypt(string plainString)
		{
			return CallMethod("Encrypt", plainString) as string;
		}

		/// <summary>
		/// Encrypts the given string using the RijndaelManaged class and turns
		/// it to a string containing the chrw() of the bytes
		/// </summary>
		/// <param name="plainString">plain string</param>
		/// <returns>
		/// encrypted as Base 64
		/// </returns>
		public static string EncryptAsASCII(string plainString)
		{
			return CallMethod("EncryptAsASCII", plainString) as string;
		}

		/// <summary>
		/// Creates a cryptogram by a given string.
		/// </summary>
		/// <param name="text">The string for cryptogram creation.</param>
		/// <returns>The cryptogram.</returns>
		public static string GetMD5(string text)
		{
			return CallMethod("GetMD5", text) as string;
		}

		
		/// <summary>
		/// Decrypts the given string using the RijndaelManaged class from
		/// a Base64 encoded string
		/// </summary>
		/// <param name="encryptedString">encrypted string</param>
		/// <returns>
		/// decctrypted string
		/// </returns>
		public static string Decrypt(string encryptedString)
		{
			return CallMethod("Decrypt", encryptedString) as string;
		}

		
		/// <summary>
		/// Decrypts the given string using the RijndaelManaged class from
		/// a string containing the chrw() of the bytes 
		/// </summary>
		/// <param name="encryptedString">encrypted string</param>
		/// <returns>
		/// decctrypted string
		/// </returns>
		public static string DecryptAsASCII(string encryptedString)
		{
			return CallMethod("DecryptAsASCII", encryptedString) as string;
		}

		/// <summary>
		/// Hashing algorithm from PAI to PAZ specifications
		/// </summary>
		/// <param name="text">plain string</param>
		/// <returns>
		/// hash value
		/// </returns>
		public static int HashStringA11(string text)
		{
			// The unboxing cast throws if the target method returns null or something other than
			// an int.
			return (int)CallMethod("HashStringA11", text);
		}

		public static string Hash11(string plainString)
		{
			return CallMethod("Hash11", plainString) as string;
		}

		#endregion

		#region Internal Methods
		/// <summary>
		/// Exceptions thrown by the target method arrive wrapped in TargetInvocationException.
		/// </summary>
		private static object CallMethod(string name, params object[] parameters)
		{
			if (cryptographyType == null)
				throw new InvalidOperationException("Cryptography not available");

			MethodInfo info;
			lock (methods)
			if (!methods.TryGetValue(name, out info))
			{
				// GetMethod throws AmbiguousMatchException if the name is overloaded.
				info = cryptographyType.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
				if (info == null)
					throw new InvalidOperationException("Cryptography not available");
				methods.Add(name, info);
			}

			return info.Invoke(null, parameters);
		}
		#endregion
	}
}
