/*
 * Packs connection settings into a length-prefixed binary record, encrypts it with Rijndael using
 * the static key and IV fields, and base64-encodes it behind a plain-text header. The record holds
 * either a provider type plus connection string or only a repository name, and UseConnectionString
 * chooses which. Decrypt reverses the chain and writes the values back into the same instance, so
 * Encrypt's output round-trips through Decrypt. Fields belonging to the layout that was not chosen
 * are left untouched. Both methods share one static RijndaelManaged and create and dispose their
 * own transform per call.
 */
using AlnoLix.Tools.Configuration;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace AlnoLix.Tree
{
    internal class ConnectionHelper
    {
        /// <summary>
        /// Used twice: as plain text in front of the base64 payload, where Decrypt checks it before
        /// decoding, and inside the encrypted record, where it is checked again after decryption.
        /// </summary>
        private const string HEADER = "CONNECTIONHELPER-0001";
        private static RijndaelManaged RIJNDAELMANAGED = new RijndaelManaged();

        private static byte[] m_bytKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        private static byte[] m_bytIV = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        private AlnoLix.Tools.Configuration.DatabaseProviderType m_ProviderType;
        private string m_ConnString = string.Empty;
        private bool m_UseConnString = false;
        private string m_RepoName = string.Empty;

        public ConnectionHelper() { }

        public string ConnectionString
        {
            get { return m_ConnString; }
            set { m_ConnString = value; }
        }

        public string Repository
        {
            get { return m_RepoName; }
            set { m_RepoName = value; }
        }

        public AlnoLix.Tools.Configuration.DatabaseProviderType DatabaseType
        {
            get { return m_ProviderType; }
            set { m_ProviderType = value; }
        }

        public bool UseConnectionString
        {
            get { return m_UseConnString; }
            set { m_UseConnString = value; }
        }
    
        /// <summary>
        /// Encrypts the connection information held by this instance
        /// </summary>
        /// <returns>The header followed by the encrypted, base64 encoded information.</returns>
        public string Encrypt()
        {
            string str = string.Empty;
            using (MemoryStream fsIn = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(fsIn))
                {
                    // Header
                    bw.Write((ushort)(HEADER.Length * sizeof(char)));
                    // The prefix just written counts bytes, not characters, because
                    // Encoding.Unicode uses two bytes per char; the 21-character header gives a
                    // prefix of 42.
                    bw.Write(Encoding.Unicode.GetBytes(HEADER));

                    // ConnectionString
                    if (m_UseConnString)
                    {
                        // Flag UseConnectionString (!0) and ConnectingString (not empty) information
                        bw.Write((ushort)1);
                        bw.Write((ushort)m_ProviderType);
                        // A string longer than 32767 characters needs more bytes than a ushort
                        // holds, and the cast keeps only the low 16 bits of the count.
                        bw.Write((ushort)(m_ConnString.Length * sizeof(char)));
                        bw.Write(Encoding.Unicode.GetBytes(m_ConnString));
                    }
                    else
                    {
                        // Flag UseConnectionString (0) and repository (not empty) information
                        bw.Write((ushort)0);
                        // This layout has no provider field, so Decrypt must read the flag first
                        // to know whether the next ushort is a provider type or a length.
                        bw.Write((ushort)(m_RepoName.Length * sizeof(char)));
                        bw.Write(Encoding.Unicode.GetBytes(m_RepoName));
                    }

                    bw.Flush();
                    // Closing the writer pushes everything into fsIn, and MemoryStream.ToArray
                    // still returns the bytes after the stream is closed.
                    bw.Close();
                }
                byte[] bin = fsIn.ToArray();
                fsIn.Close();

                using (MemoryStream msOut = new MemoryStream())
                {
                    using (ToBase64Transform base64 = new ToBase64Transform())
                    {
                        using (CryptoStream csBase64 = new CryptoStream(msOut, base64, CryptoStreamMode.Write))
                        {
                            using (ICryptoTransform encrypto = RIJNDAELMANAGED.CreateEncryptor(m_bytKey, m_bytIV))
                            {
                                using (CryptoStream cs = new CryptoStream(csBase64, encrypto, CryptoStreamMode.Write))
                                {
                                    cs.Write(bin, 0, bin.Length);
                                    // Closing cs writes the final padded block through to
                                    // csBase64, which then emits the last base64 characters. msOut
                                    // is read only after this.
                                    cs.Close();
                                }
                            }
                            csBase64.Close();
                        }
                        base64.Clear();
                    }
                    // Base64 output is ASCII, so decoding it as UTF-8 gives the same characters.
                    // The plain header is put in front so Decrypt can recognise the format before
                    // decrypting.
                    str = HEADER + Encoding.UTF8.GetString(msOut.ToArray());
                    msOut.Close();
                }
            }
            return str;
        }

        /// <summary>
        /// This function decrypts the connection information into this instance.
        /// </summary>
        /// <param name="coded">The connection information, encrypted.</param>
        /// <returns>True if the decryption succeeded, otherwise false.</returns>
        internal bool Decrypt(string coded)
        {
            bool bRet = false;

            try
            {
                // Text without the plain header is rejected at once. A null argument throws inside
                // the try, and the method also returns false.
                if (coded.StartsWith(HEADER))
                {
                    string base64cleantext = coded.Substring(HEADER.Length);
                    byte[] bin = new byte[0];

                    // decrypt the string
                    using (MemoryStream msIn = new MemoryStream(Encoding.UTF8.GetBytes(base64cleantext)))
                    {
                        using (FromBase64Transform base64 = new FromBase64Transform())
                        {
                            using (CryptoStream csBase64 = new CryptoStream(msIn, base64, CryptoStreamMode.Read))
                            {
                                using (ICryptoTransform encrypto = RIJNDAELMANAGED.CreateDecryptor(m_bytKey, m_bytIV))
                                {
                                    using (CryptoStream cs = new CryptoStream(csBase64, encrypto, CryptoStreamMode.Read))
                                    {
                                        using (BinaryReader br = new BinaryReader(cs))
                                        {
                                            // The length of the base64 text serves as an upper
                                            // bound, because the decrypted bytes are always fewer
                                            // than the base64 characters, and ReadBytes stops at
                                            // the end of the stream.
                                            bin = br.ReadBytes((int)msIn.Length);
                                            br.Close();
                                        }
                                        cs.Close();
                                    }
                                }
                                csBase64.Close();
                            }
                            base64.Clear();
                        }
                        msIn.Close();
                    }

                    // import the decrypted data into the connection helper instance
                    using (MemoryStream ms = new MemoryStream(bin))
                    {
                        using (BinaryReader br = new BinaryReader(ms))
                        {
                            // Parses in the same order Encrypt wrote. The inner header must match
                            // before any field is overwritten, which confirms the decryption gave
                            // the expected layout.
                            ushort len = br.ReadUInt16();
                            string header = Encoding.Unicode.GetString(br.ReadBytes(len));
                            if (header == HEADER)
                            {
                                ushort usetool = br.ReadUInt16();
                                m_UseConnString = (usetool == 1);

                                // Some plain information
                                if (m_UseConnString == true)
                                {
                                    // read the providertype hint
                                    ushort ptype = br.ReadUInt16();
                                    m_ProviderType = (AlnoLix.Tools.Configuration.DatabaseProviderType)ptype;

                                    // and the connection string
                                    len = br.ReadUInt16();
                                    m_ConnString = Encoding.Unicode.GetString(br.ReadBytes(len));
                                }
                                else
                                {
                                    len = br.ReadUInt16();
                                    m_RepoName = Encoding.Unicode.GetString(br.ReadBytes(len));
                                }
                                // Success is reported only here. A base64, padding or read failure
                                // above is swallowed by the catch and leaves false, but fields
                                // already assigned, such as m_UseConnString, keep their new
                                // values.
                                bRet = true;
                            }
                            br.Close();
                        }
                        ms.Close();
                    }
                }
            }
            catch (Exception) { }

            return bRet;
        }

    }
}
