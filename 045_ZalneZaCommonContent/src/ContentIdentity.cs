/*
 * Holds a signing identity made of an identity name, an issuer, an expiry and an RSA key, and
 * moves it through two formats. Create makes a new identity with a fresh KeySize-bit key pair.
 * Save writes it to its own binary file, passing the strings and the private key through
 * Cryptography.Encrypt, and Load reads the fields back in the same order. WriteIdentity embeds
 * only the public key and an SHA-512 RSA signature of the given data at the package's start
 * offset. VerifyIdentity reads that block back and checks the signature. CheckValidity is the
 * shared gate every path calls to reject identities that are incomplete, lack a private key or
 * have expired.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Content
{
    /// <summary>Defines content identity.</summary>
    public sealed class ContentIdentity
    {
        /// <summary>The file extension of the content identity files.</summary>
        /// <remarks>The default file extension is "cid" and it is important that no dot is added to the extension.</remarks>
        public const string FileExtension = "cid";

        /// <summary>
        /// Highest file version Load accepts. With the value 1, only version 1 is read: 0 or less
        /// is rejected as an invalid header and 2 or more as too new.
        /// </summary>
        private const int FileVersion = 1;

        /// <summary>
        /// Marker written as the very first string of a saved file. Load compares it exactly before
        /// reading anything else.
        /// </summary>
        private const string Header = "ZalneZaContentIdentity";

        /// <summary>Gets the content identity.</summary>
        /// <value>The identity.</value>
        public string Identity { get; private set; }

        /// <summary>Gets who issued the content identity.</summary>
        /// <value>The issuer's name.</value>
        public string Issuer { get; private set; }

        /// <summary>Gets the validity of the content identity.</summary>
        /// <value>Until date or No expire value.</value>
        public DateTime Validity { get; private set; }

        /// <summary>
        /// Holds the key pair after Create or Load, or a public-only key after VerifyIdentity. Null
        /// marks an instance not yet filled: Load requires that, and CheckValidity rejects it.
        /// </summary>
        private RSACryptoServiceProvider _rsa = null;

        /// <summary>Creates and initializes a new instance of the ContentIdentity class.</summary>
        /// <param name="identity">Identity string.</param>
        /// <param name="issuer">Who issued the content identity.</param>
        /// <returns>An instance of the ContentIdentity class.</returns>
        public static ContentIdentity Create(string identity, string issuer)
        {
            // DateTime.MaxValue is never earlier than the current UTC time, so this identity never
            // fails the expiry test in CheckValidity.
            return Create(identity, issuer, DateTime.MaxValue);
        }

        /// <summary>Creates and initializes a new instance of the ContentIdentity class.</summary>
        /// <param name="identity">Identity string.</param>
        /// <param name="issuer">Who issued the content identity.</param>
        /// <param name="validUntil">Validity date.</param>
        /// <returns>An instance of the ContentIdentity class.</returns>
        public static ContentIdentity Create(string identity, string issuer, DateTime validUntil)
        {
            ArgumentValidator.IsNotNullOrEmpty("identity", identity);
            ArgumentValidator.IsNotNullOrEmpty("issuer", issuer);
            ArgumentValidator.IsNotNull("validUntil", validUntil);

            // The key is requested as a signature key. No container name is given, and the
            // provider below is built with KeySize, so a new 1024-bit pair is obtained for
            // signing.
            CspParameters cspParams = new CspParameters() { KeyNumber = (int)KeyNumber.Signature };

            return new ContentIdentity()
            {
                Identity = identity,
                Issuer = issuer,
                Validity = validUntil,
                _rsa = new RSACryptoServiceProvider(KeySize, cspParams),
            };
        }

        /// <summary>Loads the content identity from a file.</summary>
        /// <param name="file">The path to the file.</param>
        public void Load(string file)
        {
            ArgumentValidator.IsNotNullOrEmpty("file", file);

            // This check sits outside the try block, so a missing file surfaces as
            // InvalidOperationException rather than being wrapped in ContentIdentityException.
            if (!File.Exists(file))
            { throw new InvalidOperationException("The file does not exist."); }
            // Load only fills an empty instance, such as one from the public constructor. An
            // instance from Create already has a key and is refused.
            if (_rsa != null)
            { throw new ContentIdentityException(GetType(), "The content identity has already been constructed."); }
            try
            {
                using (FileStream fileStream = new FileStream(file, FileMode.Open, FileAccess.Read))
                using (BinaryReader reader = new BinaryReader(fileStream, Encoding.Unicode))
                {
                    // Any read failure in the header block, for example a file shorter than the
                    // header, is reported as an invalid header. ContentIdentityExceptions raised
                    // by the checks below pass through unwrapped.
                    try
                    {
                        string header = reader.ReadString();
                        if (header != Header)
                        { throw new ContentIdentityException(GetType(), "The file is not a content identity. Invalid header."); }

                        // With FileVersion at 1, a stored 0 fails as an invalid header, 1
                        // continues, and 2 fails as too new.
                        Int32 version = reader.ReadInt32();
                        if (version <= 0)
                        { throw new ContentIdentityException(GetType(), "The file is not a content identity. Invalid header."); }

                        if (version > FileVersion)
                        { throw new ContentIdentityException(GetType(), "The content identity version '{0}' is too new. The application supports identities of version {1} at most.", version, FileVersion); }
                    }
                    catch (ContentIdentityException) { throw; }
                    catch (Exception e)
                    { throw new ContentIdentityException(GetType(), e, "The file is not a content identity. Invalid header."); }

                    try
                    {
                        // Empty string is possible!
                        string encrypted = reader.ReadString();
                        // An empty string leaves the property null. CheckValidity at the end of
                        // Load then rejects the file as missing an identity part.
                        if (!string.IsNullOrEmpty(encrypted))
                        { Identity = Cryptography.Decrypt(encrypted); }

                        encrypted = reader.ReadString();
                        if (!string.IsNullOrEmpty(encrypted))
                        { Issuer = Cryptography.Decrypt(encrypted); }

                        // Save stored the UTC binary form, so FromBinary restores Validity with
                        // its UTC kind for the comparison in CheckValidity.
                        Validity = DateTime.FromBinary(reader.ReadInt64());

                        encrypted = reader.ReadString();
                        if (!string.IsNullOrEmpty(encrypted))
                        {
                            // The decrypted XML holds the private key as Save wrote it, so a
                            // loaded identity can sign again.
                            _rsa = new RSACryptoServiceProvider();
                            _rsa.FromXmlString(Cryptography.Decrypt(encrypted));
                        }
                    }
                    catch (Exception e)
                    { throw new ContentIdentityException(GetType(), e, "The file is not a content identity. Invalid file content."); }
                }
            }
            catch (ContentIdentityException) { throw; }
            catch (Exception e)
            { throw new ContentIdentityException(GetType(), e, "Error reading content identity file '{0}'.", file); }

            // Requires both keys but ignores expiry. An expired identity therefore still loads,
            // while Save and WriteIdentity would refuse it.
            CheckValidity(true, false);
        }

        /// <summary>Saves the content identity to a file.</summary>
        /// <param name="file">The path to the file.</param>
        public void Save(string file)
        {
            ArgumentValidator.IsNotNullOrEmpty("file", file);

            try
            {
                // Placed inside the try so a failed check is also wrapped with the file name.
                // Expired or public-only identities cannot be saved.
                CheckValidity(true, true);

                using (FileStream fileStream = new FileStream(file, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                using (BinaryWriter writer = new BinaryWriter(fileStream, Encoding.Unicode))
                {
                    // The field order here is exactly the order Load reads back: header, version,
                    // identity, issuer, validity, key XML.
                    writer.Write(Header);
                    writer.Write(FileVersion);
                    writer.Write(Cryptography.Encrypt(Identity));
                    writer.Write(Cryptography.Encrypt(Issuer));
                    // Converted to UTC before storing, so the later comparison with
                    // DateTime.UtcNow compares like with like.
                    writer.Write(Validity.ToUniversalTime().ToBinary());
                    // ToXmlString(true) includes the private key, which is what lets a loaded
                    // identity sign.
                    writer.Write(Cryptography.Encrypt(_rsa.ToXmlString(true)));
                }
            }
            catch (Exception e)
            { throw new ContentIdentityException(GetType(), e, "Error saving content identity to file '{0}'.", file); }
        }

        /// <summary>Creates a human readable string.</summary>
        /// <returns>A human readable string.</returns>
        public override string ToString()
        {
            // Missing parts show as <NA>, so this also works on an empty or partly loaded
            // instance.
            return string.Format("Identity '{0}' issued by '{1}'", Identity ?? "<NA>", Issuer ?? "<NA>");
        }


        #region Internal methods
        /// <summary>
        /// Gives 1024-bit RSA keys. It also sizes the unsigned placeholder in WriteIdentity at 1024
        /// / 8 = 128 bytes, the length of one signature.
        /// </summary>
        internal static int KeySize { get { return 1024; } }

        /// <summary>Extracts the content identity from serialized data.</summary>
        /// <param name="reader">The stream access for reading.</param>
        /// <param name="structure">Package structure definition.</param>
        /// <param name="dataToVerify">The data to be verified.</param>
        /// <returns>An instance of the ContentIdentity class.</returns>
        /// <exception cref="ContentException">If reading the content identity fails or the verification of the content fails.</exception>
        /// <remarks>Method assumes that the reader is open for start reading the identity.</remarks>
        internal static ContentIdentity VerifyIdentity(BinaryReader reader, PackageStructure structure, SubStream dataToVerify)
        {
            ArgumentValidator.IsNotNull("reader", reader);

            ContentIdentity value = new ContentIdentity();

            byte[] signature;

            // Every failure while reading becomes a ContentIdentityVerificationException carrying
            // only the original message. That includes the ContentIdentityExceptions from
            // CheckValidity and from the missing-signature check.
            try
            {
                // The block is read from structure.StartOffset regardless of where the reader
                // stands. Its fields follow WriteIdentity's order: identity, issuer, public key,
                // signature length, signature.
                reader.BaseStream.Position = structure.StartOffset;

                // Empty string is possible!
                string encrypted = reader.ReadString();
                if (!string.IsNullOrEmpty(encrypted))
                { value.Identity = Cryptography.Decrypt(encrypted); }

                encrypted = reader.ReadString();
                if (!string.IsNullOrEmpty(encrypted))
                { value.Issuer = Cryptography.Decrypt(encrypted); }

                // Packages store only the public key, so the key rebuilt here is public-only.
                encrypted = reader.ReadString();
                if (!string.IsNullOrEmpty(encrypted))
                {
                    value._rsa = new RSACryptoServiceProvider();
                    value._rsa.FromXmlString(Cryptography.Decrypt(encrypted));
                }

                // Checks only that all three parts are present. A public-only key is expected
                // here, and the package block stores no validity to test.
                value.CheckValidity(false, false);

                // A placeholder written without data to sign still has length 128, so it passes
                // this check and fails later at VerifyData instead.
                Int32 length = reader.ReadInt32();
                if (length <= 0)
                { throw new ContentIdentityException(typeof(ContentIdentity), "Signature is missing."); }

                signature = reader.ReadBytes(length);
            }
            catch (Exception e)
            { throw new ContentIdentityVerificationException(typeof(ContentIdentity), e.Message); }

            try
            {
                // SHA-512 must match the hash WriteIdentity used when signing, or valid content
                // would fail verification.
                using (SHA512CryptoServiceProvider provider = new SHA512CryptoServiceProvider())
                {
                    // A false result means either the bytes differ from those that were signed or
                    // they were signed by another key.
                    if (!value._rsa.VerifyData(dataToVerify.GetBytes(), provider, signature))
                    { throw new ContentIdentityVerificationException(typeof(ContentIdentity), "Content has been tampered."); }
                }
            }
            catch (ContentIdentityVerificationException) { throw; }
            catch (Exception e)
            { throw new ContentIdentityVerificationException(typeof(ContentIdentity), "Signature is not valid: " + e.Message); }

            return value;
        }

        /// <summary>Writes the content identity into serialized data at a given position and signs the data if requested.</summary>
        /// <param name="writer">The stream access for writing.</param>
        /// <param name="structure">Package structure definition.</param>
        /// <param name="dataToSign">The data to be signed.</param>
        /// <exception cref="ContentException">If writing the content identity fails.</exception>
        /// <remarks>Method assumes that the writer is open for start writing the identity.</remarks>
        internal void WriteIdentity(BinaryWriter writer, PackageStructure structure, SubStream dataToSign)
        {
            // Signing needs the private key and an unexpired identity, so both are checked before
            // anything is written.
            CheckValidity(true, true);

            try
            {
                byte[] signature = null;

                // Without data to sign, no signature is produced. The else branch below then
                // writes a block of the same size as a real signature.
                if (dataToSign != null)
                {
                    using (SHA512CryptoServiceProvider provider = new SHA512CryptoServiceProvider())
                    { signature = _rsa.SignData(dataToSign, provider); }
                }

                // A null structure writes at the writer's current position instead of seeking to
                // the start offset.
                if (structure != null)
                { writer.BaseStream.Position = structure.StartOffset; }

                writer.Write(Cryptography.Encrypt(Identity));
                writer.Write(Cryptography.Encrypt(Issuer));
                // The false argument exports only the public key, so package readers can verify
                // but not sign.
                writer.Write(Cryptography.Encrypt(_rsa.ToXmlString(false)));

                if (dataToSign != null)
                {
                    writer.Write(signature.Length);
                    writer.Write(signature);
                }
                else
                {
                    // The length 128 and a zero-filled 128-byte block keep an unsigned identity
                    // exactly as long as a signed one.
                    writer.Write(KeySize / 8);
                    writer.Write(new byte[KeySize / 8]);
                }
            }
            catch (Exception e)
            { throw new ContentIdentityException(GetType(), e, "Content identity cannot be created."); }
        }
        #endregion

        /// <summary>
        /// Shared gate for all paths. All three parts must be present; checkBothKeys also demands a
        /// private key; alsoTimeValidity also rejects any Validity earlier than the current UTC
        /// time.
        /// </summary>
        private void CheckValidity(bool checkBothKeys, bool alsoTimeValidity)
        {
            if ((Identity == null) || (Issuer == null) || (_rsa == null))
            { throw new ContentIdentityException(GetType(), "Content identity is corrupted. Missing identity part."); }

            if (checkBothKeys && _rsa.PublicOnly)
            { throw new ContentIdentityException(GetType(), "Content identity is invalid. Missing private key."); }

            if (alsoTimeValidity && (Validity < DateTime.UtcNow))
            { throw new ContentIdentityException(GetType(), "Content identity has expired."); }
        }

        /// <summary>
        /// Leaves every part null, so this instance is only a starting point for Load.
        /// </summary>
        public ContentIdentity() { }
    }
}
