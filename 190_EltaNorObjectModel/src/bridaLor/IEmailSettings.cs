using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>Property interface for app e-mail publishing settings </summary>
    public interface IEmailSettings
    {
        /// <summary>
        /// Recipient lists, subject and body are plain strings.
        /// </summary>
        string EmailTo { get; set; }
        string EmailCc { get; set; }
        string EmailBcc { get; set; }
        string Subject { get; set; }
        string Message { get; set; }
    }
}
