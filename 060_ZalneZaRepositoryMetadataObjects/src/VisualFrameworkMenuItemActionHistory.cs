namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Repository.Contracts.DataContracts;

    /// <summary>
    /// Read-only snapshot of one recorded state of a menu item action.
    /// </summary>
    public class VisualFrameworkMenuItemActionHistory : HistoryBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualFrameworkMenuItemActionHistory"/> class.
        /// </summary>
        /// <param name="parent">Parent object</param>
        internal VisualFrameworkMenuItemActionHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Gets or sets IDVisualFrameworkAction. Reference to the visual framework action performed by
        /// that menu item.
        /// The visual framework action
        /// </summary>
        public ObjectId IDVisualFrameworkAction
        {
            get
            {
                // Called before every read so the history row is available before its raw values
                // are read.
                OnAccess();
                return RawData.GetValue<ObjectId>(VisualFrameworkMenuItemAction.ObjectType.Properties.IDVisualFrameworkAction);
            }
        }

        /// <summary>
        /// Gets or sets IDVisualFrameworkMenuItem.
        /// Visual framework menu which contains this actions
        /// </summary>
        public ObjectId IDVisualFrameworkMenuItem
        {
            get
            {
                // Same access step as above before reading the stored item reference.
                OnAccess();
                return RawData.GetValue<ObjectId>(VisualFrameworkMenuItemAction.ObjectType.Properties.IDVisualFrameworkMenuItem);
            }
        }
    }
}
