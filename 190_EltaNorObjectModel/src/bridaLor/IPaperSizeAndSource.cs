using System.Drawing.Printing;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>Interface providing report paper size and paper source related settings</summary>
    public interface IPaperSizeAndSource : IPaperSize
    {
        /// <summary>
        /// Read-only here, unlike UseDefaultPaperSize.
        /// </summary>
        bool UseDefaultPaperSource { get; }
        PaperSource PaperSource { get; set; }
    }
}
