using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace AlnoLix.Tools
{
  /// <summary>
  /// The data encryption behind every AlnoLix.DWCryptography front, which finds this type by name
  /// and calls its static methods through reflection, looked up by name alone (so no name has an
  /// overload). Two-way: AES-256-CBC with a random IV and an HMAC-SHA256 tag, under the key that
  /// ZalneZa.Common.CryptographyInternal derives (both read the same stored data, such as the shared
  /// "Service Configurations" key), written as Base64 (7-bit ASCII, so the AsASCII names give the same form).
  /// One-way and passwords: PBKDF2 salted with the additional string or the user, as upper-case hex.
  /// The Code* results end with the marker the fronts name.
  /// </summary>
  internal static class DWCryptographyInternal
  {
    private const string PasswordPostFix = "?pW:DwC?";
    private const string OneWayCryptedPostFix = "?oW:DwC?";
    private const string TwoWayCryptedPostFix = "?tW:DwC?";

    private static readonly byte[] CipherKey = DeriveKey("cipher");
    private static readonly byte[] SignKey = DeriveKey("sign");

    private static byte[] DeriveKey(string purpose)
    {
      using (SHA256 sha = SHA256.Create())
        return sha.ComputeHash(Encoding.UTF8.GetBytes("ZalneZa.Common.CryptographyInternal/" + purpose));
    }

    #region Two way
    internal static string Encrypt(string plainString)
    {
      return Convert.ToBase64String(Protect(Encoding.UTF8.GetBytes(plainString)));
    }

    internal static string EncryptAsASCII(string plainString)
    {
      return Encrypt(plainString);
    }

    internal static string Decrypt(string encryptedString)
    {
      return Encoding.UTF8.GetString(Unprotect(Convert.FromBase64String(encryptedString)));
    }

    internal static string DecryptAsASCII(string encryptedString)
    {
      return Decrypt(encryptedString);
    }

    internal static string CodeTwoWay(string plainText)
    {
      return Encrypt(plainText) + TwoWayCryptedPostFix;
    }

    internal static string CodeTwoWayAsASCII(string plainText)
    {
      return CodeTwoWay(plainText);
    }

    internal static string DecodeTwoWay(string encryptedString)
    {
      return Decrypt(encryptedString.EndsWith(TwoWayCryptedPostFix, StringComparison.Ordinal)
        ? encryptedString.Substring(0, encryptedString.Length - TwoWayCryptedPostFix.Length)
        : encryptedString);
    }

    internal static string DecodeTwoWayAsASCII(string encryptedString)
    {
      return DecodeTwoWay(encryptedString);
    }
    #endregion

    #region One way
    /// <summary>
    /// A case-insensitive code is written in upper case, marker included, so the stored code tells
    /// whether the password was case sensitive.
    /// </summary>
    internal static string CodePassword(string user, string plainText, bool caseSensitive, string culture)
    {
      if (caseSensitive)
        return Hash(user.ToUpperInvariant(), plainText) + PasswordPostFix;

      CultureInfo cultureInfo = string.IsNullOrEmpty(culture) ? CultureInfo.InvariantCulture : CultureInfo.GetCultureInfo(culture);
      return (Hash(user.ToUpperInvariant(), plainText.ToUpper(cultureInfo)) + PasswordPostFix).ToUpperInvariant();
    }

    internal static string CodeOneWay(string additionalString, string plainText)
    {
      return Hash(additionalString, plainText) + OneWayCryptedPostFix;
    }

    internal static string GetMD5(string text)
    {
      using (MD5 md5 = MD5.Create())
        return ToHex(md5.ComputeHash(Encoding.UTF8.GetBytes(text)));
    }

    /// <summary>The first four bytes of the text's SHA-256 hash as a number.</summary>
    internal static int HashStringA11(string text)
    {
      using (SHA256 sha = SHA256.Create())
        return BitConverter.ToInt32(sha.ComputeHash(Encoding.UTF8.GetBytes(text)), 0);
    }

    /// <summary>An 11-character hash (upper-case hex) of the text.</summary>
    internal static string Hash11(string plainString)
    {
      using (SHA256 sha = SHA256.Create())
        return ToHex(sha.ComputeHash(Encoding.UTF8.GetBytes(plainString))).Substring(0, 11);
    }
    #endregion

    #region Internals
    private static string Hash(string salt, string text)
    {
      byte[] saltBytes;
      using (HMACSHA256 hmac = new HMACSHA256(SignKey))
        saltBytes = hmac.ComputeHash(Encoding.UTF8.GetBytes(salt));

      using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(text), saltBytes, 1000))
        return ToHex(pbkdf2.GetBytes(32));
    }

    private static string ToHex(byte[] bytes)
    {
      return BitConverter.ToString(bytes).Replace("-", string.Empty);
    }

    /// <summary>IV (16 bytes), cipher text, HMAC-SHA256 of both (32 bytes).</summary>
    private static byte[] Protect(byte[] plain)
    {
      using (Aes aes = Aes.Create())
      using (MemoryStream output = new MemoryStream())
      {
        aes.Key = CipherKey;
        aes.GenerateIV();
        output.Write(aes.IV, 0, aes.IV.Length);
        using (ICryptoTransform encryptor = aes.CreateEncryptor())
        {
          byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
          output.Write(cipher, 0, cipher.Length);
        }
        using (HMACSHA256 hmac = new HMACSHA256(SignKey))
        {
          byte[] tag = hmac.ComputeHash(output.ToArray());
          output.Write(tag, 0, tag.Length);
        }
        return output.ToArray();
      }
    }

    private static byte[] Unprotect(byte[] data)
    {
      const int ivLength = 16, tagLength = 32;
      if (data.Length < ivLength + tagLength + 16)
        throw new CryptographicException("The encrypted data is incomplete.");

      int bodyLength = data.Length - tagLength;
      using (HMACSHA256 hmac = new HMACSHA256(SignKey))
      {
        byte[] tag = hmac.ComputeHash(data, 0, bodyLength);
        int difference = 0;
        for (int i = 0; i < tagLength; i++)
          difference |= tag[i] ^ data[bodyLength + i];
        if (difference != 0)
          throw new CryptographicException("The encrypted data has been changed or was not written by this key.");
      }

      using (Aes aes = Aes.Create())
      {
        aes.Key = CipherKey;
        byte[] iv = new byte[ivLength];
        Buffer.BlockCopy(data, 0, iv, 0, ivLength);
        aes.IV = iv;
        using (ICryptoTransform decryptor = aes.CreateDecryptor())
          return decryptor.TransformFinalBlock(data, ivLength, bodyLength - ivLength);
      }
    }
    #endregion
  }
}
