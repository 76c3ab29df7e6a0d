using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Text;
using System.Net.Sockets;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using EvroLix.Utilities.Resources;

namespace EvroLix.Utilities
{
    /// <summary>
    /// Mail Manager Class for create new messages, add recipiens, attachments, etc, and it's send through SmtpClient
    /// using .Net Framework System.Net.Mail and System.Net libraries
    /// </summary>
    public class MailManager : IDisposable
    {
        private const int COMPRESSION_LEVEL = 9;

        private SmtpClientSettings _settings;
        private MailMessage _mailMessage;
        private List<string> _errors;

        /// <summary>
        /// Mail Manager Class constructor
        /// </summary>
        /// <param name="settings">SmtpClientSettings to use</param>
        public MailManager(SmtpClientSettings settings)
        {
            _settings = settings;
            _mailMessage = new MailMessage();
            // UTF-8 headers let subjects and display names outside ASCII survive encoding.
            _mailMessage.HeadersEncoding = System.Text.Encoding.UTF8;
            _errors = new List<string>();
        }

        /// <summary>
        /// Message Subject
        /// </summary>
        public string MessageSubject
        {
            get { return _mailMessage.Subject; }
            set { _mailMessage.Subject = value; }
        }

        /// <summary>
        /// Message Body
        /// </summary>
        public string MessageBody
        {
            get { return _mailMessage.Body; }
            set { _mailMessage.Body = value; }
        }

        /// <summary>
        /// Join to + cc + bcc recipients into a single string.
        /// </summary>
        public string Recipients
        {
            get
            {
                string recipients = "";

                // Each list is only appended when non-empty, so no leading or doubled ';' appears.
                // Example: To "a@x", no CC, Bcc "b@x" gives "a@x;b@x".
                if (_mailMessage.To.Count > 0)
                    recipients = _mailMessage.To.ToString();
                if (_mailMessage.CC.Count > 0)
                    recipients += ";" + _mailMessage.CC.ToString();
                if (_mailMessage.Bcc.Count > 0)
                    recipients += ";" + _mailMessage.Bcc.ToString();

                return recipients;
            }
        }

        /// <summary>
        /// Last Error.
        /// </summary>
        public string LastError
        {
            get
            {
                // Errors holds every message since the last CreateNewMessage, oldest first; null
                // means none was recorded.
                if (_errors.Count >= 1)
                    return _errors[_errors.Count - 1];
                return null;
            }
        }

        /// <summary>
        /// Error list.
        /// </summary>
        public List<string> Errors
        {
            get { return _errors; }
        }

        /// <summary>
        /// Total attachments real size.
        /// </summary>
        public long AttachmentsRealSize
        {
            get
            {
                long attachmentsRealSize = 0;

                foreach (Attachment attachment in _mailMessage.Attachments)
                {
                    // Size stays -1 unless set on the disposition; the stream length is the
                    // fallback.
                    if (attachment.ContentDisposition.Size != -1)
                        attachmentsRealSize += attachment.ContentDisposition.Size;
                    else if (attachment.ContentStream != null)
                        attachmentsRealSize += attachment.ContentStream.Length;
                }
                return attachmentsRealSize;
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Nulling the message makes a second Dispose a no-op, but any other member used
            // afterwards will throw.
            if (_mailMessage != null)
            {
                _mailMessage.Dispose();
                _mailMessage = null;
            }
        }

        /// <summary>
        /// Gets mediatypename by file extension.
        /// </summary>
        /// <param name="fileExtension">File extension</param>
        /// <returns>Given media type.</returns>
        private static string GetMediaTypeName(string fileExtension)
        {
            // Expects a lower-case extension without the leading dot; anything else falls back to
            // octet-stream.
            switch (fileExtension)
            {
                case "pdf":
                    return "application/pdf";
                case "zip":
                    return "application/zip";
                default:
                    return "application/octet-stream";
            }
        }

        /// <summary>
        /// Create a new email message
        /// </summary>
        /// <param name="from">Sender</param>
        /// <param name="to">Recipient</param>
        /// <param name="cc">Optional. Cc</param>
        /// <param name="bcc">Optional. Bcc</param>
        /// <param name="subject">Optional. Subject</param>
        /// <param name="body">Optional. Body</param>
        /// <returns>True if message is created successfully</returns>
        public bool CreateNewMessage(string from, string to, string cc, string bcc, string subject, string body = null)
        {
            bool result = true;

            // Errors from earlier messages or sends are dropped, so LastError only reflects this
            // message.
            Errors.Clear();

            // Semicolons become commas because the address collections only accept comma-separated
            // lists.
            from = FixEmail(from);
            to = FixEmail(to);
            cc = FixEmail(cc);
            bcc = FixEmail(bcc);

            // Sender
            try
            {
                _mailMessage.From = new MailAddress(from);
            }
            catch
            {
                result = false;
                Errors.Add(string.Format(Strings.Error_Email_InvalidFrom, from));
            }

            // Recipient
            try
            {
                _mailMessage.To.Clear();
                // A null or empty To throws here and is reported as an invalid recipient, unlike
                // CC and BCC, which may be empty.
                _mailMessage.To.Add(to);
            }
            catch
            {
                result = false;
                Errors.Add(string.Format(Strings.Error_Email_InvalidTo, to));
            }

            // CC
            try
            {
                _mailMessage.CC.Clear();
                if (!string.IsNullOrEmpty(cc)) _mailMessage.CC.Add(cc);
            }
            catch
            {
                result = false;
                Errors.Add(string.Format(Strings.Error_Email_InvalidCc, cc));
            }

            // BCC
            try
            {
                _mailMessage.Bcc.Clear();
                if (!string.IsNullOrEmpty(bcc)) _mailMessage.Bcc.Add(bcc);
            }
            catch
            {
                result = false;
                Errors.Add(string.Format(Strings.Error_Email_InvalidBcc, bcc));
            }

            // Subject
            try
            {
                _mailMessage.Subject = subject;
            }
            catch
            {
                result = false;
                Errors.Add(string.Format(Strings.Error_Email_InvalidSubject, subject));
            }

            // Body
            try
            {
                _mailMessage.Body = body;
                // Attachments from the previous message are dropped here, so attach files only
                // after calling this method.
                ClearAttachments();
            } catch
            {
                result = false;
                Errors.Add(Strings.Error_Email_InvalidBody);
            }

            return result;
        }

        /// <summary>
        /// Add an attachment to a zip file.
        /// </summary>
        /// <param name="zipStream">Zip file stream to attach</param>
        /// <param name="content">Content stream to add.</param>
        /// <param name="contentFileName">Content filename.</param>
        private static void AddZipEntry(ZipOutputStream zipStream, Stream content, string contentFileName)
        {
            ZipEntry entry = new ZipEntry(contentFileName);
            entry.DateTime = DateTime.Now;
            zipStream.PutNextEntry(entry);
            int count;
            byte[] buffer = new byte[4096];
            // The last Read returns 0 and writes zero bytes before the loop ends. The content
            // stream is read from its current position and is not disposed here.
            do
            {
                count = content.Read(buffer, 0, buffer.Length);
                zipStream.Write(buffer, 0, count);
            } while (count > 0);
        }

        /// <summary>
        /// Packs streams into a zip file.
        /// </summary>
        /// <param name="contentStreams">Content streams to attach (Key= FileName, Value = Stream Data).</param>
        public static Stream PackStreams(IList<KeyValuePair<string, Stream>> contentStreams)
        {
            // The MemoryStream is returned open and rewound to 0 so it can be attached directly;
            // the caller owns it. The ZipOutputStream is never closed, because closing it would
            // close the memory stream as well.
            MemoryStream memoryStream = new MemoryStream();
            ZipOutputStream zipStream = new ZipOutputStream(memoryStream);
            zipStream.SetLevel(COMPRESSION_LEVEL);
            foreach (KeyValuePair<string, Stream> streamItem in contentStreams)
                AddZipEntry(zipStream, streamItem.Value, streamItem.Key);
            // Finish writes the zip central directory without closing the underlying stream.
            zipStream.Finish();
            memoryStream.Seek(0, SeekOrigin.Begin);
            return memoryStream;
        }

        /// <summary>
        /// Packs files into a zip file.
        /// </summary>
        /// <param name="directoryName">Base directory to use for compress.</param>
        /// <param name="fileNames">File names to attach.</param>
        private static void PackFiles(string directoryName, IList<string> fileNames, string zipFileName)
        {
            using (ZipOutputStream zipStream = new ZipOutputStream(File.Create(zipFileName)))
            {
                zipStream.SetLevel(COMPRESSION_LEVEL);
                FileStream fileStream;
                string contentFileName;
                foreach (string fileName in fileNames)
                {
                    // Missing files are skipped silently, so the package can hold fewer entries
                    // than requested.
                    if (!File.Exists(fileName))
                        continue;
                    // The zip being written may lie in the same folder, so it is skipped rather
                    // than packed into itself.
                    if (!fileName.Equals(zipFileName, StringComparison.OrdinalIgnoreCase))
                    {
                        fileStream = File.OpenRead(fileName);
                        try
                        {
                            // Entries keep their path relative to directoryName. Example:
                            // "C:\out\a\b.pdf" under "C:\out" becomes "a\b.pdf"; files outside the
                            // directory keep only their file name.
                            if (fileName.StartsWith(directoryName))
                            {
                                contentFileName = fileName.Remove(0, directoryName.Length);
                                if (contentFileName.StartsWith(Path.DirectorySeparatorChar.ToString())
                                    || contentFileName.StartsWith(Path.AltDirectorySeparatorChar.ToString()))
                                    contentFileName = contentFileName.Substring(1);
                            }
                            else
                                contentFileName = Path.GetFileName(fileName);
                            AddZipEntry(zipStream, fileStream, contentFileName);
                        }
                        finally
                        {
                            if (fileStream != null)
                                fileStream.Dispose();
                        }
                    }
                }
                // Finish compress
                zipStream.Finish();
                zipStream.Close();
            }
        }

        /// <summary>
        /// Add file names to attach.
        /// </summary>
        /// <param name="fileNames">File names to attach</param>
        public void AttachFiles(IList<string> fileNames)
        {
            foreach (string fileName in fileNames)
            {
                // Missing files are skipped without an error.
                if (!File.Exists(fileName))
                    continue;
                FileInfo fileInfo = new FileInfo(fileName);
                // Example: ".PDF" becomes "pdf", which gives application/pdf.
                Attachment attachment = new Attachment(fileName, GetMediaTypeName(fileInfo.Extension.TrimStart('.').ToLowerInvariant()));
                ContentDisposition disposition = attachment.ContentDisposition;
                disposition.CreationDate = fileInfo.CreationTime;
                disposition.ModificationDate = fileInfo.LastWriteTime;
                disposition.ReadDate = fileInfo.LastAccessTime;
                _mailMessage.Attachments.Add(attachment);
            }
        }

        /// <summary>
        /// Compress all file names into a zip package and add file to attach.
        /// </summary>
        /// <param name="fileNames">File names to attach.</param>
        /// <param name="packageName">Package name to use in zip file compress.</param>
        /// <param name="zipFileName">Zip file full path to use in attach and then delete it</param>
        public bool AttachFilesAsZipPackage(string directoryName, IList<string> fileNames, string packageName, out string zipFileName)
        {
            // The zip is created inside directoryName and left on disk; the caller gets its path
            // so it can delete the file after sending.
            zipFileName = Path.Combine(directoryName, packageName);
            try
            {
                PackFiles(directoryName, fileNames, zipFileName);
            } catch
            {
                // Any packing error returns false and adds nothing to Errors; a partial zip file
                // may remain.
                return false;
            }
            // Now add zip file to attachment
            Attachment attachment = new Attachment(zipFileName, GetMediaTypeName("zip"));
            ContentDisposition disposition = attachment.ContentDisposition;
            FileInfo fileInfo = new FileInfo(zipFileName);
            disposition.CreationDate = fileInfo.CreationTime;
            disposition.ModificationDate = fileInfo.LastWriteTime;
            disposition.ReadDate = fileInfo.LastAccessTime;
            _mailMessage.Attachments.Add(attachment);
            return true;
        }

        /// <summary>
        /// Add streams to attach.
        /// </summary>
        /// <param name="contentStreams">Content streams to attach (Key= FileName, Value = Stream Data).</param>
        public bool AttachStreams(IList<KeyValuePair<string, Stream>> contentStreams)
        {
            foreach (KeyValuePair<string, Stream> streamItem in contentStreams)
            {
                // Every stream is labelled application/zip whatever its content; the attachment's
                // name comes from the key.
                Attachment attachment = new Attachment(streamItem.Value, GetMediaTypeName("zip"));
                attachment.Name = streamItem.Key;
                attachment.NameEncoding = System.Text.Encoding.UTF8;
                _mailMessage.Attachments.Add(attachment);
            }
            return true;
        }

        /// <summary>
        /// Compress all contentstreams into a zip file and add zip file to attach
        /// </summary>
        /// <param name="contentStreams">Content streams to attach (Key= FileName, Value = Stream Data).</param>
        /// <param name="packageName">Package name for zip file.</param>
        public bool AttachStreamsAsZipPackage(IList<KeyValuePair<string, Stream>> contentStreams, string packageName)
        {
            Stream zipStream = null;
            try
            {
                zipStream = PackStreams(contentStreams);
            }
            catch {
                // PackStreams assigns zipStream only after it succeeds, so this branch always sees
                // null.
                if (zipStream != null)
                    zipStream.Dispose();
                return false;
            }
            return AttachZipStream(zipStream, packageName);
        }

        /// <summary>
        /// Attach a zip stream in mail message
        /// </summary>
        /// <param name="zipStream">Zip stream</param>
        /// <param name="packageName">Package name.</param>
        /// <returns></returns>
        public bool AttachZipStream(Stream zipStream, string packageName)
        {
            // The message takes over the stream; disposing the manager disposes it along with the
            // message.
            Attachment attachment = new Attachment(zipStream, GetMediaTypeName("zip"));
            attachment.Name = packageName;
            attachment.NameEncoding = System.Text.Encoding.UTF8;
            _mailMessage.Attachments.Add(attachment);
            return true;
        }

        /// <summary>
        /// Send message to SMTP server
        /// </summary>
        public bool SendMessage()
        {
            // A failed send adds a generic message after the specific one, so LastError is always
            // UnableToSend on failure; read Errors for the cause.
            bool result = SendMessageInternal();
            if (!result)
                Errors.Add(Strings.Error_Email_UnableToSend);
            return result;
        }

        private bool SendMessageInternal()
        {
            if (string.IsNullOrEmpty(_settings.ServerName))
            {
                Errors.Add(string.Format(Strings.Error_Email_InvalidSMTP, _settings.ServerName));
                return false;
            }

            int port = _settings.Port;
            // Only zero and negative ports are rejected; values above 65535 reach SmtpClient and
            // fail there.
            if (port <= 0)
            {
                Errors.Add(string.Format(Strings.Error_Email_InvalidPort, port));
                return false;
            }

            bool result = true;
            try
            {
                SmtpClient smtpClient = new SmtpClient(_settings.ServerName, port);
                smtpClient.EnableSsl = _settings.EnableSsl;
                smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;

                // With default credentials left on, the client's own default behaviour applies and
                // no user name or password is sent.
                if (!_settings.UseDefaultAuthenticationCredentials)
                {
                    smtpClient.UseDefaultCredentials = false;
                    if (!string.IsNullOrEmpty(_settings.Domain))
                        smtpClient.Credentials = new NetworkCredential(_settings.UserName, _settings.Password, _settings.Domain);
                    else
                        smtpClient.Credentials = new NetworkCredential(_settings.UserName, _settings.Password);
                }
                // Send message...
                smtpClient.Send(_mailMessage);
            }
            catch (Exception exception)
            {
                result = false;
                // Only the exception's top-level message is kept, not inner exceptions.
                Errors.Add(exception.Message);
            }

            return result;
        }

        /// <summary>
        /// Clear all attachmets
        /// </summary>
        public void ClearAttachments()
        {
            foreach (Attachment attachment in _mailMessage.Attachments)
                attachment.Dispose();
            _mailMessage.Attachments.Clear();
        }

        /// <summary>
        /// Fix email address.
        /// </summary>
        /// <param name="email">Email or emails to fix.</param>
        /// <returns>Email or emails fixed.</returns>
        private static string FixEmail(string email)
        {
            // Null is passed through so the caller's null checks still apply.
            if (email == null) return null;
            return email.Replace(';', ',');
        }

        /// <summary>
        /// Validate if given string is an email address
        /// </summary>
        /// <param name="email">String to validate</param>
        /// <returns>True if given string is an email address</returns>
        public static bool ValidateEmailAddress(string email)
        {
            // Parsing is done by MailAddressCollection, so a list of several addresses also counts
            // as valid.
            try
            {
                MailMessage mailMessage = new MailMessage();
                mailMessage.To.Add(FixEmail(email));
            }
            catch (Exception) { return false; }
            return true;
        }

        /// <summary>
        /// Method to test if a smtpService is reachable
        /// </summary>
        /// <param name="smtpServerAddress">SMTP Server to test.</param>
        /// <param name="port">SMTP Port to test.</param>
        /// <returns>True if connection to SMTP Service is OK</returns>
        public static bool TestConnection(string smtpServerAddress, int port)
        {
            try
            {
                TcpClient tClient = new TcpClient(smtpServerAddress, port);
                if (tClient.Connected)
                {
                    using (StreamReader sr = new StreamReader(tClient.GetStream()))
                    {
                        string ret = sr.ReadLine();
                        int code;
                        // An SMTP server greets with reply code 220. A null or short first line
                        // throws here and is treated as unreachable.
                        if (int.TryParse(ret.Substring(0, 3), out code) && code == 220)
                            return true;
                    }
                }
            } catch (Exception) { }
            return false;
        }
    }
}
