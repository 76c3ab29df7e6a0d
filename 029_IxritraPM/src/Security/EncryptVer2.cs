/*
 * Turns a string into text and back using a symmetric cipher with fixed keys and a new random IV
 * for each call. Encrypt works in this order: UTF-8 bytes, EncryptDecrypt,
 * MergeInitializationVector (which interleaves the IV into the first cipher block), Base64, and
 * then an 8-letter prefix from EncodeNumber that records the cipher type. Decrypt undoes each step
 * in reverse: DecodeNumber chooses the key and block length, ExtractInitializationVector splits
 * the IV back out, and EncryptDecrypt decrypts. The static letter lists built in the static
 * constructor are shared, read-only tables that serve both the prefix encoder and the decoder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Ixritra.PM.Security
{
	/// <summary>
	/// Encrypts and decrypts strings using symmetric encryption with a default set of
	/// keys and initialization vectors.  Combine the initialization vector to the beginning
	/// of the data and base64 encode the string.
	/// </summary>
	public class EncryptVer2
	{
		/// <summary>
		/// The numeric values 0 and 1 are what EncodeNumber writes into the prefix, so reordering
		/// the members changes how existing strings decode.
		/// </summary>
		enum EncryptionType
		{
			AES,
			TripleDES
		}
		enum EncryptMode
		{
			Encrypt,
			Decrypt
		}

		/// <summary>
		/// This is the length of the type prefix; Decrypt also uses a literal 8 for it.
		/// </summary>
		const int ENCODED_NUMBER_LENGTH = 8;

		/// <summary>
		/// The AES block size in bytes (16); the IV merged into the output has this length.
		/// </summary>
		const int AES_BLOCK_LENGTH = 128 / 8;
		static readonly byte[] AES_KEY = { 
				1,2,3,4,5,6,7,
				8,9,10,11,12,13,14,
				15,16,17,18,19,20,
				21,22,23,24,25,
				26,27,28,29,30,31,32
		 };

		/// <summary>
		/// The TripleDES block size in bytes (8), so its IV is 8 bytes.
		/// </summary>
		const int TRIPLEDES_BLOCK_LENGTH = 64 / 8;
		static readonly byte[] TRIPLEDES_KEY = { 
				1,2,3,4,5,6,7,
				8,9,10,11,12,13,14,
				15,16,17,18,19,20,
				21,22,23,24
		 };

		/// <summary>
		/// This only picks the type Encrypt uses; Decrypt always follows the prefix of the string
		/// it is given.
		/// </summary>
		static readonly EncryptionType ENCRYPTION_TYPE = EncryptionType.AES;

		/// <summary>
		/// A new instance is made on each EncodeNumber call and read by GetBitCharacter; it varies
		/// which letters appear in the prefix, not the value they carry.
		/// </summary>
		static Random _random = null;
		/// <summary>
		/// Each list holds the ASCII letter codes whose given low bit is set (On) or clear (Off).
		/// They are filled once by the static constructor and only read afterwards.
		/// </summary>
		static List<int> _bit0OnList = new List<int>();
		static List<int> _bit1OnList = new List<int>();
		static List<int> _bit2OnList = new List<int>();
		static List<int> _bit3OnList = new List<int>();
		static List<int> _bit0OffList = new List<int>();
		static List<int> _bit1OffList = new List<int>();
		static List<int> _bit2OffList = new List<int>();
		static List<int> _bit3OffList = new List<int>();

		/// <summary>
		/// Set up the lists in the static constructor.
		/// </summary>
		static EncryptVer2()
		{
			// Create the lists of characters to use for each bit position for each bit being on or off
			int offset = 32;	// Offset to find lowercase from A (uppercase)
			// A lowercase letter is its uppercase code plus 32, which leaves bits 0-3 unchanged,
			// so both cases land in the same lists. Example: 'A' is 65, binary 1000001, so 'A' and
			// 'a' go to _bit0OnList and to the bit1, bit2 and bit3 Off lists.
			for (int i = 65; i <= 90; i ++ )
			{
				// If the bit not on, then it must be off
				if ((i & 1) == 1)
				{
					_bit0OnList.Add(i);
					_bit0OnList.Add(i + offset);
				}
				else
				{
					_bit0OffList.Add(i);
					_bit0OffList.Add(i + offset);
				}

				if ((i & 2) == 2)
				{
					_bit1OnList.Add(i);
					_bit1OnList.Add(i + offset);
				}
				else
				{
					_bit1OffList.Add(i);
					_bit1OffList.Add(i + offset);
				}
				
				if ((i & 4) == 4)
				{
					_bit2OnList.Add(i);
					_bit2OnList.Add(i + offset);
				}
				else
				{
					_bit2OffList.Add(i);
					_bit2OffList.Add(i + offset);
				}
				
				if ((i & 8) == 8)
				{
					_bit3OnList.Add(i);
					_bit3OnList.Add(i + offset);
				}
				else
				{
					_bit3OffList.Add(i);
					_bit3OffList.Add(i + offset);
				}
			}

		}

		#region public static methods

		/// <summary>
		/// Encrypt a string using the default set of keys and initialization vectors.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public static string Encrypt( string unencryptedString )
		{
			// Return the incoming string if is null or empty
			if ( String.IsNullOrEmpty( unencryptedString ) )
			{
				// Null stays null and empty stays empty; Decrypt passes these back unchanged as
				// well.
				return unencryptedString;
			}

			byte[] iv;
			byte[] key;
			int blockLength;
			EncryptionType encryptionType = ENCRYPTION_TYPE;
			switch (encryptionType)
			{
				case EncryptionType.AES:
					// Only the freshly generated random IV is taken from this instance; the cipher
					// itself is created in EncryptDecrypt.
					RijndaelManaged rmEncrypt = new RijndaelManaged();
					iv = rmEncrypt.IV;
					key = AES_KEY;
					blockLength = AES_BLOCK_LENGTH;
					break;
				case EncryptionType.TripleDES:
					TripleDESCryptoServiceProvider tripleDESEncrypt = new TripleDESCryptoServiceProvider();
					iv = tripleDESEncrypt.IV;
					key = TRIPLEDES_KEY;
					blockLength = TRIPLEDES_BLOCK_LENGTH;
					break;
				default:
					throw new InvalidOperationException( 
						"The encryption type called '" + encryptionType.ToString() + "' is not supported."
						);
			}

			// Put the string into a byte array
			UTF8Encoding utf8Encode = new UTF8Encoding();
			// Example: a 5-byte string gives 16 cipher bytes with the default padding, 32 bytes
			// after the IV is merged in, 44 Base64 characters, and 52 characters once the 8-letter
			// prefix is added.
			byte[] inputData = utf8Encode.GetBytes( unencryptedString );

			// Encrypt the bytes into a memory stream
			byte[] encryptedData = EncryptDecrypt( inputData, encryptionType, key, iv, EncryptMode.Encrypt );

			// Combine the initializationVector into the data
			byte[] fullEncryptedData = MergeInitializationVector( encryptedData, iv, blockLength );

			// Convert to string first so we can lookup the length later
			String returnString = System.Convert.ToBase64String( fullEncryptedData );

			// Output the encoded encryption type as eight characters
			String encodedNumberString = EncodeNumber((int)encryptionType);

			// Add the encoded encryption type to the beginning of the string
			returnString = encodedNumberString + returnString;

			// Return the encrypted string
			return returnString;
		}
		/// <summary>
		/// Decrypt a string using the default set of keys and initialization vectors.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public static string Decrypt( string encryptedString )
		{
			// Return the incoming string if it is null or empty
			if ( String.IsNullOrEmpty( encryptedString ) )
			{
				// The null and empty cases mirror Encrypt, so these values round-trip unchanged.
				return encryptedString;
			}

			// First, get the encoded encryption type
			string encodedNumberString = encryptedString.Substring( 0, 8 );
			// The Substring above throws ArgumentOutOfRangeException for input shorter than 8
			// characters. The decoded value is cast without a range check, and values outside the
			// enum reach the default case below.
			EncryptionType encryptionType = (EncryptionType)DecodeNumber( encodedNumberString );
			// The rest of the string is the Base64 payload; FromBase64String throws
			// FormatException if it is not valid Base64.
			encryptedString = encryptedString.Substring(8);

			// Determine whether to use Rijndael or TripleDES
			byte[] key;
			int blockLength = 0;
			switch ( encryptionType )
			{
				case EncryptionType.AES:
					key = AES_KEY;
					blockLength = AES_BLOCK_LENGTH;
					break;
				case EncryptionType.TripleDES:
					key = TRIPLEDES_KEY;
					blockLength = TRIPLEDES_BLOCK_LENGTH;
					break;
				default:
					throw new InvalidOperationException( 
						"The encryption type called '" + encryptionType.ToString() + "' is not supported."
						);
			}

			// Convert the string into a byte array
			byte[] encryptedDataWithInitializationVector = System.Convert.FromBase64String( encryptedString );

			// Remove the initialization vector from the data and set up the encrypted data
			byte[] encryptedData;
			byte[] initializationVector;
			// This splits the interleaved IV back out, and throws ArgumentException when fewer
			// than two blocks of bytes are present.
			ExtractInitializationVector( encryptedDataWithInitializationVector, blockLength,
				out encryptedData, out initializationVector);


			// Decrypt the data
			byte[] decryptedData = EncryptDecrypt( encryptedData, encryptionType, key, initializationVector, EncryptMode.Decrypt );

			// Decoding must match the UTF-8 encoding used in Encrypt.
			UTF8Encoding utf8Decode = new UTF8Encoding();
			string returnString = utf8Decode.GetString( decryptedData );
			
			// Return the string
			return returnString;
		}
		#endregion

		#region Private static methods
		/// <summary>
		/// Encode a number into a string as 8 characters (A-Z, a-z) using bit fields.
		/// </summary>
		/// <param name="number"></param>
		/// <returns></returns>
		private static String EncodeNumber( int number )
		{
			// The default constructor seeds from the clock, so calls made close together may pick
			// the same letters; decoding does not depend on which letters are picked.
			_random = new Random();
			StringBuilder returnString = new StringBuilder();

			// Each output character carries one bit of number, most significant first, inside its
			// own character code at bit 3, 2, 1, 0, and then repeating. Only the low 8 bits of
			// number are encoded. Example: 1 (TripleDES) gives seven letters from Off lists and a
			// last letter such as 'A' or 'a'.
			returnString.Append( GetBitCharacter(number, 128 ) );
			returnString.Append( GetBitCharacter(number, 64 ) );
			returnString.Append( GetBitCharacter(number, 32 ) );
			returnString.Append( GetBitCharacter(number, 16 ) );

			returnString.Append( GetBitCharacter(number, 8 ) );
			returnString.Append( GetBitCharacter(number, 4 ) );
			returnString.Append( GetBitCharacter(number, 2 ) );
			returnString.Append( GetBitCharacter(number, 1 ) );

			return returnString.ToString();
		}

		/// <summary>
		/// Decode the bit fields converted into characters into a number.
		/// </summary>
		/// <param name="encodedNumberString"></param>
		/// <returns></returns>
		private static int DecodeNumber( String encodedNumberString )
		{
			// Validations...
			if ( encodedNumberString == null )
			{
				throw new ArgumentNullException( "encodedNumberString" );
			}
			if ( encodedNumberString.Length != ENCODED_NUMBER_LENGTH )
			{
				throw new ArgumentException("The encoded number string is not the correct length.", 
					"encodedNumberString");
			}

			// Convert the string as set of bit positions into an encoded number
			int number = 0;
			// This reads the layout back from EncodeNumber: characters 0-3 test bits 8, 4, 2, 1 to
			// build the high nibble, which the shift then moves up before characters 4-7 fill the
			// low nibble. Any characters pass these tests, so a string not made by EncodeNumber
			// still decodes to some value from 0 to 255.
			if ( (encodedNumberString[0] & 8) == 8 )
			{
				number |= 8;
			}
			if ( (encodedNumberString[1] & 4) == 4 )
			{
				number |= 4;
			}
			if ( (encodedNumberString[2] & 2) == 2 )
			{
				number |= 2;
			}
			if ( (encodedNumberString[3] & 1) == 1 )
			{
				number |= 1;
			}

			number <<= 4;

			if ( (encodedNumberString[4] & 8) == 8 )
			{
				number |= 8;
			}
			if ( (encodedNumberString[5] & 4) == 4 )
			{
				number |= 4;
			}
			if ( (encodedNumberString[6] & 2) == 2 )
			{
				number |= 2;
			}
			if ( (encodedNumberString[7] & 1) == 1 )
			{
				number |= 1;
			}

			return number;

		}

		/// <summary>
		/// Encrypt or decrypt a set of data using a symmetric algorithm.
		/// </summary>
		/// <param name="inputData"></param>
		/// <param name="encryptionType"></param>
		/// <param name="key"></param>
		/// <param name="initializationVector"></param>
		/// <param name="encryptMode"></param>
		/// <returns></returns>
		private static byte[] EncryptDecrypt(byte[] inputData, EncryptionType encryptionType, byte[] key, byte[] initializationVector, EncryptMode encryptMode)
		{
			// The algorithm is declared outside the try so the finally can call Clear on it,
			// whether the transform succeeds or throws.
			SymmetricAlgorithm algorithm = null;
			try
			{
				switch (encryptionType)
				{
					case EncryptionType.AES:
						// Rijndael.Create uses the default 128-bit block, which matches the
						// 16-byte IV produced in Encrypt.
						algorithm = Rijndael.Create();
						break;
					case EncryptionType.TripleDES:
						algorithm = new TripleDESCryptoServiceProvider();
						break;
					default:
						throw new InvalidOperationException(
							"The encryption type called '" + encryptionType.ToString() + "' is not supported."
							);
				}
	
				using (MemoryStream outputStream = new MemoryStream())
				{
					// The Key setter rejects sizes the algorithm does not support, and the IV must
					// match its block size, so the key arrays and block lengths must stay
					// consistent with each algorithm.
					algorithm.Key = key;
					algorithm.IV = initializationVector;
		
					ICryptoTransform encryptor;
					if (encryptMode == EncryptMode.Encrypt)
					{
						encryptor = algorithm.CreateEncryptor();
					}
					else
					{
						encryptor = algorithm.CreateDecryptor();
					}

					using (ICryptoTransform crypt = encryptor)
					{
						using (CryptoStream crStream = new CryptoStream(outputStream, 
							encryptor, CryptoStreamMode.Write))
						{
							crStream.Write(inputData, 0, inputData.Length);
							// Closing the CryptoStream flushes the final padded block into
							// outputStream, so reading the array before this would drop that
							// block. ToArray still works on the MemoryStream after it is closed.
							crStream.Close();
							byte[] outputData = outputStream.ToArray();
							return outputData;
						}
					}
				}
			}
			finally
			{
				if (algorithm != null)
				{
					algorithm.Clear();
				}
			}
		}

		/// <summary>
		/// Take the initialization vector and add it to the beginning of the encrypted data 
		/// and return the combination
		/// </summary>
		/// <param name="encryptedData">The encrypted data.</param>
		/// <param name="initializationVector">The initialization vector used to encrypt the data.</param>
		/// <returns>The encrypted data combined with the initialization vector.</returns>
		private static byte[] MergeInitializationVector(byte[] encryptedData,
			byte[] initializationVector, int encryptionKeyBlockLength)
		{
			// Validate arguments...
			if ( encryptedData == null ) 
			{
				throw new ArgumentNullException( "encryptedData" );
			}
			if ( initializationVector == null )
			{
				throw new ArgumentNullException( "initializationVector" );
			}
			// Both length checks exist because the interleave below walks exactly blockLength
			// pairs.
			if ( initializationVector.Length != encryptionKeyBlockLength )
			{
				throw new ArgumentException("Initialization vectors must be the same as the encryption key block length.");
			}
			if ( encryptedData.Length < initializationVector.Length )
			{
				throw new ArgumentException("The minimum length of a set of properly encoded bytes should be no smaller than the initialization vector.", "encryptedData");
			}

			// The layout is the first blockLength cipher bytes alternating with the IV bytes,
			// followed by the remaining cipher bytes. Example with blockLength 2, cipher C0..C3
			// and IV V0,V1: C0 V0 C1 V1 C2 C3.
			byte[] fullEncryptedData = new byte[ encryptedData.Length + initializationVector.Length ];

			// Copy over the first bytes to merge the two byte arrays
			int x;
			for( x = 0; x < encryptionKeyBlockLength; x ++ )
			{
				fullEncryptedData[ x * 2 ] = encryptedData[ x ];
				fullEncryptedData[ x * 2 + 1 ] = initializationVector[ x ];
			}

			int encryptedDataCount = encryptionKeyBlockLength * 2;
			for ( int i=encryptionKeyBlockLength; i < encryptedData.Length; i++ )
			{
				fullEncryptedData[ encryptedDataCount ] = encryptedData[ i ];
				encryptedDataCount ++;
			}

			return fullEncryptedData;
		}

		/// <summary>
		/// Extract the initialization vector from the data. 
		/// Algorithm isn't smart enough to figure out what to do when 0 bytes are encrypted.
		/// It won't decrypt them, so we don't need to send in just 0 bytes.
		/// </summary>
		/// <param name="encryptedDataWithInitializationVector">The set of encrypted data with the initialization vector at the beginning.</param>
		/// <param name="encryptionKeyBlockLength">The number of bytes that make up each block in the encryption algorithm.</param>
		/// <param name="encryptedData">Out parameter for the actual encrypted data.</param>
		/// <param name="initializationVector">Out parameter for the initialization vector.</param>
		private static void ExtractInitializationVector(byte[] encryptedDataWithInitializationVector,
			int encryptionKeyBlockLength, out byte[] encryptedData, 
			out byte[] initializationVector)
		{
			if (encryptedDataWithInitializationVector == null)
			{
				throw new ArgumentNullException("encryptedDataWithInitializationVector");
			}
			// Anything shorter than one IV plus one cipher block cannot have come from
			// MergeInitializationVector.
			if (encryptedDataWithInitializationVector.Length < (encryptionKeyBlockLength * 2))
			{
				throw new ArgumentException( "The data does not appear to be valid as it is not at" +
					" least twice the encryption key block length.");
			}
			initializationVector = new byte[ encryptionKeyBlockLength ];
			encryptedData = new byte[ encryptedDataWithInitializationVector.Length - initializationVector.Length ];

			int dataCounter = 0;
			// This undoes the interleave: within the first 2*blockLength bytes, even positions
			// hold cipher bytes and odd positions hold IV bytes.
			for( int x = 0; x < encryptionKeyBlockLength * 2; x+=2 )
			{
				encryptedData[ dataCounter ] = encryptedDataWithInitializationVector[ x ];
				initializationVector[ dataCounter ] = encryptedDataWithInitializationVector[ x + 1 ];
				dataCounter ++;
			}

			// Start where the encrypted data left off
			dataCounter = encryptionKeyBlockLength;
			// Everything after the interleaved region is the cipher tail, placed after the first
			// blockLength cipher bytes.
			for ( int i=encryptionKeyBlockLength * 2; 
				i<encryptedDataWithInitializationVector.Length; 
				i++ )
			{
				encryptedData[ dataCounter ] = encryptedDataWithInitializationVector[ i ];
				dataCounter ++;
			}
		}

		/// <summary>
		/// Get the correct character for the bit position for the version number.
		/// </summary>
		/// <param name="encryptionVersion">The version to encode.</param>
		/// <param name="bitPosition">The current bit position being encoded - One of 1,2,4,8,16,32,64,128.</param>
		/// <returns></returns>
		private static Char GetBitCharacter( int encryptionVersion, int bitPosition)
		{
			List<int> bitOnList = null;
			List<int> bitOffList = null;
			// Bit values 16-128 reuse the lists for 1-8, so each character holds its information
			// only in its own low four bits; DecodeNumber relies on this.
			switch (bitPosition)
			{
				case 1:
					bitOnList = _bit0OnList;
					bitOffList = _bit0OffList;
					break;
				case 2:
					bitOnList = _bit1OnList;
					bitOffList = _bit1OffList;
					break;
				case 4:
					bitOnList = _bit2OnList;
					bitOffList = _bit2OffList;
					break;
				case 8:
					bitOnList = _bit3OnList;
					bitOffList = _bit3OffList;
					break;
				case 16:
					bitOnList = _bit0OnList;
					bitOffList = _bit0OffList;
					break;
				case 32:
					bitOnList = _bit1OnList;
					bitOffList = _bit1OffList;
					break;
				case 64:
					bitOnList = _bit2OnList;
					bitOffList = _bit2OffList;
					break;
				case 128:
					bitOnList = _bit3OnList;
					bitOffList = _bit3OffList;
					break;

				default:
					throw new ArgumentOutOfRangeException("bitPosition", bitPosition,
						"Invalid bit position encountered.");
			}

			int i;
			Char returnChar;
			// The bit decides which list to draw from, and the letter inside that list is random,
			// so the same number encodes to many different strings.
			if ((encryptionVersion & bitPosition) == bitPosition)
			{
				i = _random.Next(bitOnList.Count);
				returnChar = (char)bitOnList[i];
			}
			else
			{
				i = _random.Next(bitOffList.Count);
				returnChar = (char)bitOffList[i];
			}
			return returnChar;
		}

		#endregion
	}
}
