/*
 * Settings of a print task: printer, copies, collation, duplex, page range, page parity, paper and
 * output file. Three methods turn them into System.Drawing.Printing objects.
 */
using System.Drawing.Printing;

namespace EltaNor.ObjectModel.bridaLor
{
    public enum PrintPagesMode
    {
        All = 0,
        FromTo = 1
    }

    /// <summary>
    /// PageMode starts at 1, so a default-initialised PageMode holds 0, which matches no member,
    /// unlike PrintPagesMode where 0 is All.
    /// </summary>
    public enum PageMode
    {
        All = 1,
        Even = 2,
        Odd = 3
    }

    public interface IScheduledTaskPrint : IScheduledTaskDefinition, IPaperSizeAndSource
    {
        string Printer { get; set; }
        int NumberOfCopies { get; set; }
        bool Collate { get; set; }
        Duplex DuplexMode { get; set; }
        PrintPagesMode PagesMode { get; set; }
        int FromPage { get; set; }
        int ToPage { get; set; }
        PageMode PageMode { get; set; }
        string File { get; set; }

        PaperSize ResolvePaperSize();
        PaperSource ResolvePaperSource();
        PrinterSettings GetPrinterSettings();
    }
}
