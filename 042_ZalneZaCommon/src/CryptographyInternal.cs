/*
 * Holds all of the framework's two-way encryption and hashing. Protect and Unprotect are the core:
 * AES with a fresh IV, then an HMAC over the IV and cipher text, checked before any decryption.
 * The string methods wrap them with UTF-8 and Base64, the ticket methods with Base64 only, and the
 * credential methods pass the bytes straight through. One-way codes go through Hash, a PBKDF2 run
 * whose salt is an HMAC of the caller's salt string. Both keys are derived once, when the type is
 * first used.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ZalneZa.Common
{
    /// <summary>
    /// The encryption behind every internal Cryptography front, which finds this type by name and calls
    /// its static methods through reflection, looked up by name alone (so no name has an overload).
    /// Two-way: AES-256-CBC with a random IV and an HMAC-SHA256 tag, under a key fixed in this class that
    /// all builds share, written as Base64 (7-bit ASCII, so the AsAscii names give the same form).
    /// One-way and passwords: PBKDF2 salted with the additional string or the user, as upper-case hex.
    /// The Code* results end with the marker the fronts test for.
    /// </summary>
    internal static class CryptographyInternal
    {
        /// <summary>
        /// Markers appended by the Code* methods. Only DecodeTwoWay strips one back off.
        /// </summary>
        private const string PasswordPostFix = "?pW:DwC?";
        private const string OneWayCryptedPostFix = "?oW:DwC?";
        private const string TwoWayCryptedPostFix = "?tW:DwC?";

        /// <summary>
        /// A SHA-256 hash is 32 bytes, so AES runs with a 256-bit key. Different purpose strings
        /// give CipherKey and SignKey different values.
        /// </summary>
        private static readonly byte[] CipherKey = DeriveKey("cipher");
        private static readonly byte[] SignKey = DeriveKey("sign");

        private static byte[] DeriveKey(string purpose)
        {
            using (var sha = SHA256.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes("ZalneZa.Common.CryptographyInternal/" + purpose));
            }
        }

        internal static string CodePassword(string user, string plainText, bool caseSensitive, string culture)
        {
            // A case-insensitive code is written in upper case, marker included; the stored code's
            // marker thus tells whether the password was case sensitive.
            if (caseSensitive)
            {
                // The user name is upper-cased, so the salt ignores the case of the user name. The
                // password is hashed as typed.
                return Hash(user.ToUpperInvariant(), plainText) + PasswordPostFix;
            }

            // A null or empty culture means the invariant culture. An unknown culture name makes
            // GetCultureInfo throw.
            var cultureInfo = String.IsNullOrEmpty(culture) ? CultureInfo.InvariantCulture : CultureInfo.GetCultureInfo(culture);
            // The password is upper-cased with the chosen culture, so the same password can give
            // different codes under different cultures.
            return (Hash(user.ToUpperInvariant(), plainText.ToUpper(cultureInfo)) + PasswordPostFix).ToUpperInvariant();
        }

        internal static string CodeOneWay(string additionalstring, string plainText)
        {
            return Hash(additionalstring, plainText) + OneWayCryptedPostFix;
        }

        internal static string CodeTwoWay(string plainText)
        {
            return Encrypt(plainText) + TwoWayCryptedPostFix;
        }

        internal static string CodeTwoWayAsAscii(string plainText)
        {
            return CodeTwoWay(plainText);
        }

        internal static string DecodeTwoWay(string encryptedstring)
        {
            // The marker is compared ordinally. Text without it is decrypted unchanged, so plain
            // Encrypt output is accepted too.
            return Decrypt(encryptedstring.EndsWith(TwoWayCryptedPostFix, StringComparison.Ordinal)
                ? encryptedstring.Substring(0, encryptedstring.Length - TwoWayCryptedPostFix.Length)
                : encryptedstring);
        }

        internal static string DecodeTwoWayAsAscii(string encryptedstring)
        {
            return DecodeTwoWay(encryptedstring);
        }

        internal static string Encrypt(string plainstring)
        {
            // A null string makes GetBytes throw before anything is encrypted.
            return Convert.ToBase64String(Protect(Encoding.UTF8.GetBytes(plainstring)));
        }

        internal static string EncryptAsAscii(string plainstring)
        {
            return Encrypt(plainstring);
        }

        internal static string Decrypt(string encryptedstring)
        {
            // Text that is not Base64 throws a FormatException. A bad length or tag throws a
            // CryptographicException from Unprotect.
            return Encoding.UTF8.GetString(Unprotect(Convert.FromBase64String(encryptedstring)));
        }

        internal static string DecryptAsAscii(string encryptedstring)
        {
            return Decrypt(encryptedstring);
        }

        internal static string EncryptTicket(byte[] ticket)
        {
            return Convert.ToBase64String(Protect(ticket));
        }

        internal static byte[] DecryptTicket(string ticket)
        {
            return Unprotect(Convert.FromBase64String(ticket));
        }

        internal static byte[] EncryptCredentials(byte[] input)
        {
            return Protect(input);
        }

        internal static byte[] DecryptCredentials(byte[] input)
        {
            return Unprotect(input);
        }

        /// <summary>An 11-character hash (upper-case hex) of the text.</summary>
        internal static string Hash11(string plainString)
        {
            using (var sha = SHA256.Create())
            {
                // SHA-256 gives 64 hex characters; the first 11 are kept, which is 44 bits.
                return ToHex(sha.ComputeHash(Encoding.UTF8.GetBytes(plainString))).Substring(0, 11);
            }
        }

        internal static string GetMd5(string text)
        {
            using (var md5 = MD5.Create())
            {
                // An MD5 hash comes out as 32 upper-case hex characters.
                return ToHex(md5.ComputeHash(Encoding.UTF8.GetBytes(text)));
            }
        }

        private static string Hash(string salt, string text)
        {
            byte[] saltBytes;
            using (var hmac = new HMACSHA256(SignKey))
            {
                // The salt is always 32 bytes whatever the length of the salt string, so an empty
                // user name still gives a full-length salt.
                saltBytes = hmac.ComputeHash(Encoding.UTF8.GetBytes(salt));
            }

            // Runs 1000 iterations with the constructor's default PRF and takes 32 bytes, giving
            // 64 hex characters. Changing the iteration count or the length changes every stored
            // code.
            using (var pbkdf2 = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(text), saltBytes, 1000))
            {
                return ToHex(pbkdf2.GetBytes(32));
            }
        }

        private static string ToHex(byte[] bytes)
        {
            // BitConverter writes "AB-CD-..."; removing the dashes leaves upper-case hex.
            return BitConverter.ToString(bytes).Replace("-", String.Empty);
        }

        /// <summary>IV (16 bytes), cipher text, HMAC-SHA256 of both (32 bytes).</summary>
        private static byte[] Protect(byte[] plain)
        {
            using (var aes = Aes.Create())
            using (var output = new MemoryStream())
            {
                // Aes.Create defaults to CBC with PKCS7 padding. A new IV per call makes equal
                // plain texts encrypt to different bytes.
                aes.Key = CipherKey;
                aes.GenerateIV();
                output.Write(aes.IV, 0, aes.IV.Length);
                using (var encryptor = aes.CreateEncryptor())
                {
                    // Padding makes the cipher a whole number of 16-byte blocks, at least one: 5
                    // bytes become 16, and 16 bytes become 32.
                    var cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                    output.Write(cipher, 0, cipher.Length);
                }

                using (var hmac = new HMACSHA256(SignKey))
                {
                    // The tag covers the IV and the cipher written so far. For a 5-byte input the
                    // result is 16 + 16 + 32 = 64 bytes.
                    var tag = hmac.ComputeHash(output.ToArray());
                    output.Write(tag, 0, tag.Length);
                }

                return output.ToArray();
            }
        }

        private static byte[] Unprotect(byte[] data)
        {
            const int ivLength = 16, tagLength = 32;
            // 64 bytes is the shortest output Protect can give: IV, one block and tag.
            if (data.Length < ivLength + tagLength + 16)
            {
                throw new CryptographicException("The encrypted data is incomplete.");
            }

            var bodyLength = data.Length - tagLength;
            using (var hmac = new HMACSHA256(SignKey))
            {
                // Recomputes the tag over everything before the last 32 bytes, matching what
                // Protect signed.
                var tag = hmac.ComputeHash(data, 0, bodyLength);
                var difference = 0;
                for (var i = 0; i < tagLength; i++)
                {
                    // ORs every byte difference with no early exit, so the loop takes the same
                    // time wherever the first mismatch is.
                    difference |= tag[i] ^ data[bodyLength + i];
                }

                // The tag is checked before decryption, so altered data never reaches padding
                // removal.
                if (difference != 0)
                {
                    throw new CryptographicException("The encrypted data has been changed or was not written by this key.");
                }
            }

            using (var aes = Aes.Create())
            {
                aes.Key = CipherKey;
                var iv = new byte[ivLength];
                Buffer.BlockCopy(data, 0, iv, 0, ivLength);
                aes.IV = iv;
                using (var decryptor = aes.CreateDecryptor())
                {
                    // Decrypts only the bytes between the IV and the tag; the decryptor strips the
                    // padding.
                    return decryptor.TransformFinalBlock(data, ivLength, bodyLength - ivLength);
                }
            }
        }
    }
}
