using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata.Generated;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// <para>Status bar item history.</para>
    /// <para>Derived from <see cref="HistoryBase">HistoryBase</see>.</para>
    /// <para>Contains object <see cref="VisualFrameworkStatusBarItemHistory">VisualFrameworkStatusBarItemHistory</see>, identified by ID.</para>
    /// </summary>
    public class VisualFrameworkStatusBarItemHistory : HistoryBase
    {
        /// <summary>
        /// This class adds no properties of its own; the history data is reached through the
        /// HistoryBase members.
        /// </summary>
        internal VisualFrameworkStatusBarItemHistory(DataObjectBase parent)
            : base(parent)
        {
        }
    }
}
