/*
 * Encrypts a text message with TripleDES into Base64 text and decrypts it back, keyed by the MD5
 * hash of a passphrase, and appends any failure to a log file in a directory the caller names.
 * Both public methods take the same path: make sure the log directory exists, strip whitespace and
 * leading or trailing null characters from both inputs, derive a 16-byte key, then run one
 * TransformFinalBlock in ECB mode with PKCS7 padding. The key depends only on the passphrase and
 * ECB uses no IV, so DecryptString reverses EncryptString whenever it gets the same passphrase
 * after the same trimming. Each call opens its own appending StreamWriter, so no state is shared
 * between calls.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace CalnoVik
{
    public class CryptoServices
    {
        /// <summary>
        /// Joined to the caller's directory by plain concatenation, so the leading backslash is the
        /// path separator: a directory "logs" gives "logs\CustomUtils_log.txt".
        /// </summary>
        private const string INSTALLERLOGFILE = "\\CustomUtils_log.txt";

        /// <summary>
        /// Encrypt string
        /// </summary>
        /// <param name="Message">String</param>
        /// <param name="Passphrase">Passphrase</param>
        /// <returns>Return encrypted string</returns>
        public String EncryptString(String Message, String Passphrase, String logFileDir)
        {
            // The directory must exist before the StreamWriter below opens the file, because
            // StreamWriter does not create missing folders.
            if (!System.IO.Directory.Exists(logFileDir))
            {
                System.IO.Directory.CreateDirectory(logFileDir);
            }
            
            // Trim removes surrounding whitespace and CleanupNulls then strips '\0' from both
            // ends, so " abc " and "abc\0" encrypt identically; a null argument throws
            // NullReferenceException at Trim, before any logging.
            Message = CleanupNulls(Message.Trim());
            Passphrase = CleanupNulls(Passphrase.Trim());

            // Stays null whenever any step inside the try below throws, because the catch only
            // logs the exception and does not rethrow it.
            byte[] results = null;
            System.Text.UTF8Encoding UTF8 = new System.Text.UTF8Encoding();

            // Opened with append set to true, so earlier log entries are kept; the writer is
            // flushed and closed when the using block ends, after any error line has been written.
            using (StreamWriter sr = new StreamWriter(logFileDir + INSTALLERLOGFILE, true))
            {
                try
                {
                    // Step 1. We hash the passphrase using MD5
                    // We use the MD5 hash generator as the result is a 128 bit byte array
                    // which is a valid length for the TripleDES encoder we use below
                    MD5CryptoServiceProvider HashProvider = new MD5CryptoServiceProvider();
                    // The same passphrase always gives the same 16 bytes, and TripleDES accepts a
                    // 16-byte key as a two-part key.
                    byte[] TDESKey = HashProvider.ComputeHash(UTF8.GetBytes(Passphrase));

                    // Step 2. Create a new TripleDESCryptoServiceProvider object
                    TripleDESCryptoServiceProvider TDESAlgorithm = new TripleDESCryptoServiceProvider();

                    // Step 3. Setup the encoder
                    TDESAlgorithm.Key = TDESKey;
                    // ECB encrypts each 8-byte block on its own, and PKCS7 always adds 1 to 8
                    // bytes of padding: a 5-byte message gives 8 bytes of ciphertext (12 Base64
                    // characters), while an 8-byte message gives 16.
                    TDESAlgorithm.Mode = CipherMode.ECB;
                    TDESAlgorithm.Padding = PaddingMode.PKCS7;

                    // Step 4. Convert the input string to a byte[]
                    byte[] DataToEncrypt = UTF8.GetBytes(Message);

                    // Step 5. Attempt to encrypt the string
                    try
                    {
                        ICryptoTransform Encryptor = TDESAlgorithm.CreateEncryptor();
                        // TransformFinalBlock handles the whole buffer in one call and adds the
                        // padding itself, so no stream is needed.
                        results = Encryptor.TransformFinalBlock(DataToEncrypt, 0, DataToEncrypt.Length);
                    }
                    finally
                    {
                        // Clear the TripleDes and Hashprovider services of any sensitive information
                        TDESAlgorithm.Clear();
                        // Runs whether or not the transform throws, so the key is cleared even on
                        // failure; the exception still reaches the outer catch and is logged.
                        HashProvider.Clear();
                    }
                }
                catch (Exception e)
                {
                    // Only the exception message is written, without its type or stack trace.
                    LogComment(sr, "Error : EncryptString() " + e.Message);
                }
            }

            // Step 6. Return the encrypted string as a base64 encoded string
            return Convert.ToBase64String(results);
        }

        /// <summary>
        /// Decrypt string
        /// </summary>
        /// <param name="Message">String</param>
        /// <param name="Passphrase">Passphrase</param>
        /// <returns>Return decrypted string</returns>
        public String DecryptString(String Message, String Passphrase, String logFileDir)
        {
            if (!System.IO.Directory.Exists(logFileDir))
            {
                System.IO.Directory.CreateDirectory(logFileDir);
            }
            
            // Trimmed the same way as in EncryptString, so Base64 text carrying stray whitespace
            // or nulls at either end still decodes.
            Message = CleanupNulls(Message.Trim());
            Passphrase = CleanupNulls(Passphrase.Trim());

            byte[] results = null;
            System.Text.UTF8Encoding UTF8 = new System.Text.UTF8Encoding();

            using (StreamWriter sr = new StreamWriter(logFileDir + INSTALLERLOGFILE, true))
            {
                try
                {
                    // Step 1. We hash the passphrase using MD5
                    // We use the MD5 hash generator as the result is a 128 bit byte array
                    // which is a valid length for the TripleDES encoder we use below
                    MD5CryptoServiceProvider HashProvider = new MD5CryptoServiceProvider();
                    byte[] TDESKey = HashProvider.ComputeHash(UTF8.GetBytes(Passphrase));

                    // Step 2. Create a new TripleDESCryptoServiceProvider object
                    TripleDESCryptoServiceProvider TDESAlgorithm = new TripleDESCryptoServiceProvider();

                    // Step 3. Setup the decoder
                    TDESAlgorithm.Key = TDESKey;
                    // Mode and padding must match EncryptString exactly; otherwise the padding
                    // check after decryption fails.
                    TDESAlgorithm.Mode = CipherMode.ECB;
                    TDESAlgorithm.Padding = PaddingMode.PKCS7;

                    // Step 4. Convert the input string to a byte[]
                    byte[] DataToDecrypt = Convert.FromBase64String(Message);

                    // Step 5. Attempt to decrypt the string
                    try
                    {
                        ICryptoTransform Decryptor = TDESAlgorithm.CreateDecryptor();
                        // With a wrong passphrase or damaged input the PKCS7 padding check usually
                        // throws CryptographicException, and malformed Base64 throws
                        // FormatException in the step above; both are logged by the catch below.
                        results = Decryptor.TransformFinalBlock(DataToDecrypt, 0, DataToDecrypt.Length);
                    }
                    finally
                    {
                        // Clear the TripleDes and Hashprovider services of any sensitive information
                        TDESAlgorithm.Clear();
                        HashProvider.Clear();
                    }
                }
                catch (Exception e)
                {
                    LogComment(sr, "Error : DecryptString() " + e.Message);
                }
            }

            // Step 6. Return the decrypted string in UTF8 format
            return UTF8.GetString(results);
        }

        /// <summary>
        /// Cleanup string if null is passed
        /// </summary>
        /// <param name="sourceString">string</param>
        /// <returns>Cleanup null string</returns>
        private string CleanupNulls(string sourceString)
        {
            // Throws on null instead of passing it through, unlike the helper of the same name in
            // IIServerUtilities; Trim('\0') strips only leading and trailing null characters, so
            // "a\0b" keeps its inner one.
            if (sourceString == null)
                throw new ArgumentNullException("sourceString");
            else
                return sourceString.Trim("\0".ToCharArray());
        }

        /// <summary>
        /// Log the comments
        /// </summary>
        /// <param name="sr">StreamWriter</param>
        /// <param name="comment">string</param>
        private void LogComment(StreamWriter sr, string comment)
        {
            // Date and time use the current culture's short formats, so the layout of log lines
            // varies between machines.
            sr.WriteLine(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " " + comment);
        }
    }
}
