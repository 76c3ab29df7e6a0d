using AlnoLix.ObjectModel;

namespace EltaNor.ObjectModel
{
    /// <summary>
    /// An interface representing an Excel report, which is a binary Excel file.
    /// </summary>
    public interface IExcelReport: IReport
    {
        /// <summary>
        /// The file stream.
        /// </summary>
        byte[] FileStream
        {
            // Raw bytes of the Excel file.
            get;
            set;
        }
    }
}
