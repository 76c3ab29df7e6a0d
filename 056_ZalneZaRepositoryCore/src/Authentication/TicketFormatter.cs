/*
 * Turns an AuthenticationTicket into an opaque string and back again. Serialize writes the
 * ticket's fields in a fixed binary order with a BinaryWriter. Encrypt then picks a format by
 * size: payloads up to 600 bytes are encrypted as they are and tagged with a prefix and the
 * four-digit format number 0001, while larger ones are zipped first and carry no prefix.
 * Deserialize reverses this: Decrypt reads the prefix to choose the matching decoder, then the
 * fields are read back in exactly the write order, with a trailing section treated as optional so
 * shorter tickets still parse. Any failure in either direction is rethrown wrapped in a
 * ticket-specific exception.
 */
using ICSharpCode.SharpZipLib.Zip;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.SsoApi;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ZalneZa.Repository.Core.Authentication
{
    /// <summary>
    /// TicketFormatter handles the binary serialization and deserialization of authentication tickets.
    /// </summary>
    internal static class TicketFormatter
    {
        #region - Constants -

        /// <summary>
        /// Number of decimal digits that follow the marker prefix and hold the encryption format
        /// number; a prefix followed by "0001" yields format 1.
        /// </summary>
        private const int VersionLength = 4; // 0000..9999

        #endregion - Constants -

        #region - Methods Public -

        /// <summary>
        /// Serialize an authentication ticket to a string. serialization is binary and encrypted.
        /// </summary>
        /// <param name="ticket">The ticket that needs serialization.</param>
        /// <returns>The serialized, encrypted string that contains this ticket.</returns>
        public static string Serialize(AuthenticationTicket ticket)
        {
            // Any exception during writing or encryption is rethrown as a
            // TicketSerializationException with the original as its inner exception. An example is
            // a null string field such as Name, whose Length is read.
            try
            {
                using (MemoryStream st = new MemoryStream())
                {
                    // BinaryWriter writes numbers little-endian and byte arrays raw, with no
                    // length. So each variable string below either carries its own UInt16 byte
                    // count or must have the fixed size the reader assumes.
                    using (BinaryWriter sw = new BinaryWriter(st))
                    {
                        #region - Write fields -

                        // Structural version. Version 0.
                        sw.Write((UInt16)0);

                        // Authentication type.
                        sw.Write((UInt16)ticket.Authentication);

                        // SSO login ID (or empty GUID if repository authentication).
                        sw.Write(Encoding.UTF8.GetBytes(ticket.SsoID));

                        // Datatime when the ticket was issued in UCT.
                        sw.Write((UInt16)ticket.CreationDateTime.Year);
                        // The SSO login ID just above has no length prefix, and Deserialize reads
                        // exactly 36 bytes for it, so it must encode to 36 UTF8 bytes. Month
                        // through second take one byte each. Milliseconds and the DateTime kind
                        // are not stored, so the value read back is cut to whole seconds.
                        sw.Write((byte)ticket.CreationDateTime.Month);
                        sw.Write((byte)ticket.CreationDateTime.Day);
                        sw.Write((byte)ticket.CreationDateTime.Hour);
                        sw.Write((byte)ticket.CreationDateTime.Minute);
                        sw.Write((byte)ticket.CreationDateTime.Second);

                        // Validity time, in number of minutes.
                        sw.Write(ticket.ValidMinutes);

                        // Repository containing the entity.
                        sw.Write((UInt16)(ticket.Repository.Length * 2));
                        // The prefix above is the UTF-16 byte count, two bytes per char: "abc"
                        // gives 6, followed by 6 bytes. The reader uses this count to know how
                        // many bytes to take.
                        sw.Write(Encoding.Unicode.GetBytes(ticket.Repository));

                        // Name of the user.
                        sw.Write((UInt16)(ticket.Name.Length * 2));
                        sw.Write(Encoding.Unicode.GetBytes(ticket.Name));

                        // Password of the user.
                        sw.Write((UInt16)(ticket.Password.Length * 2));
                        sw.Write(Encoding.Unicode.GetBytes(ticket.Password));

                        // Custom identifier field. Can be used to transfer additional information.
                        // Is empty if not required.
                        sw.Write((UInt16)(ticket.CustomIdentifier.Length * 2));
                        sw.Write(Encoding.Unicode.GetBytes(ticket.CustomIdentifier));

                        // Groups of the user.
                        sw.Write((UInt16)ticket.Groups.Length);
                        // The group count comes first, then each group as a UInt16 byte count and
                        // its UTF-16 bytes. For example, a single group "ab" becomes count 1,
                        // length 4, then 4 bytes.
                        foreach (var group in ticket.Groups)
                        {
                            sw.Write((UInt16)(group.Length * 2));
                            sw.Write(Encoding.Unicode.GetBytes(group));
                        }

                        // CustomGroups
                        sw.Write((UInt16)ticket.CustomGroups.Count);
                        // Each custom group writes three length-prefixed strings in the order
                        // Name, Original, Identifier, and Deserialize reads them back in that
                        // order to rebuild CustomGroup objects.
                        foreach (CustomGroup customGroup in ticket.CustomGroups)
                        {
                            sw.Write((UInt16)(customGroup.Name.Length * 2));
                            sw.Write(Encoding.Unicode.GetBytes(customGroup.Name));
                            sw.Write((UInt16)(customGroup.Original.Length * 2));
                            sw.Write(Encoding.Unicode.GetBytes(customGroup.Original));
                            sw.Write((UInt16)(customGroup.Identifier.Length * 2));
                            sw.Write(Encoding.Unicode.GetBytes(customGroup.Identifier));
                        }

                        // SSO Provider ID. Written as UTF8.
                        sw.Write(Encoding.UTF8.GetBytes(ticket.SsoProviderType.ToString()));

                        // SSO Provider UserTypeID. Written as UTF8.
                        sw.Write(Encoding.UTF8.GetBytes(ticket.SsoProviderUserType.ToString()));

                        // SSO Provider UserTypeName.
                        sw.Write((UInt16)(ticket.SsoProviderUserTypeName.Length * 2));
                        // The two provider strings just above are written without a length, and
                        // Deserialize takes exactly 36 bytes for each. Their ToString forms must
                        // therefore encode to 36 UTF8 bytes for this name and every later field to
                        // line up.
                        sw.Write(Encoding.Unicode.GetBytes(ticket.SsoProviderUserTypeName));

                        // Addition parameters
                        if (ticket.AdditionParameters != null)
                        {
                            // A null array is written as count 0, so after a round trip the reader
                            // returns an empty array rather than null.
                            sw.Write((UInt16)ticket.AdditionParameters.Length);

                            for (int i = 0; i < ticket.AdditionParameters.Length; i++)
                            {
                                sw.Write((UInt16)(ticket.AdditionParameters[i].Length * 2));
                                sw.Write(Encoding.Unicode.GetBytes(ticket.AdditionParameters[i]));
                            }
                        }
                        else
                        {
                            sw.Write((UInt16)0);
                        }

                        // SSO Provider ticket inside the (authorized) ticket.
                        if (ticket.SsoProviderTicket != null)
                        {
                            // A null provider ticket writes length 0, and the reader maps length 0
                            // back to null, so both an empty string and null come back as null.
                            sw.Write((UInt16)(ticket.SsoProviderTicket.Length * 2));
                            sw.Write(Encoding.Unicode.GetBytes(ticket.SsoProviderTicket));
                        }
                        else
                        {
                            sw.Write((UInt16)0);
                        }

                        // Password lifetime
                        sw.Write(ticket.PasswordLifeTime);

                        // User org, user chains
                        if (ticket.ApplicationContexts != null)
                        {
                            // Application contexts follow the password lifetime, and the reader
                            // only looks for them when that lifetime was present.
                            sw.Write((UInt16)ticket.ApplicationContexts.Length);

                            for (int i = 0; i < ticket.ApplicationContexts.Length; i++)
                            {
                                sw.Write((UInt16)(ticket.ApplicationContexts[i].Length * 2));
                                sw.Write(Encoding.Unicode.GetBytes(ticket.ApplicationContexts[i]));
                            }
                        }
                        else
                        {
                            sw.Write((UInt16)0);
                        }

                        // Flushing first means nothing stays buffered in the writer. Close also
                        // closes st, yet the ToArray call below still returns the contents of a
                        // closed MemoryStream.
                        sw.Flush();
                        sw.Close();

                        #endregion - Write fields -

                        // Encrypt the raw ticket data.
                        string encrypted = Encrypt(new MemoryStream(st.ToArray()));
                        // Closing st a second time does no harm, and the using blocks dispose both
                        // streams again on exit.
                        st.Close();

                        // And return the encrypted string.
                        return encrypted;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new TicketSerializationException(typeof(TicketFormatter), ex);
            }
        }
        /// <summary>
        /// Deserializes an encrypted ticket string into an authentication ticket.
        /// </summary>
        /// <param name="ticketString">The string that must be deserialized into a ticket.</param>
        /// <returns>The deserialized ticket.</returns>
        public static AuthenticationTicket Deserialize(string ticketString)
        {
            // Every failure ends up as a TicketDeserializationException. This includes an unknown
            // format number (Decrypt returns null and the BinaryReader constructor then throws
            // ArgumentNullException), a wrong structural version, and a truncated mandatory field.
            try
            {
                #region - Decrypt and parse ticket -

                // Make a string from the encrypted, base64 encoded binary data.
                using (MemoryStream st = Decrypt(ticketString))
                {
                    using (BinaryReader r = new BinaryReader(st))
                    {
                        #region - Read fields -

                        // Version, 16 bits.
                        UInt16 version = r.ReadUInt16();
                        // Only structural version 0 is understood, and anything else is rejected
                        // before more bytes are read.
                        if (version != 0)
                        {
                            throw new TicketVersionException(typeof(TicketFormatter));
                        }

                        // Authentication type.
                        AuthenticationType authenticationType = (AuthenticationType)r.ReadUInt16();

                        // These defaults only survive when the ticket ends before the optional
                        // provider section; otherwise the values stored in the ticket overwrite
                        // them.
                        string ssoProviderId = string.Empty; // Empty GUID for repository auth.
                        string ssoProviderUserTypeId = string.Empty; // Empty GUID for repository auth.
                        string ssoProviderUserTypeName = string.Empty;
                        string ssoProviderTicket = string.Empty;
                        string[] additionParameters = null;

                        // The fixed defaults depend on the authentication type, and a type value
                        // not listed here keeps the empty strings.
                        switch (authenticationType)
                        {
                            case AuthenticationType.UserPassword:
                                ssoProviderId = ObjectId.Empty.ToString(); // SSO.Login.Provider.ID placeholder for Repository-Authentication
                                ssoProviderUserTypeId = "CBDF3849-24F6-4162-A1CF-40820E174BFA"; // SSO.Login.UserType.ID placeholder for Repository-Authentication
                                break;

                            case AuthenticationType.CustomUser:
                            case AuthenticationType.CustomGroups:
                            case AuthenticationType.CustomUserAndGroups:
                                ssoProviderId = "7F59033D-A4BD-4D98-9493-0886580FFE3D"; // SSO.Login.Provider.ID placeholder for Application-Authentication
                                ssoProviderUserTypeId = "C0248421-1639-405E-A576-314B151BABFD"; // SSO.Login.UserType.ID placeholder for Application-Authentication
                                break;
                        }

                        // SSO login ID (UTF8, *never* Unicode)
                        string ssoLoginID = Encoding.UTF8.GetString(r.ReadBytes(36));

                        // Datatime when the ticket was issued in UCT.
                        UInt16 creationDateTimeYear = r.ReadUInt16();
                        // The issue date is rebuilt from these parts further down. An invalid
                        // combination makes the DateTime constructor throw, which is then wrapped
                        // like any other failure.
                        byte creationDateTimeMonth = r.ReadByte();
                        byte creationDateTimeDay = r.ReadByte();
                        byte creationDateTimeHour = r.ReadByte();
                        byte creationDateTimeMinute = r.ReadByte();
                        byte creationDateTimeSecond = r.ReadByte();
                        // Eight bytes, matching what Serialize writes for ValidMinutes.
                        long validMinutes = r.ReadInt64();

                        // Repository containing the entity.
                        UInt16 length = r.ReadUInt16();
                        // ReadBytes returns fewer bytes instead of throwing when the stream runs
                        // out, so a short tail can give a truncated string. ReadUInt16, by
                        // contrast, throws at end of stream.
                        string respository = Encoding.Unicode.GetString(r.ReadBytes(length));

                        // Name of the user.
                        length = r.ReadUInt16();
                        string name = Encoding.Unicode.GetString(r.ReadBytes(length));

                        // Password of the user (optional).
                        length = r.ReadUInt16();
                        string password = Encoding.Unicode.GetString(r.ReadBytes(length));

                        // Custom identifier field. Can be used to transfer additional information. Is empty if not required.
                        length = r.ReadUInt16();
                        string identifier = Encoding.Unicode.GetString(r.ReadBytes(length));

                        // Groups of the user.
                        length = r.ReadUInt16();
                        // The value just read into length is the group count, not a byte length;
                        // each group then carries its own byte length.
                        List<string> groups = new List<string>();
                        if (length > 0)
                        {
                            for (int i = 0; i < length; i++)
                            {
                                int groupLength = r.ReadUInt16();
                                groups.Add(Encoding.Unicode.GetString(r.ReadBytes(groupLength)));
                            }
                        }

                        // Custom groups
                        length = r.ReadUInt16();
                        // Each custom group is rebuilt from three strings read in Name, Original,
                        // Identifier order, the same order Serialize writes them.
                        CustomGroups customGroups = new CustomGroups();
                        if (length > 0)
                        {
                            for (int i = 0; i < length; i++)
                            {
                                int idLength = r.ReadUInt16();
                                string customGroupName = Encoding.Unicode.GetString(r.ReadBytes(idLength));

                                idLength = r.ReadUInt16();
                                string customGroupOriginal = Encoding.Unicode.GetString(r.ReadBytes(idLength));

                                idLength = r.ReadUInt16();
                                string customGroupIdentifier = Encoding.Unicode.GetString(r.ReadBytes(idLength));

                                customGroups.Add(new CustomGroup(customGroupName, customGroupOriginal, customGroupIdentifier));
                            }
                        }

                        // User org, user chains; empty unless present in the ticket.
                        string[] applicationContexts = new string[0];

                        // The rest is optional.

                        try
                        {
                            // Shorter tickets may end here, so this section is read only if bytes
                            // remain. A read failure part-way, such as EndOfStreamException, is
                            // swallowed, so the values read so far and the defaults for the rest
                            // are kept.
                            if (r.BaseStream.Position < r.BaseStream.Length)
                            {
                                // SSO Provider ID. Always allocate 36 bytes.
                                ssoProviderId = Encoding.UTF8.GetString(r.ReadBytes(36));

                                // SSO Provider UserTypeID. Always allocate 36 bytes.
                                ssoProviderUserTypeId = Encoding.UTF8.GetString(r.ReadBytes(36));

                                // SSO Provider UserTypeName.
                                length = r.ReadUInt16();
                                ssoProviderUserTypeName = Encoding.Unicode.GetString(r.ReadBytes(length));

                                // Addition parameters
                                length = r.ReadUInt16();
                                // A count of 0 gives an empty array, so additionParameters stays
                                // null only when this section is absent or fails before this line.
                                additionParameters = new string[length];

                                for (int i = 0; i < length; i++)
                                {
                                    int len = r.ReadUInt16();
                                    additionParameters[i] = Encoding.Unicode.GetString(r.ReadBytes(len));
                                }

                                // SSO Provider ticket inside the (authorized) ticket.
                                length = r.ReadUInt16();
                                if (length > 0)
                                {
                                    ssoProviderTicket = Encoding.Unicode.GetString(r.ReadBytes(length));
                                }
                                else
                                {
                                    ssoProviderTicket = null;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // don't touch
                        }

                        // The flag records whether a lifetime was actually stored, and 99999 is
                        // the fallback when it was not.
                        bool containsPasswordLifetime = false;
                        int passwordLifeTime = 99999;
                        try
                        {
                            if (r.BaseStream.Position < r.BaseStream.Length)
                            {
                                passwordLifeTime = r.ReadInt32();
                                containsPasswordLifetime = true;
                            }
                        }
                        catch (Exception)
                        {
                            // don't touch
                        }
                        // Application contexts are read only after a stored lifetime, which
                        // mirrors the write order. Unlike the sections above, a failure here is
                        // not swallowed and aborts deserialization.
                        if (containsPasswordLifetime && r.BaseStream.Position < r.BaseStream.Length)
                        {
                            length = r.ReadUInt16();
                            applicationContexts = new string[length];

                            for (int i = 0; i < length; i++)
                            {
                                int len = r.ReadUInt16();
                                applicationContexts[i] = Encoding.Unicode.GetString(r.ReadBytes(len));
                            }
                        }

                        #endregion - Read fields -

                        AuthenticationTicket ticket;
                        // Repository authentication uses the constructor without SSO data. The
                        // provider fields, custom groups, custom identifier and addition
                        // parameters read above are not passed on.
                        if (authenticationType == AuthenticationType.UserPassword)
                        {
                            // Repository authentication.
                            ticket = new AuthenticationTicket(ssoLoginID,
                                                              validMinutes,
                                                              new DateTime(creationDateTimeYear, creationDateTimeMonth, creationDateTimeDay, creationDateTimeHour, creationDateTimeMinute, creationDateTimeSecond),
                                                              respository,
                                                              name,
                                                              password,
                                                              groups.ToArray(),
                                                              passwordLifeTime,
                                                              applicationContexts);
                        }
                        else
                        {
                            // CustomGroups alone does not count as application authentication;
                            // only CustomUser and CustomUserAndGroups set this flag.
                            bool isApplicationAuthentication = authenticationType == AuthenticationType.CustomUser || authenticationType == AuthenticationType.CustomUserAndGroups;

                            // The user is built from the provider looked up by the stored or
                            // default provider ID, the name, an empty string and the custom
                            // identifier. Unlike the repository branch, this branch does not pass
                            // the password lifetime read above.
                            SsoUser user = new SsoUser(SsoProviderDefinitions.Get(new ObjectId(ssoProviderId)),
                                                       name,
                                                       string.Empty,
                                                       identifier);

                            // SSO or Application authentication.
                            ticket = new AuthenticationTicket(ssoLoginID,
                                                              validMinutes,
                                                              new DateTime(creationDateTimeYear, creationDateTimeMonth, creationDateTimeDay, creationDateTimeHour, creationDateTimeMinute, creationDateTimeSecond),
                                                              respository,
                                                              isApplicationAuthentication,
                                                              user,
                                                              customGroups,
                                                              groups.ToArray(),
                                                              ssoProviderTicket,
                                                              new ObjectId(ssoProviderUserTypeId),
                                                              ssoProviderUserTypeName,
                                                              password,
                                                              additionParameters,
                                                              applicationContexts);
                        }

                        // Closing the reader also closes st, and the using blocks then dispose
                        // both again.
                        r.Close();

                        return ticket;
                    }
                }

                #endregion Decrypt and parse ticket -
            }
            catch (Exception ex)
            {
                throw new TicketDeserializationException(typeof(TicketFormatter), ex);
            }
        }
        #endregion - Methods Public -

        #region - Methods Private -

        /// <summary>
        /// Payloads of at most 600 bytes are encrypted uncompressed and get the prefix with format
        /// number 0001. Larger ones go through Encrypt0000, which zips first and adds no prefix.
        /// Decrypt treats a missing prefix as format 0, so a 601-byte payload round-trips through
        /// the zip path.
        /// </summary>
        private static string Encrypt(MemoryStream ms)
        {
            if (ms.Length <= 600) // Compress only on larger tickets
            {
                return "+++COS+++0001" + Encrypt0001(ms);
            }
            else
            {
                return Encrypt0000(ms);
            }
        }

        /// <summary>
        /// Wraps the payload in a single zip entry at compression level 6, then encrypts the bytes
        /// of the whole archive; Decrypt0000 reads back only the first entry.
        /// </summary>
        private static string Encrypt0000(MemoryStream ms)
        {
            using (MemoryStream fos = new MemoryStream())
            {
                using (ZipOutputStream zos = new ZipOutputStream(fos))
                {
                    zos.SetLevel(6);
                    ZipEntry entry = new ZipEntry("ZipEntry");
                    zos.PutNextEntry(entry);
                    zos.Write(ms.ToArray(), 0, (int)ms.Length);
                    // Finish writes the archive's closing records, so the bytes taken below form a
                    // complete zip while fos is still open.
                    zos.Finish();

                    fos.Position = 0;
                    return ZalneZa.Common.Cryptography.EncryptTicket(fos.ToArray());
                }
            }
        }

        /// <summary>
        /// Encrypts the raw payload only; the caller adds the prefix that lets Decrypt select
        /// Decrypt0001.
        /// </summary>
        private static string Encrypt0001(MemoryStream ms)
        {
            return ZalneZa.Common.Cryptography.EncryptTicket(ms.ToArray());
        }

        /// <summary>
        /// Returns the number in the four characters after the prefix. It returns 0 when there is
        /// no prefix or when those characters do not parse as a decimal number. A ticket holding
        /// the prefix but fewer than four characters after it makes Substring throw, and
        /// Deserialize wraps that error.
        /// </summary>
        private static int GetVersionOfTicketEncryption(string ticket)
        {
            int version = 0;

            if (ticket.StartsWith("+++COS+++"))
            {
                string ver = ticket.Substring("+++COS+++".Length, VersionLength);
                if (ver.Length == VersionLength)
                {
                    try
                    {
                        // A non-numeric value throws here and leaves the version at 0, so the
                        // ticket is then handled as an unprefixed, zipped one.
                        int x = Convert.ToInt16(ver, 10);
                        version = x;
                    }
                    catch
                    {
                        return version;
                    }
                }
            }
            return version;
        }

        /// <summary>
        /// Dispatches on the format number; any number other than 0 or 1 gives null.
        /// </summary>
        private static MemoryStream Decrypt(string ticket)
        {
            int version = GetVersionOfTicketEncryption(ticket);

            switch (version)
            {
                case 0:
                    return Decrypt0000(ticket);
                case 1:
                    // Strips the 9-character prefix and the four digits, 13 characters in all,
                    // before decrypting.
                    return Decrypt0001(ticket.Substring("+++COS+++".Length + VersionLength));
                default:
                    return null;
            }
        }

        /// <summary>
        /// Decrypts to zip bytes, then copies the first entry's contents into a new stream in
        /// 1024-byte chunks until Read returns 0.
        /// </summary>
        private static MemoryStream Decrypt0000(string ticket)
        {
            MemoryStream ms = new MemoryStream();
            byte[] all = ZalneZa.Common.Cryptography.DecryptTicket(ticket);

            using (MemoryStream fos = new MemoryStream(all))
            {
                using (ZipInputStream zis = new ZipInputStream(fos))
                {
                    // Positions the zip stream on the first entry; any later entries are never
                    // read.
                    zis.GetNextEntry();
                    int size;
                    byte[] buffer = new byte[1024];
                    do
                    {
                        size = zis.Read(buffer, 0, 1024);
                        if (size > 0)
                        {
                            ms.Write(buffer, 0, size);
                        }
                    }
                    while (size > 0);
                }
            }

            // Rewinds the stream so the BinaryReader starts at the structural version field.
            ms.Position = 0;
            return ms;
        }

        private static MemoryStream Decrypt0001(string ticket)
        {
            byte[] all = ZalneZa.Common.Cryptography.DecryptTicket(ticket);

            // The stream wraps the decrypted array directly and starts at position 0, so no rewind
            // is needed.
            MemoryStream ms = new MemoryStream(all);

            return ms;
        }

        #endregion - Methods Private -
    }
}
