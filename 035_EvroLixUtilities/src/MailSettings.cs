using System.Linq;

namespace EvroLix.Utilities
{
    /// <summary>
    /// Mail Settings Class for configure all mail options, its main used from Mail Manager to configure mail settings for 
    /// send email over smtp service
    /// </summary>
    public class MailSettings
    {
        /// <summary>
        /// All options default to off or empty, so a new instance sends no files and compresses
        /// nothing until configured.
        /// </summary>
        private bool _sendFiles = false;
        private bool _compressAttachments = false;
        private string _packageName = string.Empty;
        private bool _deleteFiles = false;

        /// <summary>
        /// Mail settings class constructor
        /// </summary>
        public MailSettings()
        { }

        /// <summary>
        /// Send files.
        /// </summary>
        public bool SendFiles
        {
            get { return _sendFiles; }
            set { _sendFiles = value; }
        }

        /// <summary>
        /// Compress attachments
        /// </summary>
        public bool CompressAttachments
        {
            get { return _compressAttachments; }
            set { _compressAttachments = value; }
        }

        /// <summary>
        /// Package name to use for compress attachments
        /// </summary>
        public string PackageName
        {
            get { return _packageName; }
            set { _packageName = value; }
        }

        /// <summary>
        /// Delete files attached after send.
        /// </summary>
        public bool DeleteFiles
        {
            get { return _deleteFiles; }
            set { _deleteFiles = value; }
        }

        /// <summary>
        /// Smtp Client Settings
        /// </summary>
        public SmtpClientSettings SmtpClientSettings
        {
            // Read-only: the instance is created with the settings object and only its properties
            // can be changed, never the object itself.
            get { return _smtpClientSettings; }
        } SmtpClientSettings _smtpClientSettings = new SmtpClientSettings();

        /// <summary>
        /// Mail Message
        /// </summary>
        public MailMessageData MailMessage
        {
            // Read-only like SmtpClientSettings; callers fill in the existing MailMessageData
            // rather than replacing it.
            get { return _mailMessage; }
        } MailMessageData _mailMessage = new MailMessageData();
    }
}
