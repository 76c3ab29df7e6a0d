using System;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Modes how reports are attached
    /// </summary>
    [Flags]
    public enum AttachmentMode
    {
        /// <summary>
        /// No attachments
        /// </summary>
        None = 0,
        /// <summary>
        /// Report itself is attached
        /// </summary>
        AttachReport = 1,
        /// <summary>
        /// Local file link is attached
        /// </summary>
        AttachFileLink = 2,
        /// <summary>
        /// Online link is attached
        /// </summary>
        AttachOnlineLink = 4,
        // The names the client's task and POV code (169) uses.
        AsReportFile = AttachReport, AsLinkToReport = AttachOnlineLink
    }
}
