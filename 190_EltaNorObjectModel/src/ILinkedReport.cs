using AlnoLix.ObjectModel;

namespace EltaNor.ObjectModel
{
    /// <summary>
    /// An interface representing a linked report. A linked report represents an external report
    /// file which has no visible representation within the PRScript project.
    /// </summary>
    public interface ILinkedReport : IReport
    {
        /// <summary>
        /// Full file system path of the linked external file.
        /// </summary>
        string FileFullPath { get; }
    }
}
