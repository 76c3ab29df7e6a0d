/*
 * Turns strings into version-tagged ciphertext and back, and also offers DES helpers that
 * round-trip strings through bytes or Base64. VersionedEncrypt runs EncryptVer2 and puts an
 * eight-letter header in front that encodes the version number. VersionedDecrypt reads that header
 * back and hands the rest to the matching EncryptVer1 or EncryptVer2 decryptor. EncodeNumber turns
 * each bit of the number into a random letter whose own low bits carry it, drawing from letter
 * lists that the static constructor fills once, and DecodeNumber reads those bits back. The DES
 * helpers share the same key and IV bytes, which is what lets DecryptString reverse EncryptString.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.ComponentModel;
using System.IO;

namespace Ixritra.PM.Security
{
	public class Encrypt
	{
		/// <summary>
		/// Version number that VersionedEncrypt writes into every header; it must match a case in
		/// VersionedDecrypt's switch.
		/// </summary>
		private const int ENCRYPTION_VERSION = 2;
		/// <summary>
		/// Header width: EncodeNumber appends exactly eight letters, one per bit of the low byte,
		/// and VersionedDecrypt cuts off this many characters.
		/// </summary>
		private const int ENCODED_NUMBER_LENGTH = 8;

		/// <summary>
		/// Shared generator that EncodeNumber replaces on each call before GetBitCharacter draws
		/// from it.
		/// </summary>
		private static Random _random = null;

		/// <summary>
		/// Letters whose character code has bit 0, 1, 2 or 3 set, in both cases; the static
		/// constructor fills them.
		/// </summary>
		private static List<int> _bit0OnList = new List<int>();
		private static List<int> _bit1OnList = new List<int>();
		private static List<int> _bit2OnList = new List<int>();
		private static List<int> _bit3OnList = new List<int>();

		/// <summary>
		/// Counterparts of the On lists: letters whose code has that bit clear.
		/// </summary>
		private static List<int> _bit0OffList = new List<int>();
		private static List<int> _bit1OffList = new List<int>();
		private static List<int> _bit2OffList = new List<int>();
		private static List<int> _bit3OffList = new List<int>();

		#region Static constructor
		/// <summary>
		/// Runs once before first use, so the lists are full before GetBitCharacter picks from
		/// them.
		/// </summary>
		static Encrypt()
		{


			// Adding this offset gives the lowercase letter; it is 32, which leaves bits 0 to 3
			// alone, so each lowercase letter lands in the same lists as its capital.
			int delta = 'a' - 'A';

			// Loop through all the letters in the alphabet (both cases)
			for (int i = 'A'; i <= 'Z'; i++)
			{
				// Example: 'A' is 65, binary 1000001, so it and 'a' go to the bit 0 On list and to
				// the Off lists for bits 1 to 3.
				if ((i & 0x0001) == 0x0001)
				{
					_bit0OnList.Add(i);
					_bit0OnList.Add(i + delta);
				}
				else
				{
					_bit0OffList.Add(i);
					_bit0OffList.Add(i + delta);
				}

				if ((i & 0x0002) == 0x0002)
				{
					_bit1OnList.Add(i);
					_bit1OnList.Add(i + delta);
				}
				else
				{
					_bit1OffList.Add(i);
					_bit1OffList.Add(i + delta);
				}

				if ((i & 0x0004) == 0x0004)
				{
					_bit2OnList.Add(i);
					_bit2OnList.Add(i + delta);
				}
				else
				{
					_bit2OffList.Add(i);
					_bit2OffList.Add(i + delta);
				}

				if ((i & 0x0008) == 0x0008)
				{
					_bit3OnList.Add(i);
					_bit3OnList.Add(i + delta);
				}
				else
				{
					_bit3OffList.Add(i);
					_bit3OffList.Add(i + delta);
				}
			}
		}
		#endregion

		/// <summary>
		/// Null or empty input comes back unchanged, with no header.
		/// </summary>
		public static string VersionedEncrypt(string unencryptedString)
		{
			if (string.IsNullOrEmpty(unencryptedString))
				return unencryptedString;

			// Encrypt the string (version is the currently released version number)
			string encryptedString = EncryptVer2.Encrypt(unencryptedString);

			// Encode the version number
			string encodedVersionNumber = EncodeNumber(ENCRYPTION_VERSION);

			// Prepend the encoded version number for the encrypted string
			string versionedString = encodedVersionNumber + encryptedString;

			// The result is the eight-letter header followed by the EncryptVer2 output; the header
			// text differs between calls because its letters are picked at random.
			return (versionedString);
		}

		public static string VersionedDecrypt(string encryptedString)
		{
			// Null or empty input is returned as is; any other string shorter than eight
			// characters makes Substring throw ArgumentOutOfRangeException.
			if (string.IsNullOrEmpty(encryptedString))
				return encryptedString;

			// Split out the incoming encrypted string into its version number and encrypted string
			string encodedEncryptionVersionNumber = encryptedString.Substring(0, ENCODED_NUMBER_LENGTH);

			// Decode the version number
			int encryptionVersion = DecodeNumber(encodedEncryptionVersionNumber);

			// Get the encrypted string
			encryptedString = encryptedString.Substring(ENCODED_NUMBER_LENGTH);

			// Now that we have determined the encryption version used for the encrypted string
			// we can call the correct encryptor/decryptor to decrypt the string...
			string decryptedString = null;

			// Example: a header decoding to 2 sends the rest to EncryptVer2; any value other than
			// 1 or 2 throws.
			switch (encryptionVersion)
			{
				case 1:
					decryptedString = EncryptVer1.Decrypt(encryptedString);
					break;
				case 2:
					decryptedString = EncryptVer2.Decrypt(encryptedString);
					break;
				default:
					throw new InvalidOperationException("The string was encrypted with an unknown version of " + encryptionVersion + ".");
			}

			return (decryptedString);
		}

		/// <summary>
		/// Encrypts the string into a new binary array
		/// </summary>
		/// <param name="unencryptedString">String to encrypt</param>
		/// <returns>Encrypted binary array</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static byte[] EncryptString(string unencryptedString)
		{
			// The key; cannot decrypt without it!
			byte[] byKey = { 0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 0xEF };
			// And the initialization vector
			byte[] byIV = { 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80 };

			// Create a memory stream for the encrypted data
			var ms = new MemoryStream();
			// Create the service provider with the key and initialization vector
			var DES = new DESCryptoServiceProvider();
			// Create a crypto stream to write the encrypted data to the memory stream
			var encryptor = DES.CreateEncryptor(byKey,byIV);
			// The stream is in write mode, so ciphertext collects in ms as plaintext bytes are
			// written in.
			var cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write);

			// Get the bytes of the string
			byte[] bytIn = Encoding.Unicode.GetBytes(unencryptedString);
			// Write the encrypted data out to the memory stream
			cs.Write(bytIn, 0, bytIn.Length);
			// FlushFinalBlock pads and writes the last block; without it the tail of the
			// ciphertext would be missing from ms.
			cs.FlushFinalBlock();
			// Closing the crypto stream also closes ms; MemoryStream.ToArray still returns its
			// bytes afterwards.
			cs.Close();

			ms.Flush();
			// Return the encrypted memory stream an an array
			byte[] encryptedBytes = ms.ToArray();
			ms.Close();

			// The plaintext was UTF-16 bytes, so decryption must use Encoding.Unicode to get the
			// same string back.
			return encryptedBytes;
		}
		/// <summary>
		/// Decrypts the binary array into a new string
		/// </summary>
		/// <param name="encryptedBytes">Encrypted array</param>
		/// <returns>Unencrypted string</returns>
		[EditorBrowsable(EditorBrowsableState.Never)] 
		public static string DecryptString(byte[] encryptedBytes)
		{
			// The key; cannot decrypt without it!
			byte[] byKey = { 0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 0xEF };
			// And the initialization vector
			byte[] byIV = { 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80 };

			// Create a memory stream for the encrypted data
			var ms = new MemoryStream();
			// Create the service provider with the key and initialization vector
			var DES = new DESCryptoServiceProvider();

			// Create the service provider with the key and initialization vector
			var decryptor = DES.CreateDecryptor(byKey, byIV);
			// Ciphertext is written through a decrypting stream in write mode, so the plaintext
			// collects in ms.
			var cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Write);

			// Write the encrypted data out to the memory stream
			cs.Write(encryptedBytes, 0, encryptedBytes.Length);
			// This strips the padding from the last block; input of the wrong length or with bad
			// padding makes it throw CryptographicException.
			cs.FlushFinalBlock();
			cs.Close();

			ms.Flush();

			// Return the decrypted memory stream as a string
			string decryptedString = Encoding.Unicode.GetString(ms.ToArray());
			ms.Close();

			return decryptedString;
		}

		/// <summary>
		/// Wraps EncryptString so the ciphertext can be stored as text; null or empty input is
		/// returned unchanged.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string EncryptStringToBase64String(string unencryptedString)
		{
			string retVal = unencryptedString;

			if (unencryptedString != null && unencryptedString.Length > 0)
			{
				byte[] encBytes = EncryptString(unencryptedString);
				retVal = System.Convert.ToBase64String(encBytes);
			}

			return retVal;
		}
		/// <summary>
		/// Reverses EncryptStringToBase64String; null or empty passes through, and text that is not
		/// valid Base64 makes FromBase64String throw FormatException.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string DecryptStringFromBase64String(string encryptedString)
		{
			string retVal = encryptedString;

			if (encryptedString != null && encryptedString.Length > 0)
			{
				byte[] bytesToDecipher = System.Convert.FromBase64String(encryptedString);
				retVal = DecryptString(bytesToDecipher);
			}

			return retVal;
		}

		/// <summary>
		/// Encodes the number provided into an 8 character string.
		/// </summary>
		/// <param name="number">The number to encode</param>
		/// <returns>The encoded string for the number</returns>
		private static string EncodeNumber(int number)
		{
			// A fresh generator is created for each encoded number, and GetBitCharacter then uses
			// it for all eight letters.
			_random = new Random();

			StringBuilder encodedNumber = new StringBuilder();

			// Bits are written from high to low, 0x80 first, so letter 0 carries the top bit; bits
			// above 0x80 are never encoded, so only 0 to 255 round-trip.
			encodedNumber.Append(GetBitCharacter(number, 0x00000080));
			encodedNumber.Append(GetBitCharacter(number, 0x00000040));
			encodedNumber.Append(GetBitCharacter(number, 0x00000020));
			encodedNumber.Append(GetBitCharacter(number, 0x00000010));
			encodedNumber.Append(GetBitCharacter(number, 0x00000008));
			encodedNumber.Append(GetBitCharacter(number, 0x00000004));
			encodedNumber.Append(GetBitCharacter(number, 0x00000002));
			encodedNumber.Append(GetBitCharacter(number, 0x00000001));

			return (encodedNumber.ToString());
		}

		/// <summary>
		/// Reads the low bits of the letters that GetBitCharacter chose: letters 0 to 3 give the
		/// high nibble and letters 4 to 7 the low one. Example for version 2: only letter 6 has bit
		/// 1 set, so number stays 0 through the shift and then becomes 2.
		/// </summary>
		private static int DecodeNumber(string encodedNumberString)
		{
			if (encodedNumberString == null)
				throw new ArgumentNullException("encodedNumberString");

			// The length must equal the header width, or the bit positions below would be misread.
			if (encodedNumberString.Length != ENCODED_NUMBER_LENGTH)
				throw new ArgumentException("The encoded number string is not the correct length.", "encodedNumberString");

			int number = 0x00000000;

			// Letter 0 came from a bit 3 list, so its 0x08 bit holds the number's 0x80 bit once
			// shifted.
			if ((encodedNumberString[0] & 0x08) == 0x08)
				number |= 0x00000008;
			if ((encodedNumberString[1] & 0x04) == 0x04)
				number |= 0x00000004;
			if ((encodedNumberString[2] & 0x02) == 0x02)
				number |= 0x00000002;
			if ((encodedNumberString[3] & 0x01) == 0x01)
				number |= 0x00000001;

			// Moves the high nibble into place before the last four letters are read.
			number <<= 4;

			if ((encodedNumberString[4] & 0x08) == 0x08)
				number |= 0x00000008;
			if ((encodedNumberString[5] & 0x04) == 0x04)
				number |= 0x00000004;
			if ((encodedNumberString[6] & 0x02) == 0x02)
				number |= 0x00000002;
			if ((encodedNumberString[7] & 0x01) == 0x01)
				number |= 0x00000001;

			return (number);
		}

		/// <summary>
		/// Gets the next character to be used in the encoded version number
		/// for the given encryption version and bit position.
		/// </summary>
		/// <param name="encryptionVersion">The version of the encrypted string</param>
		/// <param name="bitPosition">The bit position for which to get the character</param>
		/// <returns>The character to use in the encoded encryption version number</returns>
		private static char GetBitCharacter(int encryptionVersion, int bitPosition)
		{
			List<int> bitOnList = null;
			List<int> bitOffList = null;

			switch (bitPosition)
			{
				case 0x00000001:
					bitOnList = _bit0OnList;
					bitOffList = _bit0OffList;
					break;
				case 0x00000002:
					bitOnList = _bit1OnList;
					bitOffList = _bit1OffList;
					break;
				case 0x00000004:
					bitOnList = _bit2OnList;
					bitOffList = _bit2OffList;
					break;
				case 0x00000008:
					bitOnList = _bit3OnList;
					bitOffList = _bit3OffList;
					break;
				case 0x00000010:
					bitOnList = _bit0OnList;
					bitOffList = _bit0OffList;
					break;
				case 0x00000020:
					bitOnList = _bit1OnList;
					bitOffList = _bit1OffList;
					break;
				case 0x00000040:
					bitOnList = _bit2OnList;
					bitOffList = _bit2OffList;
					break;
				case 0x00000080:
					bitOnList = _bit3OnList;
					bitOffList = _bit3OffList;
					break;
				default:
					// Only the single bits 0x01 to 0x80 are valid; anything else throws.
					throw new ArgumentOutOfRangeException("bitPosition", bitPosition, "Invalid bit position encountered.");
			}

			char bitCharacter;

			// Example: number 2 with bitPosition 0x02 takes a random letter from the bit 1 On
			// list, such as 'B' or 'c'; every letter in that list decodes the same, so the choice
			// changes the text, not the value.
			if ((encryptionVersion & bitPosition) == bitPosition)
			{
				// Every list holds at least one letter, so Next(Count) always yields a valid
				// index.
				int index = _random.Next(bitOnList.Count);

				bitCharacter = (char)bitOnList[index];
			}
			else
			{
				int index = _random.Next(bitOffList.Count);

				bitCharacter = (char)bitOffList[index];
			}

			return (bitCharacter);
		}
	}
}
