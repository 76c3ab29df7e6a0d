namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Values of the book report type.
    /// </summary>
    public enum BookReportType
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown,
        /// <summary>
        /// Standard report.
        /// </summary>
        Standard,
        /// <summary>
        /// Cover page report.
        /// </summary>
        CoverPage,
        /// <summary>
        /// Commentary page report.
        /// </summary>
        CommentaryPage,
        /// <summary>
        /// Table of Content page report.
        /// </summary>
        TableOfContent,
        /// <summary>
        /// Bursting controller report.
        /// </summary>
        BurstingController,
        // The names the spreadsheet dialogs (172) use.
        WebForm = 6, ServerPrinting = 7,
        // The names the client's task and POV code (169) uses.
        Parent = 8, Message = 9, Script = 10
    }
}
