using System;

namespace Ixritra.PM.Security
{
	/// <summary>
	/// Version 1 of the versioned encryption: the DES string encryption of
	/// <see cref="Encrypt"/>, as Base64 text.
	/// </summary>
	public class EncryptVer1
	{
		public static string Decrypt(string encryptedString)
		{
			return Encrypt.DecryptStringFromBase64String(encryptedString);
		}
	}
}
