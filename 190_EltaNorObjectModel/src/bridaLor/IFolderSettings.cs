/*
 * Holds per-folder settings; AllowBatchPrint is the only one exposed.
 */
using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    public interface IFolderSettings
    {
        bool AllowBatchPrint { get; set; }
    }
}
