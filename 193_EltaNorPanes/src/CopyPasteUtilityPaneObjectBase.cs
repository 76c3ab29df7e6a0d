/*
 * Base for utility-pane nodes that keep toolbar buttons paired with command ids in _tsItems, so
 * their enabled state can be re-evaluated through the derived class's GetItemEnableStatus.
 */
using System.Collections.Generic;

namespace EltaNor.Panes
{
    internal abstract class CopyPasteUtilityPaneObjectBase : UtilityPane.UtilityPaneObjectBase
    {
        #region Fields

        /// <summary>
        /// Toolbar items paired with their command ids; derived classes fill it while building
        /// their toolbar.
        /// </summary>
        protected List<ToolStripItemToCommand> _tsItems;

        #endregion Fields

        #region public methods

        public CopyPasteUtilityPaneObjectBase(PaneObjectBase parentPaneObject, string copyPasteFormatName) :
            base(parentPaneObject)
        {
            _tsItems = new List<ToolStripItemToCommand>();
        }

        #endregion public methods

        #region protected internal members

        /// <summary>
        /// Re-evaluates each registered toolbar item's Enabled flag from its command id.
        /// </summary>
        protected void UpdateToolStripItems()
        {
            foreach (ToolStripItemToCommand tsiToCommand in _tsItems)
            {
                tsiToCommand.Item.Enabled = GetItemEnableStatus(tsiToCommand.Command);
            }
        }

        protected abstract bool GetItemEnableStatus(int id);

        #endregion protected internal members
    }
}
