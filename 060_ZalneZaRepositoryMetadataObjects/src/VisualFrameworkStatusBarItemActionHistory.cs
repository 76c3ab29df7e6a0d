/*
 * Read-only history record of a status bar item action, built for a parent data object. It exposes
 * the two ids stored on the action. Each getter calls OnAccess first, then reads RawData by
 * property index, taken from the VisualFrameworkStatusBarItemAction property descriptors.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata.Generated;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// <para>Status bar item action history.</para>
    /// <para>Derived from <see cref="HistoryBase">HistoryBase</see>.</para>
    /// <para>Contains object <see cref="VisualFrameworkStatusBarItemActionHistory">VisualFrameworkStatusBarItemActionHistory</see>, identified by ID.</para>
    /// </summary>
    public class VisualFrameworkStatusBarItemActionHistory : HistoryBase
    {
        internal VisualFrameworkStatusBarItemActionHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        /// <summary>
        /// VisualFrameworkActionID property.
        /// </summary>
        public ObjectId IDVisualFrameworkAction
        {
            get
            {
                // OnAccess runs before every raw read.
                OnAccess();

                return RawData.GetValue<ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.VisualFrameworkStatusBarItemAction.Properties.IDVisualFrameworkAction);
            }
        }

        /// <summary>
        /// VisualFrameworkStatusBarItemID property.
        /// </summary>
        public ObjectId IDVFStatusBarItem
        {
            get
            {
                OnAccess();

                // This uses the same descriptor property as the live action's
                // VisualFrameworkStatusBarItemID.
                return RawData.GetValue<ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.VisualFrameworkStatusBarItemAction.Properties.IDVFStatusBarItem);
            }
        }
    }
}
