using System.Drawing.Printing;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>Interface providing report paper size related settings</summary>
    public interface IPaperSize
    {
        /// <summary>
        /// When true, PaperSize gives way to the default paper size.
        /// </summary>
        bool UseDefaultPaperSize { get; set; }
        PaperSize PaperSize { get; set; }
    }
}
