/*
 * Applies a writeback command to a cube at a destination tuple, inside a transaction when asked,
 * and reports success.
 */
using EltaNor.DatabaseInterfaces.Writeback;

namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// Summary description for ISpreading.
    /// </summary>
    public interface ISpreading
    {
        bool Execute(string cubeName, System.Collections.Generic.IList<string> destinationTuple, WritebackCommand command, bool useTransaction);
    }
}
